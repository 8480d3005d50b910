/*
 * Builds the signed-in user's home page by filling server-side HTML controls with markup strings
 * assembled from data that a single UserIndex instance returns for base.UserID. Page_Load runs
 * four sections in turn: the activity feed, pending pokes, recent visits, and friend suggestions.
 * Each section reads one result set, loops over it, and returns or assigns concatenated HTML. Text
 * from stored data goes through Encode, or through ScriptArg where it lands inside a JavaScript
 * string. UserLogType is the central switch that turns one activity-log record into a sentence
 * inside a CSS-classed wrapper, and ShowUserLog gathers the non-empty results into a list.
 */
namespace VelmeRia.Web.user
{
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Page;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Inherits UserID, GetSmallHeadPic and GetSmallPic from UserPage, and every section method
    /// here depends on them to identify the viewer and resolve image URLs.
    /// </summary>
    public class _default : UserPage
    {
        /// <summary>
        /// Server-side handles for elements declared in the page markup. The code below writes to
        /// them only through InnerHtml or Visible, so the markup must declare them with
        /// runat="server" under these ids.
        /// </summary>
        protected HtmlGenericControl pagetitle;
        protected HtmlGenericControl v1;
        protected HtmlGenericControl v2;
        protected HtmlGenericControl visitor_show;
        protected HtmlGenericControl visit_show;
        protected HtmlGenericControl cityFriend;
        protected HtmlGenericControl meetFriend;
        protected HtmlGenericControl LoadUserLog;
        protected HtmlGenericControl poke;
        protected HtmlGenericControl birthday;
        protected HtmlGenericControl RecUser;

        /// <summary>
        /// Holds "sect" once pokeList finds at least one poke. Otherwise it stays empty, so the
        /// markup can tell whether the poke section has content.
        /// </summary>
        protected string sect = string.Empty;
        protected string sectRequest = string.Empty;
        protected string sectNotice = string.Empty;
        /// <summary>
        /// One business-layer object per request, shared by every section method as the source of
        /// all the per-user queries.
        /// </summary>
        private UserIndex UIndex = new UserIndex();

        /// <summary>
        /// HTML-encodes a value so it can go into element content or a double-quoted attribute
        /// without changing the surrounding markup.
        /// </summary>
        private static string Encode(string value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Encodes a value for a single-quoted JavaScript string that itself sits inside a
        /// double-quoted HTML attribute, working from the innermost context outward. The JavaScript
        /// layer turns O'Neil into O\'Neil. With inUrl, the result is also percent-escaped, because
        /// a javascript: href is URL-decoded before the script runs. The HTML-attribute layer is
        /// applied last. Reversing these steps would let the later layers corrupt the escapes added
        /// by the earlier ones.
        /// </summary>
        private static string ScriptArg(string value, bool inUrl)
        {
            // A null value becomes an empty JavaScript string rather than failing.
            string js = HttpUtility.JavaScriptStringEncode(value ?? string.Empty);
            return HttpUtility.HtmlAttributeEncode(inUrl ? Uri.EscapeDataString(js) : js);
        }

        /// <summary>
        /// Builds the sections in a fixed order on every request. pokeList runs here so that the
        /// sect field is already set by the time the markup renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            VelmeRia.BLL.User.User am = new VelmeRia.BLL.User.User();
            // Both feed and poke sections are returned as strings and assigned, whereas ShowVisit
            // and ShowFindFriends write to their own controls.
            LoadUserLog.InnerHtml = ShowUserLog();
            poke.InnerHtml = pokeList();
            ShowVisit();
            ShowFindFriends();
        }

        /// <summary>
        /// Renders the recommended-user strip as one list item per user, each linking to that
        /// user's space page with the small size-1 head picture. An empty list yields an empty
        /// string, and the loop expects the list to be non-null.
        /// </summary>
        protected string RecUserList(List<UserInfo> list)
        {
            string back = string.Empty;
            foreach (UserInfo u in list)
            {
                // UserID is an int, so it is concatenated unencoded. Username is encoded in both
                // the title attribute and the visible caption.
                back = back + "<li><a href=\"/user/space/?r=" + u.UserID + "\"><img title=\"" + Encode(u.Username) + "\" src=\"" + base.GetSmallHeadPic(u.PortraitDir, 1, u.UserID) + "\" /><span>" + Encode(u.Username) + "</span></a></li>\r\n";
            }
            return back;
        }

        /// <summary>
        /// FindFriend is indexed positionally: slot 0 feeds the same-city panel, slot 1 the meet
        /// panel, and slot 2 the recommended strip. The array must therefore have at least three
        /// entries.
        /// </summary>
        protected void ShowFindFriends()
        {
            List<UserInfo>[] list = this.UIndex.FindFriend(base.UserID);
            this.cityFriend.InnerHtml = this.CityList(list[0]);
            this.meetFriend.InnerHtml = this.MeetList(list[1]);
            this.RecUser.InnerHtml = this.RecUserList(list[2]);
        }

