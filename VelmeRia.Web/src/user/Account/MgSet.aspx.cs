/*
 * Saves a user's MSN or Gtalk address from a posted form and replies with one character: "1" when
 * saved, "2" when the MSN value is already in use, "3" when the Gtalk value is. The first GET also
 * fills both inputs from the user's basic record. A last argument of 0 or 1 selects MSN or Gtalk
 * in both getMSNGtalk and UpdateMSNGtalk.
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
using VelmeRia.HttpKF;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Account
{
    public partial class MgSet : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.Account ac = new VelmeRia.BLL.User.Account();
        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getInfo();
            }
            // Response.End below raises ThreadAbortException. The runtime raises it again after
            // the empty catch, so ending the response still takes effect.
            try
            {
                string Test = Request.Form["Type"];
                int back = 0;
                if (Test == "MSN")
                {
                    // An empty value skips the duplicate check, so a user can clear the address.
                    if (Request.Form["Value"] != "")
                    {
                        if (ac.getMSNGtalk(Request.Form["Value"], 0) > 0)
                        {
                            Response.Write("2");
                            Response.End();
                        }
                    }
                    back = ac.UpdateMSNGtalk(Request.Form["Value"], UserID, 0);
                }
                else if (Test == "Gtalk")
                {
                    if (Request.Form["Value"] != "")
                    {
                        if (ac.getMSNGtalk(Request.Form["Value"], 1) > 0)
                        {
                            Response.Write("3");
                            Response.End();
                        }
                    }
                    back = ac.UpdateMSNGtalk(Request.Form["Value"], UserID, 1);
                }
                // Any result other than 1 writes nothing, and the page then renders normally.
                if (back == 1)
                {
                    Response.Write("1");
                    Response.End();
                }
            }
            catch { }
        }
        public void getInfo()
        {
            UserBasicInfo UserBasic = us.GetUserBasic(UserID);
            txtMSN.Value = UserBasic.MSN;
            txtGtalk.Value = UserBasic.GTalk;
        }
    }
}
