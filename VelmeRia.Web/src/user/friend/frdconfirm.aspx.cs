/*
 * Lists the friend requests the current user has received, 20 per page, with a heading that states
 * the total and a navigator only when there is more than one page.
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
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
namespace VelmeRia.Web.user.friend
{
    /// <summary>
    /// 好友请求
    /// </summary>
    public partial class frdconfirm : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
        }

        protected void BindData()
        {
            int pages, recordCount;
            // Defaults to 1 when Page is absent; a present but non-numeric value throws.
            int pageNo = 1;

            if (Request.QueryString["Page"] != null)
                pageNo = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable dt = UtilPage.GetPage("Friend_Request", pageNo, 20, out recordCount, out pages,
                new SqlConditionInfo("@Receiver", UserID, TypeCode.Int32));

            // A null table simply binds nothing.
            RptData.DataSource = dt;
            RptData.DataBind();

            // Example: a recordCount of 3 gives "你有 3 个好友请求".
            if (recordCount > 0)
                LtrTitle.Text = "你有 " + recordCount + " 个好友请求";
            else
                LtrTitle.Text = "你没有好友请求";


            if (recordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageNo, pages, "frdconfirm.aspx");
            }
            else
            {
                // With 20 or fewer requests the navigator div is hidden entirely.
                DivPage.Visible = false;
            }
        }
    }
}
