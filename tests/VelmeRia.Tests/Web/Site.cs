using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// A browser against the started site (scripts/start.sh): keeps its own cookies, follows redirects.
    /// </summary>
    public class Browser
    {
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;
        public HttpStatusCode Status;
        public Uri Url;
        public string SetCookie;
        public string Email, Name, Password;

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(Site.Url(path)).Result);
        }

        public string Post(string path, params string[] form)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < form.Length; i += 2) pairs.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            return Read(client.PostAsync(Site.Url(path), new FormUrlEncodedContent(pairs)).Result);
        }

        /// <summary>
        /// Posts a WebForms page back: the hidden fields of the last GET of that page, plus the given fields.
        /// </summary>
        public string PostBack(string path, params string[] form)
        {
            List<string> fields = HiddenFields(Get(path), form);
            fields.AddRange(form);
            return Post(path, fields.ToArray());
        }

        /// <summary>
        /// Posts a page's form with a file (multipart), as PostBack does; no file when file is null.
        /// </summary>
        public string PostFile(string path, string fileField, string fileName, byte[] file, params string[] form)
        {
            List<string> fields = HiddenFields(Get(path), form);
            fields.AddRange(form);
            var content = new MultipartFormDataContent();
            for (int i = 0; i < fields.Count; i += 2) content.Add(new StringContent(fields[i + 1]), fields[i]);
            if (file != null) content.Add(new ByteArrayContent(file), fileField, fileName);
            return Read(client.PostAsync(Site.Url(path), content).Result);
        }

        /// <summary>
        /// Name and value of each hidden input of the page that the form does not set itself.
        /// </summary>
        static List<string> HiddenFields(string page, string[] form)
        {
            var fields = new List<string>();
            foreach (Match m in Regex.Matches(page, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                string value = Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
                if (name != "" && Array.IndexOf(form, name) % 2 != 0) { fields.Add(name); fields.Add(WebUtility.HtmlDecode(value)); }
            }
            return fields;
        }

        string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Url = response.RequestMessage.RequestUri;
            System.Collections.Generic.IEnumerable<string> sc;
            SetCookie = response.Headers.TryGetValues("Set-Cookie", out sc) ? string.Join("\n", sc) : "";
            return response.Content.ReadAsStringAsync().Result;
        }
    }

    public static class Site
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        /// <summary>The checkout's root folder (the one holding VelmeRia.sln).</summary>
        public static readonly string Root = FindRoot();
        static readonly string root = Root;
        static int counter;

        public static string Url(string path) { return path.StartsWith("http") ? path : BaseUrl + path; }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "VelmeRia.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// The newest message the mail stand-in stored for this address, body decoded.
        /// </summary>
        public static string MailTo(string email)
        {
            string dir = Path.Combine(root, ".run", "mail");
            for (int i = 0; i < 40; i++)
            {
                foreach (string f in Directory.GetFiles(dir, "*.eml").OrderByDescending(x => x))
                {
                    string text = File.ReadAllText(f);
                    if (text.IndexOf("To: " + email, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    int body = text.IndexOf("\r\n\r\n");
                    string b = text.Substring(body + 4);
                    return text.Contains("Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(b.Replace("\r\n", ""))) : b;
                }
                Thread.Sleep(250);
            }
            return null;
        }

        /// <summary>
        /// A new member: registered on /Register.aspx, confirmed by the link of the mail, logged in.
        /// </summary>
        public static Browser NewMember(string prefix = "m")
        {
            string id = prefix + DateTime.Now.ToString("HHmmssfff") + Interlocked.Increment(ref counter);
            var b = new Browser { Email = id + "@example.com", Name = id, Password = "pw" + id };
            b.Post("/Register.aspx", "Register", "Submit", "TxtEmail", b.Email, "TxtName", b.Name, "TxtPassword", b.Password, "SlctProvince", "1", "SlctCity", "7");
            string link = Regex.Match(MailTo(b.Email) ?? "", "href=\"([^\"]*RegVerify[^\"]*)\"").Groups[1].Value;
            b.Get(WebUtility.HtmlDecode(link));
            b.Login(b.Password);
            return b;
        }

        /// <summary>
        /// One value from the site's database (through the SQL Server stand-in); values bind to @p0, @p1, ...
        /// </summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(VelmeRia.Config.DBConfig.CnString))
            {
                cn.Open();
                var cmd = new System.Data.SqlClient.SqlCommand(sql, cn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        public static int Id(Browser b)
        {
            return Convert.ToInt32(Sql("select UserID from NT_User where Email=@p0", b.Email));
        }

        /// <summary>
        /// a asks b on friendAjax, b accepts that request.
        /// </summary>
        public static void MakeFriends(Browser a, Browser b)
        {
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(b).ToString());
            object rid = Sql("select max(id) from NT_Request where Demander=@p0 and Receiver=@p1", Id(a), Id(b));
            b.Post("/user/friend/friendAjax.aspx", "Option", "Accept", "RID", rid.ToString());
        }

        public static string Stamp() { return DateTime.Now.ToString("HHmmssfff"); }

        /// <summary>The href of a page's pager link to its second page.</summary>
        public static string SecondPageLink(string page)
        {
            return WebUtility.HtmlDecode(Regex.Match(page, "href=\"([^\"]*Page=2)\"").Groups[1].Value);
        }

        public static string Login(this Browser b, string password)
        {
            return b.Post("/user/login.aspx", "TxtLogEmail", b.Email, "TxtLogPassword", password);
        }
    }
}
