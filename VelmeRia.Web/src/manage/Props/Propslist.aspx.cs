/*
 * Admin list of props that also runs delete and "Recommended" commands from the query string.
 * Page_Load acts on Type and reports through PageRight or PageError. Other first loads set gName
 * and build the list. LoadList shows 20 rows a page, either searched by prop name or unfiltered.
 * The name filter is carried in KeyValue, and a non-empty "f" query value clears it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.DALSQLServer.Def;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;

namespace VelmeRia.Web.manage.Props
{
    public class Propslist : ManagePage
    {
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();
        public string gName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string type = Request.QueryString["Type"];
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    // A non-empty "f" value clears the stored name filter, so the list starts
                    // unfiltered.
                    KeyValue = "";
                }
                if (type == "del")
                {
                    // DelProps is given the "id" query number, and only a return of 1 counts as
                    // success.
                    if (pr.DelProps(int.Parse(Request.QueryString["id"])) == 1)
                    {
                        PageRight("删除道具成功!", "Propslist.aspx");
                    }
                    else
                    {
                        PageError("删除道具失败!", "Propslist.aspx");
                    }
                }
                else if (type == "Recommended")
                {
                    // The "Recommended" command passes the "id" and "value" query numbers to
                    // LockProps. A return of 1 means success.
                    if (pr.LockProps(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["value"])) == 1)
                    {
                        PageRight("操作成功!", "Propslist.aspx");
                    }
                    else
                    {
                        PageError("操作失败!", "Propslist.aspx");    
                    }
                }
                else
                {
                    if (!IsPostBack)
                    {
                        // gName is set only on this first-load path, so it stays empty on
                        // postbacks and on command requests.
                        gName = UiConfig.gName;
                        LoadList();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Page index comes from the "Page" query value and is 0 when absent.
        /// </summary>
        protected void LoadList()
        {
            int TotalCount;
            int TotalPage;
            int CurPageIndex = 0;
            CurPageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // An empty box is refilled from KeyValue, so page links keep the earlier name search.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    Key.Text = KeyValue;
                }
                SqlConditionInfo name = new SqlConditionInfo("@PropsName", Key.Text, TypeCode.String);
                name.Blur = 3;
                dt = UtilPage.GetPage("Propslist_Name_aspx", CurPageIndex, 20, out TotalCount, out TotalPage, name);
                KeyValue = Key.Text;
            }
            else
            {
                // Without a filter, GetPage is called with no condition.
                dt = UtilPage.GetPage("PropsList1_aspx", CurPageIndex, 20, out TotalCount, out TotalPage);
                KeyValue = "";
            }
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }
            // Page links appear only above 20 rows in total, for example 21 rows give two pages.
            if (TotalCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(CurPageIndex, TotalPage, "Propslist.aspx");
            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The search runs only when the page validators pass.
            if (Page.IsValid) LoadList();
        }
    }
}
