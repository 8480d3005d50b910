/*
 * Lists another user's blog posts, 20 per page, with a portrait and a total count. On first load,
 * a missing r, or one equal to the viewer's own id, redirects to myblog.aspx. Otherwise the user
 * is loaded, and BindData fills the normal repeater or, with a=archive, the archive one. Postbacks
 * skip all of this.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.blog
{
	public partial class userblog : UserPage
	{
		protected bool istit = false;

		protected int uid;
		protected string uname;
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				//对用户ID进行验证
				if ((Request.QueryString["r"] != null) && (Request.QueryString["r"].Trim() != string.Empty))
				{
					uid = int.Parse(Request.QueryString["r"]);
					if (uid == UserID)
						Response.Redirect("myblog.aspx");
				}
				else
				{
					Response.Redirect("myblog.aspx");
				}
				VelmeRia.BLL.User.User nus = new VelmeRia.BLL.User.User();
				UserInfo ui = nus.GetUserInfo(uid);
				ImgPortrait.Alt = ui.Username;
				ImgPortrait.Src = base.GetSmallHeadPic(ui.PortraitDir, 1, ui.UserID);
				uname = ui.Username;
				BindData();
				Page.DataBind();
			}
		}

		/// <summary>
		/// 数据绑定
		/// </summary>
		protected void BindData()
		{
			int RecordsCount, PageCount;
			int page = 1;
			// Without Page the first page is shown; a non-numeric value makes Convert.ToInt32
			// throw.
			if (Request.QueryString["Page"] != null)
				page = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable dt = VelmeRia.BLL.User.UtilPage.GetPage("blog_user_list", page, 20, out RecordsCount, out PageCount, new SqlConditionInfo[] { new SqlConditionInfo("@UserID", uid, TypeCode.Int32) });

			string url = "userblog.aspx?r=" + uid;

			for (int i = 0; i < dt.Rows.Count; i++)
			{
				dt.Rows[i]["Content"] = dt.Rows[i]["Content"].ToString().Replace("\r\n", "<br/>");
			}

			// The mode test ignores case. The mode is appended to url so pager links stay in
			// archive view, and istit records that archive view is active.
			if (Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "archive")
			{
				RptImpact.DataSource = dt;
				RptImpact.DataBind();
				istit = true;
				RptData.Visible = false;

				url += "&a=archive";
			}
			else
			{
				RptData.DataSource = dt;
				RptData.DataBind();
				RptImpact.Visible = false;
			}
			LtrNum.Text = RecordsCount.ToString();
			// The pager appears only when there are more than 20 records, which is more than one
			// page.
			if (RecordsCount > 20)
			{

				DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, url);
			}
			else
			{

				DivPage.Visible = false;
			}

		}

	}
}
