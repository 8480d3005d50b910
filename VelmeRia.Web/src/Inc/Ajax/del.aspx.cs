/*
 * Deletes a private letter over AJAX. Type selects the outbox (OutLett, passed to Letter.Del as 0)
 * or the inbox (InLett, passed as 1), ID names the letter, and the signed-in user's id goes along.
 * The Del result is written as plain text, or 0 when Type matches neither case.
 */
using System;
namespace VelmeRia.Web.Inc.Ajax
{
    public class DelAjax : VelmeRia.Web.UI.Page.UserPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
            StartDel();
		}

        protected void StartDel()
        {
            string Type = Request.QueryString["Type"];
            string ID = Request.QueryString["ID"];
            int pri = Convert.ToInt32(ID);
            int returnValues = 0;

            switch (Type)
            {
                case "OutLett":
                    VelmeRia.BLL.User.Letter Ol = new VelmeRia.BLL.User.Letter();
                    returnValues = Ol.Del(0, pri, UserID);
                    break;

                case "InLett":
                    VelmeRia.BLL.User.Letter Il = new VelmeRia.BLL.User.Letter();
                    returnValues = Il.Del(1, pri, UserID);
                    break;
            }

            Response.Write(returnValues.ToString());
            Response.End();
        }

	}
}
