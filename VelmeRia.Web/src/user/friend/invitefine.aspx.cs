/*
 * Processes the friend-invitation form. It reads the posted address list and note, masks a
 * filtered word in the note, passes both to InviteFriends, and turns the returned
 * address-to-status map into HTML headings stored in rest. DataBind is then called so the page's
 * binding expressions pick up rest.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using VelmeRia.Manage;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.BLL;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.friend
{
	public class invitefine : Web.UI.Page.UserPage
	{
        protected HtmlGenericControl pagetitle;

		protected void Page_Load(object sender, EventArgs e)
        {
            string TxtEmails = Request.Form["TxtEmails"];
            // A missing or whitespace-only address field yields only the error heading.
            if (TxtEmails == null || TxtEmails.Trim() == string.Empty)
            {
                rest = "<h3>Email不能为空</h3>";
                this.DataBind();
            }
            else
            {
                string TxtExtraNote = Request.Form["TxtExtraNote"];
                // Every occurrence of the string CheckKey returns is replaced with ***; "" means
                // nothing matched.
                string key = VelmeRia.Common.Public.CheckKey(TxtExtraNote, true);
                if (key != "")
                {
                    TxtExtraNote = TxtExtraNote.Replace(key, "***");
                }
                VelmeRia.BLL.User.Friend Fri = new VelmeRia.BLL.User.Friend();

                bool InviteAgain = false;
                // Only ReVite equal to "1" asks InviteFriends to invite already-invited addresses
                // again.
                if (Request.Form["ReVite"] == "1") InviteAgain = true;

                Dictionary<string, int> str_dic = Fri.InviteFriends(UserID, UserName, TxtEmails, TxtExtraNote, InviteAgain);
                foreach (KeyValuePair<string, int> kvp in str_dic)
                {
                    rest += "\r\n<h3>\r\n";
                    // Status 0 means the invitation was sent, 1 already registered, 2 already
                    // invited, and 3 and 4 failed; any other code leaves the heading with only the
                    // invitation-record link.
                    switch (kvp.Value)
                    {
                        case 0:
                            rest += "成功向以下 Email 地址发送邀请 ";
                            break;
                        case 1:
                            rest += "该 Email 地址已经注册本站 ";
                            break;
                        case 2:
                            rest += "该 Email 地址已被邀请了 ";
                            break;
                        case 3:
                            rest += "向 Email 地址发送邀请失败 ";
                            break;
                        case 4:
                            rest += "向 Email 地址发送邀请失败,邮件发送失败 ";
                            break;
                    }
                    rest += "<a href=\"inviterec.aspx?a=pending\">查看邀请记录 &raquo;</a></h3>\r\n";
                    rest += "<ul>\r\n<li><strong></strong>";
                    // The address is shown between &lt; and &gt;, so it appears as <address>.
                    rest += "&lt;" + kvp.Key + "&gt;</li>\r\n";
                    rest += "</ul>\r\n";
                }
                this.DataBind();
            }
        }

        /// <summary>
        /// Starts empty and gets one block appended for each returned address.
        /// </summary>
        protected string rest = string.Empty;
	}
}
