/*
 * Admin list of areas that also runs lock and delete commands from the query string. Page_Load
 * acts on Type: "Lock" and "del" call LockDelArea and report through PageRight or PageError. Other
 * first loads build the list with LoadList, and the search button rebuilds it on postback.
 * LoadList shows 20 rows a page, either searched by area name or unfiltered. The name filter is
 * carried in KeyValue, and a non-empty "f" query value clears it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.System
{
    public class AreaList : ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        User us = new User();
        Space sp = new Space();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string type = Request.QueryString["Type"];
                int b = 0;
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    // A non-empty "f" value clears the stored name filter.
                    KeyValue = "";
                }
                if (type == "Lock")
                {
                    // The third argument 1 selects the lock operation, with "value" as the new
                    // state. Delete passes 0, 0. Only a return of 1 counts as success.
                    b = us.LockDelArea(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["value"]), 1);
                    if (b == 1)
                    {
                        PageRight("操作地区成功!", "AreaList.aspx");
                    }
                    else
                    {
                        PageError("操作地区失败!", "AreaList.aspx");    
                    }
                }
                else if (type == "del")
                {
                    // Delete return codes: 1 means deleted, and 3 means the area is already used
                    // by members. Any other code, 2 included, shows the general failure message.
                    if ((b = us.LockDelArea(int.Parse(Request.QueryString["id"]), 0, 0)) == 1)
                    {
                        PageRight("删除地区成功!", "AreaList.aspx");
                    }
                    else if (b == 3)
                    {
                        PageError("该地区已经在前台被会员被使用，不能删除!", "AreaList.aspx");
                    }
                    else
                    {
                        PageError("删除地区失败!", "AreaList.aspx");
                    }
                }
                else
                {
                    // The list is built here only on the first load. On postback Button1_Click
                    // builds it.
                    if (!IsPostBack)
                    {
                        LoadList();
                    }
                }     
                
            }
            catch
            {

            }
        }
        protected void LoadList()
        {
            int TotalCount;
            int TotalPage;
            int CurPageIndex = 0;
            CurPageIndex =Convert.ToInt32( Request.QueryString["Page"]);
            DataTable dt = null;
            // Search mode applies when the box or the stored KeyValue has text. An empty box is
            // refilled from KeyValue so paging keeps the filter.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    Key.Text = KeyValue;
                }
                SqlConditionInfo name = new SqlConditionInfo("@Name", Key.Text, TypeCode.String);
                name.Blur = 3;
                dt = UtilPage.GetPage("Search_AreaList_aspx", CurPageIndex, 20,out TotalCount,out TotalPage, name);
                KeyValue = Key.Text;
            }
            else
            {
                dt = UtilPage.GetPage("AreaList_aspx", CurPageIndex, 20,out TotalCount,out TotalPage);
                // Browsing clears the stored filter so later page links stay unfiltered.
                KeyValue = "";
            }
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }
            // Page links appear only when more than 20 rows exist in total.
            if (TotalCount > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurPageIndex, TotalPage, "AreaList.aspx");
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
