/*
 * Prepares the page for setting the user's head picture. Each load fills HeadImage2 from
 * GetHeadImage(UserID, 2) and stores GetHeadPath in cookieToken under "headpic".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Space
{
	public partial class camerahead : UserPage
	{
        protected string HeadImage2 = "";
        public static string GetDivStr = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
	        Response.CacheControl = "no-cache";
	        HeadImage2 = "" + GetHeadImage(UserID, 2);
			cookieToken["headpic"] = GetHeadPath(UserID);

			// GetDivStr is static, so all requests share one value. It changes only on a postback:
			// a non-empty cr sets the first-login notice, and anything else clears it.
			if(this.Page.IsPostBack)
			{
				if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"] != null)
				{
					GetDivStr ="<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
				}
				else
				{
					GetDivStr =string.Empty;
				}
			}
        }
	}
}
