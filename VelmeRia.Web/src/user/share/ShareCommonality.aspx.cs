/*
 * Builds the fields a share form shows, using the type, title, Id, url and content query values.
 * The type picks a title prefix and a link type, and these feed the linkto address. A missing or
 * empty type writes an error text and ends the response. The url becomes a "details" link only
 * when IsWebLink accepts it, and it is attribute-encoded before it goes into the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.share
{
    public partial class ShareCommonality : UserPage
    {
        public string ShareType = string.Empty;
        public string sTitle = string.Empty;
        public string sTitle1 = string.Empty;
        public string shareID = string.Empty;
        public string Url = string.Empty;
        public string ShareContent = string.Empty;
        public int sUserID = 0;
        public string linkto = string.Empty;
        public string SourceURL = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            sUserID = UserID;
            ShareType = Request.QueryString["type"];
            sTitle = Request.QueryString["title"];
            shareID = Request.QueryString["Id"];
            Url = Request.QueryString["url"];
            // A url that fails IsWebLink leaves SourceURL empty, so no details link is shown.
            if (Url != string.Empty && Url != null && IsWebLink(Url))
            {
                SourceURL = "<a href=\"" + HttpUtility.HtmlAttributeEncode(Url) + "\">详细...</a>";
            }
            ShareContent = Request.QueryString["content"];
            string linkUserID = Request.QueryString["linkUserID"];
            // Every branch of the switch overwrites this default.
            string LinkType = "1";
            if (ShareType != string.Empty && ShareType != null)
            {
                // Types "1" to "6" keep their own value as LinkType. Any other non-empty value,
                // such as "9", gets the "other" prefix and LinkType "7".
                switch (ShareType)
                {
                    case "1":
                        sTitle1 = "分享网页：" + sTitle;
                        LinkType = "1";
                        break;
                    case "2":
                        sTitle1 = "分享照片：" + sTitle;
                        LinkType = "2";
                        break;
                    case "3":
                        sTitle1 = "分享相册：" + sTitle;
                        LinkType = "3";
                        break;
                    case "4":
                        sTitle1 = "分享日志：" + sTitle;
                        LinkType = "4";
                        break;
                    case "5":
                        sTitle1 = "分享视频：" + sTitle;
                        LinkType = "5";
                        break;
                    case "6":
                        sTitle1 = "分享朋友：" + sTitle;
                        LinkType = "6";
                        break;
                    default:
                        sTitle1 = "分享其他：" + sTitle;
                        LinkType = "7";
                        break;
                }
                // linkto always carries userid=1, and shareID is inserted as received.
                linkto = "/user/share/LinkTo.aspx?Id=" + shareID + "&type=" + LinkType + "&userid=1";
            }
            else
            {
                // Response.End stops the page right after the error text.
                Response.Write("错误参数!!");
                Response.End();
            }
        }

        /// <summary>
        /// An absolute URI passes only with an http or https scheme. Anything else passes only if
        /// it parses as a relative URI and contains no colon, so "mailto:x" fails on its scheme.
        /// </summary>
        private static bool IsWebLink(string link)
        {
            Uri uri;
            if (Uri.TryCreate(link, UriKind.Absolute, out uri))
            {
                return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
            }
            return Uri.TryCreate(link, UriKind.Relative, out uri) && link.IndexOf(':') < 0;
        }
    }
}
