/*
 * Lets the logged-in user set a home province and city. Each request binds the province list, then
 * handles any posted Type. Type City returns the cities of the posted province as plain text and
 * ends the response, and Type Edit saves the chosen pair. Otherwise the page selects the user's
 * saved province, rebinds the city list for it and selects the saved city. The order matters,
 * because the city list falls back to the province currently selected in the province list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Account
{
    public partial class NetSet : UserPage
    {
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.Account ac = new VelmeRia.BLL.User.Account();
        /// <summary>
        /// 引用外部文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlSelect homeprovince;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidProvince;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelCity;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The province list is rebound on every request, postbacks included, before any branch
            // reads homeprovince.Value.
            LoadInfo(this.homeprovince, 0, false);
            try
            {
                string Type = Request.Form["Type"];
                if (Type == "City")
                {
                    LoadInfo(this.SelCity, 1, true);
                }
                else if (Type == "Edit")
                {
                    Submit();
                }
            }
            catch { }

            // Runs after the handlers, so on a normal page view the stored selections replace the
            // defaults set by LoadInfo.
            getUserInfo();
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void getUserInfo()
        {
            DataTable dt = sp.getUserInfo(UserID, 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // The province has to be selected first, because LoadInfo with type 1 falls
                    // back to homeprovince.Value when no "id" is posted.
                    getSelect(homeprovince, dt.Rows[0]["Pro"].ToString());
                    LoadInfo(SelCity, 1, false);
                    getSelect(SelCity, dt.Rows[0]["citys"].ToString());
                }
            }
        }

        /// <summary>
        /// 初始化下拉列表
        /// </summary>
        /// <param name="select"></param>
        /// <param name="str"></param>
        public void getSelect(HtmlSelect select, string str)
        {
            // Selects the first option whose value equals str; when none matches, the list keeps
            // its current selection.
            for (int i = 0; i < select.Items.Count; i++)
            {
                if (str == select.Items[i].Value)
                {
                    select.Value = select.Items[i].Value;
                    return;
                }
            }
        }
        /// <summary>
        /// 加载下拉列表，i代表行政类型，bl:true代表生成下拉数据集
        /// </summary>
        /// <param name="select"></param>
        /// <param name="i"></param>
        /// <param name="bl"></param>
        public void LoadInfo(HtmlSelect select, int i, Boolean bl)
        {
            // Type 0 loads provinces and type 1 loads the cities of one province; any other type
            // leaves dt null and does nothing.
            DataTable dt = null;
            if (i == 0)
            {
                dt = sp.getConstellation(1);
            }
            else if (i == 1)
            {
                int id;
                try
                {
                    // An AJAX request supplies the province as "id"; without it int.Parse throws
                    // and the page's own province selection is used instead.
                    id = int.Parse(Request.Form["id"]);
                }
                catch
                {
                    id = int.Parse(homeprovince.Value);
                }
                dt = sp.getUserInfo(id, 14);
            }

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string content = "";
                    if (bl)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // Builds "ID,Name|" pairs for the client script, so rows (11, "A") and
                            // (12, "B") produce "11,A|12,B|", ending with a separator.
                            content += dt.Rows[j]["ID"].ToString() + "," + dt.Rows[j]["Name"].ToString() + "|";
                        }
                        Response.Write(content);
                        Response.End();
                    }
                    else
                    {
                        select.DataSource = dt;
                        select.DataTextField = "Name";
                        select.DataValueField = "ID";
                        select.DataBind();
                        // After binding, the first row is selected by default until getSelect
                        // picks the saved one.
                        select.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 提交数据
        /// </summary>
        public void Submit()
        {
            // Both values come from the posted select names and must be integers; a parse failure
            // is absorbed by the catch in Page_Load, and no reply is written.
            int provinceID = int.Parse(Request.Form["homeprovince"]);
            int CityID = int.Parse(Request.Form["SelCity"]);
            if (ac.UpdateNetSet(provinceID, CityID, UserID) == 1)
            {
                Response.Write("设置成功!");
                Response.End();
            }
        }

    }
}
