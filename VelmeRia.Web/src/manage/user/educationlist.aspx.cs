/*
 * Admin list of one member's education records. Page_Load reads the member id from r, then does
 * one of three things: it deletes a record, sets the lock value of a record, or binds the list on
 * the first load. Deleting and locking both redirect back to this list with the same r. LoadList
 * fetches pages of 20 filtered by that member id and builds a pager only when there is more than
 * one page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;
using VelmeRia.Model;
namespace VelmeRia.Web.manage.user
{
    public class EducationList : ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_UserList;
        protected HtmlGenericControl DivPage;
        /// <summary>
        /// Myid is the member whose records are shown. It is reused in redirects and pager URLs so
        /// that r is kept.
        /// </summary>
        public int Myid;
        User us = new User();
        protected void Page_Load(object sender, EventArgs e)
        {
           
            // This parse runs outside the try, so a missing or non-numeric r throws instead of
            // being swallowed by the empty catch below.
            Myid = int.Parse(Request.QueryString["r"]);
            try
            {
                string Type = Request.QueryString["Type"];

                if (Type == "del")
                {
                    // A return value of 1 counts as a successful delete. Any other value shows the
                    // failure message, and both outcomes return to the same member's list.
                    if (us.DelEducation(int.Parse(Request.QueryString["id"])) == 1)
                    {
                        PageRight("删除会员教育信息成功!", "EducationList.aspx?r=" + Myid);
                    }
                    else
                    {
                        PageError("删除会员教育信息失败!", "EducationList.aspx?r=" + Myid);
                    }
                }
                else if (Type == "Lock")
                {
                    // The Lock query value is parsed as an int and passed with the record id
                    // unchanged. A missing or non-numeric Lock or id throws, and the empty catch
                    // below swallows it.
                    if (us.LockEducation(int.Parse(Request.QueryString["id"]), int.Parse(Request.QueryString["Lock"])) == 1)
                    {
                        PageRight("操作成功!", "EducationList.aspx?r=" + Myid);
                    }
                    else
                    {
                        PageError("操作失败!", "EducationList.aspx?r=" + Myid);
                    }
                }
                else 
                {
                    // The list is bound only when neither action was requested and the request is
                    // not a postback.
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
            int RowCount, PageCount;
            int page = 0;
            page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // The member id goes to the query keyed by EducationList_aspx as an Int32 parameter
            // named @UserID.
            dt = UtilPage.GetPage("EducationList_aspx", page, 20, out RowCount, out PageCount, new SqlConditionInfo("@UserID", Myid, TypeCode.Int32));
            if (dt != null)
            {
                Rpt_UserList.DataSource = dt;
                Rpt_UserList.DataBind();
            }
            // The pager is built only when there are more than 20 rows, which means more than one
            // page. Its URL keeps r so that page links stay on this member.
            if (RowCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, "EducationList.aspx?r=" + Myid);
            }
            
        }
    }
}
