/*
 * xUnit tests that call the business classes directly against the running database. Each test
 * makes fresh members through NewUser so earlier data cannot collide with it. They cover friend
 * requests, private letters, voting, paged lists, points and notepad access, asserting the return
 * codes and stored counts the pages depend on.
 */
using System;
using System.Data;
using System.Linq;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using Xunit;

namespace VelmeRia.Tests
{
    /// <summary>
    /// The business layer as the pages call it, against the started database.
    /// </summary>
    public class BllTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the culture is set on the running thread
        /// before every test.
        /// </summary>
        public BllTests()
        {
            // the site runs under zh-CN (web.config): the data layer writes dates into SQL in that culture
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        }

        static int NewUser()
        {
            // The first 12 hex digits of a new Guid give a name and mail address unique to this
            // call.
            string id = "b" + Guid.NewGuid().ToString("N").Substring(0, 12);
            User user = new User();
            // Registration must report Waitverify; the new member's id is then read back by the
            // mail address.
            Assert.Equal(EnumRegister.Waitverify, user.Register(new UserInfo { Email = id + "@example.com", Username = id, Password = "pw", Province = 1, City = 7 }));
            return user.GetIdByEmail(id + "@example.com");
        }

        [Fact]
        public void RequestsBothWaysMakeFriends()
        {
            int a = NewUser(), b = NewUser();
            Friend friend = new Friend();
            // Request codes as asserted: 1 for a new request, -1 for the same request repeated, 2
            // when the other side asks back, which makes the pair friends both ways.
            Assert.Equal(1, friend.Request(a, b));
            Assert.Equal(-1, friend.Request(a, b));
            Assert.False(friend.IsFriends(a, b));
            Assert.Equal(2, friend.Request(b, a));
            Assert.True(friend.IsFriends(a, b) && friend.IsFriends(b, a));
        }

        [Fact]
        public void LetterReachesReceiversInbox()
        {
            int a = NewUser(), b = NewUser();
            Letter letter = new Letter();
            LetterInfo sent = new LetterInfo { Sender = a, Receiver = b, Title = "你好", Content = "内容", PostIP = "127.0.0.1", PostTime = DateTime.Now };
            // Add returns 1 and fills sent.ID, which Info then reads; the letter counts only in
            // the receiver's inbox.
            Assert.Equal(1, letter.Add(sent));
            Assert.Equal(1, letter.InBoxCount(b));
            Assert.Equal(0, letter.InBoxCount(a));
            Assert.Equal("内容", letter.Info(sent.ID).Content);
        }

        [Fact]
        public void VoteIsCastOnceAndCounted()
        {
            int owner = NewUser(), voter = NewUser();
            Vote vote = new Vote();
            int voteId = vote.Add(new VoteInfo { UserID = owner, Title = "投票", Intro = "", Mode = 0, AddTime = DateTime.Now, EndTime = DateTime.Now.AddDays(7) });
            VoteOption options = new VoteOption();
            options.Add(new VoteOptionInfo { VoteID = voteId, OptionName = "甲" });
            options.Add(new VoteOptionInfo { VoteID = voteId, OptionName = "乙" });
            // Options are looked up by name because their ids come from the database.
            int first = options.OptionList(voteId).Single(o => o.OptionName == "甲").ID;
            ToVote toVote = new ToVote();
            Assert.False(toVote.IsVote(voter, voteId));
            toVote.Add(new ToVoteInfo { VoteID = voteId, UserID = voter, OptionID = first.ToString(), Content = "" });
            Assert.True(toVote.IsVote(voter, voteId));
            // After one vote for the first option, counts ordered by id are 1 and 0 and the vote's
            // JCnt is 1; IsVote flips from false to true.
            Assert.Equal(new[] { 1, 0 }, options.OptionList(voteId).OrderBy(o => o.ID).Select(o => o.Cnt));
            Assert.Equal(1, vote.Info(voteId).JCnt);
        }

        [Fact]
        public void PagedListGivesRightPageAndCounts()
        {
            string key = "p" + DateTime.Now.Ticks;
            Ads ads = new Ads();
            for (int i = 0; i < 3; i++) ads.Add(new AdsInfo { keyword = key + i, Content = "c" + i, CompanyID = 0 });
            // With three ads sharing the key prefix and a page size of 2, page 2 holds one row,
            // the first-added ad key0, with 3 records over 2 pages.
            SqlConditionInfo cond = new SqlConditionInfo("@key", key, TypeCode.String) { Blur = 3 };
            int records, pages;
            DataTable dt = UtilPage.GetPage("adslist_key_aspx", 2, 2, out records, out pages, cond);
            Assert.Equal(3, records);
            Assert.Equal(2, pages);
            Assert.Equal(key + "0", Assert.Single(dt.Rows.Cast<DataRow>())["keyword"]);
        }

        [Fact]
        public void PointsAddAndSpend()
        {
            int a = NewUser();
            User user = new User();
            // updateinte adds 10 when the fourth argument is 0 and takes 3 when it is 1, leaving
            // integral at 7; the using block disposes the reader.
            user.updateinte(a, 10, 0, 0, "加");
            user.updateinte(a, 3, 0, 1, "减");
            using (IDataReader dr = user.GetUserPoint(a))
            {
                Assert.True(dr.Read());
                Assert.Equal(7, Convert.ToInt32(dr["integral"]));
            }
        }

        [Fact]
        public void NotepadIsOpenToItsOwnerOnly()
        {
            int a = NewUser(), b = NewUser();
            Notepad notepad = new Notepad();
            // Only the pair of a with itself passes; b paired with a fails.
            Assert.True(notepad.Authority(a, a));
            Assert.False(notepad.Authority(b, a));
        }
    }
}