        /// <summary>
        /// Returns three pieces in one string: a visible list, a hidden div "meetlist2" with
        /// comma-terminated element ids, and a hidden div "meetlist12" with larger card fragments
        /// separated by "$*$". Both hidden lists are appended in the same loop, so the k-th id
        /// matches the k-th card. For users 7 and 9 the id list is "p2_7,p2_9,". A null or empty
        /// list produces the fallback message and leaves both hidden divs empty.
        /// </summary>
        protected string CityList(List<UserInfo> list)
        {
            string back = string.Empty;
            StringBuilder s = new StringBuilder();
            StringBuilder cs = new StringBuilder();
            if ((list != null) && (list.Count > 0))
            {
                foreach (UserInfo info in list)
                {
                    int userid = info.UserID;
                    string username = Encode(info.Username);
                    string portraitDir = info.PortraitDir;
                    // The card fragment uses the size-2 head picture, while the list item below
                    // uses size 1.
                    string str5 = "<div class=\"index_float1\">";
                    string str4 = str5 + "<div class=\"index_float2\">" + username + "</div>";
                    str4 = str4 + "<div class=\"index_float3\"></div>";
                    str4 = str4 + "<div class=\"index_float4\"><img  src=\"" + base.GetSmallHeadPic(portraitDir, 2, info.UserID) + "\" /></div>";
                    str4 = str4 + "</div>";
                    // The "p2_" prefix matches the li id written below, which keeps same-city
                    // entries distinct from the "p1_" entries MeetList produces.
                    s.Append("p2_" + userid + ",");
                    cs.Append(str4 + "$*$");
                    back = back + "<li id=\"p2_" + userid + "\"><a href=\"/user/space/?r=" + userid + "\"><img src=\"" + base.GetSmallHeadPic(portraitDir, 1, info.UserID) + "\" /><div>" + username + "</div></a></li>";
                }
            }
            else
            {
                // Explains that the profile has no city set and links to the account settings
                // page. It is still wrapped in the ul by the return below.
                back = "<div style=\"height:45px;\">您没在基本资料中创建城市信息，无法找出同城网友！<a href=\"/user/Account/NetSet.aspx\">点这里更新</a></div>";
            }
            // The hidden div ids here differ from MeetList's ("meetlist"/"meetlist1"), so both
            // panels can sit on the same page.
            return ("<ul>" + back + "</ul><div style=\"display:none\" id=\"meetlist2\">" + s.ToString() + "</div><div id=\"meetlist12\" style=\"display:none\">" + cs.ToString() + "</div>");
        }

        /// <summary>
        /// Same three-part output as CityList, but with "p1_" ids, the hidden divs "meetlist" and
        /// "meetlist1", and the encoded province name in each card. There is no null or empty
        /// check: an empty list yields an empty ul and empty hidden divs, and a null list throws at
        /// the foreach.
        /// </summary>
        protected string MeetList(List<UserInfo> list)
        {
            string back = string.Empty;
            StringBuilder s = new StringBuilder();
            StringBuilder cs = new StringBuilder();
            foreach (UserInfo info in list)
            {
                int userid = info.UserID;
                string username = Encode(info.Username);
                string portraitDir = info.PortraitDir;
                string provinceName = Encode(info.ProvinceName);
                string str5 = "<div class=\"index_float11\">";
                // The province follows the name in parentheses, styled red at normal weight.
                str5 = str5 + "<div class=\"index_float2\">" + username + " <span style=\"color:Red;font-weight:normal;font-size:12px;\">(" + provinceName + ")</span></div>";
                str5 = str5 + "<div class=\"index_float3\"></div>";
                str5 = str5 + "<div class=\"index_float4\"><img  src=\"" + base.GetSmallHeadPic(portraitDir, 2, info.UserID) + "\" /></div>";
                str5 = str5 + "</div>";
                s.Append("p1_" + userid + ",");
                cs.Append(str5 + "$*$");
                back = back + "<li id=\"p1_" + userid + "\"><a href=\"/user/space/?r=" + userid + "\"><img src=\"" + base.GetSmallHeadPic(portraitDir, 1, info.UserID) + "\" /><div>" + username + "</div></a></li>";
            }
            return ("<ul>" + back + "</ul><div style=\"display:none\" id=\"meetlist\">" + s.ToString() + "</div><div id=\"meetlist1\" style=\"display:none\">" + cs.ToString() + "</div>");
        }

