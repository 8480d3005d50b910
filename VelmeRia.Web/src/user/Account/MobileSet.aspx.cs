/*
 * Handles two kinds of request on one page. A post with Type=Mobile updates the signed-in user's
 * mobile number and replies with a bare "1" or "2". Any other first load fills txtNumber with the
 * stored mobile number. Any exception is swallowed by the empty catch.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Account
{
    public class MobileSet : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlInputText txtNumber;

        /// <summary>
        /// Both helpers are created once per page instance and are only used inside Page_Load.
        /// </summary>
        VelmeRia.BLL.User.Account ac = new VelmeRia.BLL.User.Account();
        User us = new User();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string type = Request.Form["Type"];
                int i = 0;
                if (type == "Mobile")//修改手机号码
                {
                    // An empty Mobile value skips the lookup and goes straight to the update.
                    if (Request.Form["Mobile"] != "")
                    {
                        // When the lookup for this number with kind 2 returns a positive count,
                        // "2" is written and Response.End stops the request, so the update never
                        // runs.
                        if (ac.getMSNGtalk(Request.Form["Mobile"], 2) > 0)
                        {
                            Response.Write("2"); Response.End();
                        }
                    }
                    i = ac.UpdateMSNGtalk(Request.Form["Mobile"], UserID, 2);                    
                }
                else
                {
                    if (!IsPostBack)//设置个号码
                    {
                        UserBasicInfo ubf = us.GetUserBasic(UserID);
                        txtNumber.Value = ubf.Mobile;
                    }
                }
                // Only an update result of exactly 1 writes "1". Any other result, or a non-Mobile
                // request where i stays 0, renders the page normally.
                if (i == 1)
                {
                    Response.Write("1"); Response.End();
                }
            }
            catch
            {
            }
        }
    }
}
