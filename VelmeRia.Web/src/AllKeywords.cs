/*
 * Writes the string returned by Ads.AllKeywords as the whole response body on each request, then
 * ends the response so no page markup follows it.
 */
using System;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

using System.Web.Security; 
using System.Web.UI;  
using System.Web.UI.HtmlControls;  
using System.Data.SqlClient;

namespace VelmeRia.Web
{
    public class AllKeywords : System.Web.UI.Page
    {         
        protected void Page_Load(object sender, EventArgs e)
        {
            Ads dal = new Ads();
            string AllKeywords = dal.AllKeywords();

            Response.Write(AllKeywords);
            Response.End();

        }        
    }
}
