/*
 * Shows the footprints page of the user whose id is in the r query value, and falls back to the
 * current user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.BLL.User.PicService;
using VelmeRia.Config;

namespace VelmeRia.Web.user.car
{
	public partial class Zuji : UserPage
	{
		protected UserInfo cui = new UserInfo();
		protected void Page_Load(object sender, EventArgs e)
		{
			string params1 = Request.QueryString["r"];
			User u = new User();
			if (!string.IsNullOrEmpty(params1))
			{
				// A non-numeric r makes int.Parse throw. The catch then leaves cui as the freshly
				// built UserInfo.
				try
				{
					cui = u.GetUserInfo(int.Parse(params1));
				}
				catch
				{
				}
			}
			// This covers both a missing user and a parse failure.
			if (cui.UserID == 0)
			{
				cui = u.GetUserInfo(UserID);
			}
			// When viewing another user, the link and title switch to that user and mycontrol is
			// hidden.
			if (cui.UserID != UserID)
			{
				spacelink.InnerText = "返回" + cui.Username + "的空间";
				spacelink.HRef = "/user/space?r=" + cui.UserID;
				h2title.InnerText = cui.Username + "的足迹";
				mycontrol.Visible = false;
			}
			this.DataBind();
		}
	}
}
