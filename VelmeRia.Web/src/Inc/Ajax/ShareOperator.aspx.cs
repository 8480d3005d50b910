/*
 * Saves one share record for the signed-in user when a request arrives with a non-empty "action"
 * query value. The share fields come from the query string, ShareType picks the share kind and
 * whether a link is stored, and Share.Add writes the record. The reply body is only the text
 * "SaveSharesuccess" or "SaveSharefail", and then the response is ended. A request without an
 * action value produces no output from Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;


namespace VelmeRia.Web.Inc.Ajax
{
    public class ShareOperator : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string setAction = Request.QueryString["action"];
            // The action's value is not otherwise checked, so any non-empty text starts the save.
            if (setAction != string.Empty && setAction != null)
            { 
                string sFriendIDGroup = Request.QueryString["sFriendIDGroup"];
                string ShareType = Request.QueryString["ShareType"];
                string ShareUrl = Request.QueryString["ShareUrl"];
                string stitle = Request.QueryString["stitle"];
                string scontent = Request.QueryString["scontent"];
                string shareID = Request.QueryString["shareID"];

                ShareInfo _shareInfo = new ShareInfo();
                
                Share _shareOperator = new Share();

                _shareInfo.UserID = UserID; //all

                _shareInfo.Title = stitle;//all

                _shareInfo.Description = scontent;//all

                _shareInfo.Url = string.Empty;//all
                // Convert.ToInt32 gives 0 when shareID is absent (null) and throws FormatException
                // on non-numeric text.
                _shareInfo.CaseID =Convert.ToInt32(shareID);//all
                // Only codes "1" to "7" are mapped, and any other value leaves ShareType as
                // ShareInfo's default. Only code "1" stores a link; the other kinds keep the empty
                // Url and the shareID case number.
                switch (ShareType)
                { 
                    case "1":
                        _shareInfo.ShareType = EnumShareType.Pure;
                        if (!ShareUrl.StartsWith("http://") && !ShareUrl.StartsWith("https://"))
                        {
                            ShareUrl = "http://" + ShareUrl;
                        }
                        _shareInfo.Url = ShareUrl;
                        // Plain link shares point at no case, so the case number set above is
                        // replaced with 0.
                        _shareInfo.CaseID = 0;
                        break;
                    case "2":
                        _shareInfo.ShareType = EnumShareType.Profile;
                        break;
                    case "3":
                        _shareInfo.ShareType = EnumShareType.Users;
                        break;
                    case "4":
                        _shareInfo.ShareType = EnumShareType.Case;
                        break;
                    case "5":
                        _shareInfo.ShareType = EnumShareType.Groups;
                        break;
                    case "6":
                        _shareInfo.ShareType = EnumShareType.Spaces;
                        break;
                    case "7":
                        _shareInfo.ShareType = EnumShareType.SpaceAlbum;
                        break;
                }

                _shareInfo.IsLock = EnumIsLock.No;

                _shareInfo.PostTime = DateTime.Now;

                _shareInfo.PostIP = Public.GetClientIP();

                _shareInfo.Comments = 0;

                _shareInfo.Privacy = EnumPrivacy.ShareSelf;
                // Any positive return from Add counts as success; zero or a negative value sends
                // the failure marker.
                if (_shareOperator.Add(_shareInfo) > 0)
                {
                    Response.Write("SaveSharesuccess");
                    // Ending the response here stops the rest of the page from running, so the
                    // caller receives only the marker text.
                    Response.End();
                }
                else
                {
                    Response.Write("SaveSharefail");
                    Response.End();
                   
                }
            }
        }
    }
}
