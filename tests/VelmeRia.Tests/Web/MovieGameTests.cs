/*
 * Drives the running site end to end through Browser sessions, and seeds or reads its database
 * through Site.Sql, covering movie lists, friends' movie pages, flash games, online playing,
 * poster upload and the buy-friend game. Each test makes fresh members with NewMember. Movie
 * inserts movie rows directly, and callers add Stamp() to each title so the lookup by title finds
 * the new row. The buy-friend tests share JoinAndBuy, which befriends two players, has both join,
 * then lets the first buy the second. It returns the random bonus so that the cash and profit
 * checks can add it in. Prop reads one column of a player's game row.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static VelmeRia.Tests.Web.Site;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Friends' movies, playing and posters, the buy-friend game and its rankings.
    /// Movies are put in by SQL through the SQL Server stand-in (the admin pages are another area).
    /// </summary>
    public class MovieGameTests
    {

        /// <summary>
        /// Only title, server and URLs vary; the other columns are fixed. The id is read back by
        /// title, so a title shared with an older row could return that row's id.
        /// </summary>
        static string Movie(string title, string server, string urls)
        {
            Sql("insert into NT_Movie(Title,Director,Billing,YearOnShow,Gut,PosterFile,zt_dy,zt_url) values(@p0,N'导演',N'演员',2001,N'剧情',N'',@p1,@p2)", title, server, urls);
            return Sql("select MovieID from NT_Movie where Title=@p0", title).ToString();
        }

        static int Prop(Browser b, string column)
        {
            return Convert.ToInt32(Sql("select " + column + " from Nt_Sell_Property where UserID=@p0", Id(b)));
        }

        /// <summary>
        /// Friends a and b join the game; a buys b. Returns the money a picked up on the way (the code's random bonus).
        /// </summary>
        static int JoinAndBuy(Browser a, Browser b, string nickname)
        {
            // Both players must be friends before joining, and both must join before the buy call.
            MakeFriends(a, b);
            a.PostBack("/user/buyfriend/index.aspx", "joingame", "加入游戏");
            b.PostBack("/user/buyfriend/index.aspx", "joingame", "加入游戏");
            string bought = a.Post("/Inc/Ajax/BuyFriend/op.aspx?action=BuyFriend", "r", Id(b).ToString(), "nickname", nickname);
            // StartsWith is used because the reply can go on after the success text, for example
            // with the bonus message matched below.
            Assert.StartsWith("买入" + b.Name + "成功", bought);
            Match pick = Regex.Match(bought, "捡到了(\\d+)块钱");
            // If the reply has no bonus text, this returns 0, so the sums in the callers stay
            // exact.
            return pick.Success ? int.Parse(pick.Groups[1].Value) : 0;
        }

        [Fact]
        public void FriendsMoviesMyListAndRanking()
        {
            Browser a = Site.NewMember("fm"), b = Site.NewMember("fm");
            string seen = "看过" + Stamp(), want = "想看" + Stamp();
            string id = Movie(seen, "youku", "http://v.example/1"), id2 = Movie(want, "youku", "http://v.example/2");
            // a gives the first movie a score of 5 and a review, and marks the second as wanted.
            // The assertions below check the five-star class and a count of 1 for each list.
            a.Get("/Inc/MovieAjax.aspx?Action=SaveScore&Score=5&movieid=" + id);
            a.Get("/Inc/MovieAjax.aspx?Action=Save&movieid=" + id + "&Content=" + Uri.EscapeDataString("真好看"));
            a.Get("/Inc/MovieAjax.aspx?Action=Think&movieid=" + id2);

            string mine = a.Get("/user/Movie/MyMovie.aspx");
            Assert.Contains("我看过的电影 (<span id=\"span_MCnt\">1</span>)", mine);
            Assert.Contains("真好看", mine);
            Assert.Contains("rate-star5", mine);
            Assert.Contains("我想看的 (<span id=\"span_ThinkCnt\">1</span>)", mine);
            Assert.Contains(want, mine);

            // Before the friendship exists, a's activity must not show on b's friends' movie page.
            // This proves that the later match comes from MakeFriends.
            Assert.DoesNotContain(a.Name + "</a> 看过", b.Get("/user/Movie/FriendMovie.aspx"));
            MakeFriends(a, b);
            string friends = b.Get("/user/Movie/FriendMovie.aspx");
            Assert.Contains(a.Name + "</a> 看过", friends);
            Assert.Contains("真好看", friends);
            Assert.Contains(want, friends);

            string top = b.Get("/user/Movie/TopFriend.aspx");
            // a's row must be followed by a cell holding a div styled with width 250px. b, who
            // views the page, is not listed.
            Assert.Matches(">" + a.Name + "</a></td>\\s*<td><div[^>]*width:250px;", top);
            Assert.DoesNotContain(">" + b.Name + "</a>", top);
        }

        [Fact]
        public void WantCountsOnceAfterNewLogin()
        {
            Browser a = Site.NewMember("wm");
            string id = Movie("想看" + Stamp(), "youku", "http://v.example/1");
            a.Get("/Inc/MovieAjax.aspx?Action=Think&movieid=" + id);
            // A new Browser has an empty cookie container, so this is a separate session for the
            // same account.
            var again = new Browser { Email = a.Email };
            again.Login(a.Password);
            Assert.Contains("movie-wannasee", again.Get("/user/Movie/Movie.aspx?ID=" + id));
            // 已想看: 再点一次是取消, 不再计一次
            Assert.EndsWith("|False", again.Get("/Inc/MovieAjax.aspx?Action=Think&movieid=" + id));
            // The first Think raised Wanna and the second took it back, so the count ends at 0
            // rather than 2.
            Assert.Equal(0, Convert.ToInt32(Sql("select Wanna from NT_Movie where MovieID=@p0", id)));
        }

        [Fact]
        public void FlashGamesListFilterSearchAndPlay()
        {
            // These rows are not inserted by the test; they must already exist. Without them,
            // ToString on the null result throws.
            string sort = Sql("select ID from NT_GameClass where ParentID=0 and Name=N'益智'").ToString();
            string game = Sql("select ID from NT_Game where flashname=N'五子棋'").ToString();
            var guest = new Browser();
            Assert.Contains("showchild('" + sort + "')\">益智", guest.Get("/user/game/index.aspx"));
            // The q parameter limits the list to one class, so the racing game drops out. The s
            // parameter searches names by substring and brings it back.
            string puzzles = guest.Get("/user/game/index.aspx?q=" + sort);
            Assert.Contains("play(" + game + ")\">五子棋", puzzles);
            Assert.DoesNotContain(">赛车<", puzzles);
            Assert.Contains(">赛车<", guest.Get("/user/game/index.aspx?s=" + Uri.EscapeDataString("赛")));
            Assert.Contains("<embed src='/upload/game/wuziqi.swf'", Site.NewMember("gm").Get("/Inc/Ajax/player.aspx?ID=" + game));
            // The swf file itself must be served, not only the embed tag that points to it.
            guest.Get("/upload/game/wuziqi.swf");
            Assert.Equal(System.Net.HttpStatusCode.OK, guest.Status);
        }

        [Fact]
        public void PlayMovieOnlineFromItsServer()
        {
            Browser a = Site.NewMember("pm");
            string title = "播放" + Stamp();
            // The URL field holds label$url. The movie page passes only the part after $ to
            // showDivMovie.
            string id = Movie(title, "youku", "第一集$http://v.example/1");
            Sql("update NT_Movie set zt_dy1=N'media', zt_url1=N'http://v.example/1.wmv' where MovieID=" + id);
            Assert.Contains("showDivMovie('" + id + "','','http://v.example/1')", a.Get("/user/Movie/Movie.aspx?ID=" + id));

            string play = a.Get("/Inc/Ajax/playmovie.aspx?ID=" + id + "&QURL=" + Uri.EscapeDataString("http://v.example/1"));
            Assert.Contains("正在播放：" + title, play);
            Assert.Contains("<iframe src=\"/inc/ajax/play.html?http://v.example/1,youku\"", play);
            // p=1 selects the second server. For media, the player is given the URL through a
            // filename param.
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

            // A .txt name is rejected, and the count below confirms that no poster row was written
            // for it.
            Assert.Contains("文件类型不允许", a.PostFile(page, "upfile", "poster.txt", new byte[] { 65 }, "Button1", "上传"));
            Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from NT_MoviePoster where MovieID=@p0", id)));

            Assert.Contains("上传成功!等待管理员审核", a.PostFile(page, "upfile", name, gif, "Button1", "上传"));
            // The stored path is built from the uploader's user id and the posted file name.
            string file = "/UserFiles/" + Id(a) + "/Movie/" + name;
            Assert.Equal(file, Sql("select FileName from NT_MoviePoster where MovieID=@p0 and UserID=@p1", id, Id(a)));
            a.Get(file);
            Assert.Equal(System.Net.HttpStatusCode.OK, a.Status);
        }

        [Fact]
        public void BuyFriendGameMovesPriceAndOwner()
        {
            Browser a = Site.NewMember("bf"), b = Site.NewMember("bf");
            Assert.Contains("加入游戏", a.Get("/user/buyfriend/index.aspx"));
            string op = "/Inc/Ajax/BuyFriend/op.aspx?action=", id = Id(b).ToString();
            // 加入: 现金 2000, 身价 1000; 进首页登录奖 100
            int picked = JoinAndBuy(a, b, "小跟班");
            // Besides the join cash and login bonus, a pays the 1000 price plus a 100 tax, that is
            // 10%, and gains any bonus that was picked up.
            Assert.Equal(2000 + 100 - 1000 - 100 + picked, Prop(a, "Cash"));
            // Being bought raises b's worth by 20%, from 1000 to 1200.
            Assert.Equal(1200, Prop(b, "Worth"));
            // Whos holds the owner's UserID; 0 means free.
            Assert.Equal(Id(a), Prop(b, "Whos"));
            Assert.Contains(a.Name + "</a> 买下了你，叫你“小跟班”", b.Get("/user/buyfriend/index.aspx"));
            Assert.Contains("(你的奴隶)，昵称“小跟班”", a.Get("/user/buyfriend/user.aspx?r=" + id));
            Assert.Contains("已经是你的奴隶", a.Post(op + "CheckBuyFriend", "r", id));

            // The gift goes through a separate handler, with ptype selecting the gift.
            Assert.Contains("你送给<span class=\"reshow\">" + b.Name + "</span>一束花", a.Get("/Inc/Ajax/BuyFriend/aop.aspx?a=anfu&ptype=2&content=&uid=" + id));
            Assert.StartsWith("您已经把 " + b.Name + " 释放为自由身了", a.Post(op + "ToFree", "r", id));
            Assert.Equal(0, Prop(b, "Whos"));
            // 身价 1200 连税 1320, 现金只剩一千出头
            Assert.Contains("您的现金不足", a.Post(op + "CheckBuyFriend", "r", id));
            Assert.Equal(0, Prop(b, "Whos"));
        }

        [Fact]
        public void DiscountSaleKeepsOwnerAtEightyPercent()
        {
            Browser a = Site.NewMember("ds"), b = Site.NewMember("ds");
            JoinAndBuy(a, b, "");
            // way 0 sells at a discount, while way 1 in the next test sells directly.
            Assert.StartsWith("您已经把 " + b.Name + " 打折出售了", a.Post("/Inc/Ajax/BuyFriend/op.aspx?action=Discount", "r", Id(b).ToString(), "way", "0"));
            // 打8折: 身价 1200 -> 960, 仍是 a 的奴隶 (直接处理才放手)
            Assert.Equal(960, Prop(b, "Worth"));
            Assert.Equal(Id(a), Prop(b, "Whos"));
        }

        [Fact]
        public void DirectSaleFreesFriendAndCountsTheGain()
        {
            Browser a = Site.NewMember("dd"), b = Site.NewMember("dd");
            int picked = JoinAndBuy(a, b, "");
            Assert.StartsWith("您已经把 " + b.Name + " 半价处理了", a.Post("/Inc/Ajax/BuyFriend/op.aspx?action=Discount", "r", Id(b).ToString(), "way", "1"));
            // 身价 1200 处理成六成 720, b 回自由身; a 得 480, 今天的收益也加 480
            Assert.Equal(720, Prop(b, "Worth"));
            Assert.Equal(0, Prop(b, "Whos"));
            // Profit adds 2000 for joining, 100 for the login and 200 for the rise in b's worth,
            // plus the bonus. The sale then adds 1200 - 720 = 480.
            Assert.Equal(2300 + picked + 480, Convert.ToInt32(Sql("select Profit from NT_Sell_Profit where UserID=@p0", Id(a))));
        }

        [Fact]
        public void CashToPointsAndBackLeavesAssets()
        {
            Browser a = Site.NewMember("cp"), b = Site.NewMember("cp");
            JoinAndBuy(a, b, "");
            // Assets is read after the buy, so the two conversions are measured from the same
            // base.
            int assets = Prop(a, "Assets");
            string op = "/Inc/Ajax/BuyFriend/op.aspx?action=";
            Assert.Contains("转换 OK", a.Post(op + "CashToIntegral", "num", "100"));
            Assert.Equal(assets - 100, Prop(a, "Assets"));
            // Converting 100 cash lowered Assets by 100, and converting 1000 points restores it.
            // So these checks take 1000 points to be worth 100 cash.
            Assert.Contains("转换 OK", a.Post(op + "IntegralToCash", "num", "1000"));
            Assert.Equal(assets, Prop(a, "Assets"));
        }

        [Fact]
        public void RankingsOfPlayers()
        {
            Browser a = Site.NewMember("rk"), b = Site.NewMember("rk");
            // 没加入游戏的人先被带到加入页
            Assert.Contains("加入游戏", a.Get("/user/buyfriend/rank.aspx"));
            // Url is the final address after redirects, which shows that rank.aspx sent a to the
            // join page.
            Assert.EndsWith("/user/buyfriend/index.aspx", a.Url.AbsolutePath);

            int picked = JoinAndBuy(a, b, "");
            // b views the board, and b's own row must not appear on it.
            string friends = b.Get("/user/buyfriend/rank.aspx?r[0]=1&r[1]=1&r[2]=2");
            Assert.Contains("身价排行榜", friends);
            // a 今天的收益: 加入 2000 + 登录 100 + 买入涨价 200 (+ 捡到的钱)
            Assert.Contains(a.Name + "</a></td>\n                        <td>自由身</td>\n                        <td>" + Money(2300 + picked) + "</td><td>¥1,000</td>", friends);
            Assert.DoesNotContain(">" + b.Name + "</a>", friends);

            string active = a.Get("/user/buyfriend/rank.aspx?r[0]=4&r[1]=0&r[2]=2");
            Assert.Contains("最近活跃", active);
            // IndexOf gives -1 when the text is missing, so ib > 0 checks that b's row is present.
            // ia > ib checks that b is listed before a.
            int ib = active.IndexOf(">" + b.Name + "</a></td>\n                        <td>你的奴隶</td>"), ia = active.IndexOf(">" + a.Name + "</a>");
            Assert.True(ib > 0 && ia > ib);
        }

        /// <summary>
        /// N0 with the invariant culture gives comma-separated thousands, for example 2300 becomes
        /// ¥2,300, whatever the test machine's culture.
        /// </summary>
        static string Money(int n) { return "¥" + n.ToString("N0", System.Globalization.CultureInfo.InvariantCulture); }
    }
}
