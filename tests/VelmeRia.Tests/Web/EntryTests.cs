/*
 * Checks registration through the confirmation mail, plus login and logout, judging login by the
 * SnsUserToken cookie that Token reads.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace VelmeRia.Tests.Web
{
    public class EntryTests
    {
        static string Token(Browser b)
        {
            // Reads the token= value from the SnsUserToken cookie held for the site base URL. No
            // cookie or no token gives the empty string, so empty means logged out.
            Cookie c = b.Cookies.GetCookies(new System.Uri(Site.BaseUrl))["SnsUserToken"];
            return c == null ? "" : Regex.Match(c.Value, "token=([^&]*)").Groups[1].Value;
        }

        [Fact]
        public void RegisterMailsConfirmLinkThatLogsIn()
        {
            var b = new Browser { Email = "reg" + System.DateTime.Now.Ticks + "@example.com", Name = "reg" + System.DateTime.Now.Ticks, Password = "secret" };
            b.Post("/Register.aspx", "Register", "Submit", "TxtEmail", b.Email, "TxtName", b.Name, "TxtPassword", b.Password, "SlctProvince", "1", "SlctCity", "7");
            string mail = Site.MailTo(b.Email);
            string link = Regex.Match(mail, "href=\"([^\"]*RegVerify\\.aspx\\?r=[^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", link);
            // The link is HTML-encoded in the mail, so entities such as &amp; are decoded before
            // following it.
            b.Get(WebUtility.HtmlDecode(link));
            Assert.NotEqual("", Token(b));
        }

        [Fact]
        public void LoginChecksPasswordAndLogoutClearsToken()
        {
            Browser b = Site.NewMember();
            Assert.NotEqual("", Token(b));
            b.Get("/user/logout.aspx");
            // Logout sends SnsUserToken with an empty value.
            Assert.Contains("SnsUserToken=;", b.SetCookie);
            var other = new Browser { Email = b.Email };
            // A new browser holding only the email logs in: a wrong password gets the error and no
            // token, while the right one gets a script redirect and a token.
            Assert.Contains("密码错误", other.Login("not-" + b.Password));
            Assert.Equal("", Token(other));
            Assert.Contains("window.top.location.href", other.Login(b.Password));
            Assert.NotEqual("", Token(other));
        }
    }
}