        /// <summary>
        /// Visit returns two lists: slot 0 fills visitor_show and slot 1 fills visit_show. Any
        /// result that is null or not exactly two lists hides both wrapper panels instead of
        /// showing a half-filled section. The numeric arguments are passed through unchanged.
        /// </summary>
        protected void ShowVisit()
        {
            List<VisitInfo>[] list = this.UIndex.Visit(base.UserID, 5, 6);
            if ((list == null) || (list.Length != 2))
            {
                this.v1.Visible = false;
                this.v2.Visible = false;
            }
            else
            {
                string back = string.Empty;
                // Each entry links to the visitor's space and shows the portrait, the encoded name
                // as alt text and caption, and the span returned by Public.getTimeEXSpan for the
                // visit time.
                foreach (VisitInfo v in list[0])
                {
                    back = back + "<li><a href=\"/user/space/?r=" + v.UserID + "\"><img border=\"0\" src=\"" + base.GetSmallHeadPic(v.Portrait, 1, v.UserID) + "\" alt=\"" + Encode(v.UserName) + "\" /><span>" + Encode(v.UserName) + "</span></a>" + Public.getTimeEXSpan(v.VisitTime) + "</li>\r\n";
                }
                this.visitor_show.InnerHtml = back;
                string s2 = string.Empty;
                foreach (VisitInfo vv in list[1])
                {
                    s2 = s2 + "<li><a href=\"/user/space/?r=" + vv.UserID + "\"><img border=\"0\" src=\"" + base.GetSmallHeadPic(vv.Portrait, 1, vv.UserID) + "\" alt=\"" + Encode(vv.UserName) + "\" /><span>" + Encode(vv.UserName) + "</span></a>" + Public.getTimeEXSpan(vv.VisitTime) + "</li>\r\n";
                }
                this.visit_show.InnerHtml = s2;
                // Both panels become visible only after both lists have been written.
                this.v1.Visible = true;
                this.v2.Visible = true;
            }
        }

        /// <summary>
        /// Lists friends' birthdays from a data reader. flag records whether any row was read, and
        /// the reader is closed before the section is assembled. The heading and wrapper are the
        /// same either way: the body holds one paragraph per friend, or a single line saying no
        /// friends have a birthday soon.
        /// </summary>
        protected string birthdaylist()
        {
            string s = string.Empty;
            bool flag = false;
            string back = string.Empty;
            IDataReader dr = this.UIndex.FriendBirthday(base.UserID);
            while (dr.Read())
            {
                flag = true;
                // Every column, UserID included, is read as a string and encoded, because reader
                // values arrive untyped.
                back = back + "<p>" + Encode(dr["gBirthday"].ToString()) + " <a href=\"/user/space/?r=" + Encode(dr["UserID"].ToString()) + "\">" + Encode(dr["UserName"].ToString()) + "</a></p>";
            }
            dr.Close();
            if (flag)
            {
                s = s + "<h3>生日</h3>\r\n";
                s = s + "<div class=\"sect-content\">\r\n";
                s = s + back;
                return (s + "</div>\r\n");
            }
            s = s + "<h3>生日</h3>\r\n";
            s = s + "<div class=\"sect-content\">\r\n";
            s = s + "<p>最近没有过生日的朋友</p>";
            return (s + "</div>\r\n");
        }

        /// <summary>
        /// Turns each pending poke into a list item with the id "umessage_&lt;userid&gt;", which is
        /// the element id that CloseOperate receives for the ignore action. With no rows it returns
        /// an empty string, so no heading is emitted and sect stays empty.
        /// </summary>
        protected string pokeList()
        {
            string s = string.Empty;
            string back = string.Empty;
            IDataReader dr = this.UIndex.PokeStr(base.UserID);
            bool ispoke = false;
            while (dr.Read())
            {
                ispoke = true;
                string userid = dr["UserID"].ToString();
                string username = dr["UserName"].ToString();
                // The username goes to UserOperate through ScriptArg with inUrl set, because the
                // call sits in a javascript: href. The ignore link passes the poking user's id,
                // the viewer's own id, and the list item id.
                back = back + "<li id=\"umessage_" + userid + "\"><b><a href=\"/user/Space/?r=" + userid + "\"><p>" + Encode(username) + "</a></b> 向你打招呼</p> <p class=\"actions\"><a href=\"javascript:UserOperate('" + ScriptArg(username, true) + "','" + userid + "')\">回复</a><span class=\"pipe\"> | </span><a href=\"javascript:CloseOperate('" + userid + "','" + base.UserID + "','umessage_" + userid + "')\">忽略</a></p></li>\r\n";
            }
            if (ispoke)
            {
                s = s + "<h1 class=\"r_title\"><span style=\"color:Red;\">招呼</span></h1>\r\n";
                s = s + "<div class=\"sect-content\">\r\n";
                s = s + "    <ul>\r\n";
                s = s + back;
                s = s + "    </ul>\r\n";
                s = s + "</div>\r\n";
                this.sect = "sect";
            }
            // The reader is closed only after the loop, since the rows are read one by one while
            // the markup is built.
            dr.Close();
            return s;
        }

