using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Friends' movies, playing and posters, the buy-friend game and its rankings (jobs 70-72, 81-82).
    /// Movies are put in by SQL through the SQL Server stand-in (the admin pages are another area).
    /// </summary>
    public class MovieGameTests
    {
        static object Sql(string sql, params object[] values)
        {
            using (var cn = new SqlConnection(VelmeRia.Config.DBConfig.CnString))
            {
                cn.Open();
                var cmd = new SqlCommand(sql, cn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        static int Id(Browser b)
        {
            return Convert.ToInt32(Sql("select UserID from NT_User where Email=@p0", b.Email));
        }

        static void MakeFriends(Browser a, Browser b)
        {
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(b).ToString());
            object rid = Sql("select max(id) from NT_Request where Demander=@p0 and Receiver=@p1", Id(a), Id(b));
            b.Post("/user/friend/friendAjax.aspx", "Option", "Accept", "RID", rid.ToString());
        }

        static string Movie(string title, string server, string urls)
        {
            Sql("insert into NT_Movie(Title,Director,Billing,YearOnShow,Gut,PosterFile,zt_dy,zt_url) values(@p0,N'导演',N'演员',2001,N'剧情',N'',@p1,@p2)", title, server, urls);
            return Sql("select MovieID from NT_Movie where Title=@p0", title).ToString();
        }

        static string Stamp() { return DateTime.Now.ToString("HHmmssfff"); }

        /// <summary>
        /// Posts a WebForms page back as multipart/form-data with one file (the shared Browser posts url-encoded only).
        /// </summary>
        static string PostFile(Browser b, string path, string field, string fileName, byte[] data, params string[] form)
        {
            var content = new MultipartFormDataContent();
            foreach (Match m in Regex.Matches(b.Get(path), "<input[^>]*type=\"hidden\"[^>]*>"))
                content.Add(new StringContent(System.Net.WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value)),
                    Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value);
            for (int i = 0; i < form.Length; i += 2) content.Add(new StringContent(form[i + 1]), form[i]);
            content.Add(new ByteArrayContent(data), field, fileName);
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies }))
                return client.PostAsync(Site.Url(path), content).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void FriendsMoviesMyListAndRanking()
        {
            Browser a = Site.NewMember("fm"), b = Site.NewMember("fm");
            string seen = "看过" + Stamp(), want = "想看" + Stamp();
            string id = Movie(seen, "youku", "http://v.example/1"), id2 = Movie(want, "youku", "http://v.example/2");
            a.Get("/Inc/MovieAjax.aspx?Action=SaveScore&Score=5&movieid=" + id);
            a.Get("/Inc/MovieAjax.aspx?Action=Save&movieid=" + id + "&Content=" + Uri.EscapeDataString("真好看"));
            a.Get("/Inc/MovieAjax.aspx?Action=Think&movieid=" + id2);

            string mine = a.Get("/user/Movie/MyMovie.aspx");
            Assert.Contains("我看过的电影 (<span id=\"span_MCnt\">1</span>)", mine);
            Assert.Contains("真好看", mine);
            Assert.Contains("rate-star5", mine);
            Assert.Contains("我想看的 (<span id=\"span_ThinkCnt\">1</span>)", mine);
            Assert.Contains(want, mine);

            Assert.DoesNotContain(a.Name + "</a> 看过", b.Get("/user/Movie/FriendMovie.aspx"));
            MakeFriends(a, b);
            string friends = b.Get("/user/Movie/FriendMovie.aspx");
            Assert.Contains(a.Name + "</a> 看过", friends);
            Assert.Contains("真好看", friends);
            Assert.Contains(want, friends);

            string top = b.Get("/user/Movie/TopFriend.aspx");
            Assert.Matches(">" + a.Name + "</a></td>\\s*<td><div[^>]*width:250px;", top);
            Assert.DoesNotContain(">" + b.Name + "</a>", top);
        }

        [Fact]
        public void PlayMovieOnlineFromItsServer()
        {
            Browser a = Site.NewMember("pm");
            string title = "播放" + Stamp();
            string id = Movie(title, "youku", "第一集$http://v.example/1");
            Sql("update NT_Movie set zt_dy1=N'media', zt_url1=N'http://v.example/1.wmv' where MovieID=" + id);
            Assert.Contains("showDivMovie('" + id + "','','http://v.example/1')", a.Get("/user/Movie/Movie.aspx?ID=" + id));

            string play = a.Get("/Inc/Ajax/playmovie.aspx?ID=" + id + "&QURL=" + Uri.EscapeDataString("http://v.example/1"));
            Assert.Contains("正在播放：" + title, play);
            Assert.Contains("<iframe src=\"/inc/ajax/play.html?http://v.example/1,youku\"", play);
            string second = a.Get("/Inc/Ajax/playmovie.aspx?ID=" + id + "&p=1&QURL=" + Uri.EscapeDataString("http://v.example/1.wmv"));
            Assert.Contains("<param name=\"filename\" value=\"http://v.example/1.wmv\">", second);
            // 没有第二个服务器的影片: 播放区为空
            Sql("update NT_Movie set zt_dy1=N'' where MovieID=" + id);
            Assert.Contains("<div class=\"moviecontent\"></div>", a.Get("/Inc/Ajax/playmovie.aspx?ID=" + id + "&p=1&QURL=x"));
        }

        [Fact]
        public void UploadPosterWaitsForAdmin()
        {
            Browser a = Site.NewMember("up");
            string id = Movie("海报" + Stamp(), "youku", "http://v.example/1");
            string page = "/user/Movie/Upload.aspx?ID=" + id;
            string name = "p" + Stamp() + ".gif";
            byte[] gif = Convert.FromBase64String("R0lGODlhAQABAAAAACwAAAAAAQABAAACAkQBADs=");

            Assert.Contains("文件类型不允许", PostFile(a, page, "upfile", "poster.txt", new byte[] { 65 }, "Button1", "上传"));
            Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from NT_MoviePoster where MovieID=@p0", id)));

            Assert.Contains("上传成功!等待管理员审核", PostFile(a, page, "upfile", name, gif, "Button1", "上传"));
            string file = "/UserFiles/" + Id(a) + "/Movie/" + name;
            Assert.Equal(file, Sql("select FileName from NT_MoviePoster where MovieID=@p0 and UserID=@p1", id, Id(a)));
            a.Get(file);
            Assert.Equal(System.Net.HttpStatusCode.OK, a.Status);
        }
    }
}
