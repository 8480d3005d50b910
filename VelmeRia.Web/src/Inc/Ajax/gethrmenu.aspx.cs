/*
 * When the UiConfig.HrSwitch setting is the string "1", asks the configured HR passport service
 * for a menu target for the current user and writes it as a link. Any other switch value leaves
 * the response without output from this code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using NetCMS.API.PDO;
using VelmeRia.Manage;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Data.SqlClient;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.Inc.Ajax
{
    public class gethrMenu : BasePage
    {
        protected int UserID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The user ID from GetUserID is sent to the remote service as a query parameter.
            UserID = GetUserID();

            // Caching is turned off so each request fetches a fresh link.
            Response.CacheControl = "no-cache";
              
            getMenu();
        }
        protected void getMenu()
        {
            if (UiConfig.HrSwitch == "1")
            {
                // The request URL is HrPassPortURL plus "?Type=Menu&UserID=" and the ID, for
                // example "...?Type=Menu&UserID=42".
                WebRequest wReq = WebRequest.Create(UiConfig.HrPassPortURL + "?Type=Menu&UserID=" + UserID);

                wReq.Credentials = CredentialCache.DefaultCredentials;
                // The call blocks until the remote service answers, and any network or HTTP error
                // propagates out of the page.
                WebResponse wResp = wReq.GetResponse();
                System.IO.Stream wRespStrm = wResp.GetResponseStream();
                System.IO.StreamReader responseReader = new System.IO.StreamReader(wRespStrm);
                string sResponse = responseReader.ReadToEnd();
                responseReader.Close();
                wResp.Close();

                // The whole response body becomes the href, with nothing trimmed or encoded, and
                // Response.End stops the page after the link.
                Response.Write("<a href=\"" + sResponse + "\">人才</a>");  
                Response.End();
            }
        }
    }
}
