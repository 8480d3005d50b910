/*
 * Admin list of vocation entries with keyword search, paging, lock and delete. Page_Load first
 * handles a Type query action through Space.LockDelVocation and shows a notice. Otherwise it loads
 * the list on the first request, and Button1_Click reloads it on search. LoadList picks a keyword
 * or full query, each paged 20 rows through UtilPage.GetPage. It stores the key used in the
 * inherited KeyValue so that later requests can reuse it.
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

namespace VelmeRia.Web.manage.System
{
    public class VocationList : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        Space sp = new Space();
    
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string type = Request.QueryString["Type"];
                int returnflag = 0;
                // Any non-empty f parameter clears the remembered key, so the list starts
                // unfiltered.
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    KeyValue = "";
                }

                if (type == "Lock")
                {
                    // Lock passes the value parameter through with mode 1, while delete below
                    // passes 0 for both. A missing or non-numeric id or value makes int.Parse
                    // throw, which the empty catch discards.
                    returnflag = sp.LockDelVocation(int.Parse(Request.QueryString["id"]),int.Parse(Request.QueryString["value"]), 1);
                    if (returnflag == 1)
                    {
                        PageRight("操作行业成功!", "VocationList.aspx");
                    }
                    else
                    {
                        PageError("操作行业失败!", "VocationList.aspx");
                    }
                }
                else if (type == "del")
                {
                    // Delete has three outcomes: 1 is success, 2 gets the in-use message, and
                    // anything else gets a general failure.
                    returnflag = sp.LockDelVocation(int.Parse(Request.QueryString["id"]),0, 0);
                    if (returnflag == 1)
                    {
                        PageRight("删除行业成功!", "VocationList.aspx");
                    }
                    else if(returnflag==2)
                    {
                        PageError("该行业已经在前台被会员被使用，不能删除!", "VocationList.aspx");
                    }
                    else
                    {
                        PageError("删除行业失败!", "VocationList.aspx");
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
            // paging one reruns the same search. For example, searching "IT" and then requesting
            // page 2 queries "IT" again.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    Key.Text = KeyValue;
                }
                SqlConditionInfo keyinfo = new SqlConditionInfo("@Name", Key.Text, TypeCode.String);
                keyinfo.Blur = 3;
                dt = UtilPage.GetPage("Search_VocationList_aspx", pageNum, 20, out recordCount, out pageCount,keyinfo);
                KeyValue = Key.Text;
            }
            else
            {
                dt = UtilPage.GetPage("VocationList_aspx", pageNum, 20, out recordCount, out pageCount, null);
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
                DivPage.InnerHtml = PageNavigator.Pagination(pageNum, pageCount, "VocationList.aspx");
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
