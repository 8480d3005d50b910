/*
 * Exercises friends, letters, notices and guestbooks over HTTP between newly registered members.
 * Two local helpers underpin most tests. Id finds a member's UserID by searching for the name as
 * another member and reading the space link. MakeFriends sends a request, scrapes the request id
 * from the target's confirmation page and accepts it. Tests then check both sides' lists, inboxes,
 * notices and boards, reading row ids out of page markup before calling the ajax delete endpoints.
 * Invitation tests follow the link in the mail Site.MailTo returns, and contact import tests
 * append login lines to a contacts file under the site's .run folder.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// 好友、私信、通知与留言板, over HTTP against the started site.
    /// </summary>
    public class FriendTests
    {
        /// <summary>
        /// The member's UserID, read from the name search as seen by another member.
        /// </summary>
        static string Id(Browser viewer, Browser member)
        {
            // The name is URL-encoded for the query string.
            string page = viewer.Get("/user/friend/searchend.aspx?r=" + WebUtility.UrlEncode(member.Name));
            // Requires the exact link text, so a member whose name merely contains this one does
            // not match. The name goes into the pattern unescaped, so names must hold no regex
            // characters. No match yields an empty string.
            return Regex.Match(page, "<a href=\"/user/space/\\?r=(\\d+)\">" + member.Name + "</a>").Groups[1].Value;
        }

        /// <summary>
        /// a asks b, b accepts the request shown on its request page.
        /// </summary>
        static void MakeFriends(Browser a, Browser b)
        {
            // The request is addressed by UserID, as a sees b.
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(a, b));
            // The request page shows a reply(<rid>, 'Accept') call for each pending request. The
            // first one is taken, so b must have no older pending request.
            string rid = Regex.Match(b.Get("/user/friend/frdconfirm.aspx"), "reply\\((\\d+), 'Accept'\\)").Groups[1].Value;
            // Accept must answer 1, so a failed accept stops the calling test here.
            Assert.Equal("1", b.Post("/user/friend/friendAjax.aspx", "Option", "Accept", "RID", rid));
        }

        [Fact]
        public void SearchByNameFindsMemberOrSaysNone()
        {
            Browser a = Site.NewMember("sa"), b = Site.NewMember("sb");
            // The name is passed unencoded here, unlike in Id.
            string page = a.Get("/user/friend/searchend.aspx?r=" + b.Name);
            Assert.Contains(">" + b.Name + "</a>", page);
            Assert.Contains("加为好友", page);
            // Prefixing the name gives one that is expected to match no member.
            Assert.Contains("没有找到", a.Get("/user/friend/searchend.aspx?r=nobody" + b.Name));
        }

        [Fact]
        public void SearchByAreaListsMembersOfThatCity()
        {
            Browser b = Site.NewMember("ar");
            var guest = new Browser();
            // A guest can search, and the new member is expected in province 1, city 7, but not
            // when province 2 is queried.
            Assert.Contains(">" + b.Name + "</a>", guest.Get("/user/Search.aspx?pr=1&City=7&Begin=0&End=0&Sex=2&TX=0"));
            Assert.DoesNotContain(">" + b.Name + "</a>", guest.Get("/user/Search.aspx?pr=2&City=0"));
            // A Begin age above the End age is rejected.
            Assert.Contains("年龄范围无效", guest.Get("/user/Search.aspx?pr=1&Begin=30&End=22"));
        }

        [Fact]
        public void SexChosenOnProfileIsTheOneTheSearchFinds()
        {
            Browser b = Site.NewMember("sx");
            // The option value for 女 is read from the profile's select, so the test does not
            // depend on the option numbering.
            string female = Regex.Match(b.Get("/user/Space/UserBase.aspx"), "value=\"(\\d)\">女</option>").Groups[1].Value;
            b.Post("/user/Space/UserBase.aspx", "Type", "Edit", "sex", female, "birth", "1990-5-15 0:00:00", "birthPrivacy", "0",
                "zodiac", "2", "homeprovince", "2", "SelCity", "10", "vocation", "1");
            var guest = new Browser();
            // Search with Sex=0 finds the member and Sex=1 does not, which ties the profile's
            // option value to the search parameter.
            Assert.Contains(">" + b.Name + "</a>", guest.Get("/user/Search.aspx?pr=1&City=7&Sex=0"));
            Assert.DoesNotContain(">" + b.Name + "</a>", guest.Get("/user/Search.aspx?pr=1&City=7&Sex=1"));
        }

        [Fact]
        public void ColleaguesAreFoundByCompany()
        {
            Browser a = Site.NewMember("co"), b = Site.NewMember("co");
            string company = "Co" + b.Name;
            // Posts one career entry (count 1) with a company name unique to b and ToYear 0.
            b.Post("/user/Space/UserCareer.aspx", "Type", "Edit", "companyName", company, "companyDesc", "dev", "CheckValue", "1",
                "FromYear", "2005", "FromMonth", "3", "ToYear", "0", "ToMonth", "0", "ID", "0", "DelID", "0", "count", "1");
            // Search by company finds b, and the same name with an X prefix does not.
            Assert.Contains(">" + b.Name + "</a>", a.Get("/user/Space/Search.aspx?r[0]=Company&r[1]=" + company));
            Assert.DoesNotContain(">" + b.Name + "</a>", a.Get("/user/Space/Search.aspx?r[0]=Company&r[1]=X" + company));
        }

        [Theory]
        [InlineData("msn", "findmsn", "invitemsn", "MSN帐号或密码错误")]
        [InlineData("gtalk", "findgtalk", "invitegtalk", "帐号或密码错误")]
        public void ContactsFromMsnAndGtalkAreFoundAndInvited(string service, string find, string invite, string wrong)
        {
            Browser a = Site.NewMember("im"), b = Site.NewMember("im");
            string stranger = "new" + b.Name + "@example.com";
            // Each line holds a login, a password and a contact email. The first contact is b's
            // registered address and the second is an unregistered one.
            File.AppendAllText(Path.Combine(Site.Root, ".run", service + "-contacts.txt"),
                a.Name + " pw " + b.Email + "\n" + a.Name + " pw " + stranger + "\n");
            // The right password lists b among the found contacts. A wrong one gives the service's
            // own error text.
            string found = a.Post("/user/friend/" + find + ".aspx", "login", a.Name, "password", "pw");
            Assert.Contains(">" + b.Name + "</a>", found);
            Assert.Contains(wrong, a.Post("/user/friend/" + find + ".aspx", "login", a.Name, "password", "bad"));
            // The invite page offers the unregistered address as an input value.
            Assert.Contains("value=\"" + stranger + "\"", a.Post("/user/friend/" + invite + ".aspx", "login", a.Name, "password", "pw"));
        }

        [Fact]
        public void RequestAcceptedMakesFriendsOnBothListsAndRefusedDoesNot()
        {
            Browser a = Site.NewMember("fa"), b = Site.NewMember("fb"), c = Site.NewMember("fc");
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(a, b));
            // The duplicate request still leaves exactly one request on b's page.
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(a, b));
            Assert.Contains("你有 1 个好友请求", b.Get("/user/friend/frdconfirm.aspx"));
            string rid = Regex.Match(b.Get("/user/friend/frdconfirm.aspx"), "reply\\((\\d+), 'Accept'\\)").Groups[1].Value;
            b.Post("/user/friend/friendAjax.aspx", "Option", "Accept", "RID", rid);
            Assert.Contains(">" + b.Name + "</a>", a.Get("/user/friend/list.aspx"));
            // a appears on b's network list page as well as b appearing in a's list.
            Assert.Contains(">" + a.Name + "</a>", b.Get("/user/friend/list.aspx?a=network&n=1"));

            c.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(c, b));
            // The same page offers a Refuse call, and refusing c's request empties the list of
            // pending requests.
            rid = Regex.Match(b.Get("/user/friend/frdconfirm.aspx"), "reply\\((\\d+), 'Refuse'\\)").Groups[1].Value;
            b.Post("/user/friend/friendAjax.aspx", "Option", "Refuse", "RID", rid);
            Assert.Contains("你没有好友请求", b.Get("/user/friend/frdconfirm.aspx"));
            // c never appears in b's friend list.
            Assert.DoesNotContain(">" + c.Name + "</a>", b.Get("/user/friend/list.aspx"));
        }

        [Fact]
        public void RemovedFriendLeavesBothLists()
        {
            Browser a = Site.NewMember("ra"), b = Site.NewMember("rb");
            MakeFriends(a, b);
            // The alert box for DelUser asks for confirmation before any delete.
            Assert.Contains("你确认删除此好友吗", a.Get("/Inc/Ajax/getAlertBoxContent.aspx?type=DelUser&id=" + Id(a, b)));
            // Delete answers 1, and both lists drop the other member.
            Assert.Equal("1", a.Post("/user/friend/friendAjax.aspx", "Option", "Delete", "FriendID", Id(a, b)));
            Assert.DoesNotContain(">" + b.Name + "</a>", a.Get("/user/friend/list.aspx"));
            Assert.DoesNotContain(">" + a.Name + "</a>", b.Get("/user/friend/list.aspx"));
        }

        [Fact]
        public void MailInvitationRegistersAFriendAndIsTracked()
        {
            Browser a = Site.NewMember("ia"), other = Site.NewMember("ib");
            string email = "inv" + a.Name + "@example.com";
            // The invite is listed as pending until someone registers through it.
            Assert.Contains("成功向以下 Email 地址发送邀请", a.Post("/user/friend/invitefine.aspx", "TxtEmails", email, "TxtExtraNote", "hi", "ReVite", "0"));
            // An address already registered is refused rather than invited.
            Assert.Contains("该 Email 地址已经注册本站", a.Post("/user/friend/invitefine.aspx", "TxtEmails", other.Email, "ReVite", "0"));
            Assert.Contains(email, a.Get("/user/friend/inviterec.aspx?a=pending"));

            // The link is HTML-decoded because the href in the mail encodes its ampersands.
            string link = WebUtility.HtmlDecode(Regex.Match(Site.MailTo(email), "href=\"([^\"]*InviteReg\\.aspx\\?r=[^\"]+)\"").Groups[1].Value);
            var c = new Browser { Email = email, Name = "iv" + a.Name, Password = "pw" };
            // Registering through the mailed link (mode 1) makes c a's friend and moves the invite
            // to the confirmed list.
            c.Post(link, "Register", "Submit", "mode", "1", "TxtEmail", c.Email, "TxtName", c.Name, "TxtPassword", c.Password, "SlctProvince", "1", "SlctCity", "7");
            Assert.Contains(">" + c.Name + "</a>", a.Get("/user/friend/list.aspx"));
            Assert.Contains(c.Name, a.Get("/user/friend/inviterec.aspx?a=confirmed"));
        }

        [Fact]
        public void LinkInvitationRegistersAFriendAfterConfirm()
        {
            Browser a = Site.NewMember("la");
            // The reusable invite link is read from an input value on the invite page.
            string link = WebUtility.HtmlDecode(Regex.Match(a.Get("/user/friend/invite.aspx"), "value=\"([^\"]*InviteReg\\.aspx\\?a=urlreg[^\"]+)\"").Groups[1].Value);
            var c = new Browser { Email = "lnk" + a.Name + "@example.com", Name = "ln" + a.Name, Password = "pw" };
            // An unknown code is refused.
            Assert.Contains("该邀请验证码无效", c.Get("/InviteReg.aspx?r=no" + a.Name));
            // Mode 2 first asks the new user to verify the email. The friendship appears only
            // after the RegVerify link from the mail is followed.
            Assert.Contains("验证你的 Email 地址", c.Post(link, "Register", "Submit", "mode", "2", "TxtEmail", c.Email, "TxtName", c.Name, "TxtPassword", c.Password, "SlctProvince", "1", "SlctCity", "7"));
            c.Get(WebUtility.HtmlDecode(Regex.Match(Site.MailTo(c.Email), "href=\"([^\"]*RegVerify[^\"]*)\"").Groups[1].Value));
            Assert.Contains(">" + c.Name + "</a>", a.Get("/user/friend/list.aspx"));
        }

        [Fact]
        public void LetterReachesInboxAndOutbox()
        {
            Browser a = Site.NewMember("wa"), b = Site.NewMember("wb");
            MakeFriends(a, b);
            // getFriend returns b's name as a quoted value once they are friends.
            Assert.Contains("'" + b.Name + "'", a.Get("/Inc/Ajax/getFriend.aspx?Action=Start&Type=radio&Name=" + b.Name));
            string write = "/user/Letter/WriteLetter.aspx?UserID=" + Id(a, b);
            // An empty title is rejected even though content is given.
            Assert.Contains("请填写私信的标题或内容", a.PostBack(write, "Txt_Title", "", "Txt_Content", "body", "Button1", "发送"));
            // After sending, the returned page lists the letter.
            string outbox = a.PostBack(write, "Txt_Title", "Hello " + b.Name, "Txt_Content", "first letter", "Button1", "发送");
            Assert.Contains("发送成功", outbox);
            Assert.Contains("Hello " + b.Name, outbox);
            Assert.Contains("Hello " + b.Name, b.Get("/user/Letter/Inbox.aspx"));
        }

        [Fact]
        public void InboxLetterIsReadRepliedAndDeleted()
        {
            // No friendship is made, so letters reach members who are not friends.
            Browser a = Site.NewMember("ra"), b = Site.NewMember("rb");
            a.PostBack("/user/Letter/WriteLetter.aspx?UserID=" + Id(a, b), "Txt_Title", "Topic " + a.Name, "Txt_Content", "question", "Button1", "发送");
            // The letter id is read from the inbox link.
            string id = Regex.Match(b.Get("/user/Letter/Inbox.aspx"), "LetterInfo\\.aspx\\?LetterID=(\\d+)").Groups[1].Value;
            string info = "/user/Letter/LetterInfo.aspx?LetterID=" + id;
            // An empty reply is rejected, and a real reply reaches a's inbox.
            Assert.Contains("请填写内容", b.PostBack(info, "Txt_Content", "", "Button1", "回复"));
            Assert.Contains("回复成功", b.PostBack(info, "Txt_Content", "answer from b", "Button1", "回复"));
            Assert.Contains("answer from b", a.Get("/user/Letter/Inbox.aspx"));
            // ID 0 answers 0, meaning no delete, while the real id answers 1 and the letter leaves
            // b's inbox.
            Assert.Equal("0", a.Get("/Inc/Ajax/del.aspx?Type=InLett&ID=0"));
            Assert.Equal("1", b.Get("/Inc/Ajax/del.aspx?Type=InLett&ID=" + id));
            Assert.DoesNotContain("Topic " + a.Name, b.Get("/user/Letter/Inbox.aspx"));
        }

        [Fact]
        public void SentLetterIsListedAndDeletedInOutbox()
        {
            Browser a = Site.NewMember("oa"), b = Site.NewMember("ob");
            a.PostBack("/user/Letter/WriteLetter.aspx?UserID=" + Id(a, b), "Txt_Title", "Sent " + a.Name, "Txt_Content", "x", "Button1", "发送");
            string outbox = a.Get("/user/Letter/OutBox.aspx");
            Assert.Contains("Sent " + a.Name, outbox);
            // The outbox id is read from its DelLetter('OutLett', id) call.
            string id = Regex.Match(outbox, "DelLetter\\('OutLett', (\\d+)\\)").Groups[1].Value;
            Assert.Equal("1", a.Get("/Inc/Ajax/del.aspx?Type=OutLett&ID=" + id));
            Assert.DoesNotContain("Sent " + a.Name, a.Get("/user/Letter/OutBox.aspx"));
        }

        [Fact]
        public void AcceptedRequestIsNoticedToTheAsker()
        {
            Browser a = Site.NewMember("na"), b = Site.NewMember("nb");
            Assert.DoesNotContain("同意与您成为好友", a.Get("/user/Letter/Notice.aspx"));
            MakeFriends(a, b);
            string notice = a.Get("/user/Letter/Notice.aspx");
            Assert.Contains(">" + b.Name + "</a>同意与您成为好友", notice);
            // A new notice is marked new on first view and not on the second, so viewing the page
            // marks it read.
            Assert.Contains("<li class=\"new\">", notice);
            Assert.DoesNotContain("<li class=\"new\">", a.Get("/user/Letter/Notice.aspx"));
        }

        [Fact]
        public void RequestAskedBackIsNoticedToTheFirstAsker()
        {
            Browser a = Site.NewMember("ma"), b = Site.NewMember("mb");
            a.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(a, b));
            // b asking back while a's request is pending makes them friends, and the acceptance
            // notice goes to a only.
            b.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", Id(b, a));
            Assert.Contains(">" + b.Name + "</a>同意与您成为好友", a.Get("/user/Letter/Notice.aspx"));
            Assert.DoesNotContain("同意与您成为好友", b.Get("/user/Letter/Notice.aspx"));
        }

        [Fact]
        public void GuestbookPostReplyDialogueAndDelete()
        {
            Browser a = Site.NewMember("ga"), b = Site.NewMember("gb");
            MakeFriends(a, b);
            // aid is a's id as b sees it and bid is b's id as a sees it, as used in the board and
            // dialog URLs.
            string aid = Id(b, a), bid = Id(a, b);
            // b writes on a's board (r is the board owner).
            b.PostBack("/user/leaveword/board.aspx?r=" + aid, "TxtBody", "hello wall of " + a.Name);
            Assert.Contains("hello wall of " + a.Name, a.Get("/user/leaveword/board.aspx"));
            // The dialog between the two members shows both the original post and the reply.
            a.PostBack("/user/leaveword/dialog.aspx?r1=" + aid + "&r2=" + bid, "TxtBody", "reply to " + b.Name);
            Assert.Contains("reply to " + b.Name, b.Get("/user/leaveword/board.aspx"));
            string dialog = b.Get("/user/leaveword/dialog.aspx?r1=" + bid + "&r2=" + aid);
            Assert.Contains("hello wall of " + a.Name, dialog);
            Assert.Contains("reply to " + b.Name, dialog);

            // With IsFriend 0 the reply still starts with 1, but the message never shows on a's
            // board, as the last assert checks. With IsFriend 2 the content is echoed back.
            Assert.Equal("1", b.Post("/Inc/Ajax/LeaveWord.aspx", "Type", "Msg", "r", aid, "IsFriend", "0", "flag", "true", "Content", "not a friend"));
            Assert.Contains("via ajax", b.Post("/Inc/Ajax/LeaveWord.aspx", "Type", "Msg", "r", aid, "IsFriend", "2", "flag", "false", "Content", "via ajax"));
            // The id belongs to b's first message, matched by the delete link placed just before
            // its text.
            string id = Regex.Match(a.Get("/user/leaveword/board.aspx"), "del\\((\\d+)\\);\">删除</a>\\s*<p>hello wall").Groups[1].Value;
            // Deleting by that id removes the message from a's board.
            Assert.Equal("1", a.Post("/user/leaveword/board.aspx", "Option", "Delete", "ID", id));
            Assert.DoesNotContain("hello wall of " + a.Name, a.Get("/user/leaveword/board.aspx"));
            Assert.DoesNotContain("not a friend", a.Get("/user/leaveword/board.aspx"));
        }
    }
}
