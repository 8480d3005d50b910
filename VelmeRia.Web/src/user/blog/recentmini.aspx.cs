/*
 * Shows the signed-in user's recent mini-blog entries twenty per page and accepts a new entry from
 * a posted form. Page_Load builds a type dropdown from the comma-separated UiConfig.MiniType
 * setting. When Action equals Submit, it saves through AddNewMini and redirects with a miniblog
 * cookie. When that cookie comes back, it shows the success message once, then calls BindData.
 * BindData chooses between two queries depending on whether mid is an integer. ShowDel, ShowType
 * and ShowComment return per-row values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Common;

namespace VelmeRia.Web.user.blog
{
    public class recentmini :Web.UI.Page.UserPage
    {
        public string sList = string.Empty;

        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl DivMsg;
        protected Literal LtrNum;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            sList = "<select name=\"mType\" id=\"mType\">";

            string mtype = VelmeRia.Config.UiConfig.MiniType;
            string mStr = string.Empty;
            sList += "<option value=\"\">选择类型</option>";
            // Options are added only when the setting contains a comma. For example, "a,b" yields
            // two options, while "a" yields only the placeholder.
            if (mtype.IndexOf(",") > -1)
            {
                string[] mitems = mtype.Split(',');
                for (int i = 0; i < mitems.Length; i++)
                {
                    sList += "<option value=\"" + mitems[i] + "\">" + mitems[i] + "</option>";
                }
            }
            sList += "</select>";


            DivMsg.Visible = false;
            // A successful save redirects back to this page, so a reload does not post again, and
            // the cookie carries the success message across the redirect.
            if (Request.Form["Action"] == "Submit")
            {
               

                if (AddNewMini() == 1)
                {
                    HttpCookie aCookie = new HttpCookie("miniblog");
                    aCookie["recent"] = "true";
                    Response.AppendCookie(aCookie);

                    Response.Redirect("recentmini.aspx");
                }
            }
            // When the cookie marks a recent save, the message is shown and the cookie is sent
            // back with an expiry of now, so the browser drops it and the message appears only
            // once.
            HttpCookie theCookie = Request.Cookies["miniblog"];
            if (theCookie != null)
            {
                if (theCookie["recent"] == "true")
                {
                    DivMsg.Visible = true;
                    theCookie.Expires = DateTime.Now.AddMilliseconds(0.1);
                    Response.AppendCookie(theCookie);
                }
            }
            
            BindData();

            this.DataBind();
        }


        protected void BindData()
        {
            int totalcount, totalpage;
            //--------------------页参数----------------- --//
            int crtPage = 1;
            // The page defaults to 1 when the Page parameter is absent. Non-numeric text throws a
            // FormatException.
            if (Request.QueryString["Page"] != null)
            {
                crtPage = Convert.ToInt32(Request.QueryString["Page"]);
            }

            string mid = Request.QueryString["mid"];
            DataTable dt = null;

            // An integer mid runs miniblog_recent_id with both the user and the mid conditions.
            // Anything else runs miniblog_recent with the user condition only.
            if (Input.IsInteger(mid))
            {
                dt = UtilPage.GetPage("miniblog_recent_id", crtPage, 20, out totalcount, out totalpage, new SqlConditionInfo("@UserID", UserID, TypeCode.Int32), new SqlConditionInfo("@MID", Convert.ToInt32(mid), TypeCode.Int32));
            }
            else{

                dt = UtilPage.GetPage("miniblog_recent", crtPage, 20, out totalcount, out totalpage, new SqlConditionInfo("@UserID", UserID, TypeCode.Int32));
            }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string cc = dt.Rows[i]["Content"].ToString();
                }





            RptData.DataSource = dt;

         

            RptData.DataBind();

            LtrNum.Text = totalcount.ToString();

            // The pager fills only when there are more than 20 entries; otherwise it is hidden.
            if (totalcount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(crtPage, totalpage, "recentmini.aspx");
            }
            else
            {
                DivPage.Visible = false;
            }

            



        }


        /// <summary>
        /// Returns 0 and sets a message when the content is empty or longer than 250 characters.
        /// Otherwise it returns SaveMini's result, and Page_Load treats 1 as success. The length
        /// limit applies to the raw form text.
        /// </summary>
        protected int AddNewMini()
        {
            // The loseExceptImg result is what gets saved, while the FilterHTML result is used
            // only for the keyword check.
            string tempContent = Input.loseExceptImg(Request.Form["TxtContent"]);
            string ValiContent = Input.FilterHTML(Request.Form["TxtContent"]);
            if (Request.Form["TxtContent"] == null || Request.Form["TxtContent"] == string.Empty)
            {
                DivMsg.Visible = true;
                DivMsg.InnerHtml = "心情日记必须填写";
                return 0;
            }
            else if (Request.Form["TxtContent"].Length > 250)
            {
                DivMsg.Visible = true;
                DivMsg.InnerHtml = "字数不能超过250个字符";
                return 0;
            }
            else
            {
                string stList;


                // When CheckKey returns a non-empty string, every occurrence of that one string in
                // the saved text becomes ***. For example, a return of "abc" turns "xabcx" into
                // "x***x".
                stList = Public.CheckKey(ValiContent, true);



                if (stList != "")
                {
                    tempContent = tempContent.Replace(stList, "***");

                }




                VelmeRia.BLL.User.MiniBlog mini = new VelmeRia.BLL.User.MiniBlog();
                string type = string.Empty;
                // The type stays empty when no option is selected.
                if (Request.Form["mType"] != null && Request.Form["mType"] != string.Empty)
                {
                    type = Request.Form["mType"];
                }
                return mini.SaveMini(UserID, tempContent, type);

            }
        }

        /// <summary>
        /// Offers a delete link only on the user's own entries. The (int) unboxing requires uid to
        /// be a boxed int.
        /// </summary>
        protected string ShowDel(object uid, object mid)
        {

            if (UserID == (int)uid)
                return "<span class=\"delete\"><a href=\"javascript:Delete(" + mid + ");\" class=\"m-del\">删除</a></span>";
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the HTML-encoded type in brackets, or an empty string when the type is null or
        /// empty.
        /// </summary>
        protected string ShowType(object MType)
        {
            string str = string.Empty;
            if (MType != null)
            {
                if(MType.ToString()!=string.Empty &&MType.ToString()!=null)
                {
                    str = "<span class=\"minitype\">[" + HttpUtility.HtmlEncode(MType.ToString()) + "]</span> ";
                }
            }
            return str;
        }

        /// <summary>
        /// Looks up the count for each entry with a separate GetMiniCount call.
        /// </summary>
        protected int ShowComment(object mid)
        {

            VelmeRia.BLL.User.MiniBlog bll = new VelmeRia.BLL.User.MiniBlog();

            return bll.GetMiniCount(Convert.ToInt32(mid.ToString()));
        }
    }
}
