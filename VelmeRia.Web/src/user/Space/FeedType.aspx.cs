/*
 * Builds the HTML activity feed for one user, showing only the action-type codes given in the
 * ActionType query string, and also answers a form post that deletes one feed entry. Page_Load
 * picks the feed owner (query r, else UserID), reads the owner's name and province, sets the
 * heading label from the codes, then calls getLogInfo. getLogInfo walks the owner's log rows and
 * asks getUserAction for each row's markup. It groups the pieces under today, yesterday and
 * per-date headings, and stops after 50 rendered entries. getUserAction reads myid, userName,
 * Province and AcType, and it reads and updates dtime, so Page_Load must set those fields before
 * getLogInfo runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.Web.user.Space
{
    /// <summary>
    /// UserID comes from the UserPage base class. It is the fallback feed owner when no r is given,
    /// and entries get delete links only when it equals myid.
    /// </summary>
    public class FeedType : VelmeRia.Web.UI.Page.UserPage
    {
        protected HtmlGenericControl pagetitle;
        /// <summary>
        /// RptLog is bound to the whole log table. Row 0's added Time column holds the combined
        /// feed markup.
        /// </summary>
        protected Repeater RptLog;
        /// <summary>
        /// ID of the user whose feed is shown. Page_Load sets it before getLogInfo, and
        /// getUserAction reuses it in links and in the photo-upload query.
        /// </summary>
        public int myid;
        /// <summary>
        /// 动态类型
        /// </summary>
        public string AcType = "";
        /// <summary>
        /// Date of the last photo-upload group that case 13 rendered; 1900-01-01 means none yet.
        /// getLogInfo resets it at the start of each run.
        /// </summary>
        public DateTime dtime = Convert.ToDateTime("1900-01-01");
        /// <summary>
        /// The owner's name, HTML-encoded once in Page_Load and then inserted into every entry as
        /// it is.
        /// </summary>
        public string userName = "";
        /// <summary>
        /// Taken from the owner's profile row and used only by the code-31 network entry. It stays
        /// "" when the profile column is empty or the user is not found.
        /// </summary>
        public string Province = "";
        /// <summary>
        /// Holds the label of the last requested code that matches a branch in Page_Load; it stays
        /// "" when none match.
        /// </summary>
        public string title = "";//当前类型                        
        #region 变量类
        /// <summary>
        /// One instance of each BLL class per page object. sp serves most lookups through
        /// getUserInfo, whose second argument varies with the kind of related record each entry
        /// reads.
        /// </summary>
        private VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        private VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        private VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
        private VelmeRia.BLL.User.UserIndex uIndex = new VelmeRia.BLL.User.UserIndex();
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // All work, including the delete command, runs only on a non-postback request. The
            // delete is recognised by the Type form field, not by a WebForms postback.
            if (!this.IsPostBack)
            {
                // A non-blank r selects another user's feed. This int.Parse sits outside the try
                // below, so a non-numeric r is not handled by that empty catch.
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
                    myid = int.Parse(Request.QueryString["r"]);
                else
                    myid = this.UserID;

                // The empty catch covers everything below. A missing ActionType, a bad code or a
                // failed lookup leaves the page rendering with whatever fields were already set
                // and no bound feed.
                try
                {

                    string Type = Request.Form["Type"];
                    // The delete form carries the log row ID, a date string and an action code.
                    // These match the arguments getUserAction writes into each DelUserLog link: an
                    // empty date and 0 for most entries, the day and 13 for photo-upload groups.
                    if (Type == "DelLog")
                    {
                        // Deletion runs with the viewer's UserID, not myid. int.Parse throws on a
                        // missing or non-numeric ID or Actiontype, and the catch swallows that.
                        if (sp.DelUserInfo(int.Parse(Request.Form["ID"]), Request.Form["time"], int.Parse(Request.Form["Actiontype"]), this.UserID) == 1)
                        {
                            Response.Write("删除成功！");
                            // Response.End stops the page after the plain-text reply, so no page
                            // markup follows it. If DelUserInfo returns anything but 1, nothing is
                            // written, and the page renders without a feed because the else branch
                            // is skipped.
                            Response.End();
                        }
                    }
                    else
                    {
                        // Selector 0 returns a profile row with UserName and Province columns. If
                        // the table is null or empty, userName and Province stay "".
                        DataTable dt = sp.getUserInfo(myid, 0);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                // Encoded here, so the getUserAction branches put userName into
                                // markup without encoding it again.
                                userName = HttpUtility.HtmlEncode(dt.Rows[0]["UserName"].ToString());
                                if (dt.Rows[0]["Province"].ToString() != "")
                                {
                                    Province = dt.Rows[0]["Province"].ToString();
                                }
                            }
                        }
                        // AcType is a pipe-separated list of codes, e.g. "15|29|31|32|33|34". If
                        // ActionType is absent, AcType is null and Split throws; the catch
                        // swallows that, so no feed is built.
                        AcType = Request.QueryString["ActionType"];
                        string[] strAC = AcType.Split('|');
                        for (int i = 0; i < strAC.Length; i++)
                        {
                            // int.Parse throws on an empty segment, such as the one a trailing "|"
                            // leaves, which ends the whole load in the catch.
                            int a = int.Parse(strAC[i]);
                            // title takes the label of the last code that matches a branch, and
                            // codes without a branch leave it unchanged. Example: "38|39|41" gives
                            // 分享, and every code in "15|29|31|32|33|34" maps to 个人资料.
                            if (a == 15 || a == 33 || a == 34 || a == 32 || a == 31 || a == 29 || a == 37)
                            {
                                title = "个人资料";
                            }
                            else if (a == 10)
                            {
                                title = "好友";
                            }
                            else if (a == 20)
                            {
                                title = "日志";
                            }
                            else if (a == 38 || a == 39 || a == 41)
                            {
                                title = "分享";
                            }
                            else if (a == 35)
                            {
                                title = "电影";
                            }
                            else if (a == 13)
                            {
                                title = "相册";
                            }
                            else if (a == 40)
                            {
                                title = "心情日记";
                            }
                        }
                        // Called only after userName, Province and AcType are set, because
                        // getUserAction reads them for every row.
                        getLogInfo(myid);
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// 获取用户操作
        /// </summary>
        /// <param name="UserId">用户ID</param>
        public void getLogInfo(int UserId)
        {
            // Reset so that the per-day photo-upload grouping in getUserAction starts fresh each
            // time this method runs.
            dtime = Convert.ToDateTime("1900-01-01");
            //获取日志信息
            DataTable ds = sp.getUserInfo(UserId, 13);
            // With a null or empty table nothing is bound, so the repeater shows nothing, not even
            // the empty-feed notice below.
            if (ds != null)
            {
                if (ds.Rows.Count > 0)
                {
                    // Extra string column. Only row 0 gets a value, the whole feed's markup; the
                    // other rows keep DBNull.
                    ds.Columns.Add("Time", typeof(string));
                    //今天日志字符串
                    string Json = "";
                    //今天日志
                    string JsIn = "";
                    //昨天日志
                    string ZR = "";
                    //昨天日志字符串
                    string ZRJson = "";
                    //更往前的日志字符串
                    string MoreJson = "";
                    // Json3 holds the heading for the current older row's date and Json2 that
                    // row's entry markup.
                    string Json2 = "";
                    string Json3 = "";
                    //时间日志第一次加载的条件
                    bool attrFirst = true;

                    // Dates are compared as calendar days: now and LogTime are both cut to their
                    // short date string and parsed back, so the difference is whole days. Example:
                    // now 10 Mar 23:50 and a log at 9 Mar 00:10 give day 1 (yesterday); a log at
                    // 10 Mar 00:01 gives day 0.
                    DateTime time = System.DateTime.Now;
                    // k counts only rows that produced markup. Rows for which getUserAction
                    // returns "" are not counted.
                    int k = 0;
                    // j is the loop bound and is lowered to 50 below once 50 entries have been
                    // rendered.
                    for (int i = 0, j = ds.Rows.Count; i < j; i++)
                    {
                        string Description = ds.Rows[i]["Description"].ToString();

                        // Convert.ToDateTime throws on a bad LogTime. Nothing in this method
                        // catches it, so the exception reaches Page_Load's catch and no feed is
                        // bound.
                        DateTime LogTime = Convert.ToDateTime(ds.Rows[i]["LogTime"].ToString());

                        TimeSpan dateDiff = Convert.ToDateTime(time.ToShortDateString()) - Convert.ToDateTime(LogTime.ToShortDateString());

                        int day = dateDiff.Days;

                        int Hour = dateDiff.Hours;
                        //今天日志
                        if (day == 0)
                        {
                            // The today heading is opened on the first day-0 row. It is cleared
                            // after the loop if no day-0 row rendered anything.
                            if (Json == "")
                            {
                                Json = "<h4>今天</h4><ul>";
                            }
                            // getUserAction returns "" for codes not in AcType and for lookups
                            // that find nothing, so such rows add no markup and do not advance k.
                            string JsIn1 = getUserAction(ds, i);
                            if (JsIn1 != "")
                            {
                                k++;
                                JsIn += JsIn1;
                            }
                        }
                        //昨天日志
                        else if (day > 0 && day <= 1)
                        {
                            // For whole-day differences this branch means exactly day == 1. A
                            // negative day (a log time later than today) matches no branch, and
                            // the row is skipped.
                            if (ZR == "")
                            {
                                ZR = "<h4>昨天</h4><ul>";
                            }
                            string ZRJson1 = getUserAction(ds, i);
                            if (ZRJson1 != "")
                            {
                                k++;
                                ZRJson += ZRJson1;
                            }
                        }
                        //其他日志
                        else if (day > 1)
                        {                            
                            // Each older row builds a heading for its own month-day. Whether the
                            // heading is used depends on how the row's date compares with the
                            // previous row's date.
                            Json3 = "<h4>" + LogTime.ToString("MM-dd") + "</h4><ul>";                            
                            // An empty result skips the whole grouping step, so rows that render
                            // nothing never open or close a date list.
                            Json2 = getUserAction(ds, i);
                            if (Json2 != "")
                            {
                                // The comparison is with the table's previous row, whether or not
                                // that row rendered anything, so grouping relies on rows of the
                                // same date being adjacent. Example with older rows dated 03-01,
                                // 03-01, 02-28: the first opens "<h4>03-01</h4><ul>", the second
                                // adds just its entry, and the third adds
                                // "</ul><h4>02-28</h4><ul>" and then its entry.
                                if (i >= 1)
                                {
                                    if (Json2 == "") { MoreJson = ""; }
                                    // Dates are again compared by short date string, so two times
                                    // on the same day count as one group.
                                    DateTime NexLogTime = Convert.ToDateTime(ds.Rows[i - 1]["LogTime"].ToString());
                                    //时间不同加</ul>
                                    if (!LogTime.ToShortDateString().Equals(NexLogTime.ToShortDateString()))
                                    {
                                            // attrFirst stays true until the first older-date list
                                            // has been opened, so only later groups close a
                                            // previous list before opening their own.
                                            if (attrFirst)
                                            {
                                                MoreJson += Json3 + Json2;
                                            }
                                            else
                                            {
                                                MoreJson += "</ul>" + Json3 + Json2;
                                            }
                                        attrFirst = false;
                                    }
                                    else
                                    {
                                        // Same date as the previous row, but if that row rendered
                                        // nothing and no older list is open yet, this row still
                                        // has to open the heading.
                                        if (attrFirst)
                                        {
                                            MoreJson += Json3 + Json2;
                                            attrFirst = false;
                                        }
                                        else
                                        {
                                            MoreJson += Json2;
                                        }
                                    }
                                }
                                else
                                {
                                    // Row 0 has no predecessor, so it always opens its own
                                    // heading.
                                    MoreJson += Json3 + Json2;
                                    attrFirst = false;
                                }
                                k++;
                            }
                        }
                        // Once k reaches 50 the bound drops to 50. Since k can never exceed i + 1,
                        // i + 1 is then at least 50, and the loop ends after the current row.
                        // Example: if the 50th entry is rendered at row 72, j becomes 50 and i =
                        // 73 fails the test.
                        if (k == 50)
                        {
                            j = 50;
                        }
                    }
                    // A day's heading is dropped when the day had rows but none rendered, e.g.
                    // today's rows were all of codes not in AcType.
                    if (JsIn == "")
                    {
                        Json = "";
                    }
                    if (ZRJson == "")
                    {
                        ZR = "";
                    }
                    // All three sections empty means no row rendered, and row 0 then carries the
                    // empty-feed notice.
                    if (JsIn == "" && ZRJson == "" && MoreJson == "")
                    {
                        ds.Rows[0]["Time"] = "<div class=\"nc\"><p>还没有动态消息。</p></div>";
                    }
                    else
                    {
                        // Sections are joined in the order today, yesterday, older. Each is
                        // followed by a closing </ul> for the list its heading opened, and the
                        // final one closes the last older-date group.
                        ds.Rows[0]["Time"] = Json + JsIn + "</ul>" + ZR + ZRJson + "</ul>" + MoreJson + "</ul>";
                    }
                    // The whole table is bound, so the repeater gets one item per log row; only
                    // the first item's Time holds markup.
                    RptLog.DataSource = ds;
                    RptLog.DataBind();
                }
            }
        }
        /// <summary>
        /// 获取操作过程
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="k"></param>
        /// <returns>输出的操作结果</returns>
        public string getUserAction(DataTable ds, int k)
        {
            // SaveAction collects this row's markup. It stays "" when the row's code is not
            // requested, has no case or an empty case, or its related lookup finds nothing.
            string SaveAction = "";
            //操作内容
            string Description = ds.Rows[k]["Description"].ToString();
            //操作日期
            DateTime LogTime = Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString());
            //操作日期具体时间
            string LogTime1 = Public.getTimeSpan(LogTime);
            //动态类型
            int ActType = int.Parse(ds.Rows[k]["ActionType"].ToString());

            // drc is reused by the cases that look up the related record through sp.getUserInfo,
            // using the row's CorrespondInfo.
            DataTable drc = null;
            //遍历动态类型
            string[] strAC = AcType.Split('|');
            // Each requested code is checked against the row's ActionType. A code listed twice in
            // AcType appends the entry twice.
            for (int i = 0; i < strAC.Length; i++)
            {

                int a = int.Parse(strAC[i]);
                if (ActType == a)
                {
                    // Codes 12, 14, 17, 19, 24, 27, 30 and 36 have empty cases, and codes without
                    // a case fall through the switch. Both yield "", so such rows are neither
                    // shown nor counted toward the 50-entry limit.
                    switch (a)
                    {
                        case 1:
                            // Each entry's type link reopens this page filtered to that entry's
                            // code. Profile-related entries link to the combined list
                            // 15|29|31|32|33|34 and share entries to 38|39|41.
                            SaveAction += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=1\" class=\"type\">登录</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " 登录了" + UiConfig.SiteName + "<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            break;
                        case 2:
                            SaveAction += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=2\" class=\"type\">退出</a>";
                            SaveAction += "<div class=\"brief\">" + userName + "退出了" + UiConfig.SiteName + "<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            break;
                        //创建群组
                        case 5:
                            // An empty name from GetIdName skips the entry. Convert.ToInt32 throws
                            // on an empty or non-numeric CorrespondInfo; nothing here catches it,
                            // so it leaves this method and reaches Page_Load's catch before
                            // DataBind runs.
                            string DisName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                            if (DisName != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=5\" class=\"type\">群组</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 创建了一个群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(DisName) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //加入群组
                        case 7:
                            // Same group-name lookup as case 5; only the verb and the type link
                            // differ.
                            string joinDisName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                            if (joinDisName != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=7\" class=\"type\">群组</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 加入了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(joinDisName) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //退出群组
                        case 8:
                            string outDisName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                            if (outDisName != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=8\" class=\"type\">群组</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 退出群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(outDisName) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //删除群组
                        case 6:
                            // Cases 5, 6, 7 and 8 share the group-name lookup and the group.aspx
                            // link. Their order in the switch has no effect, because each ends in
                            // break.
                            string deDisName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                            if (deDisName != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=6\" class=\"type\">群组</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 删除了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(deDisName) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //找回密码
                        case 9:
                            SaveAction += "<div class=\"feed feed-pass\"><a href=\"/user/Space/FeedType.aspx?ActionType=9\" class=\"type\">密码</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " 重新找回了密码。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            break;
                        case 11:
                            // The album title comes from the looked-up row, while the link uses
                            // CorrespondInfo itself as the album ID.
                            drc = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 28);
                            if (drc != null && drc.Rows.Count > 0)
                            {
                                SaveAction += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=11\" class=\"type\">相册</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 创建了相册 <a href=\"/user/Album/Albumview.aspx?r[1]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //需要登录的
                        case 12:
                            break;
                        case 14:
                            break;
                        //圈人
                        case 16:
                            // CorreUserID identifies the tagged user. The self-tag wording is
                            // chosen when that ID equals the viewer's UserID, not myid.
                            int CorreUserId = Convert.ToInt32(ds.Rows[k]["CorreUserID"].ToString());
                            string Cname = uIndex.GetIdName(CorreUserId, 2);
                            string Content = "";
                            if (Cname != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-photo feed-phototag\"><a href=\"/user/Space/FeedType.aspx?ActionType=16\" class=\"type\">照片圈人</a>";
                                if (CorreUserId == UserID)
                                {
                                    Content = " 在照片中圈了自己。";
                                }
                                else
                                {
                                    Content = " 在照片中把 <a href=\"/user/Space/?r=" + CorreUserId + "\">" + HttpUtility.HtmlEncode(Cname) + "</a> 圈了出来。";
                                }
                                // The brief div is closed here, but the outer feed div stays open
                                // until the photo detail, if any, has been appended.
                                SaveAction += "<div class=\"brief\">" + userName + Content + "<span class=\"time\">" + LogTime1 + "。</span></div>";

                                // DisMess is pipe-separated. Part 0 is the image path, part 1 goes
                                // into the link as the second r parameter, and part 3 equal to "0"
                                // switches the thumbnail to the tagged user's head picture.
                                string DisMess = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 14);
                                if (DisMess != string.Empty)
                                {
                                    string[] DisNews = DisMess.Split('|');
                                    string Pic = GetSmallPic(DisNews[0].ToString(), 1);
                                    // With fewer than four parts, DisNews[3] throws, and the empty
                                    // catch keeps the GetSmallPic thumbnail.
                                    try
                                    {
                                        if (DisNews[3] == "0")
                                        {
                                            Pic = GetSmallHeadPic(DisNews[0].ToString(), 1, CorreUserId);
                                        }
                                    }
                                    catch { }
                                    if (DisNews != null)
                                    {
                                        SaveAction += "<div class=\"detail mf-pcmt\"><p class=\"image\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "&r[1]=" + DisNews[1].ToString() + "\"><img src=\"" + Pic + "\" alt=\"照片\" /></a></p></div>";
                                    }
                                }
                                // Closes the outer feed div on both paths, with or without photo
                                // detail.
                                SaveAction += "</div>";
                            }
                            break;
                        //收藏视频                            
                        case 17:
                            break;
                        //收藏的问答
                        case 19:
                            break;
                        //分享
                        case 18:
                            // Share entries need no lookup; the share ID from CorrespondInfo goes
                            // straight into the link.
                            SaveAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=18\" class=\"type\">分享</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " 添加了一个<a href=\"/user/share/index.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">分享</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            break;
                        //评论日志
                        case 21:
                            // The linked article ID is read from the looked-up row, not from
                            // CorrespondInfo.
                            drc = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 27);
                            if (drc != null && drc.Rows.Count > 0)
                            {
                                SaveAction += "<div class=\"feed feed-blogcomment\"><a href=\"/user/Space/FeedType.aspx?ActionType=21\" class=\"type\">评论</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 评论了日志 <a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a>。<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            }
                            break;
                        //创建主题
                        case 22:
                            // Cases 22 and 23 look up the topic title the same way and differ only
                            // in wording and type link.
                            string SaveDis = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                            if (SaveDis != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=22\" class=\"type\">主题</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 创建了一个主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(SaveDis) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        case 23:
                            //回复主题
                            string Discus = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                            if (Discus != string.Empty)
                            {
                                SaveAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=23\" class=\"type\">主题</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 回复了主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(Discus) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        //修改图片
                        case 24:
                            break;
                        case 25:
                            // The lookup result is split on '|' and its first part is shown as the
                            // shared item's title. The link points to article.aspx with
                            // CorrespondInfo as r.
                            string Share = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 8);
                            string[] strSpace = Share.Split('|');
                            if (strSpace != null)
                            {
                                SaveAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=25\" class=\"type\">评论</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 评论了分享 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(strSpace[0].ToString()) + "</a>。<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            }
                            break;
                        //修改日志评价个数
                        case 27:
                            break;
                        case 28:
                            //发表日志
                            drc = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 16);
                            if (drc != null && drc.Rows.Count > 0)
                            {
                                SaveAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=28\" class=\"type\">日志</a>";
                                SaveAction += "<div class=\"brief\">" + userName + " 更新了日志 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a>。<span class=\"time\">" + LogTime1 + "。</span></div></div>";
                            }
                            break;
                        case 30:
                            break;
                        case 36:
                            //与网站联系时间的记录
                            break;
                        //个人头像
                        case 15:
                            // Like the detail cases after it, this case checks that CorrespondInfo
                            // is non-empty before parsing it. The same ID is passed to
                            // GetSmallHeadPic along with the file path.
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                drc = sp.getUserInfo(int.Parse(ds.Rows[k]["CorrespondInfo"].ToString()), 24);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    SaveAction += "<div class=\"feed feed-picture\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">头像</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 更新了头像。<img src=\"" + GetSmallHeadPic(drc.Rows[0]["FilePath"].ToString(), 1, int.Parse(ds.Rows[k]["CorrespondInfo"].ToString())) + "\" /><span class=\"time\">" + LogTime1 + "</span>";
                                    SaveAction += "</div></div>";
                                }
                            }
                            break;
                        case 10:
                            //添加好友
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                // The friend's name comes from the same selector-0 profile lookup
                                // that Page_Load uses for the owner.
                                int FirendId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                drc = sp.getUserInfo(FirendId, 0);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    SaveAction += "<div class=\"feed feed-friend\"><a href=\"/user/Space/FeedType.aspx?ActionType=10\" class=\"type\">好友</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 和 <a href=\"/user/space/?r=" + FirendId + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["UserName"].ToString()) + "</a> 成为好友了。";
                                    SaveAction += "<span class=\"time\">" + LogTime1 + "</span></div></div>";
                                }
                            }
                            break;
                        case 33:
                            //修改基本信息
                            SaveAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">基本信息</a>";
                            // Cases 33 and 34 print the log row's own Description, encoded, after
                            // the name, and differ only in label.
                            SaveAction += "<div class=\"brief\">" + userName + " " + HttpUtility.HtmlEncode(ds.Rows[k]["Description"].ToString()) + "<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                        case 34:
                            //修改个人信息
                            SaveAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " " + HttpUtility.HtmlEncode(ds.Rows[k]["Description"].ToString()) + "<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                        case 32:
                            //修改联系方式
                            SaveAction += "<div class=\"feed feed-contact\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">联系信息</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " 更新了联系信息。<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                        case 20:
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                drc = sp.getUserInfo(BlogID, 16);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    if (drc.Rows[0]["PicPath"].ToString() != null && drc.Rows[0]["PicPath"].ToString() != "")
                                    {
                                        drc.Rows[0]["PicPath"] = "<a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\"><img src=\"" + VelmeRia.Config.PicConfig.BlogOrigDir + drc.Rows[0]["PicPath"] + "\" alt=\"" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "\" /></a>";
                                    }
                                    // Content is filtered by Input.FilterLogHTML, trimmed, then
                                    // cut to its first 50 characters. Example: a 120-character
                                    // result keeps 50. The cut counts characters of the filtered
                                    // text.
                                    drc.Rows[0]["Content"] = Input.FilterLogHTML(drc.Rows[0]["Content"].ToString()).Trim();

                                    if (drc.Rows[0]["Content"].ToString().Length > 50)
                                    {
                                        drc.Rows[0]["Content"] = drc.Rows[0]["Content"].ToString().Substring(0, 50);
                                    }
                                    SaveAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=20\" class=\"type\">日志</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 发表了新日志。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    SaveAction += "<div class=\"detail\">";
                                    // The excerpt sits in an element whose id is "b_" plus the
                                    // blog ID, which the inline ajControl.smallInnerImg call
                                    // targets with 24 and 24.
                                    SaveAction += "<strong><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\" >" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a></strong><p class=\"quote\"><p id=\"b_" + BlogID + "\">" + drc.Rows[0]["Content"] + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + BlogID + "\",24,24);</script></p><br /><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">阅读全文</a>  <a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "#comment\">发表评论</a></div></div>";
                                }
                            }
                            break;
                        case 38:
                            //日志分享
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                // Selector 17's row supplies PicPath, Content, Description and
                                // Comments. A non-empty PicPath is rewritten into a linked image
                                // block placed before the description; an empty one inserts "".
                                drc = sp.getUserInfo(BlogID, 17);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    if (drc.Rows[0]["PicPath"].ToString() != null && drc.Rows[0]["PicPath"].ToString() != "")
                                    {
                                        drc.Rows[0]["PicPath"] = "<div class=\"share-content-photo\"><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\"><img src=\"" + VelmeRia.Config.PicConfig.BlogOrigDir + drc.Rows[0]["PicPath"] + "\" alt=\"" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "\" /></a></div>";
                                    }
                                    SaveAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 分享了一篇日志。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    SaveAction += "<div class=\"share-content\">" + drc.Rows[0]["PicPath"];
                                    // The sharer link points to myid's space and shows userName.
                                    SaveAction += "<div class=\"share-content-desc\"><strong><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a></strong><br /><a href=\"/user/space/?r=" + myid + "\">" + userName + "</a><br />" + drc.Rows[0]["Content"] + "<br />";
                                    SaveAction += "<a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">阅读全文</a></div></div>";
                                    SaveAction += "<div class=\"detail\"><div class=\"share-comment\"><p>" + HttpUtility.HtmlEncode(drc.Rows[0]["Description"].ToString()) + "</p></div>";
                                    SaveAction += "<div class=\"user-comment\"><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">" + drc.Rows[0]["Comments"] + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + drc.Rows[0]["ID"] + "\">发表评论</a></div></div></div>";
                                }
                            }
                            break;
                        //相册分享
                        case 39:

                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                drc = sp.getUserInfo(BlogID, 21);


                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    // The album row from selector 7 gives the album ID for the
                                    // cover lookup. When that lookup finds nothing, the fixed
                                    // /images/PL.jpg is shown instead.
                                    DataTable dtAlbum = sp.getUserInfo(int.Parse(drc.Rows[0]["AlbumID"].ToString()), 7);
                                    string picPath = "";
                                    if (dtAlbum != null && dtAlbum.Rows.Count > 0)
                                    {
                                        picPath = GetSmallPic(ab.CoverPath(int.Parse(dtAlbum.Rows[0]["AlbumID"].ToString())), 1);
                                    }
                                    else
                                    {
                                        picPath = "/images/PL.jpg";
                                    }
                                    SaveAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 分享了一个相册。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    SaveAction += "<div class=\"share-content\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + drc.Rows[0]["AlbumID"] + "\" class=\"share-content-photo\"><img src=\"" + picPath + "\" alt=\"相册\" /></a>";
                                    SaveAction += "<div class=\"share-content-desc\"><strong><a href=\"/user/Album/Albumview.aspx?r[1]=" + drc.Rows[0]["AlbumID"] + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + " </a></strong><br />" + drc.Rows[0]["ImagesCount"] + " 张照片<br />";
                                    SaveAction += "<a href=\"/user/space/?r=" + myid + "\">" + userName + "</a>";
                                    SaveAction += "</div></div><div class=\"detail\"><div class=\"share-comment\"><p>" + HttpUtility.HtmlEncode(drc.Rows[0]["Description"].ToString()) + " </p></div>";
                                    SaveAction += "<div class=\"user-comment\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + drc.Rows[0]["AlbumID"] + "\">" + drc.Rows[0]["Comments"] + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/Albumview.aspx?r[1]=" + drc.Rows[0]["AlbumID"] + "\">" + drc.Rows[0]["Comments"] + "\">发表评论</a></div></div>";
                                }
                            }

                            break;
                        //电影评论
                        case 35:
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                // Reads the rating row (Score, MovieID, Title, Comment) and
                                // separately fetches MovieInfo for the poster path.
                                drc = sp.getUserInfo(BlogID, 18);
                                if (drc != null && drc.Rows.Count > 0)
                                {

                                    string Score = drc.Rows[0]["Score"].ToString();
                                    // "-1" maps to want-to-see, "0" to not-interested and "1" to a
                                    // two-star span. Any other value is printed as the raw string.
                                    if (Score == "-1")
                                    {
                                        Score = "<span class=\"movie-wannasee\">想看</span>";
                                    }
                                    else if (Score == "0")
                                    {
                                        Score = "<span class=\"movie-notinterested\">不想看</span>";
                                    }
                                    else if (Score == "1")
                                    {
                                        Score = "<span class=\"rate-star rate-star2\">2</span>";
                                    }
                                    MovieInfo MV = movie.GetMovieInfo(int.Parse(drc.Rows[0]["MovieID"].ToString()));

                                    SaveAction += "<div class=\"feed feed-movie\"><a href=\"/user/Space/FeedType.aspx?ActionType=35\" class=\"type\">电影</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 评价了电影 <a href=\"/user/Movie/mymovie.aspx?ID=" + drc.Rows[0]["MovieID"] + "\">" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</a>。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    SaveAction += "<div class=\"detail\"><p class=\"poster\"><a href=\"/user/Movie/mymovie.aspx?ID=" + drc.Rows[0]["MovieID"] + "\"><img src=\"" + MV.PosterFile + "\" alt=\"" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "\" /></a></p>";
                                    // The comment is HTML-decoded by Input.HtmlDecode and then
                                    // encoded again, so stored entities show once as text rather
                                    // than double-escaped.
                                    SaveAction += Score + "<p class=\"quote\"><q>" + HttpUtility.HtmlEncode(Input.HtmlDecode(drc.Rows[0]["Comment"].ToString())) + "</q></p></div></div>";
                                }
                            }
                            break;
                        //所属网络
                        case 31:
                            SaveAction += "<div class=\"feed feed-network\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户网络</a>";
                            // Province is the page owner's, read in Page_Load, not data from this
                            // log row.
                            SaveAction += "<div class=\"brief\">" + userName + " 加入网络： " + Province + "。<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                        case 37:
                            //修改家乡
                            SaveAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";
                            SaveAction += "<div class=\"brief\">" + userName + " 更新了家乡。<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                        case 13:
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                // Photo uploads are grouped per day: if this row's date equals
                                // dtime, the date of the last rendered group, the row yields ""
                                // and is not counted. Only the last rendered date is remembered,
                                // so a date repeats if rows of two dates alternate.
                                if (dtime.ToShortDateString() != Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString()).ToShortDateString())
                                {
                                    // getPhoto is called with code a, the page owner and this
                                    // row's time. The brief shows the full row count even when
                                    // fewer thumbnails appear.
                                    DataTable rc = sp.getPhoto(a, myid, LogTime);
                                    if (rc != null && rc.Rows.Count > 0)
                                    {
                                        SaveAction += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=13\" class=\"type\">相册</a>";
                                        SaveAction += "<div class=\"brief\">" + userName + " 上传了 " + rc.Rows.Count + " 张新照片。 </div><p class=\"image\">";
                                        string PicPath = "";
                                        string PhotoPath = "";
                                        int photonum = 0;
                                        for (int j = 0; j < rc.Rows.Count; j++)
                                        {
                                            if (rc.Rows[j]["CorrespondInfo"].ToString() != "")
                                            {
                                                int PhotoId = Convert.ToInt32(rc.Rows[j]["CorrespondInfo"].ToString());
                                                //根据图片ID获取相片图片
                                                DataTable dtmm = sp.getUserInfo(PhotoId, 19);
                                                if (dtmm != null && dtmm.Rows.Count > 0)
                                                {
                                                    // A line break follows every third thumbnail: for
                                                    // photonum 2 and 5, (photonum + 1) % 3 == 0, so a
                                                    // <br/> follows the 3rd and 6th photos.
                                                    if ((photonum + 1) % 3 == 0)
                                                    {

                                                        PicPath += "  <a href=\"/user/Album/PhotoView.aspx?r[0]=" + PhotoId + "&r[1]=" + dtmm.Rows[0]["AlbumID"] + "\"><img src=\"" + GetSmallPic(dtmm.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a><br/>";


                                                    }
                                                    else
                                                    {
                                                        PicPath += "   <a href=\"/user/Album/PhotoView.aspx?r[0]=" + PhotoId + "&r[1]=" + dtmm.Rows[0]["AlbumID"] + "\"><img src=\"" + GetSmallPic(dtmm.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a>";
                                                    }
                                                    photonum++;
                                                    // After the 6th thumbnail the link to the owner's
                                                    // photos is added and the loop stops. Example: 8
                                                    // upload rows give "上传了 8 张", 6 thumbnails and the
                                                    // link. Rows whose photo lookup finds nothing are
                                                    // skipped without counting.
                                                    if (photonum > 5)
                                                    {
                                                        PicPath += "<br/><a href=\"/user/Album/photos.aspx?r[0]=" + myid + "\">点击这里查看更多相片</a>";
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        SaveAction += PhotoPath + PicPath + "</p></div>";
                                        // Set only when a group was rendered, so a day whose photo
                                        // query returned nothing is tried again on its next row.
                                        dtime = LogTime;
                                    }
                                }
                            }
                            break;
                        //心情日记
                        case 40:
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                drc = sp.getUserInfo(BlogID, 20);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    // The ID column of selector 25's first row is shown as the
                                    // reply count; it stays "0" when nothing is found.
                                    DataTable drcz = sp.getUserInfo(BlogID, 25);
                                    string ReplyCount = "0";
                                    if (drcz != null && drcz.Rows.Count > 0)
                                    {
                                        ReplyCount = drcz.Rows[0]["ID"].ToString();
                                    }
                                    string Img = "";
                                    string Content1 = "";
                                    // splitImgAndText separates the diary's images from its text.
                                    // Text over 20 characters is cut to 20 with the images
                                    // appended after it; shorter text leaves Content unchanged,
                                    // images included. Example: 35 characters of text keep the
                                    // first 20.
                                    Input.splitImgAndText(drc.Rows[0]["Content"].ToString(), ref Img, ref Content1);
                                    if (Content1.Length > 20)
                                    {
                                        drc.Rows[0]["Content"] = Content1.Substring(0, 20) + Img;
                                    }
                                    SaveAction += "<div class=\"feed feed-miniblog\"><a href=\"/user/Space/FeedType.aspx?ActionType=40\" class=\"type\">心情日记</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 发布了<a href=\"/user/miniblog/mymini.aspx?r=" + myid + "\">心情日记</a>。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    // The q element's id, "x_" plus the diary ID, lets the inline
                                    // script find it and resize its images.
                                    SaveAction += "<p class=\"quote\"><q id=\"x_" + BlogID + "\">" + drc.Rows[0]["Content"] + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + BlogID + "\",24,24);</script></p><br/>";
                                    SaveAction += "<div class=\"flatcmt-list\"><p class=\"flatcmt-add\"><a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + BlogID + "#re_" + BlogID + "\">回复(" + ReplyCount + ")</a></p></div></div>";
                                }
                            }
                            break;
                        //更多照片
                        case 41:
                            if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                            {
                                int BlogID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                                // Renders one shared photo: the thumbnail links to its album, and
                                // the comment links open PhotoView with PhotoID and AlbumID.
                                drc = sp.getUserInfo(BlogID, 22);
                                if (drc != null && drc.Rows.Count > 0)
                                {
                                    string PicPath = "";
                                    PicPath = GetSmallPic(drc.Rows[0]["FilePath"].ToString(), 1);
                                    SaveAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";
                                    SaveAction += "<div class=\"brief\">" + userName + " 分享了一张照片。<span class=\"time\">" + LogTime1 + "</span></div>";
                                    SaveAction += "<div class=\"share-content\"><a href=\"/User/Album/AlbumView.aspx?r[1]=" + drc.Rows[0]["AlbumID"] + "\" class=\"share-content-photo\"><img src=\"" + PicPath + "\" alt=\"照片\" /></a>";
                                    SaveAction += "<div class=\"share-content-desc\"><em>" + HttpUtility.HtmlEncode(drc.Rows[0]["PhotoDes"].ToString()) + "<br /></em>所属相册：<strong>" + HttpUtility.HtmlEncode(drc.Rows[0]["Title"].ToString()) + "</strong><br /></div></div>";
                                    SaveAction += "<div class=\"detail\"><div class=\"share-comment\"><p>" + HttpUtility.HtmlEncode(drc.Rows[0]["Description"].ToString()) + "</p></div>";
                                    SaveAction += "<div class=\"user-comment\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + drc.Rows[0]["PhotoID"] + "&r[1]=" + drc.Rows[0]["AlbumID"] + "\">" + drc.Rows[0]["Comments"] + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/PhotoView.aspx?r[0]=" + drc.Rows[0]["PhotoID"] + "&r[1]=" + drc.Rows[0]["AlbumID"] + "\">发表评论</a></div></div></div>";
                                }
                            }
                            break;
                        //用户姓名
                        case 29:
                            SaveAction += "<div class=\"feed feed-realname\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户姓名</a>";
                            // Shows the row's encoded Description on its own, with no userName in
                            // front.
                            SaveAction += "<div class=\"brief\">" + HttpUtility.HtmlEncode(ds.Rows[k]["Description"].ToString()) + "<span class=\"time\">" + LogTime1 + "</span></div></div>";
                            break;
                    }
                    // Entries are wrapped in an li with a delete link only when the viewer owns
                    // the feed; other viewers get the bare markup.
                    if (SaveAction != "")
                    {                        
                        if (myid == UserID)
                        {
                            // Most entries delete by row ID with an empty date and 0. A
                            // photo-upload group passes its short date and 13 instead, matching
                            // the form fields read by the DelLog branch of Page_Load.
                            if (a != 13)
                            {
                                SaveAction = "<li class=\"self\">" + SaveAction + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"] + ",'',0);\" class=\"mf-del\">删除</a></li>";
                            }
                            else
                            {
                                SaveAction = "<li class=\"self\">" + SaveAction + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"] + ",'" + LogTime.ToShortDateString() + "'," + a + ");\" class=\"mf-del\">删除</a></li>";
                            }
                        }
                    }
                }
            }
            return SaveAction;
        }
    }
}
