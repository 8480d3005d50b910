/*
 * Admin member list with name search, paging, delete and recommend actions. Page_Load handles a
 * Type query action through User.DelUser and shows a notice, or otherwise loads the list on the
 * first request. Button1_Click reloads it on search. LoadList pages 20 rows through
 * UtilPage.GetPage, using the name query when a key is typed or remembered in the inherited
 * KeyValue.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;

namespace VelmeRia.Web.manage.user
{
    public class UserList : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        User us = new User();

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric id or flag makes int.Parse throw, and the empty catch
            // discards the exception.
            try
            {
                string type = Request.QueryString["Type"];

                // Any non-empty f parameter clears the remembered key before the list loads.
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    KeyValue = "";
                }

                if (type == "del")
                {
                    // DelUser serves both actions: delete passes 0 as the second argument, while
                    // Recommended passes the flag parameter. Both treat a return of 1 as success.
                    if (us.DelUser(int.Parse(Request.QueryString["id"]), 0) == 1)
                    {
                        PageRight("删除会员信息成功!", "UserList.aspx");
                    }
                    else
                    {
                        PageError("删除会员信息失败!", "UserList.aspx");
                    }
                }
                else if (type == "Recommended")
                {
                    //推荐
                    if (us.DelUser(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["flag"])) == 1)
                    {
                        PageRight("操作成功!", "UserList.aspx");
                    }
                    else
                    {
                        PageError("操作失败!", "UserList.aspx");
                    }
                }
                else
                {
                    if (!IsPostBack)
                    {
                        LoadList();
                    }
                }
            }
            catch { }
        }

        protected void LoadList()
        {

            int recordCount, pageCount;
            int pageNum = 0;
            pageNum = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // When the box is empty, the remembered key fills it, so a later request such as a
            // paging one keeps the name filter. The key actually used is then stored back.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    Key.Text = KeyValue;
                }
                SqlConditionInfo keyinfo = new SqlConditionInfo("@Key", Key.Text, TypeCode.String);
                keyinfo.Blur = 3;
                dt = UtilPage.GetPage("UserList_Name_aspx", pageNum, 20, out recordCount, out pageCount, keyinfo);
                KeyValue = Key.Text;
            }
            else
            {
                dt = UtilPage.GetPage("UserList_aspx", pageNum, 20, out recordCount, out pageCount, null);
                KeyValue = "";
            }

            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }

            // Navigator links appear only when records exceed one 20-row page, and are cleared
            // otherwise.
            if (recordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageNum, pageCount, "UserList.aspx");
            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid) LoadList();
        }
    }
}
