/*
 * Serves a school picker as a full page and also as several script-style POST handlers on the same
 * URL. A first (non-postback) load calls LoadPr with the DegreeID query value, which fills the
 * province select and an HTML list of region links in spanContent. The Type form field then picks
 * a handler. LoadCity answers region drill-downs, and LoadShool answers school lists and name
 * searches for a region and degree. A handler that writes a reply ends the response, so the page
 * renders only when none has.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.user.Space
{
    public partial class ChooseShool : VelmeRia.Web.UI.Page.BasePage
    {
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        public string DegreeID = "";
        public int myid;
        /// <summary>
        /// Collects the &lt;li&gt; link markup that LoadPr builds. It starts empty on each page
        /// instance, and LoadPr wraps it in one ul.
        /// </summary>
        public string content = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //会员, 或代会员填写教育信息的后台管理员 (manage/user/EducationAdd.aspx) 可用
            if (UserID == 0 && !IsAdmin())
                Response.Redirect("/user/index.aspx?g=timeout", true);
            if (!Page.IsPostBack)
            {
                // A non-empty r value selects another member's ID; otherwise the signed-in UserID
                // is used.
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
                    myid = int.Parse(Request.QueryString["r"]);
                else
                    myid = UserID;
                try
                {
                    txtDegreeID.Value = Request.QueryString["DegreeID"];
                    txtFlag.Value = Request.QueryString["flag"];
                    // Degrees 1 and 2 get the province select plus the regions of its first
                    // province. Any other value, including a missing DegreeID, gets a flat list of
                    // the top-level rows. This runs before the Type dispatch, so script requests
                    // build it too.
                    if (txtDegreeID.Value == "1" || txtDegreeID.Value == "2")
                    {

                        LoadPr(1);
                    }
                    else
                    {
                        LoadPr(2);
                    }
                }
                catch
                {
                }
                //加载学校列表
                try
                {
                    // The city action ends the response only when it has results. With nothing
                    // written, the whole page renders and is returned instead.
                    string type = Request.Form["Type"];
                    if (type == "Shool")
                    {
                        LoadShool(true);
                    }
                    else if (type == "City")
                    {
                        // Only the exact string "true" turns on the extra ID,Name list in
                        // LoadCity's reply.
                        if (Request.Form["bl"] == "true")
                        {
                            LoadCity(int.Parse(Request.Form["AreaID"]), true);
                        }
                        else
                        {
                            LoadCity(int.Parse(Request.Form["AreaID"]), false);
                        }
                    }
                    else if (type == "Search")
                    {
                        LoadShool(false);
                    }
                }
                catch
                {
                }
            }
        }

        #region 加载省市
        /// <summary>
        /// With i = 1, binds selPr to the top-level rows and looks up the children (code 14) of the
        /// first row, then the children of the first child. If that second level exists, selCity is
        /// bound to the first level and the links list the second. Otherwise selCity stays unbound
        /// and the links list the first level. With i = 2, the links list the top-level rows. Any
        /// other i, or an empty lookup, leaves an empty ul.
        /// </summary>
        public void LoadPr(int i)
        {
            DataTable dt = null;
            //加载星座，此时1为省/市区，2为省级
            dt = sp.getConstellation(1);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (i == 1)
                {
                    selPr.DataSource = dt;
                    selPr.DataTextField = "Name";
                    selPr.DataValueField = "ID";
                    selPr.DataBind();
                    selPr.SelectedIndex = 0;
                    // Read right after SelectedIndex = 0, selPr.Value is the ID of the first
                    // top-level row.
                    DataTable dt2 = sp.getUserInfo(int.Parse(selPr.Value), 14);
                    if (dt2 != null && dt2.Rows.Count > 0)
                    {
                        DataTable dtUrban = sp.getUserInfo(int.Parse(dt2.Rows[0]["ID"].ToString()), 14);
                        if (dtUrban != null && dtUrban.Rows.Count > 0)
                        {
                            selCity.DataSource = dt2;
                            selCity.DataTextField = "Name";
                            selCity.DataValueField = "ID";
                            selCity.DataBind();
                            selCity.SelectedIndex = 0;
                            for (int j = 0; j < dtUrban.Rows.Count; j++)
                            {
                                // Each link calls the page script LoadShool with the row's numeric
                                // ID, which the school handlers later read back as AreaID.
                                content += "<li><a href=\"javascript:LoadShool(" + dtUrban.Rows[j]["ID"].ToString() + ");\">" + dtUrban.Rows[j]["Name"].ToString() + "</a></li>";
                            }
                        }
                        else
                        {
                            for (int j = 0; j < dt2.Rows.Count; j++)
                            {
                                content += "<li><a href=\"javascript:LoadShool(" + dt2.Rows[j]["ID"].ToString() + ");\">" + dt2.Rows[j]["Name"].ToString() + "</a></li>";
                            }
                        }
                    }
                }
                else if (i == 2)
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        content += "<li><a href=\"javascript:LoadShool(" + dt.Rows[j]["ID"].ToString() + ");\">" + dt.Rows[j]["Name"].ToString() + "</a></li>";
                    }
                }
            }
            spanContent.InnerHtml = "<ul class=\"chooselist2\">" + content + "</ul>";
        }
        #endregion
        #region 加载城市
        /// <summary>
        /// Replies only when the code-14 lookup for prID has rows. With bl true and a second level
        /// under the first row, the reply starts with the first-level rows as ID,Name pairs, each
        /// closed by a pipe, followed by the second-level links, e.g.
        /// 7,A|8,B|&lt;li&gt;…&lt;/li&gt;. Otherwise the reply is just the first-level links.
        /// </summary>
        public void LoadCity(int prID, bool bl)
        {
            DataTable dt = null;
            dt = sp.getUserInfo(prID, 14);
            if (dt != null && dt.Rows.Count > 0)
            {
                string str = "";
                if (bl)
                {
                    DataTable dtUrban = sp.getUserInfo(int.Parse(dt.Rows[0]["ID"].ToString()), 14);
                    if (dtUrban != null && dtUrban.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            str += dt.Rows[i]["ID"].ToString() + "," + dt.Rows[i]["Name"].ToString() + "|";
                        }
                        for (int j = 0; j < dtUrban.Rows.Count; j++)
                        {
                            str += "<li><a href=\"javascript:LoadShool(" + dtUrban.Rows[j]["ID"].ToString() + ");\">" + dtUrban.Rows[j]["Name"].ToString() + "</a></li>";
                        }
                    }
                    else
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            str += "<li><a href=\"javascript:LoadShool(" + dt.Rows[j]["ID"].ToString() + ");\">" + dt.Rows[j]["Name"].ToString() + "</a></li>";
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        str += "<li><a href=\"javascript:LoadShool(" + dt.Rows[j]["ID"].ToString() + ");\">" + dt.Rows[j]["Name"].ToString() + "</a></li>";
                    }
                }
                Response.Write(str);
                // Response.End aborts the thread. The empty catch in Page_Load does not stop this,
                // because ThreadAbortException is raised again after a catch.
                Response.End();

            }
        }
        #endregion
        #region 加载学校
        /// <summary>
        /// bl true lists the schools for AreaID and DegreeID; false searches them by the Name form
        /// value. Unlike LoadCity, this always ends the response, so a null or empty result returns
        /// an empty body. A missing or non-numeric AreaID or DegreeID throws before any write, and
        /// the page then renders.
        /// </summary>
        public void LoadShool(bool bl)
        {
            int city = int.Parse(Request.Form["AreaID"]);
            int degreeID = int.Parse(Request.Form["DegreeID"]);
            DataTable dt = null;
            if (bl)
            {
                dt = sp.getShool(city, degreeID);
            }
            else
            {
                string shoolName = Request.Form["Name"];
                dt = sp.searchShool(shoolName, city, degreeID);
            }
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string str = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The name is JS-string-encoded first and HTML-attribute-encoded second.
                        // The browser undoes the attribute encoding before running the javascript:
                        // URL, leaving a valid JS literal. The visible text is only HTML-encoded.
                        str += "<li><a href=\"javascript:getShool('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["SchoolName"].ToString())) + "'," + dt.Rows[i]["SchoolID"].ToString() + ");\">" + HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + "</a></li>";
                    }
                    Response.Write(str);
                    Response.End();
                }
            }
            Response.End();
        }
        #endregion

    }
}
