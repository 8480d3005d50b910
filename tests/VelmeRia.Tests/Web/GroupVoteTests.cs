/*
 * End-to-end tests of the site's group and poll pages, each driving several Browser sessions for
 * members newly made by Site.NewMember. The static helpers wrap flows that take more than one
 * request. NewGroup posts the creation form and reads the new id from the URL it lands on.
 * Befriend and Invite chain a friend request, its acceptance and a group invitation. NewPoll and
 * OptionId create a poll and scrape its option ids. Results are read from the returned HTML with
 * regular expressions, so each helper returns an empty string when its pattern finds nothing. The
 * order of steps matters: a member must be befriended before being invited, and must join a group
 * before posting in it.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Group and poll pages: a group owner, a member and an outsider, each a new member of the site.
    /// </summary>
    public class GroupVoteTests
    {
        /// <summary>
        /// Returns the trimmed text between the tag carrying the given id and the next '&lt;'. For
        /// example, `&lt;div id="div_Error"&gt; x &lt;/div&gt;` gives "x". An unmatched Groups[1]
        /// has an empty Value, so a missing element yields "" rather than an exception.
        /// </summary>
        static string Field(string html, string id)
        {
            return Regex.Match(html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value.Trim();
        }

        /// <summary>
        /// Creates a group on step1.aspx (publicity 0 public, 1 half, 2 private); returns its id and the page it lands on.
        /// </summary>
        static string NewGroup(Browser owner, out string page, string publicity = "0", string name = null)
        {
            // The default name is "G" plus the last ten characters of the owner's generated name,
            // so groups made for different owners get different names. Substring throws if the
            // owner's name is shorter than ten characters.
            page = owner.PostBack("/user/Group/step1.aspx", "Txt_GroupName", name ?? "G" + owner.Name.Substring(owner.Name.Length - 10),
                "Txt_Bulletin", "公告", "GroupType", "2", "Sel_NetWork", "1", "Rad_Publicity", publicity, "Submit1", "创建群组");
            // The id is read from the query of the URL the browser ends on after the postback, not
            // from the page body. If creation fails and no GroupID appears there, the result is
            // "".
            return Regex.Match(owner.Url.Query, @"GroupID=(\d+)").Groups[1].Value;
        }

        /// <summary>
        /// Overload for callers that do not need the page the creation lands on.
        /// </summary>
        static string NewGroup(Browser owner, string publicity = "0", string name = null)
        {
            string page;
            return NewGroup(owner, out page, publicity, name);
        }

        /// <summary>
        /// The user id of who, as a link on the page the viewer gets.
        /// </summary>
        static string IdOn(Browser viewer, string path, Browser who)
        {
            // Matches a profile link whose closing `">` is followed at once by who's name, so the
            // captured r value is that user's id. Returns "" when the viewer's page does not link
            // the name.
            return Regex.Match(viewer.Get(path), @"/user/space/\?r=(\d+)"">" + who.Name).Groups[1].Value;
        }

        /// <summary>
        /// b asks the owner of the group (found on its admin list) to be friends, the owner accepts.
        /// </summary>
        static void Befriend(Browser owner, Browser b, string gid)
        {
            // b reads the owner's id from the group home, so b must be able to view that group.
            // AnswerGroupInvitations passes a public group here for that reason.
            b.Post("/user/friend/friendAjax.aspx", "Option", "ApplyFrd", "FriendID", IdOn(b, "/user/Group/group.aspx?GroupID=" + gid, owner));
            // Regex.Match takes the first req_ number on the owner's confirmation page. If the
            // owner has several pending requests, the first one listed is the one accepted.
            string rid = Regex.Match(owner.Get("/user/friend/frdconfirm.aspx"), @"req_(\d+)").Groups[1].Value;
            owner.Post("/user/friend/friendAjax.aspx", "Option", "Accept", "RID", rid);
        }

        /// <summary>
        /// The owner invites the friend (listed on step3.aspx) to the group; returns the page.
        /// </summary>
        static string Invite(Browser owner, Browser friend, string gid)
        {
            string path = "/user/Group/step3.aspx?a=1&GroupID=" + gid;
            // The friend appears in this list as an element with id "l" plus their id, holding a
            // checkbox followed by their name. Only friends show up, so Befriend must run first or
            // fid is empty.
            string fid = Regex.Match(owner.Get(path), @"id=""l(\d+)""><input[^>]*/>" + friend.Name).Groups[1].Value;
            // The hidden field carries one id followed by a '|' separator.
            return owner.PostBack(path, "Hid_FriendID", fid + "|", "msg", "来吧", "Button1", "发送邀请");
        }

        /// <summary>
        /// Creates a poll on voteadd.aspx and returns its id, scraped from a link whose text is the
        /// title; returns "" if no such link appears. OpNum is always sent as 4, whatever the
        /// number of options.
        /// </summary>
        static string NewPoll(Browser owner, string title, string mode, params string[] options)
        {
            var form = new System.Collections.Generic.List<string> { "Title", title, "Intro", "", "OpNum", "4", "Mode", mode, "Button1", "发起投票" };
            // Option fields are numbered from 1: with options ("A", "B") the form gets Option_1=A
            // and Option_2=B.
            for (int i = 0; i < options.Length; i++) { form.Add("Option_" + (i + 1)); form.Add(options[i]); }
            string page = owner.PostBack("/user/vote/voteadd.aspx", form.ToArray());
            return Regex.Match(page, @"vote\.aspx\?r=(\d+)"">" + title).Groups[1].Value;
        }

        /// <summary>
        /// Reads the value of the radio input that sits just before the option's label on the vote
        /// page (t=v) as b sees it.
        /// </summary>
        static string OptionId(Browser b, string vid, string name)
        {
            return Regex.Match(b.Get("/user/vote/vote.aspx?t=v&r=" + vid), @"value=""(\d+)"" /> " + name).Groups[1].Value;
        }

        [Fact]
        public void CreateGroupUploadLogoAndInviteFriend()
        {
            Browser owner = Site.NewMember("go"), friend = Site.NewMember("gf");
            // A name of one space is refused with the "group name cannot be empty" error, which
            // shows that the name is trimmed before it is checked.
            Assert.Equal("群组名称不能为空", Field(owner.PostBack("/user/Group/step1.aspx", "Txt_GroupName", " ", "Sel_NetWork", "1", "Rad_Publicity", "0", "Submit1", "创建群组"), "div_Error"));
            string page, gid = NewGroup(owner, out page);
            Assert.Contains("/user/Group/step2.aspx", owner.Url.AbsolutePath);
            Assert.Equal("添加成功!", Field(page, "div_Suc"));

            // Image bytes posted as logo.gif to the group's step2 upload.
            byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
            // The upload page echoes the stored file under /upload/portrait/ in the img element
            // with id IMG. The group home is then expected to show the same path.
            string logo = Regex.Match(owner.PostFile("/user/Group/step2.aspx?a=0&GroupID=" + gid, "picture", "logo.gif", gif, "submit1", "上传头像"), "src=\"(/upload/portrait/[^\"]+\\.gif)\" id=\"IMG\"").Groups[1].Value;
            Assert.NotEqual("", logo);
            Assert.Contains("src=\"" + logo + "\"", owner.Get("/user/Group/group.aspx?GroupID=" + gid));

            Befriend(owner, friend, gid);
            // For the owner, the endpoint answers with exactly one "id,name" line, for the single
            // friend.
            Assert.Matches(@"^\d+," + friend.Name + "$", owner.Get("/Inc/Ajax/GetFriendsForGroup.aspx?Key=&GroupID=" + gid));
            // The same request made by the friend gets an empty response.
            Assert.Equal("", friend.Get("/Inc/Ajax/GetFriendsForGroup.aspx?Key=&GroupID=" + gid));
            // Posting with an empty Hid_FriendID gives the "please choose friends to invite"
            // error.
            Assert.Equal("请选择要邀请加入的好友！", Field(owner.PostBack("/user/Group/step3.aspx?a=1&GroupID=" + gid, "Hid_FriendID", "", "Button1", "发送邀请"), "div_Error"));
            Assert.Equal("操作成功!", Field(Invite(owner, friend, gid), "div_Suc"));
            // After the invitation, the friend's name is listed in the Grade=1 member list.
            Assert.Contains(friend.Name, owner.Get("/Inc/Ajax/GroupMemberList.aspx?Grade=1&page=1&GroupID=" + gid));
        }

        [Fact]
        public void BrowseSearchAndMyGroups()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm");
            // Both names come from the owner's generated name: S… for the public group and P… for
            // the one created with publicity 2.
            string name = "S" + owner.Name.Substring(owner.Name.Length - 10), hidden = "P" + owner.Name.Substring(owner.Name.Length - 10);
            string gid = NewGroup(owner, "0", name);
            NewGroup(owner, "2", hidden);
            Assert.Contains(">" + name + "<", member.Get("/user/Group/grouplist.aspx"));
            // The search term drops the first letter, so a partial match is expected to find the
            // group, with a single result ("1 个含有").
            string found = member.Get("/user/Group/grouplist.aspx?GroupName=" + name.Substring(1));
            Assert.Contains("1 个含有", found);
            Assert.Contains("group.aspx?GroupID=" + gid, found);
            // The publicity 2 group is not found by search, even when searched for by its full
            // name.
            Assert.Contains("没有找到", member.Get("/user/Group/grouplist.aspx?GroupName=" + hidden));
            // The owner's own count includes the hidden group, so it is 2.
            Assert.Equal("2", Field(owner.Get("/user/Group/mygroup.aspx"), "span_MyGroupCount"));

            // Joining is a plain GET with Action=Join. The page the request returns is not
            // checked.
            member.Get("/user/Group/group.aspx?Action=Join&GroupID=" + gid);
            string mine = member.Get("/user/Group/mygroup.aspx");
            Assert.Equal("1", Field(mine, "span_MyGroupCount"));
            Assert.Contains(">" + name + "<", mine);
            member.PostBack("/user/Group/group.aspx?GroupID=" + gid, "Topic", "话题" + name, "Content", "内容", "Button1", "发表");
            // A topic posted on the group home shows up on the owner's calrania page.
            Assert.Contains("话题" + name, owner.Get("/user/Group/calrania.aspx"));
        }

        [Fact]
        public void JoinPostAndQuitOnGroupHome()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm"), outsider = Site.NewMember("gx");
            string gid = NewGroup(owner), home = "/user/Group/group.aspx?GroupID=" + gid;
            // An outsider sees the prompt to join before posting, and no new-topic form.
            string seen = outsider.Get(home);
            Assert.Contains("加入群组后才能发表话题", seen);
            Assert.DoesNotContain("发表新话题", seen);

            member.Get("/user/Group/group.aspx?Action=Join&GroupID=" + gid);
            // The count of 2 is the owner plus the member who has just joined.
            Assert.Equal("2", Field(member.Get(home), "Span_UserCount"));
            Assert.Equal("标题和内容不能为空!", Field(member.PostBack(home, "Topic", "", "Content", "", "Button1", "发表"), "div_Error"));
            Assert.Contains("我的话题", member.PostBack(home, "Topic", "我的话题", "Content", "内容", "Button1", "发表"));
            // A successful post ends on GroupDiscuss.aspx.
            Assert.Contains("GroupDiscuss.aspx", member.Url.AbsolutePath);
            Assert.Contains("我的话题", outsider.Get(home));

            member.Get("/user/Group/group.aspx?Action=Exit&GroupID=" + gid);
            string after = owner.Get(home);
            Assert.Equal("1", Field(after, "Span_UserCount"));
            // After the member exits, the count drops back to 1 and their topic no longer shows on
            // the home page.
            Assert.DoesNotContain("我的话题", after);
        }

        [Fact]
        public void TopicReplyAndEdit()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm"), outsider = Site.NewMember("gx");
            string gid = NewGroup(owner), list = "/user/Group/GroupDiscuss.aspx?GroupID=" + gid;
            member.Get("/user/Group/group.aspx?Action=Join&GroupID=" + gid);
            string posted = member.PostBack(list, "Topic", "讨论一", "Content", "原来的内容", "Button1", "发表");
            Assert.Equal("发表成功!", Field(posted, "div_Suc"));
            // The topic page is built from the DisID in the link whose text is the new title.
            string topic = "/user/Group/GroupDiscussInfo.aspx?DisID=" + Regex.Match(posted, @"DisID=(\d+)"">讨论一").Groups[1].Value;

            // A reply of one space is refused as empty content.
            Assert.Equal("内容不能为空", Field(owner.PostBack(topic, "Content", " ", "Button1", "回复"), "div_Error"));
            Assert.Equal("回复成功!", Field(owner.PostBack(topic, "Content", "群主的回复", "Button1", "回复"), "div_Suc"));
            Assert.Contains("<td class=\"replys\">1</td>", outsider.Get(list));
            string read = outsider.Get(topic);
            // The owner's reply is shown as floor 2, after the opening post.
            Assert.Contains("2 楼", read);
            Assert.Contains("群主的回复", read);
            // The outsider can read the topic but gets no reply button.
            Assert.DoesNotContain("name=\"Button1\"", read);

            // The trailing digits of the topic path are the discussion id.
            string did = Regex.Match(topic, @"\d+$").Value;
            Assert.Contains("新的内容", member.Get("/Inc/Ajax/DisCussInfoEdit.aspx?Action=SaveContent&DisID=" + did + "&Content=" + Uri.EscapeDataString("新的内容")));
            // The owner tries to overwrite the member's text through the same endpoint. The next
            // two asserts show that this edit is not applied.
            owner.Get("/Inc/Ajax/DisCussInfoEdit.aspx?Action=SaveContent&DisID=" + did + "&Content=" + Uri.EscapeDataString("别人改的"));
            string now = member.Get("/Inc/Ajax/DisCussInfoEdit.aspx?Action=getReplyContent&DisID=" + did);
            Assert.Contains("新的内容", now);
            Assert.DoesNotContain("别人改的", now);
            // The discussion id is passed in the groupid parameter, with the owner's own user id.
            owner.Get("/Inc/Ajax/DelGroupMemAjax.aspx?Type=DelTopTopic&groupid=" + did + "&userid=" + Site.Id(owner));
            Assert.DoesNotContain("讨论一", outsider.Get(list));
        }

        [Fact]
        public void MembersAndAdminRoles()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm"), outsider = Site.NewMember("gx");
            string gid = NewGroup(owner), members = "/user/Group/groupmember.aspx?GroupID=" + gid;
            string admins = "/Inc/Ajax/GroupMemberList.aspx?Grade=2&page=1&GroupID=" + gid;
            member.Get("/user/Group/group.aspx?Action=Join&GroupID=" + gid);
            string page = outsider.Get(members);
            Assert.Equal("2 个成员", Field(page, "P_GroupMemCnt"));
            Assert.Contains(owner.Name, page);
            // op holds the shared URL prefix; each call appends one Type value.
            string mid = IdOn(outsider, members, member), op = "/Inc/Ajax/DelGroupMemAjax.aspx?groupid=" + gid + "&userid=" + mid + "&Type=";

            // The same request made by an outsider must leave the admin list unchanged.
            outsider.Get(op + "SetGroupAdmin");
            Assert.DoesNotContain(member.Name, owner.Get(admins));
            owner.Get(op + "SetGroupAdmin");
            Assert.Contains(member.Name, owner.Get(admins));
            // Once promoted, the member sees the manage-members link on the group home.
            Assert.Contains("管理成员", member.Get("/user/Group/group.aspx?GroupID=" + gid));
            owner.Get(op + "DelGroupAdmin");
            Assert.DoesNotContain(member.Name, owner.Get(admins));
            // Removing the member brings the count back to "1 个成员".
            owner.Get(op + "DelGroupMem");
            Assert.Equal("1 个成员", Field(owner.Get(members), "P_GroupMemCnt"));
        }

        [Fact]
        public void AnswerGroupInvitations()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm"), other = Site.NewMember("gi");
            // This public group exists only so that Befriend can find the owner on a group page
            // that friends can open.
            string pub = NewGroup(owner, "0", "F" + owner.Name.Substring(owner.Name.Length - 10));
            string gid = NewGroup(owner, "2"), home = "/user/Group/group.aspx?GroupID=" + gid;
            Befriend(owner, member, pub);
            Befriend(owner, other, pub);
            Invite(owner, member, gid);
            Invite(owner, other, gid);
            // The group was created with publicity 2, so an invited but not yet joined member is
            // refused access.
            Assert.Contains("您没有访问权限", member.Get(home));

            string req = member.Get("/user/Group/groupreq.aspx");
            // Lit_Cnt1 counts pending invitations: one before accepting, 0 after.
            Assert.Equal("1", Field(req, "Lit_Cnt1"));
            Assert.Contains("附言：来吧", req);
            Assert.Contains("成功", member.Get("/Inc/Ajax/DelGroupMemAjax.aspx?Type=AcceptGroup&groupid=" + gid));
            Assert.Equal("0", Field(member.Get("/user/Group/groupreq.aspx"), "Lit_Cnt1"));
            Assert.Equal("2", Field(member.Get(home), "Span_UserCount"));

            // Ignoring the invitation clears it, and the member stays without access.
            other.Get("/Inc/Ajax/DelGroupMemAjax.aspx?Type=IgnoreGroup&groupid=" + gid);
            Assert.Equal("0", Field(other.Get("/user/Group/groupreq.aspx"), "Lit_Cnt1"));
            Assert.Contains("您没有访问权限", other.Get(home));
        }

        [Fact]
        public void GroupAlbums()
        {
            Browser owner = Site.NewMember("go"), member = Site.NewMember("gm");
            string gid = NewGroup(owner), albums = "/user/Group/album.aspx?GroupID=" + gid;
            member.Get("/user/Group/group.aspx?Action=Join&GroupID=" + gid);
            // A member who has joined is still refused the group album form, with the "not a group
            // member" message.
            Assert.Contains("您不是群组成员，不能发布群相册", member.Get("/user/Album/GroupAlbumNew.aspx?groupid=" + gid));
            Assert.Equal("0", Field(member.Get(albums), "P_Count"));

            owner.PostBack("/user/Album/GroupAlbumNew.aspx?groupid=" + gid, "title", "群相册" + gid, "desc", "说明", "attr", "0", "GroupID", gid);
            // After the owner creates the album, the browser lands on PhotoAdd.aspx.
            Assert.Contains("PhotoAdd.aspx", owner.Url.AbsolutePath);
            string page = member.Get(albums);
            Assert.Equal("1", Field(page, "P_Count"));
            Assert.Contains("群相册" + gid, page);
        }

        [Fact]
        public void CreatePoll()
        {
            Browser owner = Site.NewMember("vo");
            // With an empty title, the browser stays on voteadd.aspx.
            owner.PostBack("/user/vote/voteadd.aspx", "Title", "", "Option_1", "甲", "Option_2", "乙", "OpNum", "4", "Mode", "1", "Button1", "发起投票");
            Assert.Contains("voteadd.aspx", owner.Url.AbsolutePath);
            // A title with no options gives "请填写投票选项", and no poll is counted.
            string page = owner.PostBack("/user/vote/voteadd.aspx", "Title", "没有选项", "OpNum", "4", "Mode", "1", "Button1", "发起投票");
            Assert.Equal("请填写投票选项", Field(page, "div_Error"));
            Assert.Contains("发起的投票 (0)", owner.Get("/user/vote/votes.aspx"));

            Assert.NotEqual("", NewPoll(owner, "晚饭吃什么", "1", "面", "饭", "饺子"));
            Assert.Contains("votes.aspx", owner.Url.AbsolutePath);
            string mine = owner.Get("/user/vote/votes.aspx?t=a");
            Assert.Contains("发起的投票 (1)", mine);
            Assert.Contains("饺子", mine);
        }

        [Fact]
        public void VoteCommentResultsAndDelete()
        {
            Browser owner = Site.NewMember("vo"), member = Site.NewMember("vm"), outsider = Site.NewMember("vx");
            string vid = NewPoll(owner, "周末去哪", "1", "山里", "海边"), vote = "/Inc/Ajax/Vote.aspx?id=" + vid + "&t=";
            string hill = OptionId(member, vid, "山里"), sea = OptionId(member, vid, "海边");
            // A first vote answers with a reply that starts with "1|".
            Assert.StartsWith("1|", member.Get(vote + "tovote&option=" + sea + "&comm=" + Uri.EscapeDataString("去海边")));
            // The member votes a second time, for the other option. The result page shows that
            // this vote does not count.
            member.Get(vote + "tovote&option=" + hill + "&comm=" + Uri.EscapeDataString("改去山里"));
            outsider.Get(vote + "tovote&option=" + hill + "&comm=");
            // An empty option is answered with "0|".
            Assert.StartsWith("0|", owner.Get(vote + "tovote&option=&comm="));
            string result = owner.Get("/user/vote/vote.aspx?r=" + vid);
            // There are 2 votes in all: the member's first vote (sea) and the outsider's (hill).
            // So each option gets 1 of 2 votes, shown as 50%.
            Assert.Contains("<span class=\"vcnt\">2</span>", result);
            Assert.Contains("山里</div><div class=\"voteplan\"><div class=\"plan\" style=\"width: 50%;\"></div></div><div class=\"number\">50% 1人", result);
            Assert.Contains("海边</div><div class=\"voteplan\"><div class=\"plan\" style=\"width: 50%;\"></div></div><div class=\"number\">50% 1人", result);

            // The comment id comes from the showReply(pid, vid) link next to "回复".
            string pid = Regex.Match(result, @"showReply\((\d+)," + vid + @"\);"">回复").Groups[1].Value;
            Assert.Contains("说得好", owner.Get(vote + "goreply&pid=" + pid + "&comm=" + Uri.EscapeDataString("说得好")));
            Assert.Contains("说得好", outsider.Get(vote + "replylist&pid=" + pid));

            // A member's delete request leaves the poll in place; only the owner's delete removes
            // it, after which the page reports a parameter error.
            member.Get(vote + "delvote");
            Assert.Contains("周末去哪", owner.Get("/user/vote/vote.aspx?r=" + vid));
            owner.Get(vote + "delvote");
            Assert.Contains("参数传递错误", owner.Get("/user/vote/vote.aspx?r=" + vid));
        }

        [Fact]
        public void BrowsePolls()
        {
            Browser owner = Site.NewMember("vo"), friend = Site.NewMember("vf"), outsider = Site.NewMember("vx");
            // The group is created only so that Befriend has a page on which to find the owner.
            Befriend(owner, friend, NewGroup(owner));
            string title = "问" + owner.Name.Substring(owner.Name.Length - 8);
            string vid = NewPoll(owner, title, "2", "一", "二");
            // A friend's new-polls page lists the poll, but an outsider's does not.
            Assert.Contains(title, friend.Get("/user/vote/newvote.aspx"));
            Assert.DoesNotContain(title, outsider.Get("/user/vote/newvote.aspx"));
            Assert.Contains("id=\"vote_" + vid + "\"", friend.Get("/user/vote/fnvote.aspx"));
            // The "joined" tab (t=j) lists the poll only after the friend has voted.
            Assert.DoesNotContain(title, friend.Get("/user/vote/votes.aspx?t=j"));

            friend.Get("/Inc/Ajax/Vote.aspx?t=tovote&id=" + vid + "&option=" + OptionId(friend, vid, "一") + "&comm=");
            outsider.Get("/Inc/Ajax/Vote.aspx?t=tovote&id=" + vid + "&option=" + OptionId(outsider, vid, "二") + "&comm=");
            Assert.Contains(title, friend.Get("/user/vote/votes.aspx?t=j"));
            // The owner's friends feed records that the friend took part in the poll.
            Assert.Contains(friend.Name + "</a> 参与了 <a href=\"vote.aspx?r=" + vid, owner.Get("/user/vote/fnvote.aspx"));
            Assert.Contains(title, outsider.Get("/user/vote/hotvote.aspx"));
            // The outsider reads the owner's id from the poll page and opens that user's poll
            // list.
            Assert.Contains(title, outsider.Get("/user/vote/votes.aspx?r=" + IdOn(outsider, "/user/vote/vote.aspx?r=" + vid, owner)));
        }
    }
}
