/*
 * Writes the intro text of one CarClubAreaIntro record, chosen by the "id" query value, straight
 * into the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.Inc.Ajax
{
    public class getCarIntro : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];
            if (id != null && id != "")
            {
                VelmeRia.BLL.User.CarClubAreaIntro car = new CarClubAreaIntro();
                VelmeRia.Model.CarClubAreaIntroInfo cmodel = new CarClubAreaIntroInfo();
                // Convert.ToInt32 throws on a non-numeric id such as "abc". A missing or empty id
                // skips the lookup and writes nothing.
                cmodel = car.Info(Convert.ToInt32(id));
                Response.Write(cmodel.Intro);
            }
        }
    }
}