        /// <summary>
        /// Fetches the viewer's activity log with GetUserLog(UserID, 0) and renders one li per
        /// record for which UserLogType returns text. The list can therefore have fewer items than
        /// there are records, and a null or empty log gives an empty ul.
        /// </summary>
        protected string ShowUserLog()
        {
            List<UserLogInfo> list = this.UIndex.GetUserLog(base.UserID, 0);
            if ((list == null) || (list.Count < 1))
            {
                return ("<ul></ul>\r");
            }
            string s = string.Empty;
            foreach (UserLogInfo info in list)
            {
                string strUser = this.UserLogType(info);
                if (strUser != string.Empty)
                {
                    s = s + "<li>" + strUser + "</li>\r";
                }
            }
            return ("<ul>" + s + "</ul>\r");
        }
        /// <summary>
        /// Joins the correspond entries into links, each of the form linkUrl followed by the
        /// entry's ID, with the first Info element, encoded, as the text. Entries with null or
        /// empty Info are skipped. The trailing separator is trimmed, so IDs 3 and 5 give two links
        /// with one separator between them. An empty result tells the caller to drop the whole feed
        /// entry.
        /// </summary>
        protected string ULog(UserLogCorrespondInfo[] corr, string linkUrl)
        {
            if ((corr == null) || (corr.Length < 1))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (UserLogCorrespondInfo info in corr)
            {
                if ((info.Info != null) && (info.Info.Length > 0))
                {
                    string str = "<a href=\"" + linkUrl + "" + info.ID + "\">" + Encode(info.Info[0]) + "</a>、";
                    sb.Append(str);
                }
            }
            return sb.ToString().TrimEnd(new char[] { '、' });
        }

