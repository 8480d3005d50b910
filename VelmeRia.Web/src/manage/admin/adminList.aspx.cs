/*
 * Lists admin accounts 20 per page through UtilPage.GetPage, filtered by a login-name key when one
 * is given. The query-string value "Type" picks the delete or recommend action: both call
 * deleteLock on the shared User object, then PageRight or PageError sends the browser back to the
 * list. KeyValue keeps the last search key between requests so that paging links repeat it. An
 * exception anywhere in Page_Load is caught and dropped.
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

namespace VelmeRia.Web.manage.admin
{
    /// <summary>
    /// Admin account list, searched by login name. Delete and the flag operations go through deleteLock.
    /// </summary>
    public class adminList : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        User us = new User();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string type = Request.QueryString["Type"];

                // A non-empty "f" clears the saved key, so the LoadList below returns the
                // unfiltered list even when a Page value is present.
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    KeyValue = "";
                }

                if (type == "del")
                {
                    // The flag 1 is used for delete here, and the recommend branch passes its flag
                    // from the query string.
                    if (us.deleteLock(int.Parse(Request.QueryString["id"]), 1) == 1)
                    {
                        PageRight("删除管理员成功!", "adminList.aspx");
                    }
                    else
                    {
                        PageError("删除管理员失败!", "adminList.aspx");
                    }
                }
                else if (type == "Recommended")
                {
                    //推荐
                    if (us.deleteLock(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["flag"])) == 1)
                    {
                        PageRight("操作成功!", "adminList.aspx");
                    }
                    else
                    {
                        PageError("操作失败!", "adminList.aspx");
                    }
                }
                else
                {
                    // On postback the list is not loaded here. Button1_Click loads it, so a search
                    // runs the query once.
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
             // A missing Page value converts to 0.
             pageNum = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // Only paging requests restore the key. Example: after searching "abc", the link
            // adminList.aspx?Page=2 arrives with an empty box, so Key.Text becomes "abc" again.
            if (Key.Text.Trim() == "" && Request.QueryString["Page"] != null)
            {
                Key.Text = KeyValue;//翻页时沿用上次的查询
            }
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo keyinfo = new SqlConditionInfo("@Key", Key.Text, TypeCode.String);
                keyinfo.Blur = 3;
                dt = UtilPage.GetPage("adminList_Name_aspx", pageNum, 20, out recordCount, out pageCount, keyinfo);
                // Saving the key lets the next page link reuse this search.
                KeyValue = Key.Text;
            }
            else
            {
                dt = UtilPage.GetPage("adminList_aspx", pageNum, 20, out recordCount, out pageCount, null);
                // Clearing it keeps later pages unfiltered.
                KeyValue = "";
            }

            // When dt is null the repeater is not bound, so it shows no rows.
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }

            // Paging links appear only when there are more than 20 admins.
            if (recordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageNum, pageCount, "adminList.aspx");
            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // This handler runs after Page_Load, so it sees the key typed in the Key box.
            if (Page.IsValid) LoadList();
        }
    }
}
