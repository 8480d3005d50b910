/*
 * Serves an AJAX request for a user's activity feed: it renders feed rows as HTML fragments and
 * handles the DelLog command, which deletes an entry and sends back the re-rendered feed.
 * Page_Load works out whose feed is meant, asks Space.DelUserInfo to delete, and on success writes
 * the output of getLogInfo. getLogInfo loads the feed rows, sorts them into today, yesterday and
 * per-date headings, and stops after ten rendered entries. It calls getUserAction for each row,
 * which switches on the action type to build one entry in one of two layouts. The thread-static
 * dtime is shared by both methods: getLogInfo resets it, and the photo-upload cases set it so each
 * day's uploads appear only once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.BLL;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class Dynamic : UserPage
    {
        /// <summary>
        /// Shared data-access object for both rendering methods. getUserInfo supplies the feed rows
        /// and every per-entry lookup, selected by a numeric type code. getPhoto supplies one
        /// upload batch, and Page_Load calls DelUserInfo on it.
        /// </summary>
        private Space sp = new Space();
        /// <summary>
        /// Read only by the ViewedMovie cases, which take the poster file from GetMovieInfo.
        /// </summary>
        private Movie movie = new Movie();
        /// <summary>
        /// Read only by the ShareAlbum cases, whose CoverPath result is passed through GetSmallPic.
        /// </summary>
        private Album ab = new Album();
        /// <summary>
        /// Name lookups for groups, topics, users, photos and shares. GetIdName takes an ID and a
        /// type code and returns a string. The group, topic and tag cases drop their entry when
        /// that string is empty.
        /// </summary>
        private UserIndex uIndex = new UserIndex();
        private BLL.User.User us = new BLL.User.User();
        private Friend frd = new Friend();
        private UserIndex UIndex = new UserIndex();
        /// <summary>
        /// Read by the AddFinancial cases through getFinancialDByID, which returns a data reader
        /// that those cases dispose with a using block.
        /// </summary>
        private Financial fc = new Financial();
        /// <summary>
        /// Owner of the feed to re-render after a delete. It is assigned only inside the
        /// !IsPostBack block, so on a postback it keeps its initial 0.
        /// </summary>
        public int myid = 0;

        /// <summary>
        /// Resolves the feed owner first, then handles the single command this code knows. A
        /// missing or different Type value falls through, and the page renders normally.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // A non-blank form value r selects the feed owner, and int.Parse throws
                // FormatException if it is not an integer. When r is absent or only whitespace,
                // the logged-in UserID is used instead.
                if (Request.Form["r"] != null && Request.Form["r"].Trim() != string.Empty)
                    myid = int.Parse(Request.Form["r"]);
                else
                    myid = UserID;
            }

            // Type names the command. All the other form fields read below are expected in the
            // same POST body.
            string _Type=Request.Form["Type"];

            // This is a case-sensitive exact match. A request without a Type field yields null,
            // which compares unequal, so nothing is deleted or written.
            if (_Type=="DelLog")//删除用户个人动态
            {
                // DelUserInfo receives the entry ID, the time string and the action type from the
                // form, plus the logged-in UserID as the last argument. The fragment is sent only
                // when the call returns exactly 1. A missing ID, time or Actiontype field throws
                // NullReferenceException at ToString, and a non-numeric one throws
                // FormatException.
                if (sp.DelUserInfo(int.Parse(Request.Form["ID"].ToString()), Request.Form["time"].ToString(), int.Parse(Request.Form["Actiontype"].ToString()), UserID) == 1)
                { 
                    // username and Province are HTML-encoded here before getLogInfo places them
                    // into entry markup; JsArg later decodes them again before escaping them for
                    // script. flag selects the layout. Convert.ToBoolean gives false for a missing
                    // field, accepts "true"/"false" in any letter case, and throws FormatException
                    // for anything else.
                    Response.Write(getLogInfo(myid, UserID, HttpUtility.HtmlEncode(Request.Form["username"].ToString()), HttpUtility.HtmlEncode(Request.Form["Province"].ToString()), Convert.ToBoolean(Request.Form["flag"])));
                    // Ends the page so that only the feed fragment is returned. Response.End does
                    // this by raising ThreadAbortException, so no code after this call runs for
                    // the request.
                    Response.End();
                }
            }
        }


        public static int id = 0;
        /// <summary>
        /// Date of the last photo-upload group rendered. While it matches a row's date, further
        /// upload rows of that day render as "". Because the field is [ThreadStatic], requests on
        /// different threads keep separate values. The initializer value is seen only on the thread
        /// that runs the type initializer, so getLogInfo assigns the sentinel itself at the start
        /// of every pass.
        /// </summary>
        [ThreadStatic]
        public static DateTime dtime = Convert.ToDateTime("1900-01-01");

        private static string JsArg(string s)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(s)).Replace("%", "\\u0025"));
        }



        #region 公用方法

        //取到好友的用户动态
        public string getLogInfo(int UserId, int logUser, string userName, string Province, bool flg)
        {
            // Builds the HTML for at most ten rendered entries of UserId's feed, grouped under
            // today, yesterday and MM-dd headings. logUser is the viewer, and getUserAction
            // compares it with the owner to decide on delete links. flg picks the layout and is
            // passed on unchanged. dtime must be reset before any row is rendered; otherwise a
            // date left by an earlier call on the same thread would hide that day's upload group.
            dtime = Convert.ToDateTime("1900-01-01");
            string str = "";
            // Type code 13 fetches UserId's feed rows. getUserAction reads Description, LogTime,
            // ActionType, CorrespondInfo, CorreUserID and ID from each row. A null table or zero
            // rows skips everything, and the method returns "".
            DataTable ds = sp.getUserInfo(UserId, 13);
            if (ds != null)
            {
                if (ds.Rows.Count > 0)
                {
                    // Output is collected in three buckets. strStr_Str and strStr1 hold the today
                    // heading and its entries. strStr1_Str and strStr3 hold the yesterday heading
                    // and entries. strOld holds all older entries, each date with its own heading.
                    // strStr, strStr2 and str are per-row scratch values.
                    string strStr = "";
                    string strStr1 = "";
                    string strStr_Str = "";
                    string strStr1_Str = "";
                    string strStr2 = "";
                    string strStr3 = "";
                    string strOld = "";
                    string days = "";
                    // Stays true until the first older entry is written. This guarantees that
                    // entry a date heading, even when the row before it had the same date but
                    // rendered nothing.
                    bool bl = true;

                    string mystr = "";
                    // In the list layout every heading is followed by an opening <ul>. Closing
                    // tags are appended once per bucket after the loop.
                    if (!flg)
                    {
                        mystr = "<ul>";
                    }

                    #region
                    // Captured once so that every row is measured against the same current date,
                    // even if the loop runs across midnight.
                    DateTime t1 = DateTime.Now;
                    ds.Columns.Add("Time", typeof(string));
                    // Counts rendered entries only. Rows for which getUserAction returns "" do not
                    // count toward the limit of ten: unknown types, linked records that no longer
                    // resolve, and repeat upload rows of a day.
                    int iscount = 0;// 取用户10条动态
                    // Serves as the loop bound, and is lowered to 10 below once ten entries have
                    // been rendered.
                    int dscount = ds.Rows.Count;//取到动态的总行数                    

                    for (int i = 0; i < dscount; i++)
                    {
                        string ac = ds.Rows[i]["Description"].ToString();
                        // LogTime is parsed from its string form with the current culture; a value
                        // that does not parse throws FormatException.
                        DateTime t2 = Convert.ToDateTime(ds.Rows[i]["LogTime"].ToString());

                        // Both sides are cut to calendar dates first, so the difference counts
                        // whole days whatever the clock times are. Example: now 09:00 on the 10th
                        // and a LogTime of 23:50 on the 9th give a difference of 1, so the entry
                        // goes under yesterday, although the two times are less than ten hours
                        // apart.
                        TimeSpan adv = Convert.ToDateTime(t1.ToShortDateString()) - Convert.ToDateTime(t2.ToShortDateString());
                        int days1 = adv.Days;
                        int days2 = adv.Hours;

                        // Today bucket. A row dated after today gives a negative day count,
                        // matches none of the three branches and is skipped without being counted.
                        if (days1 == 0)
                        {
                            // The heading is set by the first row of today even if that row
                            // renders nothing. After the loop it is cleared again if the bucket
                            // stayed empty.
                            if (strStr_Str == "")
                            {
                                strStr_Str = "<h4>今天</h4>" + mystr;
                            }
                            // getUserAction receives the full table and the row index, because
                            // some cases read more columns of row i than the ones loaded here.
                            strStr = getUserAction(ds, i, userName, Province, UserId, logUser, flg);
                            if (strStr != "")
                            {
                                iscount++;
                                strStr1 += strStr;
                            }
                        }
                        else if (days1 > 0 && days1 <= 1)
                        {
                            // Yesterday bucket. Since days1 is an integer, only a difference of
                            // exactly one day reaches here. The heading follows the same
                            // set-then-clear-if-empty rule as today's.
                            if (strStr1_Str == "")
                            {
                                strStr1_Str = "<h4>昨天</h4>" + mystr;
                            }
                            strStr2 = getUserAction(ds, i, userName, Province, UserId, logUser, flg);
                            if (strStr2 != "")
                            {
                                iscount++;
                                strStr3 += strStr2;
                            }
                        }
                        else if (days1 > 1)
                        {
                            // Heading candidate for this row's date. It is built before knowing
                            // whether the row renders; the branches below decide whether it is
                            // used.
                            days = "<h4>" + t2.ToString("MM-dd") + "</h4>" + mystr;
                            str = getUserAction(ds, i, userName, Province, UserId, logUser, flg);
                            if (str != "")
                            {
                                // A date heading is written in three cases: for the first row of
                                // the table, when the row's date differs from the previous row's
                                // date, or while no older entry has been written yet. The previous
                                // row is compared even if it rendered nothing or fell in the
                                // yesterday bucket. Example: rows dated 05-03, 05-03, 05-02
                                // produce heading 05-03, entry, entry, heading 05-02, entry.
                                if (i >= 1)
                                {
                                    // The previous row's time is parsed the same way, and both are
                                    // compared as short date strings so that different times on
                                    // one day match.
                                    DateTime t3 = Convert.ToDateTime(ds.Rows[i - 1]["LogTime"].ToString());
                                    if (!t2.ToShortDateString().Equals(t3.ToShortDateString()))
                                    {
                                        if (bl)
                                        {
                                            strOld += days + str;
                                        }
                                        else
                                        {
                                            strOld += days + str;
                                        }
                                        bl = false;
                                    }
                                    else
                                    {
                                        // Same date as the previous row: a heading is needed only
                                        // if no older entry has been written yet.
                                        if (bl)
                                        {
                                            strOld += days + str;
                                            bl = false;
                                        }
                                        else
                                        {
                                            strOld = strOld + str;
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached only by the first row of the table (i == 0), and
                                    // only when it is older than yesterday; such a row always gets
                                    // a heading.
                                    strOld += days + str;
                                    bl = false;
                                }
                                // Counted only when the row produced markup, the same as in the
                                // today and yesterday buckets.
                                iscount++;
                            }
                        }
                        // After the tenth rendered entry the bound drops to 10. i is at least 9 at
                        // that point, so the loop ends at the next check. Example: the tenth entry
                        // at i = 14 sets dscount to 10; i becomes 15, and 15 < 10 fails.
                        if (iscount == 10)
                        {
                            dscount = 10;
                        }
                    }
                    #endregion
                    // Removes the today and yesterday headings when their bucket produced no
                    // entry, so a day whose rows all rendered empty shows no heading.
                    if (strStr1 == "")
                    {
                        strStr_Str = "";
                    }
                    if (strStr3 == "")
                    {
                        strStr1_Str = "";
                    }
                    // Plain-block layout: "" is returned when no bucket rendered anything, so an
                    // empty feed yields an empty response body.
                    if (flg)
                    {
                        if (strStr1 == "" && strStr3 == "" && strOld == "")
                        {
                            return "";
                        }
                        // Order is today, then yesterday, then older dates. Within each bucket,
                        // entries keep the row order of the feed table.
                        str = strStr_Str + strStr1 + strStr1_Str + strStr3 + strOld;
                    }
                    else
                    {
                        if (strStr1 == "")
                        {
                            strStr_Str = "";
                        }
                        if (strStr3 == "")
                        {
                            strStr1_Str = "";
                        }
                        // List layout: a </ul> is appended after each of the three buckets even
                        // when that bucket is empty, so this result is never "".
                        str = strStr_Str + strStr1 + "</ul>" + strStr1_Str + strStr3 + "</ul>" + strOld + "</ul>";
                    }

                }
            }
            // Also reached with "" when the feed lookup returned null or an empty table.
            return str;
        }
        //通过用户id取到此用户的动态
        public string getUserAction(DataTable ds, int k, string userName, string Province, int myuser, int loginUserID, bool bl)
        {
            // Renders row k of ds as one entry, or returns "" when the row should not appear. That
            // happens for action types with no markup, for linked records that no longer resolve,
            // and for an upload day already shown. bl false gives feed-style divs, wrapped in an
            // <li> with a text delete link. bl true gives info blocks with a closer-icon delete
            // link at their start. myuser is the feed owner and loginUserID the viewer; delete
            // links appear only when the two are equal.
            string strStr = "";
            string description = ds.Rows[k]["Description"].ToString();
            DateTime logtime = Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString());
            // ActionType must be an integer string, or int.Parse throws. The value is cast to
            // EnumUserAction for the switch, and the raw number is also compared with 13 when the
            // delete link is built.
            int actiontype = int.Parse(ds.Rows[k]["ActionType"].ToString());//操作类型

            string time = VelmeRia.Common.Public.getTimeSpan(logtime);//时间类型

            DataTable ds0 = null;//数据集
            // Delete control for the plain-block layout. It stays empty for any viewer other than
            // the owner, so those entries are rendered without it.
            string DelLo = string.Empty;

            #region
            // Feed layout. Each case appends markup only when its linked data resolves, so an
            // empty strStr after the switch means the row is dropped.
            if (!bl)//处理用户好友的动态
            {
                switch ((EnumUserAction)actiontype)
                {
                    case EnumUserAction.Login://enumuseraction_login:
                        // Login and logoff entries need no lookup and always render. The FeedType
                        // link carries the filter value for this kind of entry.
                        strStr += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=1\" class=\"type\">登录</a>";
                        strStr += "<div class=\"brief\">" + userName + " 登录了" + UiConfig.SiteName + "<span class=\"time\">" + time + "。</span></div></div>";

                        break;
                    case EnumUserAction.Logoff://enumuseraction_logoff:
                        strStr += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=2\" class=\"type\">退出</a>";
                        strStr += "<div class=\"brief\">" + userName + "退出了" + UiConfig.SiteName + "<span class=\"time\">" + time + "。</span></div></div>";

                        break;
                    case EnumUserAction.CreateGroup://enumuseraction_creategroup:
                        // CorrespondInfo must hold the group ID. GetIdName with type 1 returns the
                        // group's name, and an empty name leaves the entry unrendered.
                        string groupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (groupName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=5\" class=\"type\">群组</a>";
                            strStr += "<div class=\"brief\">" + userName + " 创建了一个群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + groupName + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.JoinGroup://enumuseraction_joingroup:
                        // Uses the same group-name lookup as CreateGroup; the FeedType link value
                        // is the only difference in the header.
                        string joinGName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);

                        if (joinGName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=7\" class=\"type\">群组</a>";
                            strStr += "<div class=\"brief\">" + userName + " 加入了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + joinGName + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.DeleteGroup://enumuseraction_deletegroup:
                        string deGroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (deGroupName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=6\" class=\"type\">群组</a>";
                            strStr += "<div class=\"brief\">" + userName + " 删除了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + deGroupName + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.DropGroup://enumuseraction_dropGroup:
                        string dropGroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (dropGroupName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=8\" class=\"type\">群组</a>";
                            strStr += "<div class=\"brief\">" + userName + " 退出群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + dropGroupName + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.RetPassword://enumuseraction_retPassword:
                        strStr += "<div class=\"feed feed-pass\"><a href=\"/user/Space/FeedType.aspx?ActionType=9\" class=\"type\">密码</a>";
                        strStr += "<div class=\"brief\">" + userName + " 重新找回了密码。<span class=\"time\">" + time + "。</span></div></div>";
                        break;
                    case EnumUserAction.CreateAlbum://enumuseraction_createAlbum:
                        // Type 28 looks up the album whose ID is in CorrespondInfo. Its Title
                        // labels the link, and when no row comes back there is no entry.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 28);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=11\" class=\"type\">相册</a>";
                            strStr += "<div class=\"brief\">" + userName + " 创建了相册 <a href=\"/user/Album/Albumview.aspx?r[1]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.AddFavorites://enumuseraction_addFavorites:
                        break;
                    case EnumUserAction.TagPhoto://enumuseraction_tagPhoto:
                        // In a tag row, CorreUserID holds the tagged user and CorrespondInfo holds
                        // the photo. GetIdName with type 2 returns the tagged user's name, and an
                        // empty name drops the whole entry.
                        int cUserID = Convert.ToInt32(ds.Rows[k]["CorreUserID"].ToString());
                        string cUserName = uIndex.GetIdName(cUserID, 2);
                        string userTag = "";
                        if (cUserName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-photo feed-phototag\"><a href=\"/user/Space/FeedType.aspx?ActionType=16\" class=\"type\">照片圈人</a>";
                            // Compared with the page's logged-in UserID, not with myuser. The
                            // self-tag wording is used when the tagged user is the one viewing.
                            if (cUserID == UserID)
                            {
                                userTag = " 在照片中圈了自己。";
                            }
                            else
                            {
                                userTag = " 在照片中把 <a href=\"/user/Space/?r=" + cUserID + "\">" + cUserName + "</a> 圈了出来。";
                            }
                            strStr += "<div class=\"brief\">" + userName + userTag + "<span class=\"time\">" + time + "。</span></div>";
                            // Type 14 returns a '|'-separated record for the photo. Field 0 is the
                            // image path, field 1 goes into the r[1] link parameter, and a field 3
                            // equal to "0" switches the thumbnail to GetSmallHeadPic. An empty
                            // record keeps the text but shows no thumbnail.
                            string photoPath = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 14);

                            if (photoPath != string.Empty)
                            {
                                string[] sp0 = photoPath.Split('|');
                                string _utPath = GetSmallPic(sp0[0].ToString(), 1);
                                // The empty catch keeps the GetSmallPic thumbnail in two cases:
                                // the record has fewer than four fields
                                // (IndexOutOfRangeException), or the head-picture call throws.
                                try
                                {
                                    if (sp0[3] == "0")
                                    {
                                        _utPath = GetSmallHeadPic(sp0[0].ToString(), 1, cUserID);
                                    }
                                }
                                catch { }
                                if (sp0 != null)
                                {
                                    strStr += "<div class=\"detail mf-pcmt\"><p class=\"image\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "&r[1]=" + sp0[1].ToString() + "\"><img src=\"" + _utPath + "\" alt=\"照片\" /></a></p></div>";
                                }
                            }

                            strStr += "</div>";
                        }
                        break;
                    case EnumUserAction.Share://enumuseraction_share:
                        strStr += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=18\" class=\"type\">分享</a>";
                        strStr += "<div class=\"brief\">" + userName + " 添加了一个<a href=\"/user/share/index.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">分享</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        break;
                    case EnumUserAction.BlogComment://enumuseraction_BlogComment:
                        // Type 27 resolves the commented blog. The link uses that row's ID and
                        // Title rather than CorrespondInfo itself.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 27);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"feed feed-blogcomment\"><a href=\"/user/Space/FeedType.aspx?ActionType=21\" class=\"type\">评论</a>";
                            strStr += "<div class=\"brief\">" + userName + " 评论了日志 <a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + time + "</span></div></div>";
                        }
                        break;
                    case EnumUserAction.Createtopic://enumuseraction_createtopic:
                        // Type 7 returns the discussion topic's name. The link passes
                        // CorrespondInfo as DisID, and an empty name drops the entry.
                        string disName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                        if (disName != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=22\" class=\"type\">主题</a>";
                            strStr += "<div class=\"brief\">" + userName + " 创建了一个主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + disName + "</a>。<span class=\"time\">" + time + "。</span></div></div>";

                        }
                        break;
                    case EnumUserAction.Responsetopic://enumuseraction_responsetopic:
                        string disName1 = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                        if (disName1 != string.Empty)
                        {
                            strStr += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=23\" class=\"type\">主题</a>";
                            strStr += "<div class=\"brief\">" + userName + " 回复了主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + disName1 + "</a>。<span class=\"time\">" + time + "。</span></div></div>";
                        }
                        break;
                    case EnumUserAction.CreateParty://enumuseraction_createparty:

                        break;
                    case EnumUserAction.ShareComment://enumuseraction_sharecomment:
                        // Type 8 returns a '|'-separated value whose first field is shown as the
                        // share title.
                        string shareName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 8);
                        string[] spl = shareName.Split('|');
                        if (spl != null)
                        {
                            strStr += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=25\" class=\"type\">评论</a>";
                            strStr += "<div class=\"brief\">" + userName + " 评论了分享 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + spl[0].ToString() + "</a>。<span class=\"time\">" + time + "</span></div></div>";
                        }
                        break;
                    case EnumUserAction.DelShare://enumuseraction_DelShare:

                        break;
                    case EnumUserAction.UpdateBlog://enumuseraction_updateBlog:
                        // Type 16 finds the blog by CorrespondInfo. Only its Title is shown, and
                        // the link keeps CorrespondInfo as the article ID.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 16);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=28\" class=\"type\">日志</a>";
                            strStr += "<div class=\"brief\">" + userName + " 更新了日志 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + time + "。</span></div></div>";

                        }
                        break;
                    case EnumUserAction.joinparty://enumuseraction_joinparty:
                        break;
                    case EnumUserAction.changeface:
                        // The emptiness check protects int.Parse. CorrespondInfo is both the key
                        // of the type-24 lookup and the third argument to GetSmallHeadPic.
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            ds0 = sp.getUserInfo(int.Parse(ds.Rows[k]["CorrespondInfo"].ToString()), 24);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                strStr += "<div class=\"feed feed-picture\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">头像</a>";
                                strStr += "<div class=\"brief\">" + userName + " 更新了头像。<img src=\"" + GetSmallHeadPic(ds0.Rows[0]["FilePath"].ToString(), 1, int.Parse(ds.Rows[k]["CorrespondInfo"].ToString())) + "\" /><span class=\"time\">" + time + "</span>";
                                strStr += "</div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.addFriend:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            // Type 0 looks up the new friend by user ID. The entry shows that
                            // row's UserName and links to the friend's space.
                            int user_id = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            ds0 = sp.getUserInfo(user_id, 0);
                            if (ds0 != null)
                            {
                                if (ds0.Rows.Count > 0)
                                {
                                    strStr += "<div class=\"feed feed-friend\"><a href=\"/user/Space/FeedType.aspx?ActionType=10\" class=\"type\">好友</a>";
                                    strStr += "<div class=\"brief\">" + userName + " 和 <a href=\"/user/space/?r=" + user_id + "\">" + ds0.Rows[0]["UserName"].ToString() + "</a> 成为好友了。";
                                    strStr += "<span class=\"time\">" + time + "</span></div></div>";;
                                }
                            }
                        }
                        break;
                    case EnumUserAction.base_info:
                        strStr += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">基本信息</a>";
                        // base_info and profile place the row's Description text after the user
                        // name as the body of the sentence.
                        strStr += "<div class=\"brief\">" + userName + " " + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.profile:
                        strStr += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";
                        strStr += "<div class=\"brief\">" + userName + " " + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.contact:
                        strStr += "<div class=\"feed feed-contact\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">联系信息</a>";
                        strStr += "<div class=\"brief\">" + userName + " 更新了联系信息。<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.publicblog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int bid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            ds0 = sp.getUserInfo(bid, 16);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                if (ds0.Rows[0]["PicPath"].ToString() != null && ds0.Rows[0]["PicPath"].ToString() != "")
                                {
                                    ds0.Rows[0]["PicPath"] = "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\"><img src=\"" + PicConfig.BlogOrigDir + ds0.Rows[0]["PicPath"].ToString() + "\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a>";
                                }
                                // Content is passed through Input.FilterLogHTML, trimmed, and then
                                // cut to its first 50 characters. Example: a 120-character result
                                // keeps characters 0 to 49, and a result of 50 characters or fewer
                                // is kept whole.
                                ds0.Rows[0]["Content"] = Input.FilterLogHTML(ds0.Rows[0]["Content"].ToString()).Trim();
                                if (ds0.Rows[0]["Content"].ToString().Length > 50)
                                {
                                    ds0.Rows[0]["Content"] = ds0.Rows[0]["Content"].ToString().Substring(0, 50);
                                }
                                strStr += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=20\" class=\"type\">日志</a>";
                                strStr += "<div class=\"brief\">" + userName + " 发表了新日志。<span class=\"time\">" + time + "</span></div>";
                                strStr += "<div class=\"detail\">";
                                // The paragraph id, b_ plus the blog ID, is the element that the
                                // inline ajControl.smallInnerImg call targets with 24, 24, so each
                                // blog excerpt is addressed by its own id.
                                strStr += "<strong><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\" >" + ds0.Rows[0]["Title"].ToString() + "</a></strong><p class=\"quote\"><p id=\"b_" + bid + "\">" + ds0.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + bid + "\",24,24);</script></p><br />";
                                strStr += "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">阅读全文</a>  ";
                                strStr += "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "#comment\">发表评论</a></div></div>";

                            }
                        }
                        break;
                    case EnumUserAction.shareBlog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int bid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 17 supplies ID, Title, PicPath, Content, Description and
                            // Comments for the shared blog.
                            ds0 = sp.getUserInfo(bid, 17);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                // When the blog has a picture, PicPath is replaced in the row by a
                                // ready-made photo block, which is inserted as-is at the start of
                                // share-content. An empty PicPath inserts nothing.
                                if (ds0.Rows[0]["PicPath"].ToString() != null && ds0.Rows[0]["PicPath"].ToString() != "")
                                {
                                    ds0.Rows[0]["PicPath"] = "<div class=\"share-content-photo\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\"><img src=\"" + PicConfig.BlogOrigDir + ds0.Rows[0]["PicPath"].ToString() + "\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a></div>";
                                }
                                strStr += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                strStr += "<div class=\"brief\">" + userName + " 分享了一篇日志。<span class=\"time\">" + time + "</span></div>";
                                strStr += "<div class=\"share-content\">" + ds0.Rows[0]["PicPath"].ToString();
                                strStr += "<div class=\"share-content-desc\"><strong><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a></strong>";
                                strStr += "<br /><a href=\"/user/space/?r=" + myuser + "\">" + userName + "</a><br />" + ds0.Rows[0]["Content"].ToString() + "<br />";
                                strStr += "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">阅读全文</a></div></div>";
                                strStr += "<div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + "</p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">发表评论</a></div></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.ShareAlbum: // 分享相册 (39, 按相册号查): 原写 SharePhoto, 那是分享相片 (41)
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int profileid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 21 yields the share row, which carries AlbumID, Title,
                            // ImagesCount, Description and Comments.
                            ds0 = sp.getUserInfo(profileid, 21);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {

                                // A second lookup, type 7 by that AlbumID, picks the cover. With a
                                // row, ab.CoverPath goes through GetSmallPic; without one, the
                                // fixed /images/PL.jpg is shown.
                                DataTable ds1 = sp.getUserInfo(int.Parse(ds0.Rows[0]["AlbumID"].ToString()), 7);
                                string coverPath = "";
                                if (ds1 != null && ds1.Rows.Count > 0)
                                {
                                    coverPath = GetSmallPic(ab.CoverPath(int.Parse(ds1.Rows[0]["AlbumID"].ToString())), 1);
                                }
                                else
                                {
                                    coverPath = "/images/PL.jpg";
                                }
                                strStr += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                strStr += "<div class=\"brief\">" + userName + " 分享了一个相册。<span class=\"time\">" + time + "</span></div>";
                                strStr += "<div class=\"share-content\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + coverPath + "\" alt=\"相册\" /></a>";
                                strStr += "<div class=\"share-content-desc\"><strong><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + " </a></strong><br />" + ds0.Rows[0]["ImagesCount"].ToString() + " 张照片<br />";

                                // The sharer's name links to the feed owner's space through
                                // myuser, not through any column of the share row.
                                strStr += "<a href=\"/user/space/?r=" + myuser + "\">" + userName + "</a>";
                                strStr += "</div></div><div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + " </p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + "\">发表评论</a></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.ViewedMovie:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int moId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 18 gives the review row with MovieID, Title and Comment. The
                            // poster comes separately from Movie.GetMovieInfo for that MovieID.
                            ds0 = sp.getUserInfo(moId, 18);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                MovieInfo movieinfo = movie.GetMovieInfo(int.Parse(ds0.Rows[0]["MovieID"].ToString()));
                                strStr += "<div class=\"feed feed-movie\"><a href=\"/user/Space/FeedType.aspx?ActionType=35\" class=\"type\">电影</a>";
                                strStr += "<div class=\"brief\">" + userName + " 评价了电影 <a href=\"/user/Movie/mymovie.aspx?ID=" + ds0.Rows[0]["MovieID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + time + "</span></div>";
                                strStr += "<div class=\"detail\"><p class=\"poster\"><a href=\"/user/Movie/mymovie.aspx?ID=" + ds0.Rows[0]["MovieID"].ToString() + "\"><img src=\"" + movieinfo.PosterFile + "\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a></p>";
                                strStr += "<p class=\"quote\"><q>" + ds0.Rows[0]["Comment"].ToString() + "</q></p></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.updateNetWork:
                        strStr += "<div class=\"feed feed-network\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户网络</a>";
                        strStr += "<div class=\"brief\">" + userName + " 加入网络： " + Province + "。<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.updateHometown:
                        strStr += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";
                        strStr += "<div class=\"brief\">" + userName + " 更新了家乡。<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.PhotoUpload:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            // Only the first upload row of a calendar day renders. dtime holds the
                            // date of the last group shown, so later rows with the same date
                            // return "" and are not counted. Example: three upload rows on 05-03
                            // produce one group, and rows two and three are dropped.
                            if (dtime.ToShortDateString() != Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString()).ToShortDateString())
                            {
                                // getPhoto receives the action type, the feed owner and this row's
                                // time, and returns the photos of that batch. Its row count is the
                                // number shown in the header.
                                DataTable dps = sp.getPhoto(actiontype, myuser, logtime);
                                if (dps != null && dps.Rows.Count > 0)
                                {
                                    strStr += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=13\" class=\"type\">相册</a>";
                                    strStr += "<div class=\"brief\">" + userName + " 上传了 " + dps.Rows.Count + " 张新照片。 </div><p class=\"image\">";

                                    string str2 = "";
                                    string str1 = "";
                                    int dsc = 0;
                                    // At most six thumbnails are written. After the sixth, dsc is
                                    // 6 > 5, so a link to the owner's full photo list is added and
                                    // the loop breaks. A line break follows the 3rd and 6th
                                    // thumbnails, where (dsc + 1) % 3 == 0. Rows with an empty
                                    // CorrespondInfo or no type-19 record are skipped and not
                                    // counted, so the header count can exceed the thumbnails
                                    // shown.
                                    for (int j = 0; j < dps.Rows.Count; j++)
                                    {
                                        if (dps.Rows[j]["CorrespondInfo"].ToString() != "")
                                        {
                                            int pid = Convert.ToInt32(dps.Rows[j]["CorrespondInfo"].ToString());
                                            ds0 = sp.getUserInfo(pid, 19);
                                            if (ds0 != null && ds0.Rows.Count > 0)
                                            {
                                                if (((dsc + 1) % 3) == 0)
                                                {
                                                    str1 += "  <a href=\"/user/Album/PhotoView.aspx?r[0]=" + pid + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a><br/>";
                                                }
                                                else
                                                {
                                                    str1 += "   <a href=\"/user/Album/PhotoView.aspx?r[0]=" + pid + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a>";
                                                }
                                                dsc++;
                                                if (dsc > 5)
                                                {
                                                    str1 += "<br/><a href=\"/user/Album/photos.aspx?r[0]=" + myuser + "\">点击这里查看更多相片</a>";
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    strStr += str2 + str1 + "</p></div>";
                                    // Set only after a group has actually been rendered. A day
                                    // whose getPhoto returns nothing therefore lets its next
                                    // upload row try again.
                                    dtime = logtime;
                                }
                            }
                        }
                        break;
                    case EnumUserAction.MiniBlog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int pid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 20 supplies the mini-blog Content. Type 25 for the same ID
                            // supplies the reply count, read from the ID column of its first row
                            // and shown as 0 when no row comes back.
                            ds0 = sp.getUserInfo(pid, 20);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {

                                DataTable ds1 = sp.getUserInfo(pid, 25);
                                string replyCount = "0";
                                if (ds1 != null && ds1.Rows.Count > 0)
                                {
                                    replyCount = ds1.Rows[0]["ID"].ToString();
                                }
                                string str99 = "", str98 = "";
                                // splitImgAndText fills str99 and str98 from the content. When
                                // str98 is longer than 20 characters, the content becomes its
                                // first 20 characters followed by str99; otherwise the stored
                                // content is shown unchanged. Example: a 35-character str98 keeps
                                // 20 characters, then str99.
                                Input.splitImgAndText(ds0.Rows[0]["Content"].ToString(), ref str99, ref str98);
                                if (str98.Length > 20)
                                {
                                    ds0.Rows[0]["Content"] = str98.Substring(0, 20) + str99;
                                }
                                strStr += "<div class=\"feed feed-miniblog\"><a href=\"/user/Space/FeedType.aspx?ActionType=40\" class=\"type\">心情日记</a>";
                                // The q element id, x_ plus the mini-blog ID, is the target passed
                                // to ajControl.smallInnerImg.
                                strStr += "<div class=\"brief\">" + userName + " 发布了<a href=\"/user/miniblog/mymini.aspx?r=" + myuser + "\">心情日记</a>。<span class=\"time\">" + time + "</span></div><p class=\"quote\"><q id=\"x_" + pid + "\">" + ds0.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + pid + "\",24,24);</script></p><br/>";
                                strStr += "<div class=\"flatcmt-list\"><p class=\"flatcmt-add\"><a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + pid + "#re_" + pid + "\">回复(" + replyCount + ")</a></p></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.SharePhoto: // 分享相片 (41, 按分享号查, 同 FeedType): 原写 SharePic
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int petId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 22 returns FilePath, AlbumID, PhotoDes, Title, Description,
                            // Comments and PhotoID. The thumbnail links to the album, and the
                            // comment links go to the single photo.
                            ds0 = sp.getUserInfo(petId, 22);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                string _photoPath = "";
                                _photoPath = GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1);
                                strStr += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                strStr += "<div class=\"brief\">" + userName + " 分享了一张照片。<span class=\"time\">" + time + "</span></div>";
                                strStr += "<div class=\"share-content\"><a href=\"/User/Album/AlbumView.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + _photoPath + "\" alt=\"照片\" /></a>";
                                strStr += "<div class=\"share-content-desc\"><em>" + ds0.Rows[0]["PhotoDes"].ToString() + "<br /></em>所属相册：<strong>" + ds0.Rows[0]["Title"].ToString() + "</strong><br /></div></div>";
                                strStr += "<div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + "</p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds0.Rows[0]["PhotoID"] + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds0.Rows[0]["PhotoID"] + "&r[1]=" + ds0.Rows[0]["AlbumID"] + "\">发表评论</a></div></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.updateName:
                        strStr += "<div class=\"feed feed-realname\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户姓名</a>";
                        // Description is used as the whole sentence, without the user-name prefix
                        // that the other cases add.
                        strStr += "<div class=\"brief\">" + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.AddFinancial:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int fcID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Each row the reader returns appends one entry, so a record with
                            // several rows yields several entries and one with no rows yields "".
                            // The using block disposes the reader once the loop ends.
                            using (IDataReader odr = fc.getFinancialDByID(fcID))
                            while (odr.Read())
                            {
                                strStr += "<div class=\"feed feed-licai\">";
                                strStr += "<div class=\"brief\">" + userName + "『" + odr["Name"].ToString() + "』" + odr["ExpenditureTwo"].ToString() + " 【" + odr["FamilyName"].ToString() + "】   ￥：" + odr["Amount"].ToString() + " 元。<span class=\"time\">" + time + "。</span></div></div>";
                            }

                        }
                        break;
                    case EnumUserAction.Albuminvitation:
                        // Unlike the cases that test CorrespondInfo first, this one requires an
                        // integer string there; Convert.ToInt32 throws FormatException on an empty
                        // value.
                        int Firstid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        SellFriend sell = new SellFriend();
                        SellActionInfo info1 = sell.GetAction(Firstid);
                        // SellFriend builds the whole sentence through ParseActionStr with the
                        // viewer's UserID. The action's ActionType becomes the CSS class of the
                        // entry.
                        string str9 = sell.ParseActionStr(info1, UserID, false);
                        strStr += "<div class=\"feed " + info1.ActionType + "\">";
                        strStr += "<div class=\"brief\">" + str9 + "</div></div>";
                        break;
                    
                    case EnumUserAction.VotePost://新增用户的投票
                        // VotePost and votepost are separate enum members that differ only in
                        // letter case; the first reports adding a vote, the second taking part in
                        // one. Both read the vote whose ID is in CorrespondInfo, show only its
                        // Title, and put no user name in the text.
                        int voterID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());

                        VelmeRia.Model.VoteInfo voterInfo = new Model.VoteInfo();
                        VelmeRia.BLL.User.Vote voter = new BLL.User.Vote();
                        voterInfo = voter.Info(voterID);
                        strStr += "<div class=\"feed feed-vote\">";
                        strStr += "<div class=\"brief\">添加了一个投票 <a href=\"/user/vote/vote.aspx?r=" + voterID + "\">" + voterInfo.Title + "</a>。</div></div>";
                        break;
                    case EnumUserAction.votepost://参与了用户投票
                        int voterpostID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        VelmeRia.Model.VoteInfo voterpostInfo = new Model.VoteInfo();
                        VelmeRia.BLL.User.Vote voterpost = new BLL.User.Vote();
                        voterpostInfo = voterpost.Info(voterpostID);
                        strStr += "<div class=\"feed feed-vote\">";
                        strStr += "<div class=\"brief\">参与了一个投票 <a href=\"/user/vote/vote.aspx?r=" + voterpostID + "\">" + voterpostInfo.Title + "</a>。</div></div>";
                        break;

                    default:
                        break;
                }

                // The <li> wrapper and delete link are added only to rendered entries and only
                // when the viewer owns the feed. Other viewers get the bare entry markup.
                if (strStr != "")
                {
                    if (myuser == loginUserID)//用户本人时加删除
                    {
                        // For action types other than 13, the delete call passes only the entry ID
                        // with fixed placeholder values. Type 13 is the number PhotoUpload entries
                        // use in their FeedType link. For it the call also passes the entry's
                        // date, its action type, the viewer's ID, and the JsArg-escaped name and
                        // province. These match the fields the DelLog branch of Page_Load reads:
                        // time, Actiontype, username and Province.
                        if (actiontype != 13)
                        {
                            strStr = "<li class=\"self\">" + strStr + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'',0,0,'',0);\" class=\"mf-del\">删除</a></li>";
                        }
                        else
                        {
                            // The date is written in the server culture's short-date format, the
                            // same form getLogInfo uses when it compares row dates.
                            strStr = "<li class=\"self\">" + strStr + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'" + logtime.ToShortDateString() + "'," + actiontype + "," + loginUserID + ",'" + JsArg(userName) + "','" + JsArg(Province) + "');\" class=\"mf-del\">删除</a></li>";
                        }
                    }
                }

                return strStr;
            }
            #endregion

            else//处理用户本人的动态
            {
                // Plain-block layout. The delete control is built before the switch because every
                // case that includes it places DelLo right after its opening div.
                if (myuser == loginUserID)//用户本人时加删除 这个到处都有可能删除，所以加在底部
                {
                    if (actiontype != 13)
                    {
                        DelLo = "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'',0,0,'',0);\" class=\"closer\"><img src=\"/logs/space/template/images/closer.gif\" /></a>";
                    }
                    else
                    {
                        DelLo = "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'" + logtime.ToShortDateString() + "'," + actiontype + "," + loginUserID + ",'" + JsArg(userName) + "','" + JsArg(Province) + "');\" class=\"closer\"><img src=\"/logs/space/template/images/closer.gif\" /></a>";
                    }
                }
                // Handles the same action types with the same lookups as the feed layout, using
                // info/icon CSS classes and the embedded DelLo. A case that renders nothing
                // returns "", so no stray delete control appears.
                switch ((EnumUserAction)actiontype)
                {
                    case EnumUserAction.Login://enumuseraction_login:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + " 登录了" + UiConfig.SiteName + "。 <span class=\"time\">" + time + "</span></div>";

                        break;
                    case EnumUserAction.Logoff://enumuseraction_logoff:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + "退出了" + UiConfig.SiteName + "。<span class=\"time\"> " + time + "</span></div>";
                        break;
                    case EnumUserAction.CreateGroup://enumuseraction_creategroup:
                        // The same type-1 group lookup as in the feed layout; an empty name
                        // produces no block at all.
                        string groupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (groupName != string.Empty)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += userName + " 创建了一个群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + groupName + "</a>。 <span class=\"time\">" + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.JoinGroup://enumuseraction_joingroup:
                        string joinGName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);

                        if (joinGName != string.Empty)
                        {
                            strStr += "<div class=\"info group_icon\">" + DelLo;
                            strStr += userName + " 加入了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + joinGName + "</a>。 <span class=\"time\">" + time + "</span> </div>";
                        }
                        break;
                    case EnumUserAction.DeleteGroup://enumuseraction_deletegroup:
                        string deGroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (deGroupName != string.Empty)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += userName + " 删除了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + deGroupName + "</a>。<span class=\"time\"> " + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.DropGroup://enumuseraction_dropGroup:
                        string dropGroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                        if (dropGroupName != string.Empty)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += "<div class=\"brief\">" + userName + " 退出群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + dropGroupName + "</a>。 <span class=\"time\">" + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.RetPassword://enumuseraction_retPassword:
                        strStr += "<div class=\"feed feed-pass\">" + DelLo;
                        strStr += "<div class=\"brief\">" + userName + " 重新找回了密码。<span class=\"time\">" + time + "</span></div></div>";
                        break;
                    case EnumUserAction.CreateAlbum://enumuseraction_createAlbum:
                        // Type 28 album lookup, as in the feed layout; no row means no block.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 28);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"info photo_icon\">" + DelLo;
                            strStr += userName + " 创建了相册 <a href=\"/user/Album/Albumview.aspx?r[1]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\"> " + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.AddFavorites://enumuseraction_addFavorites:
                        break;
                    case EnumUserAction.TagPhoto://enumuseraction_tagPhoto:
                        int cUserID = Convert.ToInt32(ds.Rows[k]["CorreUserID"].ToString());
                        string cUserName = uIndex.GetIdName(cUserID, 2);
                        string userTag = "";
                        if (cUserName != string.Empty)
                        {
                            strStr += "<div class=\"info circle_icon\">" + DelLo;
                            if (cUserID == UserID)
                            {
                                userTag = " 在照片中圈了自己。";
                            }
                            else
                            {
                                userTag = " 在照片中把 <a href=\"/user/Space/?r=" + cUserID + "\">" + cUserName + "</a> 圈了出来。";
                            }
                            strStr += userName + userTag + "<span class=\"time\"> " + time + "</span></div>";
                            // The same '|'-separated photo record as in the feed layout: field 0
                            // is the path, field 1 the album parameter, and field 3 selects the
                            // head-picture thumbnail.
                            string photoPath = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 14);

                            if (photoPath != string.Empty)
                            {
                                string[] sp0 = photoPath.Split('|');
                                string _utPath = GetSmallPic(sp0[0].ToString(), 1);
                                try
                                {
                                    if (sp0[3] == "0")
                                    {
                                        _utPath = GetSmallHeadPic(sp0[0].ToString(), 1, int.Parse(ds.Rows[k]["CorrespondInfo"].ToString()));
                                    }
                                }
                                catch { }
                                if (sp0 != null)
                                {
                                    strStr += "<dl class=\"h_imglist\"><dt><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "&r[1]=" + sp0[1].ToString() + "\" ><img src=\"" + _utPath + "\" alt=\"照片\" align=\"left\"/></a></dt>";
                                }
                            }

                            strStr += "<div class=\"myclear\"></div></dl> ";
                        }
                        break;
                    case EnumUserAction.Share://enumuseraction_share:
                        strStr += "<div class=\"info share_icon\">" + DelLo;
                        strStr += userName + " 添加了一个<a href=\"/user/share/index.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">分享</a>。<span class=\"time\"> " + time + "</span></div>";
                        break;
                    case EnumUserAction.BlogComment://enumuseraction_BlogComment:
                        // The type-27 lookup supplies the link's ID and Title, as in the feed
                        // layout.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 27);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"info blog_icon\">" + DelLo;
                            strStr += userName + " 评论了日志 <a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\"> " + time + "</span></div>";

                        }
                        break;
                    case EnumUserAction.Createtopic://enumuseraction_createtopic:
                        string disName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                        if (disName != string.Empty)
                        {
                            strStr += "<div class=\"info\">" + DelLo;
                            strStr += userName + " 创建了一个主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + disName + "</a>。<span class=\"time\"> " + time + "</span></div>";

                        }
                        break;
                    case EnumUserAction.Responsetopic://enumuseraction_responsetopic:
                        string disName1 = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                        if (disName1 != string.Empty)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += userName + " 回复了主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + disName1 + "</a>。<span class=\"time\"> " + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.CreateParty://enumuseraction_createparty:

                        break;
                    case EnumUserAction.ShareComment://enumuseraction_sharecomment:
                        string shareName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 8);
                        string[] spl = shareName.Split('|');
                        if (spl != null)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += userName + " 评论了分享 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + spl[0].ToString() + "</a>。<span class=\"time\"> " + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.DelShare://enumuseraction_DelShare:

                        break;
                    case EnumUserAction.UpdateBlog://enumuseraction_updateBlog:
                        // The type-16 lookup by CorrespondInfo supplies only the Title shown in
                        // the link.
                        ds0 = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 16);
                        if (ds0 != null && ds0.Rows.Count > 0)
                        {
                            strStr += "<div class=\"info motif_icon\">" + DelLo;
                            strStr += userName + " 更新了日志 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。 <span class=\"time\">" + time + "</span></div>";
                        }
                        break;
                    case EnumUserAction.joinparty://enumuseraction_joinparty:
                        break;
                    case EnumUserAction.changeface:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            // The empty check protects int.Parse, and CorrespondInfo feeds both
                            // the type-24 lookup and GetSmallHeadPic.
                            ds0 = sp.getUserInfo(int.Parse(ds.Rows[k]["CorrespondInfo"].ToString()), 24);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                strStr += "<div class=\"info motif_icon\">" + DelLo;
                                strStr += userName + " 更新了头像。<img src=\"" + GetSmallHeadPic(ds0.Rows[0]["FilePath"].ToString(), 1, int.Parse(ds.Rows[k]["CorrespondInfo"].ToString())) + "\" /> <span class=\"time\">" + time + "</span></div>";
                            }
                        }
                        break;
                    case EnumUserAction.addFriend:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {

                            int user_id = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // Type 0 looks up the friend; a null table or a table with no rows
                            // leaves strStr empty.
                            ds0 = sp.getUserInfo(user_id, 0);
                            if (ds0 != null)
                            {
                                if (ds0.Rows.Count > 0)
                                {
                                    strStr += "<div class=\"info friends_icon\">" + DelLo;
                                    strStr += userName + " 和 <a href=\"/user/space/?r=" + user_id + "\">" + ds0.Rows[0]["UserName"].ToString() + "</a> 成为好友了。 <span class=\"time\">" + time + "</span></div>";;
                                }
                            }
                        }
                        break;
                    case EnumUserAction.base_info:
                        strStr += "<div class=\"info mbase_icon\">" + DelLo;
                        strStr += userName + " " + ds.Rows[k]["Description"].ToString() + "。<span class=\"time\"> " + time + "</span></div>";
                        break;
                    case EnumUserAction.profile:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + " " + ds.Rows[k]["Description"].ToString() + "。 <span class=\"time\">" + time + "</span></div>";
                        break;
                    case EnumUserAction.contact:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + " 更新了联系信息。 <span class=\"time\">" + time + "</div>";
                        break;
                    case EnumUserAction.publicblog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int bid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // The same 50-character excerpt rule and b_ element id as in the feed
                            // layout apply below.
                            ds0 = sp.getUserInfo(bid, 16);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                if (ds0.Rows[0]["PicPath"].ToString() != null && ds0.Rows[0]["PicPath"].ToString() != "")
                                {
                                    ds0.Rows[0]["PicPath"] = "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\"><img src=\"" + PicConfig.BlogOrigDir + ds0.Rows[0]["PicPath"].ToString() + "\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a>";
                                }
                                ds0.Rows[0]["Content"] = Input.FilterLogHTML(ds0.Rows[0]["Content"].ToString()).Trim();
                                if (ds0.Rows[0]["Content"].ToString().Length > 50)
                                {
                                    ds0.Rows[0]["Content"] = ds0.Rows[0]["Content"].ToString().Substring(0, 50);
                                }
                                strStr += "<div class=\"info blog_icon\">" + DelLo;
                                strStr += userName + " 发表了新日志。<span class=\"time\"> " + time + "</span>";
                                strStr += "<p class=\"namer\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\" >" + ds0.Rows[0]["Title"].ToString() + "</a></p>";
                                strStr += "<p class=\"con\"><p id=\"b_" + bid + "\">" + ds0.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + bid + "\",24,24);</script></p>";
                                strStr += "<p class=\"read\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">阅读全文</a>  ";
                                strStr += "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "#comment\">发表评论</a></p></div>";
                            }
                        }
                        break;
                    case EnumUserAction.shareBlog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int bid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // The type-17 lookup feeds the same share block as the feed layout,
                            // placed after DelLo and the summary line.
                            ds0 = sp.getUserInfo(bid, 17);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                if (ds0.Rows[0]["PicPath"].ToString() != null && ds0.Rows[0]["PicPath"].ToString() != "")
                                {
                                    ds0.Rows[0]["PicPath"] = "<div class=\"share-content-photo\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\"><img src=\"" + PicConfig.BlogOrigDir + ds0.Rows[0]["PicPath"].ToString() + "\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a></div>";
                                }
                                strStr += "<div class=\"info motif_icon\">" + DelLo;
                                strStr += userName + " 分享了一篇日志。 <span class=\"time\">" + time + "</span>";
                                strStr += "<div class=\"share-content\">" + ds0.Rows[0]["PicPath"].ToString();
                                strStr += "<div class=\"share-content-desc\"><strong><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a></strong>";
                                strStr += "<br /><a href=\"/user/space/?r=" + myuser + "\">" + userName + "</a><br />" + ds0.Rows[0]["Content"].ToString() + "<br />";
                                strStr += "<a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">阅读全文</a></div></div>";
                                strStr += "<div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + "</p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + ds0.Rows[0]["ID"].ToString() + "\">发表评论</a></div></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.ShareAlbum: // 分享相册 (39, 按相册号查): 原写 SharePhoto, 那是分享相片 (41)
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int profileid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());

                            // The type-21 share row and the type-7 cover lookup work as in the
                            // feed layout, including the /images/PL.jpg fallback.
                            ds0 = sp.getUserInfo(profileid, 21);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {

                                DataTable ds1 = sp.getUserInfo(int.Parse(ds0.Rows[0]["AlbumID"].ToString()), 7);
                                string coverPath = "";
                                if (ds1 != null && ds1.Rows.Count > 0)
                                {
                                    coverPath = GetSmallPic(ab.CoverPath(int.Parse(ds1.Rows[0]["AlbumID"].ToString())), 1);
                                }
                                else
                                {
                                    coverPath = "/images/PL.jpg";
                                }
                                strStr += "<div class=\"info motif_icon\">" + DelLo;
                                strStr += userName + " 分享了一个相册。 <span class=\"time\">" + time + "</span>";
                                strStr += "<div class=\"share-content\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + coverPath + "\" alt=\"相册\" /></a>";
                                strStr += "<div class=\"share-content-desc\"><strong><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + " </a></strong><br />" + ds0.Rows[0]["ImagesCount"].ToString() + " 张照片<br />";
                                strStr += "<a href=\"/user/space/?r=" + myuser + "\">" + userName + "</a>";
                                strStr += "</div></div><div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + " </p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/Albumview.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + "\">发表评论</a></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.ViewedMovie:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int moId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            ds0 = sp.getUserInfo(moId, 18);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                MovieInfo movieinfo = movie.GetMovieInfo(int.Parse(ds0.Rows[0]["MovieID"].ToString()));
                                strStr += "<div class=\"info movie_icon\">" + DelLo;
                                strStr += userName + " 评价了电影 <a href=\"/user/Movie/mymovie.aspx?ID=" + ds0.Rows[0]["MovieID"].ToString() + "\">" + ds0.Rows[0]["Title"].ToString() + "</a>。 <span class=\"time\">" + time + "</span>";
                                strStr += "<a href=\"/user/Movie/mymovie.aspx?ID=" + ds0.Rows[0]["MovieID"].ToString() + "\"><img src=\"" + movieinfo.PosterFile + "\" align=\"left\" alt=\"" + ds0.Rows[0]["Title"].ToString() + "\" /></a>";
                                strStr += "<span>" + ds0.Rows[0]["Comment"].ToString() + "</span></div>";
                            }
                        }
                        break;
                    case EnumUserAction.updateNetWork:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + " 加入网络： " + Province + "。 <span class=\"time\">" + time + "</span></div>";
                        break;
                    case EnumUserAction.updateHometown:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        strStr += userName + " 更新了家乡。 <span class=\"time\">" + time + "</span></div>";
                        break;
                    case EnumUserAction.PhotoUpload:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            // Uses the same once-per-day rule through dtime as the feed layout.
                            // Both layouts share the field, and getLogInfo resets it before each
                            // pass.
                            if (dtime.ToShortDateString() != Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString()).ToShortDateString())
                            {
                                DataTable dps = sp.getPhoto(actiontype, myuser, logtime);
                                if (dps != null && dps.Rows.Count > 0)
                                {
                                    strStr += "<div class=\"info photo_icon\">" + DelLo;
                                    strStr += userName + " 上传了 " + dps.Rows.Count + " 张新照片。 <span class=\"time\">" + time + "</span><span class=\"newpic\">";

                                    string str2 = "";
                                    string str1 = "";
                                    int dsc = 0;
                                    // Uses the same cap of six thumbnails and line breaks after
                                    // every third, written inside the newpic span.
                                    for (int j = 0; j < dps.Rows.Count; j++)
                                    {
                                        if (dps.Rows[j]["CorrespondInfo"].ToString() != "")
                                        {
                                            int pid = Convert.ToInt32(dps.Rows[j]["CorrespondInfo"].ToString());
                                            ds0 = sp.getUserInfo(pid, 19);
                                            if (ds0 != null && ds0.Rows.Count > 0)
                                            {
                                                if (((dsc + 1) % 3) == 0)
                                                {
                                                    str1 += "  <a href=\"/user/Album/PhotoView.aspx?r[0]=" + pid + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a><br/>";
                                                }
                                                else
                                                {
                                                    str1 += "   <a href=\"/user/Album/PhotoView.aspx?r[0]=" + pid + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a>";
                                                }
                                                dsc++;
                                                if (dsc > 5)
                                                {
                                                    str1 += "<br/><a href=\"/user/Album/photos.aspx?r[0]=" + myuser + "\">点击这里查看更多相片</a>";
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    strStr += str2 + str1 + "</span></div>";
                                    dtime = logtime;
                                }
                            }
                        }
                        break;
                    case EnumUserAction.MiniBlog:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int pid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // The type-20 content lookup and the type-25 reply count work as in
                            // the feed layout, including the 20-character text limit.
                            ds0 = sp.getUserInfo(pid, 20);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {

                                DataTable ds1 = sp.getUserInfo(pid, 25);
                                string replyCount = "0";
                                if (ds1 != null && ds1.Rows.Count > 0)
                                {
                                    replyCount = ds1.Rows[0]["ID"].ToString();
                                }
                                string str99 = "", str98 = "";
                                Input.splitImgAndText(ds0.Rows[0]["Content"].ToString(), ref str99, ref str98);
                                if (str98.Length > 20)
                                {
                                    ds0.Rows[0]["Content"] = str98.Substring(0, 20) + str99;
                                }
                                strStr += "<div class=\"info mini_icon\">" + DelLo;
                                strStr += userName + " 发布了<a href=\"/user/miniblog/mymini.aspx?r=" + myuser + "\">心情日记</a>。 <span class=\"time\">" + time + "</span><p class=\"heart\"><q id=\"x_" + pid + "\">" + ds0.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + pid + "\",24,24);</script></p>";
                                strStr += "<div class=\"flatcmt-list\"><a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + pid + "#re_" + pid + "\">回复(" + replyCount + ")</a></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.SharePhoto: // 分享相片 (41, 按分享号查, 同 FeedType): 原写 SharePic
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int petId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // The type-22 lookup supplies the same columns as in the feed layout;
                            // here the block is preceded by DelLo.
                            ds0 = sp.getUserInfo(petId, 22);
                            if (ds0 != null && ds0.Rows.Count > 0)
                            {
                                string _photoPath = "";
                                _photoPath = GetSmallPic(ds0.Rows[0]["FilePath"].ToString(), 1);
                                strStr += "<div class=\"info motif_icon\">" + DelLo;
                                strStr += userName + " 分享了一张照片。 <span class=\"time\">" + time + "</span>";
                                strStr += "<div class=\"share-content\"><a href=\"/User/Album/AlbumView.aspx?r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + _photoPath + "\" alt=\"照片\" /></a>";
                                strStr += "<div class=\"share-content-desc\"><em>" + ds0.Rows[0]["PhotoDes"].ToString() + "<br /></em>所属相册：<strong>" + ds0.Rows[0]["Title"].ToString() + "</strong><br /></div></div>";
                                strStr += "<div class=\"detail\"><div class=\"share-comment\"><p>" + ds0.Rows[0]["Description"].ToString() + "</p></div>";
                                strStr += "<div class=\"user-comment\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds0.Rows[0]["PhotoID"] + "&r[1]=" + ds0.Rows[0]["AlbumID"].ToString() + "\">" + ds0.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds0.Rows[0]["PhotoID"] + "&r[1]=" + ds0.Rows[0]["AlbumID"] + "\">发表评论</a></div></div></div>";
                            }
                        }
                        break;
                    case EnumUserAction.updateName:
                        strStr += "<div class=\"info motif_icon\">" + DelLo;
                        // As in the feed layout, Description forms the whole sentence with no
                        // user-name prefix.
                        strStr += ds.Rows[k]["Description"].ToString() + " <span class=\"time\"> " + time + "</span></div>";
                        break;

                    case EnumUserAction.AddFinancial:
                        if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                        {
                            int fcID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                            // One info block per reader row, each starting with DelLo, so a record
                            // with several rows repeats the delete control.
                            using (IDataReader odr = fc.getFinancialDByID(fcID))
                            while (odr.Read())
                            {
                                strStr += "<div class=\"info licai_icon\">" + DelLo;
                                strStr += "<div class=\"brief\">" + userName + "『" + odr["Name"].ToString() + "』" + odr["ExpenditureTwo"].ToString() + " 【" + odr["FamilyName"].ToString() + "】  ￥：" + odr["Amount"].ToString() + " 元。<span class=\"time\">" + time + "。</span></div></div>";
                            }

                        }
                        break;
                    case EnumUserAction.Albuminvitation:
                        int Firstid = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        SellFriend sell = new SellFriend();
                        SellActionInfo info1 = sell.GetAction(Firstid);
                        string str9 = sell.ParseActionStr(info1, UserID, false);
                        // This case places no DelLo, so the entry carries no delete control even
                        // when the viewer owns the feed.
                        strStr += "<div class=\"info " + info1.ActionType + "\">";
                        strStr += "<div class=\"brief\">" + str9 + "</div></div>";
                        break;
                    case EnumUserAction.VotePost://用户的投票
                        int voterID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        VelmeRia.Model.VoteInfo voterInfo = new Model.VoteInfo();
                        VelmeRia.BLL.User.Vote voter = new BLL.User.Vote();
                        voterInfo = voter.Info(voterID);
                        // The vote cases include DelLo but, as in the feed layout, put no user
                        // name in their sentence.
                        strStr += "<div class=\"info vote_Icon\">" + DelLo;
                        strStr += "<div class=\"brief\">添加了一个投票 <a href=\"/user/vote/vote.aspx?r=" + voterID + "\">" + voterInfo.Title + "</a>。</div></div>";
                        break;
                    case EnumUserAction.votepost://参与了用户投票
                        int voterpostID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        VelmeRia.Model.VoteInfo voterpostInfo = new Model.VoteInfo();
                        VelmeRia.BLL.User.Vote voterpost = new BLL.User.Vote();
                        voterpostInfo = voterpost.Info(voterpostID);
                        strStr += "<div class=\"info vote_Icon\">" + DelLo;
                        strStr += "<div class=\"brief\">参与了一个投票 <a href=\"/user/vote/vote.aspx?r=" + voterpostID + "\">" + voterpostInfo.Title + "</a>。</div></div>";
                        break;
                    default:

                        break;
                }
                // No <li> wrapper is added in this layout; getLogInfo concatenates the blocks
                // directly under their headings.
                return strStr;

            }




        }


        #endregion

    }
}
