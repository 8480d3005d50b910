/*
 * Reads a user ID and a mode from the query string, loads that user's name and head image into
 * fields for the page markup, and shows at most one of two panels depending on the mode.
 */
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.MySQL;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using System;
using System.Web;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.Inc.Ajax.BuyFriend
{
    public class action : UserPage
    {       
        protected HtmlGenericControl i_anfu;
        protected HtmlGenericControl i_zhemo;

        protected string uName = string.Empty;
        protected string headPic = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            string t = Request.QueryString["t"];
            string uID = Request.QueryString["uID"];
            UserInfo userinfo = new UserInfo();
            VelmeRia.BLL.User.User doingUser = new VelmeRia.BLL.User.User();
            // Convert.ToInt32 turns a missing uID into 0 and throws FormatException on non-numeric
            // text.
            userinfo = doingUser.GetUserInfo(Convert.ToInt32(uID));  

            uName = userinfo.Username;
            headPic = base.GetHeadImage(Convert.ToInt32(uID), 1);  //头像

            // Only an exact, case-sensitive "anfu" or "zhemo" shows a panel; any other or missing
            // t hides both.
            if (t == "anfu")
            {
                i_anfu.Visible = true;
                i_zhemo.Visible = false;
            }
            else if (t == "zhemo")
            {
                i_anfu.Visible = false;
                i_zhemo.Visible = true;
            }
            else
            {
                i_anfu.Visible = false;
                i_zhemo.Visible = false;
            }

        }
    }
}
