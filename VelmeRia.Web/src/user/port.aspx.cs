/*
 * Signs a visitor in from the kid and m query values, then redirects them. A visitor who is
 * already signed in is sent on at once. Otherwise check asks checkForKanshu to validate the pair
 * and fill ui, and sends failures to the activation page. Page_Load then writes the sign-in cookie
 * from ui and redirects to url or to the user index. goUrl treats a numeric url as a kid whose
 * space to open, and anything else as a path on the current host.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.HttpKF;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user
{
    public class port : VelmeRia.Web.UI.Page.BasePage
    {
        private int UserID = 0;
        private String url = String.Empty;
        private String m = String.Empty;
        private String kid = String.Empty;

        VelmeRia.Model.UserInfo ui = new VelmeRia.Model.UserInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            url = Request.QueryString["url"];
            this.m = Request.QueryString["m"];
            this.kid = Request.QueryString["kid"];

            //如果已登录直接跳转   
            if (UserID != 0)
            {
                goUrl(url);
                Response.End();
            }


            check();




            VelmeRia.Web.UI.Page.UserPage.SetCookie(ui.UserID, ui.Username, ui.Password, ui.PortraitDir, false);

            if (string.IsNullOrEmpty(url))
            {
                Response.Redirect("/user/index.aspx");
            }
            else
            {
                goUrl(url);
            }
        }


        protected void check()
        {
            VelmeRia.BLL.User.User us = new BLL.User.User();


            // int.Parse throws when kid is missing or non-numeric. ui is filled through the out
            // parameter and later supplies the cookie values.
            bool flag = us.checkForKanshu(int.Parse(this.kid), this.m, out this.ui);

            if (flag == false)
            {
                string redirect_url = "/user/jihuokanshu.aspx?kid=" + this.kid + "&m=" + this.m + "";

                if (!(String.IsNullOrEmpty(url))){  //如果url不为空
                    // The requested url is carried along so the activation page receives it too.
                    redirect_url += "&url=" + url;
                }

                Response.Redirect(redirect_url);

                Response.End();
            }
        }

        protected void goUrl(string url)
        {
            int sid = 0;

            try
            {
                // Convert.ToInt32 gives 0 for a null url, and a non-numeric url throws into the
                // empty catch, which also leaves 0.
                sid = Convert.ToInt32(url);
            }
            catch { }

            // A url of "1024", for example, opens the space of the user whose kid is 1024.
            if (sid != 0)   //跳到个人空间
            {
                VelmeRia.Model.UserInfo ufo = new VelmeRia.Model.UserInfo();
                VelmeRia.BLL.User.User user = new BLL.User.User();

                ufo = user.GetUserInfoByKid(sid);

                if (ufo.UserID == 0)
                {
                    PageError("此用户空间尚未激活", "/");
                }

                Response.Redirect("http://" + Request.Url.Host + "/user/space/?r=" + ufo.UserID + "");
            }
            else
            {
                if (!string.IsNullOrEmpty(url) && !url.StartsWith("/"))
                {
                    url = "/" + url;
                }
                Response.Redirect("http://" + Request.Url.Host + "" + url + "");
            }
        }
    }
}