        /// <summary>
        /// Renders up to one thumbnail link per entry. Entries whose Info is null are skipped and
        /// do not advance the counter. Because the check runs before appending, "&lt;BR /&gt;" goes
        /// before the 3rd, 6th and so on: five photos lay out as two on the first line, then three.
        /// </summary>
        protected string UphotoLog(UserLogCorrespondInfo[] corr)
        {
            if ((corr == null) || (corr.Length < 1))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (UserLogCorrespondInfo info in corr)
            {
                string[] strs = info.Info;
                if (strs != null)
                {
                    // Info[0] is the image path. The default thumbnail comes from GetSmallPic.
                    string img = base.GetSmallPic(strs[0], 1);
                    try
                    {
                        // When the fourth element equals "0", the URL is rebuilt by
                        // GetSmallHeadPic using the uploader from a Photo lookup. The empty catch
                        // keeps the default thumbnail if that element is missing or the lookup
                        // throws.
                        if (strs[3] == "0")
                        {
                            Photo nsPho = new Photo();
                            PhotoInfo photo = nsPho.Info(info.ID);
                            img = base.GetSmallHeadPic(strs[0], 1, photo.UploadUser);
                        }
                    }
                    catch
                    {
                    }
                    string str = "<a href=\"Album/PhotoView.aspx?r[0]=" + info.ID + "\"><img border=\"0\" src=\"" + img + "\" border=\"0\" /></a>&nbsp;&nbsp;";
                    if (((i + 1) % 3) == 0)
                    {
                        sb.Append("<BR />");
                    }
                    sb.Append(str);
                    i++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Maps one log record to feed HTML, or to an empty string meaning "omit". Each case sets
        /// strUser, the sentence, and strCssStyle, the opening div that picks the icon class. Most
        /// cases read their data from uc, the first correspond entry. A record with null
        /// CorrespondInfo is dropped even for actions such as Login that never read it.
        /// </summary>
        protected string UserLogType(UserLogInfo i)
        {
            if (i.CorrespondInfo == null)
            {
                return string.Empty;
            }
            // The leading space lets the time span append directly to a sentence.
            string strLogDatetime = " " + Public.getTimeEXSpan(i.LogTime);
            UserLogCorrespondInfo uc = null;
            // A zero-length CorrespondInfo leaves uc null, and the per-case length checks then
            // route those records to the empty result.
            if ((i.CorrespondInfo != null) && (i.CorrespondInfo.Length > 0))
            {
                uc = i.CorrespondInfo[0];
            }
            string strUser = string.Empty;
            string strCorr = string.Empty;
            string img = string.Empty;
            string strCssStyle = string.Empty;
            switch (i.ActionType)
            {
                case EnumUserAction.Login:
                    strUser = "登录了 " + UiConfig.SiteName + strLogDatetime + "。";
                    strCssStyle = "<div class=\"feed feed-login\">";
                    break;

                case EnumUserAction.Logout:
                    strUser = "退出了 " + UiConfig.SiteName + strLogDatetime + "。";
                    strCssStyle = "<div class=\"feed feed-login\">";
                    break;

                case EnumUserAction.CreateGroup: // 文字是"创建了群组": 原写 JoinGroup (加入群, 7)
                    strCorr = this.ULog(i.CorrespondInfo, "Group/Group.aspx?GroupID=");
                    strCssStyle = "<div class=\"feed feed-group\">";
                    if (strCorr != string.Empty)
                    {
                        // Shows RepeatNum + 1 as the count, so a RepeatNum of 2 reads as three
                        // groups.
                        strUser = "创建了" + (i.RepeatNum + 1) + "个群组 " + strCorr + "。" + strLogDatetime;
                    }
                    break;

                case EnumUserAction.JoinGroup: // 文字是"加入了群": 原写 RecoverGroup (无处记录)
                    strCssStyle = "<div class=\"feed feed-group\">";
                    strCorr = this.ULog(i.CorrespondInfo, "Group/Group.aspx?GroupID=");
                    if (strCorr != string.Empty)
                    {
                        strUser = "加入了群 " + strCorr + "。" + strLogDatetime;
                    }
                    break;

                case EnumUserAction.QuitGroup: // 文字是"退出了群": 原写 ExitGroup (解散群, 6)
                    strCorr = this.ULog(i.CorrespondInfo, "Group/Group.aspx?GroupID=");
                    strCssStyle = "<div class=\"feed feed-group\">";
                    if (strCorr != string.Empty)
                    {
                        strUser = "退出了群 " + strCorr + "。" + strLogDatetime;
                    }
                    break;

                case EnumUserAction.AddFriends:
                    strCorr = this.ULog(i.CorrespondInfo, "/user/Space/?r=");
                    strCssStyle = "<div class=\"feed feed-friend\">";
                    if (strCorr != string.Empty)
                    {
                        strUser = "和 " + strCorr + " 成为了好友。" + strLogDatetime;
                    }
                    break;

                case EnumUserAction.CreateAlbum:
                    strCssStyle = "<div class=\"feed feed-photo\">";
                    // Needs at least three Info elements: name at [0], photo count at [1], and
                    // cover path at [2]. A cover path of three characters or fewer falls back to
                    // the default image.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 2))
                    {
                        string imgHead = "/images/000.jpg";
                        if ((uc.Info[2] != null) && (uc.Info[2].Length > 3))
                        {
                            imgHead = uc.Info[2];
                        }
                        strUser = "创建了相册 <a href=\"Album/Albumview.aspx?r[1]=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime + "<p ><a href=\"Album/Albumview.aspx?r[1]=" + uc.ID + "\"><img border=\"0\" src=\"" + base.GetSmallPic(imgHead, 1) + "\" /></a></p><p class=\"vcus\">" + Encode(uc.Info[1]) + "张照片</p>";
                    }
                    break;

                case EnumUserAction.UpdateAlbum:
                    // This and the other cases that only clear strUser hide that action type from
                    // the feed.
                    strUser = string.Empty;
                    break;

                case EnumUserAction.UploadPhoto:
                    // If UphotoLog finds no photos, the entry is dropped instead of printing a
                    // count with no images.
                    strCorr = this.UphotoLog(i.CorrespondInfo);
                    if (!string.IsNullOrEmpty(strCorr))
                    {
                        strCssStyle = "<div class=\"feed feed-photo\">";
                        // The count is RepeatNum + 1, so a single upload with RepeatNum 0 reads as
                        // one photo.
                        strUser = "添加了" + (i.RepeatNum + 1) + "张照片。" + strLogDatetime + "<br />" + strCorr;
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.UpdatePhoto:
                    strUser = string.Empty;
                    break;

                case EnumUserAction.ChangeHeadPhoto:
                    {
                        strCorr = string.Empty;
                        // The head picture is added only when Info has a path, but the sentence is
                        // always set, so this action always shows up in the feed.
                        if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                        {
                            strCorr = "<a href=\"/user/space/?r=" + i.User.UserID + "\"><img src=\"" + base.GetSmallHeadPic(uc.Info[0], 1, i.User.UserID) + "\" /></a>";
                        }
                        strUser = "更新了头像。<br />" + strCorr + strLogDatetime;
                        strCssStyle = "<div class=\"feed feed-photo\">";
                        break;
                    }
                case EnumUserAction.CorrespondingUser:
                    strCssStyle = "<div class=\"feed feed-photo\">";
                    // Chooses among three phrasings: the actor tagged someone else, the actor
                    // tagged the viewer (emphasised when CorreUser is base.UserID), or the actor
                    // tagged themself. i.CorreUser must be non-null here.
                    if (i.CorreUser.UserID != i.User.UserID)
                    {
                        strUser = "在照片中把 <a href=\"/user/space/?r=" + i.CorreUser.UserID + "\">" + Encode(i.CorreUser.UserName) + "</a> 圈了出来。" + strLogDatetime + "<br />";
                        if (i.CorreUser.UserID == base.UserID)
                        {
                            strUser = "<strong>在照片中把 <a href=\"/user/space/?r=" + i.CorreUser.UserID + "\">你</a> 圈了出来。</strong>" + strLogDatetime + "<br />";
                        }
                    }
                    else
                    {
                        strUser = "在照片中把自己圈了出来。" + strLogDatetime + "<br />";
                    }
                    // Needs six Info elements: image path [0], album id [1], the flag at [3],
                    // album name [4], and photo count [5]. With fewer, the sentence built above is
                    // discarded and the entry is dropped.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 5))
                    {
                        string[] strs = uc.Info;
                        img = base.GetSmallPic(strs[0].ToString(), 1);
                        try
                        {
                            // Same head-picture substitution as in UphotoLog, but keyed to the
                            // tagged user's ID rather than a photo lookup.
                            if (strs[3] == "0")
                            {
                                img = base.GetSmallHeadPic(strs[0].ToString(), 1, i.CorreUser.UserID);
                            }
                        }
                        catch
                        {
                        }
                        if (strs != null)
                        {
                            strUser = strUser + "<div style=\"width:100%;padding:5px;\"><div style=\"float:left;width:22%;\"><a href=\"Album/PhotoView.aspx?r[0]=" + uc.ID + "&r[1]=" + Encode(strs[1]) + "\"><img border=\"0\" src=\"" + img + "\" border=\"0\" /></a></div><div style=\"width:68%;float:right;padding:8px;\"><a href=\"Album/Albumview.aspx?r[1]=" + Encode(strs[1]) + "\" />" + Encode(strs[4]) + "</a> <p class=\"vcus\">" + Encode(strs[5]) + "张照片</p></div></div><div class=\"linec\"></div>\r\n";
                        }
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.CreatBlog:
                    // Info[0] is the title, which is encoded. Info[1] is the body, which is run
                    // through FilterLogHTML and inserted as markup, then shortened.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 1))
                    {
                        string[] strs3 = uc.Info;
                        strCssStyle = "<div class=\"feed feed-blog\">";
                        if (strs3 != null)
                        {
                            string strCOrr2 = VelmeRia.Common.Input.FilterLogHTML(strs3[1].ToString());
                            // A body longer than 50 characters after filtering keeps its first 50
                            // and gains "...", so 80 characters become 53.
                            if (strCOrr2.Length > 50)
                            {
                                strCOrr2 = strCOrr2.Substring(0, 50) + "...";
                            }
                            // The inline script calls ajControl.smallInnerImg on paragraph
                            // "b_<ID>" with 48 and 48. The paragraph id and the script argument
                            // must stay in step.
                            strUser = "发表了一个日志。<br /><a href=\"blog/article.aspx?r=" + uc.ID + "\"><b>" + Encode(strs3[0].ToString()) + "</b></a>" + strLogDatetime + "<p id=\"b_" + uc.ID + "\">" + strCOrr2 + "</p><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + uc.ID + "\",48,48);</script><p> <a href=\"blog/article.aspx?r=" + uc.ID + "\">阅读全文</a>&nbsp;<a href=\"blog/article.aspx?r=" + uc.ID + "#comment\">发表评论</a></p><div class=\"linec\"></div>";
                        }
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.BlogComment:
                    // Info[0] is the article id, [1] the article title, and [2] the comment text,
                    // which is shortened to 50 characters before encoding.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 2))
                    {
                        string[] strs5 = uc.Info;
                        string strCOrr = strs5[2];
                        if (strCOrr.Length > 50)
                        {
                            strCOrr = strCOrr.Substring(0, 50) + "...";
                        }
                        strUser = "评论了 <a href=\"blog/article.aspx?r=" + Encode(strs5[0]) + "\"><b>" + Encode(strs5[1]) + "</b></a>。" + strLogDatetime + "<p class=\"quote\"><q>" + Encode(strCOrr) + "</q></p><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-blog\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.CreateGroupDisucss:
                    // strCssStyle is set even when Info is missing, but strUser stays empty, so
                    // the entry is still dropped.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                    {
                        strUser = "创建了一个群组主题 <a href=\"Group/GroupDiscussInfo.aspx?DisID=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime;
                    }
                    strCssStyle = "<div class=\"feed feed-group\">";
                    break;

                case EnumUserAction.RecoverGroupDisucss:
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                    {
                        strUser = "回复了群组主题 <a href=\"Group/GroupDiscussInfo.aspx?DisID=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime;
                    }
                    strCssStyle = "<div class=\"feed feed-group\">";
                    break;

                case EnumUserAction.OperateGroupDisucss:
                    strUser = string.Empty;
                    break;

                case EnumUserAction.Comment:
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                    {
                        // When only one element exists, the comment text doubles as the title, so
                        // Info {"nice"} shows "nice" in both places.
                        string[] strs6 = uc.Info;
                        string comText = strs6[0];
                        string comTitle = comText;
                        if (strs6.Length > 1)
                        {
                            comTitle = strs6[1];
                        }
                        if (comText.Length > 50)
                        {
                            comText = comText.Substring(0, 50) + "...";
                        }
                        strUser = "评论了 <b>" + Encode(comTitle) + "</b>。" + strLogDatetime + " <p class=\"quote\"><q>“" + Encode(comText) + "</q></p><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-blog\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.DeleteBlog:
                    strUser = string.Empty;
                    break;

                case EnumUserAction.UpdateBlog:
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                    {
                        strUser = "更新了日志 <a href=\"/user/blog/article.aspx?r=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime;
                    }
                    strCssStyle = "<div class=\"feed feed-blog\">";
                    break;

                case EnumUserAction.SpaceLink:
                    // The sentence already holds the user link, which is why the final assembly
                    // skips the usual actor prefix for this action.
                    strUser = "<a href=\"/user/Space/?r=" + i.User.UserID + "\">" + Encode(i.User.UserName) + "</a>。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-blog\">";
                    break;

                case EnumUserAction.MovieComment:
                    // Info[0] is the movie title, [1] the comment, [2] the poster path, and [3]
                    // the movie id. A poster path shorter than nine characters is replaced with
                    // the default image.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 3))
                    {
                        string[] strs7 = uc.Info;
                        string comMovie = strs7[1];
                        if (comMovie.Length > 50)
                        {
                            comMovie = comMovie.Substring(0, 50) + "...";
                        }
                        string imgP = strs7[2];
                        if (imgP.Length < 9)
                        {
                            imgP = "/images/movie/no.jpg";
                        }
                        strUser = "评论了电影 <a href=\"/user/movie/movie.aspx?id=" + Encode(strs7[3]) + "\"><b>" + Encode(strs7[0]) + "</b></a>。" + strLogDatetime + "<div class=\"detail\"><p class=\"poster\"><a href=\"/user/movie/movie.aspx?id=" + Encode(strs7[3]) + "\"><img border=\"0\" src=\"" + Encode(imgP) + "\" style=\"width:72px;\" /></a></p><p class=\"quote\"><q>" + Encode(comMovie) + "</q></p></div><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-movie\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.UpdateUserBelong:
                    strUser = "修改了所在地。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-address\">";
                    break;

                case EnumUserAction.UpdateStyleInfo:
                    strUser = "修改了联系方式。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-lianxi\">";
                    break;

                case EnumUserAction.UpdateBaseInfo:
                    strUser = "修改了基本信息。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-base\">";
                    break;

                case EnumUserAction.UpdateDetailsInfo:
                    strUser = "改变了个人爱好。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-aihao\">";
                    break;

                case EnumUserAction.UpdateSchoolInfo:
                    strUser = string.Empty;
                    break;

                case EnumUserAction.UpdateHomeName:
                    strUser = "更新了家乡。" + strLogDatetime;
                    strCssStyle = "<div class=\"feed feed-jiaxiang\">";
                    break;

                case EnumUserAction.BlogShare:
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 1))
                    {
                        string[] strs8 = uc.Info;
                        if (strs8 != null)
                        {
                            string strCOrr3 = VelmeRia.Common.Input.FilterLogHTML(strs8[1].ToString());
                            if (strCOrr3.Length > 50)
                            {
                                strCOrr3 = strCOrr3.Substring(0, 50) + "...";
                            }
                            strUser = "分享了一个日志。<br /><a href=\"/user/share/linkto.aspx?id=" + uc.ID + "&type=4&userid=" + i.User.UserID + "\"><b>" + Encode(strs8[0].ToString()) + "</b></a>" + strLogDatetime + "<p class=\"quote\"><q id=\"s_" + uc.ID + "\">" + strCOrr3 + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"s_" + uc.ID + "\",48,48);</script></p><div class=\"linec\"></div>";
                        }
                        strCssStyle = "<div class=\"feed feed-blog\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.AlbumShare:
                    // The cover image comes from a separate Album.CoverPath call per entry, not
                    // from Info.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 0))
                    {
                        VelmeRia.BLL.User.Album album = new VelmeRia.BLL.User.Album();
                        strUser = "分享了相册 <a href=\"album/albumview.aspx?r[0]=1&r[1]=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime + "<p class=\"quote\"><q><a href=\"Album/Albumview.aspx?r[0]=1&r[1]=" + uc.ID + "\"><img border=\"0\" src=\"" + album.CoverPath(uc.ID) + "\" style=\"width:100px;\" /></a></q></p><div class=\"linec\"></div>";
                    }
                    strCssStyle = "<div class=\"feed feed-photo\">";
                    break;

                case EnumUserAction.MinblogShare:
                    // Info[0] goes to showminicomment through ScriptArg without URL escaping,
                    // because it sits in onclick rather than an href. Info[1] is the filtered
                    // text, and Info[2] is the comment count.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 2))
                    {
                        string[] strs10 = uc.Info;
                        strUser = "发布了 <a href=\"miniblog/mymini.aspx?r=" + i.User.UserID + "\">心情日记</a>。" + strLogDatetime + "<p class=\"quote\"  id=\"x_" + uc.ID + "\"><q>" + VelmeRia.Common.Input.FilterLogHTML(strs10[1]) + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + uc.ID + "\",48,48);</script></p><p><a href=\"javascript:;\" onclick=\"showminicomment('" + uc.ID + "','" + ScriptArg(strs10[0], false) + "','mini_" + uc.ID + "','mini','0');\"><span id=\"divmini_" + uc.ID + "\">评论</span>(" + Encode(uc.Info[2]) + ")</a></p><p id=\"mini_" + uc.ID + "\" style=\"display:none;\"></p><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-mini\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.PhotoShare:
                    // Only three elements are required, but the flag at [3] is read inside the
                    // try. With exactly three elements the index error is caught and the
                    // GetSmallPic thumbnail is kept.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 2))
                    {
                        string[] strs12 = uc.Info;
                        string strCOrr4 = base.GetSmallPic(strs12[0], 1);
                        try
                        {
                            if (strs12[3] == "0")
                            {
                                strCOrr4 = base.GetSmallHeadPic(strs12[0], 1, i.CorreUser.UserID);
                            }
                        }
                        catch
                        {
                        }
                        // Info[2] and Info[1] become the two query values of the photo view link.
                        strUser = "分享了一张照片。 " + strLogDatetime + "<br /><a href=\"album/photoview.aspx?r[0]=" + Encode(strs12[2].ToString()) + "&r[1]=" + Encode(strs12[1].ToString()) + "\"><img border=\"0\" src=\"" + strCOrr4 + "\" border=\"0\" /></a><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-photo\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.UserShare:
                    // Info[0] is the shared friend's name and Info[1] their portrait directory.
                    // uc.ID is that friend's user id.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 1))
                    {
                        string[] strs14 = uc.Info;
                        strUser = "分享了一个朋友 " + Encode(strs14[0]) + "。" + strLogDatetime + "<br /><a href=\"/user/space/?r=" + uc.ID + "\"><img border=\"0\" src=\"" + base.GetSmallHeadPic(strs14[1], 1, uc.ID) + "\" border=\"0\" /></a><div class=\"linec\"></div>";
                        strCssStyle = "<div class=\"feed feed-share\">";
                    }
                    break;

                case EnumUserAction.VideoShare:
                    strUser = string.Empty;
                    break;

                case EnumUserAction.HtmlShare:
                    // Info[0] is the shared address and Info[1] the quoted description.
                    if (((uc != null) && (uc.Info != null)) && (uc.Info.Length > 1))
                    {
                        string[] strs15 = uc.Info;
                        if (strs15 != null)
                        {
                            string shareUrl = strs15[0];
                            Uri shareUri;
                            string shareLink = Encode(shareUrl);
                            // Only absolute http or https addresses become links that open in a
                            // new window. Anything else, including a value without a scheme, stays
                            // as encoded plain text.
                            if (Uri.TryCreate(shareUrl, UriKind.Absolute, out shareUri) && ((shareUri.Scheme == Uri.UriSchemeHttp) || (shareUri.Scheme == Uri.UriSchemeHttps)))
                            {
                                shareLink = "<a href=\"" + Encode(shareUrl) + "\" target=\"_blank\">" + Encode(shareUrl) + "</a>";
                            }
                            strUser = "分享了一个网页。" + strLogDatetime + "<br />" + shareLink + "<p class=\"quote\"><q>" + Encode(strs15[1]) + "</q></p><div class=\"linec\"></div>";
                        }
                        strCssStyle = "<div class=\"feed feed-share\">";
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.MsgBox:
                    // Info[0] is used as-is, and the final assembly returns it without the wrapper
                    // or the actor link.
                    if ((uc != null) && (uc.Info != null))
                    {
                        strUser = uc.Info[0];
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.Financial:
                    // uc.ID must convert to an int. When the reader has several rows, the last
                    // row's text wins. When it has none, strUser stays empty and the entry is
                    // dropped.
                    if (uc != null)
                    {
                        VelmeRia.BLL.User.Financial financ = new VelmeRia.BLL.User.Financial();
                        int fID = Convert.ToInt32(uc.ID);
                        IDataReader dr10 = financ.getFinancialDByID(fID);
                        while (dr10.Read())
                        {
                            strCssStyle = "<div class=\"feed feed-licai\">";
                            strUser = "『" + Encode(dr10["Name"].ToString()) + "』" + Encode(dr10["ExpenditureTwo"].ToString()) + " 【" + Encode(dr10["FamilyName"].ToString()) + "】   ￥：" + Encode(dr10["Amount"].ToString()) + " 元。" + strLogDatetime;
                        }
                        dr10.Close();
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.UserCreateVote:
                    // Vote creation and participation differ only in the verb. Both link to the
                    // vote page by uc.ID and encode Info[0] as the vote title.
                    if ((uc != null) && (uc.Info != null))
                    {
                        strCssStyle = "<div class=\"feed feed-vote\">";
                        strUser = "添加了一个投票 <a href=\"/user/vote/vote.aspx?r=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime;
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.UserPlayVote:
                    if ((uc != null) && (uc.Info != null))
                    {
                        strCssStyle = "<div class=\"feed feed-vote\">";
                        strUser = "参与了一个投票 <a href=\"/user/vote/vote.aspx?r=" + uc.ID + "\">" + Encode(uc.Info[0]) + "</a>。" + strLogDatetime;
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                case EnumUserAction.AppMessage:
                    // Handled the same way as MsgBox: the first Info element is emitted verbatim
                    // with no wrapper.
                    if ((uc != null) && (uc.Info != null))
                    {
                        strUser = uc.Info[0];
                    }
                    else
                    {
                        strUser = string.Empty;
                    }
                    break;

                default:
                    {
                        strUser = string.Empty;
                        break;
                    }
            }
            // Assembles the final entry only when a case produced text. Each case left strCssStyle
            // as an unclosed div, so every wrapped return appends "</div>".
            if (strUser != string.Empty)
            {
                switch (i.ActionType)
                {
                    case EnumUserAction.SpaceLink:
                        return (strCssStyle + strUser + "</div>");

                    case EnumUserAction.MsgBox:
                    case EnumUserAction.AppMessage:
                        return strUser;
                }
                // For user 42 named Ann logging in, this gives the feed-login div, a link to the
                // space page with r=42 showing "Ann", then the login sentence, then "</div>".
                return (strCssStyle + "<a href=\"/user/space/?r=" + i.User.UserID + "\">" + Encode(i.User.UserName) + "</a> " + strUser + "</div>");
            }
            return string.Empty;
        }
    }
}
