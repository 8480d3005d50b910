/*
 * Builds the signed-in user's invite registration link and flags a re-invite when a non-blank
 * value arrives in the r query parameter. The user ID, a configured separator and five random
 * characters are DES-encrypted with the configured key and IV. The result is URL-encoded into an
 * InviteReg.aspx link, and DataBind passes the fields to the markup.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.friend
{
    public partial class invite : UserPage
    {
        protected string sitenm = VelmeRia.Config.UiConfig.SiteName;
        protected string eml = string.Empty;
        protected string inviteurl = string.Empty;
        /// <summary>
        /// Set to 1 only when r holds non-whitespace text.
        /// </summary>
        protected int reinvt = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["r"] != null)
            {
                eml = Request.QueryString["r"];

                if (eml.Trim() != string.Empty)
                    reinvt = 1;

            }
            // The random suffix changes the plaintext on each load, so the token differs between
            // requests.
            string key = UserID.ToString() + SecretConfig.InviteSeparator + Rand.Str(5);
            string cipherText = string.Empty;
            do
            {
                cipherText = DES.Encrypt(key, SecretConfig.InviteKey, SecretConfig.InviteIV);
            }
            while (cipherText.IndexOf("+") > -1);
            // The cipher text is URL-encoded before it goes into the query string.
            inviteurl = UiConfig.RootUrl + "/InviteReg.aspx?a=urlreg&r=" + Input.URLEncode(cipherText);
            this.DataBind();
        }
        
    }
}
