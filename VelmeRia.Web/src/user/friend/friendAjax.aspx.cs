/*
 * Handles friend actions posted by client script and answers with "1" or "0". The posted Option
 * field picks the action. Greet, Delete and ApplyFrd use FriendID, while Accept and Refuse use RID
 * together with a reply value. "1" is written once the business call returns, and "0" when it
 * throws, for example on a missing or non-numeric id. An unknown Option, or none at all, writes
 * nothing. The response is then ended so no page markup follows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
namespace VelmeRia.Web.user.friend
{
	public partial class friendAjax : UserPage
	{
        protected void Page_Load(object sender, EventArgs e)
        {
            // A plain script POST without view state fields is not a postback, so it reaches this
            // branch.
            if (!IsPostBack)
            {
                if (Request.Form["Option"] != null)
                {
                    VelmeRia.BLL.User.Friend Frd = new VelmeRia.BLL.User.Friend();
                    string Type = Request.Form["Option"];
                    try
                    {
                        switch (Type)
                        {
                            case "Greet":
                                // Return values from the Friend calls are ignored; "1" only means
                                // no exception was thrown.
                                Frd.Greet(UserID, int.Parse(Request.Form["FriendID"]));
                                Response.Write("1");
                                break;
                            case "Delete":
                                Frd.Diffidation(UserID, int.Parse(Request.Form["FriendID"]));
                                Response.Write("1");
                                break;
                            case "ApplyFrd":
                                Frd.Request(UserID, int.Parse(Request.Form["FriendID"]));
                                Response.Write("1");
                                break;
                            case "Accept":
                                // Accept and Refuse take the request id, not a user id.
                                Frd.Response(UserID, int.Parse(Request.Form["RID"]), EnumReply.Accept, string.Empty);
                                Response.Write("1");
                                break;
                            case "Refuse":
                                Frd.Response(UserID, int.Parse(Request.Form["RID"]), EnumReply.Refuse, string.Empty);
                                Response.Write("1");
                                break;
                        }
                    }
                    catch
                    {
                        Response.Write("0");
                    }
                }
                // Ends every non-postback request here, including ones with no Option, so the page
                // markup is never rendered.
                Response.End();
            }
        }
    }
}
