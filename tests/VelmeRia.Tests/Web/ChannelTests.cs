/*
 * Runs the remaining channels end to end over HTTP: guestbook, help and error pages, the family
 * ledger, props bought with points, unpaid recharges, movies, keyword ads and flash games. Each
 * test registers new members and uses Stamp() in its names. Where no member-facing form exists, it
 * inserts the rows (help, props, movies, ads, games) with Sql and reads their ids back by that
 * name. Ajax endpoints reply with short codes or message text, so asserts match on the leading
 * character or on the message. Friendships come from MakeFriends before any friend-only view is
 * checked.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static VelmeRia.Tests.Web.Site;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Movies, car club, games, family finance, props and payment, site pages.
    /// Rows an admin makes (props, help, movies, games, ads) are put in by SQL through the SQL Server stand-in.
    /// </summary>
    public class ChannelTests
    {

        [Fact]
        public void FeedbackHelpAboutAndErrorPages()
        {
            Browser a = Site.NewMember("gb"), b = Site.NewMember("gb");
            string note = "反馈" + Stamp();
            // The note is posted by one member and read by the other, so guestbook entries are
            // visible to everyone.
            Assert.Contains("留言成功", a.PostBack("/guestbook.aspx", "question", note, "Button1", "提交"));
            Assert.Contains(note, b.Get("/guestbook.aspx"));
            // An empty question is rejected with its own message.
            Assert.Contains("请填写留言内容", a.PostBack("/guestbook.aspx", "question", "", "Button1", "提交"));

            string sn = "h" + Stamp();
            // Help rows are looked up by SN, so an unknown SN shows the not-found text.
            Sql("insert into NT_Help(SN,Title,Content) values(@p0,@p1,@p2)", sn, "如何注册", "<p>点击注册</p>");
            Assert.Contains("如何注册", b.Get("/help/index.aspx?a=" + sn));
            Assert.Contains("没有找到对应编号的帮助信息", b.Get("/help/index.aspx?a=none" + sn));
            Assert.Contains("关于我们", b.Get("/about/Default.aspx"));

            // The error page shows the reason passed in r.
            Assert.Contains("帐号已被锁", b.Get("/ErrorPage.aspx?r=" + Uri.EscapeDataString("帐号已被锁")));
            // A Browser that never logged in is sent from the home page to the user index page.
            var guest = new Browser();
            guest.Get("/default.aspx");
            Assert.EndsWith("/user/index.aspx", guest.Url.AbsolutePath);
        }

        [Fact]
        public void LedgerWithOwnCategoryAndFamilySeenByFriend()
        {
            Browser a = Site.NewMember("fi"), b = Site.NewMember("fi");
            string t = Stamp();
            // Adding the same category name twice: the first reply starts with 1 and the second
            // with 2, so a duplicate name is not added again.
            Assert.StartsWith("1", a.Post("/user/Financial/Financial.aspx", "Type", "Add", "ParentID", "0", "name", "副业" + t, "FType", "1"));
            Assert.StartsWith("2", a.Post("/user/Financial/Financial.aspx", "Type", "Add", "ParentID", "0", "name", "副业" + t, "FType", "1"));
            // The category id is needed because accounts and locks address categories by id.
            string cat = Sql("select ID from NT_FinancialType where Name=@p0", "副业" + t).ToString();
            Assert.Contains("副业" + t, a.Get("/user/Financial/FinancialTypeList.aspx"));

            Assert.StartsWith("添加成功", a.Post("/user/Financial/AddUpdateFamily.aspx", "Type", "Add", "Name", "妻" + t, "sex", "0", "brith", "1985-3-4"));
            Assert.Contains("妻" + t, a.Get("/user/Financial/FamilyList.aspx"));
            // fam is read before b adds a member with the same name, so the query still has only
            // a's row to return.
            string fam = Sql("select ID from NT_Family where Name=@p0", "妻" + t).ToString();
            // b may use the same family member name, so names are not unique across users.
            Assert.StartsWith("添加成功", b.Post("/user/Financial/AddUpdateFamily.aspx", "Type", "Add", "Name", "妻" + t, "sex", "0", "brith", "1985-3-4"));

            // FType 1 with Family 0 records 100 of income, and FType 0 with the family member
            // records 30.5 spent, as the ledger rows below show.
            Assert.StartsWith("添加成功", a.Post("/user/Financial/UpdateAccount.aspx", "Type", "Add", "ETypeN", cat, "ETypeT", "0", "FType", "1", "Money", "100", "Family", "0", "brith", "2024-5-1", "Note", "稿费"));
            Assert.StartsWith("添加成功", a.Post("/user/Financial/UpdateAccount.aspx", "Type", "Add", "ETypeN", cat, "ETypeT", "0", "FType", "0", "Money", "30.5", "Family", fam, "brith", "2024-5-2", "Note", "买书"));
            // 空日期: 不记帐
            Assert.DoesNotContain("添加成功", a.Post("/user/Financial/UpdateAccount.aspx", "Type", "Add", "ETypeN", cat, "ETypeT", "0", "FType", "0", "Money", "", "Family", "0", "brith", "", "Note", "空"));
            string ledger = a.Get("/user/Financial/AccountList.aspx");
            // Each row shows the income cell and then the expenditure cell, so 100/0 and 0/30.5
            // tie each amount to its direction.
            Assert.Contains("￥：100</td><td class=\"expenditure\">￥：0", ledger);
            Assert.Contains("￥：0</td><td class=\"expenditure\">￥：30.5", ledger);
            Assert.Contains("妻" + t, ledger);
            Assert.DoesNotContain(">空<", ledger);

            // Before the friendship, b's friend ledger does not show a's record.
            Assert.DoesNotContain("稿费", b.Get("/user/Financial/FriendFinancial.aspx"));
            MakeFriends(a, b);
            string friends = b.Get("/user/Financial/FriendFinancial.aspx");
            Assert.Contains("稿费", friends);
            Assert.Contains(a.Name, friends);

            // 好友删不掉、锁不了别人的记录、家庭成员与类型; 本人可以
            string rec = Sql("select ID from NT_Financial where Note=@p0 and UserID=@p1", "稿费", Id(a)).ToString();
            // b fails on every path: deleting the record through two pages, deleting the family
            // member, and locking or deleting the category. a then unlocks the category and
            // deletes the record.
            Assert.StartsWith("删除失败", b.Post("/user/Financial/AccountList.aspx", "Type", "Del", "ID", rec));
            Assert.StartsWith("删除失败", b.Post("/user/Financial/FriendFinancial.aspx", "Type", "Del", "ID", rec));
            Assert.StartsWith("删除失败", b.Post("/user/Financial/FamilyList.aspx", "Type", "Del", "ID", fam));
            Assert.StartsWith("操作失败", b.Post("/user/Financial/FinancialTypeList.aspx", "Type", "Lock", "id", cat, "value", "1"));
            Assert.StartsWith("操作失败", b.Post("/user/Financial/FinancialTypeList.aspx", "Type", "del", "id", cat));
            Assert.Contains("稿费", a.Get("/user/Financial/AccountList.aspx"));
            Assert.StartsWith("操作成功", a.Post("/user/Financial/FinancialTypeList.aspx", "Type", "Lock", "id", cat, "value", "0"));
            Assert.StartsWith("删除成功", a.Post("/user/Financial/AccountList.aspx", "Type", "Del", "ID", rec));
        }

        [Fact]
        public void BuyPropWithPointsThenUseAndGiveIt()
        {
            Browser a = Site.NewMember("pr"), b = Site.NewMember("pr");
            string name = "彩蛋" + Stamp();
            // The prop is inserted with Integral 30, Currency 5, Total 10 and Sales 0.
            Sql("insert into NT_Props(PropsName,Role,Integral,Currency,Path,Total,Sales,IsLock,Type,Pvalue) values(@p0,N'砸开得积分',30,5,'',10,0,0,0,0)", name);
            string id = Sql("select ID from NT_Props where PropsName=@p0", name).ToString();
            Assert.Contains(name, a.Get("/user/Props/PropsList.aspx"));
            // points is the balance before buying and serves as the base for the sums below.
            int points = Convert.ToInt32(Sql("select integral from NT_User where UserID=@p0", Id(a)));

            // Buying 2 at 30 with flag true must take exactly 60 points. For example, a balance of
            // 1000 becomes 940.
            Assert.StartsWith("1", a.Post("/user/Props/PropsList.aspx", "Type", "buy", "PropsID", id, "integral", "30", "num", "2", "flag", "true"));
            Assert.Equal(points - 60, Convert.ToInt32(Sql("select integral from NT_User where UserID=@p0", Id(a))));
            // Repeating the buy right after spending 60 is expected to fail on points, and paying
            // with flag false fails on coins.
            Assert.Contains("积分不够", a.Post("/user/Props/PropsList.aspx", "Type", "buy", "PropsID", id, "integral", "30", "num", "2", "flag", "true"));
            Assert.Contains("金币不够", a.Post("/user/Props/PropsList.aspx", "Type", "buy", "PropsID", id, "integral", "5", "num", "1", "flag", "false"));
            // MyProps shows the count in a span with class total, here 2.
            Assert.Matches(name + "</b> 数量：<span class=\"total\">2<", a.Get("/user/Props/MyProps.aspx"));

            Assert.Contains("用户名不存在", a.Post("/user/Props/MyProps.aspx", "Type", "Give", "PropsID", id, "UserName", "nobody" + Stamp(), "num", "1"));
            // Giving 1 of the 2 to b leaves b with 1.
            Assert.StartsWith("1", a.Post("/user/Props/MyProps.aspx", "Type", "Give", "PropsID", id, "UserName", b.Name, "num", "1"));
            Assert.Matches(name + "</b> 数量：<span class=\"total\">1<", b.Get("/user/Props/MyProps.aspx"));
            // Giving 5 when only 1 is left fails, and b's count stays at 1.
            Assert.DoesNotMatch("^1", a.Post("/user/Props/MyProps.aspx", "Type", "Give", "PropsID", id, "UserName", b.Name, "num", "5"));
            Assert.Matches(name + "</b> 数量：<span class=\"total\">1<", b.Get("/user/Props/MyProps.aspx"));

            // Using the last prop removes it from the list and raises the balance by at least 500
            // over the post-purchase amount. With 1000 at the start, the result must be at least
            // 1440.
            Assert.StartsWith("1", a.Post("/user/Props/MyProps.aspx", "Type", "Use", "PropsID", id, "ProPsType", "0", "UserName", ""));
            Assert.DoesNotContain(name, a.Get("/user/Props/MyProps.aspx"));
            Assert.True(Convert.ToInt32(Sql("select integral from NT_User where UserID=@p0", Id(a))) >= points - 60 + 500);
        }

        [Fact]
        public void UnpaidRechargeAddsNothing()
        {
            Browser a = Site.NewMember("pay"), b = Site.NewMember("pay");
            // 支付宝: 下单后转到网关 (替身), 付款未完成
            string gateway = a.Get("/user/Props/Send.aspx?Type=PayZ&Value=10");
            Assert.StartsWith("/pay/alipay.ashx", a.Url.AbsolutePath);
            Assert.Contains("未支付", gateway);
            // The order number is read from the out_trade_no element on that page.
            string order = Regex.Match(gateway, "id=\"out_trade_no\">([^<]*)<").Groups[1].Value;
            // 订单号只有数字, 同时下单的两人各有各的
            Assert.Matches("^[0-9]+$", order);
            Assert.NotEqual(order, Regex.Match(b.Get("/user/Props/Send.aspx?Type=PayZ&Value=10"), "id=\"out_trade_no\">([^<]*)<").Groups[1].Value);
            string notify = Regex.Match(gateway, "id=\"notify_id\">([^<]*)<").Groups[1].Value;
            // Exactly one order row with price 10 exists for this member and order number.
            Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from NT_Order where UserID=@p0 and OrderID=@p1 and Price=10", Id(a), order)));
            // back mimics the gateway return with status TRADE_FINISHED, yet the purchase still
            // fails.
            string back = "/user/Props/Alipay_Return.aspx?out_trade_no=" + Uri.EscapeDataString(order) + "&notify_id=" + notify + "&trade_status=TRADE_FINISHED";
            Assert.Contains("购买失败", a.Get(back));
            // 网关确认已付, 但没有商户密钥的签名: 仍不入帐
            a.Get("/pay/alipay.ashx?mark=" + notify);
            Assert.Equal("true", a.Get("/pay/alipay.ashx?service=notify_verify&notify_id=" + notify));
            Assert.Contains("购买失败", a.Get(back));

            // 网上银行
            string form = a.Get("/user/Props/SendWeb.aspx?Value=20");
            // The bank order id is read from the hidden v_oid field of the generated form.
            string oid = Regex.Match(form, "name=\"v_oid\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("action=\"http://127.0.0.1:8080/pay/bank.ashx\"", form);
            a.Get("/pay/bank.ashx?mark=" + oid);
            // The receive page gets a successful-looking post for the same order but an empty
            // v_md5str, and it refuses.
            Assert.Contains("购买失败", a.Post("/user/Props/Receive.aspx", "v_oid", oid, "v_pstatus", "20", "v_amount", "20", "v_moneytype", "CNY", "v_md5str", ""));

            // Neither route credited inteyb, and both orders remain in State 1.
            Assert.Equal(0, Convert.ToInt32(Sql("select inteyb from NT_User where UserID=@p0", Id(a))));
            Assert.Equal(2, Convert.ToInt32(Sql("select count(*) from NT_Order where UserID=@p0 and State=1", Id(a))));
        }
    
        [Fact]
        public void BrowseSearchAndRateMovieFriendSeesComment()
        {
            Browser a = Site.NewMember("mv"), b = Site.NewMember("mv");
            string title = "电影" + Stamp();
            // The movie row is inserted directly with a two-part Director value, and only the
            // first part is checked on the movie page.
            Sql("insert into NT_Movie(Title,Director,Billing,YearOnShow,Gut,PosterFile,zt_dy,zt_url) values(@p0,N'导演甲|导演乙',N'演员甲',2002,N'剧情',N'',N'youku',N'第一集$http://v.example/1')", title);
            string id = Sql("select MovieID from NT_Movie where Title=@p0", title).ToString();
            Assert.Contains(title, a.Get("/user/Movie/MovieList.aspx"));
            // The key drops the title's first two characters, so a partial title must still match.
            Assert.Contains(title, a.Get("/user/Movie/Search.aspx?Action=S&Type=Key&Key=" + Uri.EscapeDataString(title.Substring(2))));
            Assert.Contains("没有找到符合", a.Get("/user/Movie/Search.aspx?Action=S&Type=Key&Key=none" + title));
            Assert.Contains("导演甲", a.Get("/user/Movie/Movie.aspx?ID=" + id));

            string mv = "/Inc/MovieAjax.aspx?movieid=" + id;
            // Think toggles: the first call shows 1 person wanting to see the film, and the second
            // takes it back to 0.
            Assert.Contains("<span>1</span> 人想看", a.Get(mv + "&Action=Think"));
            Assert.Contains("<span>0</span> 人想看", a.Get(mv + "&Action=Think"));
            Assert.Contains("好片", a.Get(mv + "&Action=Save&Content=" + Uri.EscapeDataString("好片")));
            // Score 4 from one rater is shown as 8/10.
            Assert.Contains("8/10 (<span>1</span> 人)", a.Get(mv + "&Action=SaveScore&Score=4"));
            // Once they are friends, b's view of the movie shows a's comment with a's name.
            MakeFriends(a, b);
            string page = b.Get("/user/Movie/Movie.aspx?ID=" + id);
            Assert.Contains("好片", page);
            Assert.Contains(a.Name, page);
        }

        [Fact]
        public void KeywordAdsShowForTheirKeyword()
        {
            Browser a = Site.NewMember("ad");
            string key = "kw" + Stamp();
            // The ad row is inserted for the stamped keyword with ViewTime 0.
            Sql("insert into NT_Ads(keyword,Content,ViewTime,CompanyID) values(@p0,N'<a href=\"http://ad.example/\">广告甲</a>',0,0)", key);
            Assert.Contains(key, a.Get("/AllKeywords.aspx"));
            Assert.Contains("广告甲", a.Get("/Inc/Ajax/adsbykeywords.aspx?keyword=" + key));
            // An empty keyword returns exactly the not-set text, with nothing else around it.
            Assert.Equal("广告未设置", a.Get("/Inc/Ajax/adsbykeywords.aspx?keyword="));
        }
    
        [Fact]
        public void FlashGameListedSearchedAndPlayed()
        {
            Browser a = Site.NewMember("gm");
            string name = "连连看" + Stamp();
            // The game row is inserted with ClassID 0, a swf path and the current time as
            // PostTime.
            Sql("insert into NT_Game(ClassID,flashname,flashurl,body,PostTime) values(0,@p0,N'/games/none.swf',N'消除相同的图案',getdate())", name);
            string id = Sql("select ID from NT_Game where flashname=@p0", name).ToString();
            Assert.Contains(name, a.Get("/user/game/index.aspx"));
            // The s parameter filters the list, so an unknown name leaves this game out.
            Assert.Contains(name, a.Get("/user/game/index.aspx?s=" + Uri.EscapeDataString(name)));
            Assert.DoesNotContain(name, a.Get("/user/game/index.aspx?s=none" + Stamp()));
            // The player page names the game and embeds its swf path.
            string player = a.Get("/Inc/Ajax/player.aspx?ID=" + id);
            Assert.Contains("游戏：" + name, player);
            Assert.Contains("/games/none.swf", player);
        }
    }
}
