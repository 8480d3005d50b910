/*
 * Drives the car club pages over HTTP, with two newly registered members in each test. One member
 * creates clubs, activities and schedules through the same forms a user would post. The other
 * member joins, browses, signs up or is refused. Private helpers build the club form, the activity
 * pairs and the join request. They read ids back from the redirect query or from the database so
 * that later steps can address the rows just made. Names carry the Stamp() value so that each
 * assert searches for this test's own strings, and rows with no member form are inserted with Sql
 * before the pages are checked.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static VelmeRia.Tests.Web.Site;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Car club pages: club owner and member, each through the pages as a user would.
    /// Scenic area intros (made by an admin) are put in by SQL through the SQL Server stand-in.
    /// </summary>
    public class CarTests
    {

        /// <summary>
        /// Creates a club on step1.aspx (privacy 0 public, 1 apply, 2 closed) in 北京/朝阳区; returns its id.
        /// </summary>
        static string NewClub(Browser owner, string name, string privacy)
        {
            // Province 1 and City 9 are the area codes that the area browse test queries later:
            // province=1&city=9 must list the club and city=8 must not. The name is repeated in
            // the announcement and description so that each club's text stays distinct.
            owner.PostBack("/user/car/step1.aspx", "clubName", name, "clubAnnounce", "公告" + name, "privacyFlag", privacy,
                "Province", "1", "City", "9", "clubDesc", "介绍" + name, "Submit1", "创建车友会");
            // After the post, the browser sits on the page the create step redirected to, and that
            // page's query holds id=<digits>. If the create failed and no id appears,
            // Groups[1].Value is an empty string, so later URLs carry an empty id rather than
            // throwing here.
            return Regex.Match(owner.Url.Query, "id=(\\d+)").Groups[1].Value;
        }

        /// <summary>
        /// Joining is a plain GET with action=join. The resulting page is returned so callers can
        /// check the outcome text, such as the quit link for an open club or the refusal for a
        /// closed one.
        /// </summary>
        static string Join(Browser b, string club)
        {
            return b.Get("/user/car/clubinfo.aspx?action=join&id=" + club);
        }

        /// <summary>
        /// Builds the alternating name/value pairs of the activity form, in which only the name and
        /// the route line vary. The submit value is always the last element, and the edit test
        /// overwrites it to turn the same pairs into an edit post.
        /// </summary>
        static string[] Activity(string name, string line)
        {
            return new[] { "name", name, "starttime", "2027-5-1", "endtime", "2027-5-3", "desc1", "去长城", "Appeal", "有车",
                "cartype", "SUV", "price", "200", "address", "天安门", "AssembleTime", "2027-5-1", "AssembleTime1", "8", "AssembleTime2", "30",
                "gotime", "2027-5-1", "gotime1", "9", "gotime2", "0", "Line", line, "Submit1", "发起活动" };
        }

        /// <summary>
        /// A club the owner made, an activity in it organised by the owner; returns the activity id.
        /// </summary>
        static string NewActivity(Browser owner, string club, string name, string line)
        {
            // The clubid in the query ties the new activity to that club, so the owner must
            // already be a member, as the creator is.
            owner.PostBack("/user/car/atcadd.aspx?clubid=" + club, Activity(name, line));
            // The post does not hand back an id, so max(HID) picks the newest row with this name.
            // If nothing was stored, max returns DBNull and ToString yields an empty string.
            return Sql("select max(HID) from NT_CarATC where HName=@p0", name).ToString();
        }

        /// <summary>
        /// Expects creating a club to count as joining it: the owner sees the club under joined
        /// clubs, while the other member sees it only among the newest clubs.
        /// </summary>
        [Fact]
        public void ChannelHomeShowsNewAndMyClubsAndActivities()
        {
            Browser a = Site.NewMember("ch"), b = Site.NewMember("ch");
            string t = Stamp(), club = NewClub(a, "车会" + t, "0");
            NewActivity(a, club, "首页活动" + t, "长城");
            // link ends with the closing quote so that id=12 cannot also match a club whose id
            // starts with 12, such as id=123.
            string home = a.Get("/user/car/index.aspx"), other = b.Get("/user/car/index.aspx"), link = "clubinfo.aspx?id=" + club + "\"";
            // Section limits each assert to one titled block, so a match elsewhere on the page
            // cannot satisfy it.
            Assert.Contains("首页活动" + t, Section(home, "最新活动", "最新照片"));
            Assert.Contains(link, Section(home, "我加入的车友会", "最新车友会"));
            Assert.DoesNotContain(link, Section(other, "我加入的车友会", "最新车友会"));
            Assert.Contains(link, Section(other, "最新车友会", "最新活动"));
        }

        /// <summary>
        /// Cuts from the first occurrence of from up to, but not including, the next to after it.
        /// For example, "A最新活动x最新照片" with from 最新活动 and to 最新照片 gives i=1 and end 6, so the result
        /// is "最新活动x". A missing from makes i -1, and IndexOf then throws. A missing to gives a
        /// negative length, and Substring throws. Either way, an absent heading fails the test
        /// instead of passing.
        /// </summary>
        static string Section(string page, string from, string to)
        {
            int i = page.IndexOf(from);
            return page.Substring(i, page.IndexOf(to, i) - i);
        }

        [Fact]
        public void CreateEditClubAndManageMembers()
        {
            Browser a = Site.NewMember("cc"), b = Site.NewMember("cc");
            string t = Stamp();
            // The expected error shows that a name of a single space counts as empty.
            Assert.Contains("车友会名称不能为空", a.PostBack("/user/car/step1.aspx", "clubName", " ", "privacyFlag", "1", "Province", "1", "City", "9", "Submit1", "创建车友会"));
            // Privacy 1 makes joins wait for approval, which the AdoptMem steps below rely on.
            string club = NewClub(a, "车会" + t, "1");
            Assert.Contains("创建者", a.Get("/user/car/step2.aspx?id=" + club));
            // The edit posts to step1 with the club id and an empty description, and only the
            // announcement change is checked.
            a.PostBack("/user/car/step1.aspx?id=" + club, "clubAnnounce", "新公告" + t, "privacyFlag", "1", "Province", "1", "City", "9", "clubDesc", "", "Submit1", "修改车友会");
            Assert.Contains("新公告" + t, b.Get("/user/car/clubinfo.aspx?id=" + club));
            // b is not yet a member, so the management page refuses b.
            Assert.Contains("你不是管理员", b.Get("/user/car/step2.aspx?id=" + club));

            Join(b, club);
            // op ends with Type= so that each call below only appends the operation name.
            string bid = Id(b).ToString(), op = "/Inc/Ajax/CarOpAjax.aspx?clubid=" + club + "&userid=" + bid + "&Type=";
            // The pending list (type=2) offers the owner an AdoptMem call for exactly this club
            // and user pair.
            Assert.Contains("AdoptMem'," + club + "," + bid, a.Get("/user/car/step2.aspx?id=" + club + "&type=2"));
            // b tries to approve itself. The next check shows b is still absent from the member
            // list (type=1), and only the owner's identical call admits b.
            b.Get(op + "AdoptMem");
            Assert.DoesNotContain(b.Name, a.Get("/user/car/step2.aspx?id=" + club + "&type=1"));
            a.Get(op + "AdoptMem");
            Assert.Contains(b.Name, a.Get("/user/car/step2.aspx?id=" + club + "&type=1"));
            // Making b an admin returns markup that offers the reverse DelCarAdmin call for the
            // same pair. b then sees the manage-members link on the club page.
            Assert.Contains("DelCarAdmin'," + club + "," + bid, a.Get(op + "SetCarAdmin"));
            Assert.Contains("管理成员", b.Get("/user/car/clubinfo.aspx?id=" + club));
            // Removing the member drops b from the management page entirely, not just from one
            // tab.
            a.Get(op + "DelCarMem");
            Assert.DoesNotContain(b.Name, a.Get("/user/car/step2.aspx?id=" + club));
        }

        [Fact]
        public void BrowseClubsAllByAreaAndMine()
        {
            Browser a = Site.NewMember("cb"), b = Site.NewMember("cb");
            string t = Stamp(), club = NewClub(a, "浏览车会" + t, "0"), link = "clubinfo.aspx?id=" + club + "\"";
            Assert.Contains(link, b.Get("/user/car/clublist.aspx"));
            // The name search takes the escaped full name, and an unknown name shows the not-found
            // text.
            Assert.Contains(link, b.Get("/user/car/clublist.aspx?clubname=" + Uri.EscapeDataString("浏览车会" + t)));
            Assert.Contains("没有找到", b.Get("/user/car/clublist.aspx?clubname=none" + t));
            // NewClub always creates in province 1 and city 9, so city 8 is the negative case.
            Assert.Contains(link, b.Get("/user/car/areaclub.aspx?province=1&city=9"));
            Assert.DoesNotContain(link, b.Get("/user/car/areaclub.aspx?province=1&city=8"));
            // b has not joined anything yet, so the count is 0 before the join and 1 after it.
            Assert.Contains("共加入 0 个车友会", b.Get("/user/car/myclub.aspx"));
            Join(b, club);
            string mine = b.Get("/user/car/myclub.aspx");
            Assert.Contains("共加入 1 个车友会", mine);
            Assert.Contains(link, mine);
        }

        [Fact]
        public void ClubHomeJoinQuitAndMemberList()
        {
            Browser a = Site.NewMember("cj"), b = Site.NewMember("cj");
            string t = Stamp(), club = NewClub(a, "加入车会" + t, "0");
            // For a public club (privacy 0), a non-member is offered a direct join.
            Assert.Contains("直接加入", b.Get("/user/car/clubinfo.aspx?id=" + club));
            Assert.DoesNotContain(b.Name, a.Get("/user/car/memberlist.aspx?id=" + club));
            // Joining an open club takes effect at once: the returned page offers to quit, and the
            // owner's member list shows b.
            Assert.Contains("退出此车友会", Join(b, club));
            Assert.Contains(b.Name, a.Get("/user/car/memberlist.aspx?id=" + club));
            // Quitting redirects to the club list, which is checked through the browser's final
            // Url rather than the page text.
            b.Get("/user/car/clubinfo.aspx?action=exit&id=" + club);
            Assert.EndsWith("/user/car/clublist.aspx", b.Url.AbsolutePath);
            Assert.DoesNotContain(b.Name, a.Get("/user/car/memberlist.aspx?id=" + club));

            // Privacy 2 refuses every join, whoever asks.
            string closed = NewClub(a, "不收车会" + t, "2");
            Assert.Contains("此车友会拒绝任何人加入", Join(b, closed));
        }

        [Fact]
        public void OrganiseEditAndListActivity()
        {
            Browser a = Site.NewMember("ca"), b = Site.NewMember("ca");
            string t = Stamp(), club = NewClub(a, "活动车会" + t, "0");
            // Only members may open the activity form, and b has not joined.
            Assert.Contains("您不是这个车友会的成员", b.Get("/user/car/atcadd.aspx?clubid=" + club));
            // An empty route is rejected. The query then confirms that nothing was stored, because
            // max over no rows is DBNull.
            Assert.Contains("您的输入不正确", a.PostBack("/user/car/atcadd.aspx?clubid=" + club, Activity("空路线" + t, "")));
            Assert.Equal(DBNull.Value, Sql("select max(HID) from NT_CarATC where HName=@p0", "空路线" + t));
            // A route containing an empty item between commas is still accepted.
            string hid = NewActivity(a, club, "自驾游" + t, "长城,,十三陵");
            // The activity is listed both under its club and in the list of all activities (no
            // id).
            Assert.Contains("自驾游" + t, b.Get("/user/car/atclist.aspx?id=" + club));
            Assert.Contains("自驾游" + t, b.Get("/user/car/atclist.aspx"));

            // Reuses the create pairs and swaps the last value, the submit button, for the edit
            // button.
            string[] edit = Activity("改名活动" + t, "长城,八达岭");
            edit[edit.Length - 1] = "修改活动";
            string page = a.PostBack("/user/car/atcupdate.aspx?hid=" + hid, edit);
            Assert.Contains("修改活动成功", page);
            // The edit page echoes the stored route back.
            Assert.Contains("长城,八达岭", page);
            Assert.Contains("改名活动" + t, b.Get("/user/car/clubinfo.aspx?id=" + club));
            // Only the organiser may edit the activity, even though b can view it.
            Assert.Contains("您不是活动发起人", b.Get("/user/car/atcupdate.aspx?hid=" + hid));
        }

        [Fact]
        public void ActivityCommentSignUpAndVerify()
        {
            Browser a = Site.NewMember("cs"), b = Site.NewMember("cs");
            string t = Stamp(), club = NewClub(a, "报名车会" + t, "0");
            string hid = NewActivity(a, club, "报名活动" + t, "长城");
            Join(b, club);
            // b is a member by now, and the comment is echoed on the page returned by the post.
            Assert.Contains("评论" + t, b.PostBack("/user/car/atc.aspx?id=" + hid, "body1", "评论" + t, "sendcomments", "发表评论"));

            // pnum asks for 2 people, which later shows as (2人) once the sign-up is verified.
            string[] form = { "Linkmen", "张三", "mobile", "139", "tel", "010", "cartype", "SUV", "pnum", "2", "CarPro", "京", "desc", "", "Submit1", "报名" };
            Assert.Contains("报名成功", b.PostBack("/user/car/signup.aspx?id=" + hid, form));
            // Posting the same form again is refused as already signed up, so a member holds at
            // most one sign-up per activity.
            Assert.Contains("报过名了", b.PostBack("/user/car/signup.aspx?id=" + hid, form));
            // mid is the sign-up row for this activity and member. The organiser's page marks its
            // verify link by that id.
            string mid = Sql("select ID from NT_CarATCMember where HID=@p0 and UserID=@p1", int.Parse(hid), Id(b)).ToString();
            Assert.Contains("iid=\"" + mid + "\">审核</a>", a.Get("/user/car/atc.aspx?id=" + hid));

            // The member's verify call gets a reply starting with 1 and the organiser's gets one
            // starting with 0. Only the organiser's call takes effect, as the page afterwards
            // shows.
            Assert.StartsWith("1", b.Get("/Inc/Ajax/caratcoperator.aspx?action=verifiedmember&id=" + mid));
            Assert.StartsWith("0", a.Get("/Inc/Ajax/caratcoperator.aspx?action=verifiedmember&id=" + mid));
            string page = b.Get("/user/car/atc.aspx?id=" + hid);
            Assert.Contains("(2人) 已审核", page);
            Assert.DoesNotContain("iid=\"" + mid + "\"", page);
        }

        [Fact]
        public void ScheduleRouteMapAndScenicIntro()
        {
            Browser a = Site.NewMember("cm"), b = Site.NewMember("cm");
            string t = Stamp(), club = NewClub(a, "日程车会" + t, "0"), area = "景点" + t;
            // The route names the scenic area, which becomes an intro link once an intro row for
            // that area exists.
            string hid = NewActivity(a, club, "日程活动" + t, "长城," + area);
            // Index 13 holds mapparam's value and index 15 the submit value, and both are changed
            // by position below.
            string[] day = { "name", "第一天" + t, "desc", "出发\r\n到达", "sleep", "酒店", "food", "烤鸭", "tr", "自驾", "trs", "长城", "mapparam", "", "Submit1", "添加日程" };
            // An empty map parameter is rejected before any other check shown.
            Assert.Contains("地图参数不能为空", a.PostBack("/user/car/CalAdd.aspx?hid=" + hid, day));
            day[13] = "40.1,116.3,8";
            // The same valid form is refused for b, who is not the organiser.
            Assert.Contains("您不是发起活动的人", b.PostBack("/user/car/CalAdd.aspx?hid=" + hid, day));
            Assert.Contains("创建日程成功", a.PostBack("/user/car/CalAdd.aspx?hid=" + hid, day));
            Assert.Contains("第一天" + t, b.Get("/user/car/atccal.aspx?hid=" + hid));
            string map = b.Get("/user/car/atcmap.aspx?id=" + hid);
            // The map page writes the map parameter and the description into a script array
            // literal.
            Assert.Contains("new Array('40.1,116.3,8','", map);
            // Two spaces take the place of the CRLF pair.
            Assert.Contains("','出发  到达')", map);   // 多行描述在脚本的字符串里成一行

            // Only one schedule row exists for this activity at this point, so the scalar query
            // returns it.
            string cal = Sql("select ID from NT_CarATCCal where HID=@p0", int.Parse(hid)).ToString();
            // Reuses the add pairs as an edit: a new name at index 1 and the edit button at index
            // 15.
            day[1] = "第二天" + t; day[15] = "修改日程";
            Assert.Contains("第二天" + t, a.PostBack("/user/car/calupdate.aspx?calid=" + cal, day));
            // 日程过二十条: 翻到第二页
            for (int i = 0; i < 20; i++) Sql("insert into NT_CarATCCal(CName,HID,CID) values(@p0,@p1,@p2)", "日" + i + t, int.Parse(hid), int.Parse(club));
            // With 21 schedule rows in place, the test expects the last inserted row, 日19, on the
            // second page.
            string next = SecondPageLink(b.Get("/user/car/atccal.aspx?hid=" + hid));
            Assert.Contains("日19" + t, b.Get("/user/car/" + next));

            // The intro row is inserted directly, and its id is read back by area name.
            Sql("insert into NT_CarClubAreaIntro(AreaName,Intro) values(@p0,@p1)", area, "介绍" + t);
            string intro = Sql("select max(ID) from NT_CarClubAreaIntro where AreaName=@p0", area).ToString();
            // The activity page wraps the area name from the route in a getCarIntro call that
            // carries the intro id, and the ajax page returns the intro text.
            Assert.Contains("getCarIntro(" + intro + ",this)\">" + area, b.Get("/user/car/atc.aspx?id=" + hid));
            Assert.Equal("介绍" + t, b.Get("/Inc/Ajax/getCarIntro.aspx?id=" + intro).Trim());
        }

        [Fact]
        public void MapFootprintsAddSeeAndDelete()
        {
            Browser a = Site.NewMember("cf"), b = Site.NewMember("cf");
            // Every footprint call goes to one ajax URL scoped by a's userid, and the posted
            // action chooses the operation.
            string t = Stamp(), url = "/Inc/Ajax/FootPrintOperator.aspx?userid=" + Id(a);
            // An empty x gives a reply starting with 1, and that footprint is never listed. A full
            // record gives 0.
            Assert.StartsWith("1", a.Post(url, "action", "add", "name", "无位置" + t, "x", "", "y", "116.5"));
            Assert.StartsWith("0", a.Post(url, "action", "add", "name", "长城" + t, "x", "40.3", "y", "116.5", "zoom", "8", "ArrivedTime", "2024-10-1", "desc", "好"));
            string mine = a.Post(url, "action", "get");
            Assert.DoesNotContain("无位置" + t, mine);
            // In the get reply each footprint is a run of quoted values: name, description, one
            // more field, then the id. The id must be found.
            string fid = Regex.Match(mine, "'长城" + t + "','好','[^']*','(\\d+)'").Groups[1].Value;
            Assert.NotEqual("", fid);
            // b reading with a's userid sees the same record, with the arrival time in the
            // listing's date format.
            Assert.Contains("'长城" + t + "','好','2024/10/1 0:00:00')", b.Post(url, "action", "get"));

            // Viewing another member's page (r=) names whose footprints they are and hides the add
            // link, which the owner does see.
            string page = b.Get("/user/car/zuji.aspx?r=" + Id(a));
            Assert.Contains(a.Name + "的足迹", page);
            Assert.DoesNotContain("添加足迹", page);
            Assert.Contains("添加足迹", a.Get("/user/car/zuji.aspx"));

            // b's delete gets 1 and changes nothing, while a's gets 0. After that, a's get reply
            // starts with null.
            Assert.StartsWith("1", b.Post(url, "action", "delete", "id", fid));
            Assert.StartsWith("0", a.Post(url, "action", "delete", "id", fid));
            Assert.StartsWith("null", a.Post(url, "action", "get"));
        }
    }
}
