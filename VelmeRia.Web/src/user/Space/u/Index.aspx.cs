/*
 * Decides whose space to show. An integer r query value sets uID directly. Otherwise a signed-in
 * session falls back to its own UserID, and an expired session gets an error page.
 */
using System;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.user.Space.u
{
	public class Index : VelmeRia.Web.UI.Page.BasePage
	{
		#region 属性

		public int uID = 0;
		
		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{
			 
			string r = Request.QueryString["r"];
			if(Input.IsInteger(r))
			{
				uID = Convert.ToInt32(r);
			}
			else
			{
				if(Expired()==false)
				{
					uID = UserID;
				}
				else
				{
                    base.PageError("错误的参数", "javascript:history.back();");
				}
			}
		}
	}
}
