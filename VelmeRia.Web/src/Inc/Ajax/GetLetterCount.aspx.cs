/*
 * Answers a polling request with the signed-in user's inbox count. Page_Load resolves the user and
 * turns off caching, then getCount replies only when the Action query value is "getCount".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Data.MySQL;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
    public class GetLetterCount : VelmeRia.Web.UI.Page.BasePage
    {
        protected int UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            Response.CacheControl = "no-cache";
            getCount();
        }

        protected void getCount()
        {
            string Action = Request.QueryString["Action"];

            if (Action == "getCount")
            {
                // A signed-out visitor (UserID 0) gets an empty write, and the response is not
                // ended, so page processing carries on as normal.
                if (UserID == 0)
                {
                    Response.Write("");
                }
                else
                {
                    
                    VelmeRia.BLL.User.Letter us = new VelmeRia.BLL.User.Letter();
                    // The count is wrapped in parentheses, so an inbox count of 3 is sent as
                    // "(3)". Response.End then stops the page, so only this text is returned.
                    Response.Write("(" + us.InBoxCount(UserID) + ")");
                    Response.End();
                }
            }
        }
    }
}
