/*
 * Builds a user's activity feed as one HTML string and binds it to a repeater; the same page also
 * handles a posted request to delete one feed entry. Page_Load picks whose feed to show from the r
 * query value, falling back to UserID, then either deletes an entry when Type is DelLog, or loads
 * the owner's name and province and calls getLogInfo. getLogInfo reads the owner's log rows and
 * calls getUserAction for each row. It groups the rendered entries under today, yesterday and
 * per-date headings and stops at 50 entries. getUserAction turns one row into markup by its
 * ActionType, looking up related records through the BLL objects. userName, Province, myid and
 * dtime are shared page fields, so they must be set before getUserAction runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Config;


namespace VelmeRia.Web.user.Space
{
    public partial class FeedList : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Business-layer objects used for every lookup on this page; a new set is created with
        /// each page instance. sp supplies the owner's record, the log rows and most related
        /// records, which getUserInfo selects by its second argument; uIndex supplies names through
        /// GetIdName.
        /// </summary>
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
        VelmeRia.BLL.User.UserIndex uIndex = new UserIndex();

        /// <summary>
        /// Filled by Page_Load from the feed owner's record before getLogInfo runs; getUserAction
        /// writes userName into nearly every entry's text and Province into the ActionType 31
        /// entry, so both stay empty if the owner lookup finds no row.
        /// </summary>
        public string userName = "";
        public string Province = "";

        /// <summary>
        /// Does its work only on the first request, not on a postback: it chooses the feed owner,
        /// then either handles a delete request or builds the feed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The DelLog branch below is also inside this block, so a delete request only runs
            // when ASP.NET does not see the request as a postback.
            if (!IsPostBack)
            {
                // A missing or blank r shows the viewer's own feed, for example a request without
                // r gives myid = UserID. A non-numeric r makes int.Parse throw here, which is
                // outside the try below.
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
                   myid  = int.Parse(Request.QueryString["r"]);
                else
                    myid = UserID;
                // Any exception thrown from here on is caught and ignored, including one raised
                // while building a single feed row, so the page then renders without a bound feed.
                try
                {
                    // Type is read from the posted form, not from the query string.
                    string Type = Request.Form["Type"];

                    if (Type == "DelLog")
                    {
                        // ID, time and Actiontype come from the form; Actiontype 0 means a single
                        // entry, and 13 with a date means a day's photo uploads (see the delete
                        // links built at the end of getUserAction). The call passes UserID, not
                        // myid. Only a return of exactly 1 writes a reply; any other result leaves
                        // the page to render normally without a feed, since getLogInfo is not
                        // called on this branch.
                        if (sp.DelUserInfo(int.Parse(Request.Form["ID"]), Request.Form["time"], int.Parse(Request.Form["Actiontype"]), UserID) == 1)
                        {
                            // The reply text is "deleted successfully!" in Chinese; Response.End
                            // stops the page at this point, so the caller gets only this text and
                            // no page markup.
                            Response.Write("删除成功！");
                            Response.End();
                         
                        }      
                    }
                    else 
                    {
                        // Looks up the owner's own record; only the UserName and Province columns
                        // of the first row are used.
                        DataTable uds = sp.getUserInfo(myid, 0);
                        if (uds != null && uds.Rows.Count > 0)
                        {
                            userName = uds.Rows[0]["UserName"].ToString();
                            // Province keeps its empty default when the column is blank.
                            if (uds.Rows[0]["Province"].ToString()!="")
                            {
                                Province = uds.Rows[0]["Province"].ToString();
                            }
                        }
                        
                        // This must come after userName and Province are filled, because
                        // getUserAction reads them while each entry is built.
                        getLogInfo(myid);
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Holds the date of the last photo-upload (ActionType 13) entry that was rendered. The
        /// 1900-01-01 start value makes sure the first upload row's date never matches it.
        /// </summary>
        public DateTime dtime = Convert.ToDateTime("1900-01-01");
        /// <summary>
        /// Id of the user whose feed is shown. Set in Page_Load from r or UserID; getUserAction
        /// compares it with UserID to decide whether delete links appear, and uses it in several
        /// links and in the photo lookup.
        /// </summary>
        public int myid;
        /// <summary>
        /// Builds the whole feed as one HTML string and binds it to RptLog. Entries are grouped
        /// into a today block, a yesterday block and one block per older date. Rows for which
        /// getUserAction returns an empty string are skipped, and building stops after 50 non-empty
        /// entries.
        /// </summary>
        public void getLogInfo(int UserId)
        {
            // Resets the photo-upload date on every call, so an earlier call cannot keep a day's
            // uploads from showing.
            dtime = Convert.ToDateTime("1900-01-01");
            // Log rows for the user; each row needs Description, LogTime, ActionType,
            // CorrespondInfo and ID, and ActionType 16 also uses CorreUserID.
            DataTable ds = sp.getUserInfo(UserId, 13);
            // The extra Time column is where the finished feed HTML is stored for the repeater
            // (see the end of this method).
            ds.Columns.Add("Time", typeof(string));
            //定义需要输出的动态信息
            string NoLog = "没有动态信息";
            // NoLog keeps its "no activity" text only when there are no rows. Once rows exist it
            // is replaced by the assembled markup, even if no row renders anything.
            if (ds != null && ds.Rows.Count > 0)
            {
                string TodayLog = "";
                string TodayLogInfo = "";
                string YesterDayLog = "";
                string YesterDayLogInfo = "";
                string OldDayLogInfo = "";
                string Showdate = "";
                string OldDayLog = "";
                // True until the first older-date entry has been written. It decides whether a new
                // date heading must first close the previous date's list with </ul>.
                bool isOneToOlder = true;

                // Compared with each LogTime at day precision, so the time of day of the current
                // moment plays no part.
                DateTime Today = DateTime.Now;
                // Counts only the entries that produced markup; it drives the 50-entry cap below.
                int Count = 0;
                for (int i = 0; i < ds.Rows.Count; i++)
                {
                    //获取动态的信息
                    string Info = ds.Rows[i]["Description"].ToString();
                    //获取动态日期
                    DateTime LogTime = Convert.ToDateTime(ds.Rows[i]["LogTime"].ToString());
                    //计算时间相差值
                    TimeSpan ts = DateTime.Parse(Today.ToShortDateString()) - DateTime.Parse(LogTime.ToShortDateString());
                    //间隔日期
                    int day = ts.Days;
                    //间隔小时
                    int hour = ts.Hours;
                    //今天
                    if (day == 0)
                    {
                        // The heading is set once, on the first today row; it is dropped after the
                        // loop if no today row renders anything.
                        if (TodayLog == "")
                        {
                            //获取头部
                            TodayLog = "<h4>今天</h4><ul>";
                        }
                        //获取动态内容
                        string str = getUserAction(ds, i);
                        //判断是否有内容,如果有内容则生成
                        if (str != "")
                        {
                            // Rows whose markup is empty do not count toward the cap.
                            Count++;
                            TodayLogInfo = TodayLogInfo + str;
                        }
                    }
                    //小于一天身高的时间
                    else if (day > 0 && day <= 1)
                    {
                        // The condition day > 0 && day <= 1 matches only a difference of exactly
                        // one calendar day.
                        if (YesterDayLog == "")
                        {
                            //获取头部
                            YesterDayLog = "<h4>昨天</h4><ul>";
                        }
                        //获取动态内容
                        string str = getUserAction(ds, i);
                        //判断是否有内容,如果有内容则生成
                        if (str != "")
                        {
                            Count++;
                            YesterDayLogInfo = YesterDayLogInfo + str;
                        }
                    }
                    else if (day > 1)
                    {
                        // A heading with the month and day is built for every older row, for
                        // example 03-07, but it is only written when this row starts a new date.
                        Showdate = "<h4>" + LogTime.ToString("MM-dd") + "</h4><ul>";
                        OldDayLog = getUserAction(ds, i);
                        if (OldDayLog != "")
                        {
                            // The grouping compares each row only with the row just before it, i -
                            // 1, whether or not that row rendered. So entries of one date are
                            // grouped only when their rows are adjacent in the table.
                            if (i >= 1)
                            {
                                DateTime LogTime1 = Convert.ToDateTime(ds.Rows[i - 1]["LogTime"].ToString());
                                // A new date: the first older entry gets just the heading, and any
                                // later date first closes the previous date's list with </ul>.
                                if ((!LogTime.ToShortDateString().Equals(LogTime1.ToShortDateString())))
                                {
                                    if (isOneToOlder)
                                        OldDayLogInfo = OldDayLogInfo + Showdate + OldDayLog;
                                    else
                                        OldDayLogInfo = OldDayLogInfo + "</ul>" + Showdate + OldDayLog;
                                    isOneToOlder = false;
                                }
                                else
                                {
                                    // Same date as the previous row, but no older entry has been
                                    // written yet (the previous row was from today, yesterday or
                                    // empty), so the heading is still needed.
                                    if (isOneToOlder)
                                    {
                                        OldDayLogInfo = OldDayLogInfo + Showdate + OldDayLog;
                                        isOneToOlder = false;
                                    }
                                    else
                                    {
                                        OldDayLogInfo = OldDayLogInfo + OldDayLog;
                                    }
                                }
                            }
                            else
                            {
                                // The first row of the table has no previous row to compare with,
                                // so an older entry here always opens with its heading.
                                OldDayLogInfo = OldDayLogInfo + Showdate + OldDayLog;
                                isOneToOlder = false;
                            }
                            Count++;
                        }
                    }
                    // Setting i to the row count ends the loop after the 50th rendered entry; for
                    // example, with 80 rows of which the 50th renders at i = 62, rows 63 onward
                    // are never read.
                    if (Count == 50)
                        i = ds.Rows.Count;
                }
                // Headings for today and yesterday are dropped when their section produced no
                // entries, so an empty section shows no title.
                if (TodayLogInfo == "")
                    TodayLog = "";
                if (YesterDayLogInfo == "")
                    YesterDayLog = "";
                // Final order is today, then yesterday, then the older dates, each followed by a
                // </ul>, and the three are always appended.
                NoLog = TodayLog + TodayLogInfo + "</ul>" + YesterDayLog + YesterDayLogInfo + "</ul>" + OldDayLogInfo + "</ul>";
            }
            // An empty table gets one blank row so there is a row to hold the text and the
            // repeater binds at least one item.
            if (ds.Rows.Count == 0) ds.Rows.Add(ds.NewRow());
            // Only the first row carries the feed HTML; the Time column of any other row stays
            // unset.
            ds.Rows[0]["Time"] = NoLog;
            // The whole log table is bound, not just one row, so the repeater gets one item per
            // log row.
            RptLog.DataSource = ds;
            RptLog.DataBind();
        }
        /// <summary>
        /// 获取动态消息
        /// </summary>
        /// <param name="k"></param>
        /// <returns></returns>
        public string getUserAction(DataTable ds, int k)
        {
            // An empty result tells getLogInfo to skip this row and not count it. That happens for
            // ActionTypes with no case, for the cases with only a break, and for many cases whose
            // related record lookup finds nothing.
            string UserAction = "";
            //获取动态的信息
            string Info = ds.Rows[k]["Description"].ToString();
            //获取动态日期
            DateTime LogTime = Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString());

            // Scratch variables shared by several switch cases; C# needs them declared once here
            // because the cases share one scope.
            int CorrespondInfoID;
            string GroupName = "";
            string Alblpath = "";
            string simagepaths = "";
            string Momentsfacepic = "";
            System.Data.DataTable shdt;
            string Score = "";
            //定义一个类用于获取图片路
            VelmeRia.Model.MovieInfo movieinfo;
            //获取时间间隔
            string Time = VelmeRia.Common.Public.getTimeSpan(LogTime);
            // Parsed with int.Parse, so a blank or non-numeric ActionType throws. The exception is
            // caught in Page_Load, and the feed is left unbound.
            int ActionType = int.Parse(ds.Rows[k]["ActionType"].ToString());
            // Holds the result of each case's related record lookup; a null or empty table makes
            // that case produce nothing.
            DataTable dt = null;
            #region 根据相应数据获取动态内容
            // Each case writes a feed div whose link to FeedType.aspx carries the type or type
            // group it belongs to, followed by a brief line with userName and the time text. The
            // time text comes from Public.getTimeSpan on the row's LogTime.
            switch (ActionType)
            {
                // Login and logout entries (1 and 2) need no lookup, so they always render.
                case 1:
                    UserAction += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=1\" class=\"type\">登录</a>";

                    #region '系统跟踪生产1.0.1
                    // The site name comes from UiConfig.SiteName, so the text follows the site
                    // configuration.
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 登录了" + UiConfig.SiteName + "<span class=\"time\">" + Time + "。</span></div></div>";
                    #endregion
                    break;
                case 2:
                    UserAction += "<div class=\"feed feed-login\"><a href=\"/user/Space/FeedType.aspx?ActionType=2\" class=\"type\">退出</a>";
                    #region '系统跟踪生产1.0.1
                    UserAction = UserAction + "<div class=\"brief\">" + userName + "退出了" + UiConfig.SiteName + "<span class=\"time\">" + Time + "。</span></div></div>";
                    #endregion
                    break;

                #region '添加群组
                    //添加群组
                case 5:
                    // The group's name is looked up from CorrespondInfo, which is also used as the
                    // GroupID in the link; an empty name means no entry for this row.
                    GroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                    if (GroupName != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=5\" class=\"type\">群组</a>";
                        #region "系统跟踪生产1.0.1"
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 创建了一个群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + GroupName + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion

                #region '加入群组
                // Join-group entry; it uses the same lookup and empty-name rule as case 5.
                case 7:
                    //加入群组
                    GroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                    if (GroupName != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=7\" class=\"type\">群组</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 加入了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + GroupName + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion
                #region '删除群组
                // Delete-group entry; if the name lookup for the id returns empty, nothing is
                // shown.
                case 6:
                    // 删除群组
                    GroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                    if (GroupName != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=6\" class=\"type\">群组</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 删除了群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + GroupName + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion
                #region '退出群组
                // Leave-group entry; it uses the same lookup and empty-name rule as the other
                // group cases.
                case 8:
                    // 退出群组
                    GroupName = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 1);
                    if (GroupName != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-group\"><a href=\"/user/Space/FeedType.aspx?ActionType=8\" class=\"type\">群组</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 退出群 <a href=\"/user/Group/group.aspx?GroupID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + GroupName + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion
                #region '密码找回
                // Password recovery entry; it needs no lookup and always renders.
                case 9:
                    //密码找回
                    UserAction += "<div class=\"feed feed-pass\"><a href=\"/user/Space/FeedType.aspx?ActionType=9\" class=\"type\">密码</a>";
                    #region '系统跟踪生产1.0.1
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 重新找回了密码。<span class=\"time\">" + Time + "。</span></div></div>";
                    #endregion
                    break;
                #endregion
                #region '创建相册
                // The album's title comes from the first row of the lookup; CorrespondInfo is both
                // the lookup key and the r[1] album id in the link.
                case 11:
                    //创建相册
                    dt = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 28);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        UserAction += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=11\" class=\"type\">相册</a>";
                        #region  '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 创建了相册 <a href=\"/user/Album/Albumview.aspx?r[1]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion
                // Types 12 and 14, like 17, 19, 24, 27, 30 and 36 below, only break, so their rows
                // never appear in the feed.
                case 12:
                    //上传照片
                    break;
                case 14:
                    //日志评论
                    break;
                #region '添加相册照片
                //添加相册照片
                case 16:
                    #region '相册组和图片ID
                    // The tagged user's id is read from CorreUserID, while CorrespondInfo holds
                    // the photo id used further down.
                    CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorreUserID"].ToString());
                    string UserName = uIndex.GetIdName(CorrespondInfoID, 2);
                    string UserNames = "";
                    if (UserName!=string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-photo feed-phototag\"><a href=\"/user/Space/FeedType.aspx?ActionType=16\" class=\"type\">照片圈人</a>";
                        // The text changes when the tagged id equals UserID, the current user;
                        // otherwise it links to the tagged user's space.
                        if (CorrespondInfoID == UserID)
                        {
                            UserNames = " 在照片中圈了自己。";
                        }
                        else
                        {
                            UserNames = " 在照片中把 <a href=\"/user/Space/?r=" + CorrespondInfoID + "\">" + UserName + "</a> 圈了出来。";
                        }                    
                        UserAction = UserAction + "<div class=\"brief\">" + userName + UserNames + "<span class=\"time\">" + Time + "。</span></div>";
                        //获取照片信息
                        string Photoinfo = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()),14);

                        // Photoinfo is a '|'-separated string: part 0 is the image path, part 1
                        // the album id for the link, and part 3, when present, picks the
                        // head-picture thumbnail.
                        if (Photoinfo != string.Empty)
                        {
                            string[] Photoinfos = Photoinfo.Split('|');

                            // The normal thumbnail is the default; it is replaced below only when
                            // part 3 is "0".
                            simagepaths = base.GetSmallPic(Photoinfos[0].ToString(), 1);
                            // A string with fewer than four parts throws IndexOutOfRangeException
                            // on Photoinfos[3]; the catch keeps the normal thumbnail.
                            try
                            {
                                if (Photoinfos[3] == "0")
                                {
                                    simagepaths = base.GetSmallHeadPic(Photoinfos[0].ToString(), 1, CorrespondInfoID);
                                }
                            }
                            catch
                            {
                            }

                            if (Photoinfos != null)
                            {
                                UserAction += "<div class=\"detail mf-pcmt\"><p class=\"image\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + ds.Rows[k]["CorrespondInfo"].ToString() + "&r[1]=" + Photoinfos[1].ToString() + "\"><img src=\"" + simagepaths + "\" alt=\"照片\" /></a></p></div>";
                            }
                        }
                        // Closes the outer feed div opened at the start of this case; the brief
                        // div was already closed on its own line.
                        UserAction += "</div>";
                    }
                    #endregion
                    break;
                #endregion
                case 17:
                    //删除相册照片
                    break;
                case 19:
                    //删除日志
                    break;
                #region '分享录入
                // Share entry: it needs no lookup and links to the share by CorrespondInfo.
                case 18:
                    UserAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=18\" class=\"type\">分享</a>";
                    #region '系统生产1.0.2
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 添加了一个<a href=\"/user/share/index.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">分享</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                    break;
                #endregion
                #endregion
                #region '日志评论动态
                // Blog comment: the link uses the ID column from the lookup, not CorrespondInfo.
                case 21:
                    //日志评论
                    dt = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 27);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        UserAction += "<div class=\"feed feed-blogcomment\"><a href=\"/user/Space/FeedType.aspx?ActionType=21\" class=\"type\">评论</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 评论了日志 <a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + Time + "</span></div></div>";
                        #endregion
                    }

                    break;
                #endregion
                #region '录入主题
                // Topic entry: the title comes from GetIdName and CorrespondInfo is the DisID in
                // the link; an empty title gives no entry.
                case 22:
                    // 创建主题
                    string ActionTitle = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                    if (ActionTitle != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=22\" class=\"type\">主题</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 创建了一个主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ActionTitle + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    } 
                        
                    break;
                #endregion
                #region '录入主题回复
                // Topic reply: it uses the same lookup as case 22 with different wording.
                case 23:
                    // 创建主题回复
                    string ActionTitle2 = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 7);
                    if (ActionTitle2 != string.Empty)
                    {
                        UserAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=23\" class=\"type\">主题</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 回复了主题 <a href=\"/user/Group/GroupDiscussInfo.aspx?DisID=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + ActionTitle2 + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    } 
                        
                    break;
                #endregion
                //包含录入主题回复动态信息
                case 24:
                    break;
                #region '悄悄话
                // Case 25 uses the first '|'-separated part of the looked-up text as the link text
                // and has no empty-result check, so it renders even when the lookup returns an
                // empty string.
                case 25:
                    //悄悄话
                    string MiniInfo = uIndex.GetIdName(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 8);
                    string[] minimi = MiniInfo.Split('|');
                    if (minimi!=null)
                    {
                        UserAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=25\" class=\"type\">评论</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 评论了分享 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + minimi[0].ToString() + "</a>。<span class=\"time\">" + Time + "</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion
                //调查出现异常
                case 27:
                    break;
                #region '日志动态
                // Blog update: the title comes from the lookup, and the link uses CorrespondInfo
                // as the article id.
                case 28:
                    //日志
                    dt = sp.getUserInfo(Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString()), 16);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        UserAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=28\" class=\"type\">日志</a>";
                        #region '系统跟踪生产1.0.1
                        UserAction = UserAction + "<div class=\"brief\">" + userName + " 更新了日志 <a href=\"/user/blog/article.aspx?r=" + ds.Rows[k]["CorrespondInfo"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + Time + "。</span></div></div>";
                        #endregion
                    }
                    break;
                #endregion

                #region '可能有异常退出图像
                case 30:
                    //操作图像

                    break;
                #endregion
                case 36:
                    //添加图片分享权限
                    break;
                #region '上载头像动态
                // Head picture update: it runs only when CorrespondInfo is not blank, and the
                // thumbnail is built from the looked-up FilePath with the same id passed to
                // GetSmallHeadPic.
                case 15:
                    //上载头像                    
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        dt = sp.getUserInfo(int.Parse(ds.Rows[k]["CorrespondInfo"].ToString()), 24);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Types 15, 29 and 31 to 34 share one FeedType link group, so they are
                            // listed together.
                            UserAction += "<div class=\"feed feed-picture\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">头像</a>";
                            #region '系统跟踪生产1.0.1

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 更新了头像。<img src=\"" + base.GetSmallHeadPic(dt.Rows[0]["FilePath"].ToString(), 1, int.Parse(ds.Rows[k]["CorrespondInfo"].ToString())) + "\" /><span class=\"time\">" + Time + "</span>";

                            #endregion
                            UserAction = UserAction + "</div></div>";
                        }
                    }
                    break;
                #endregion
                #region '添加好友动态
                // Friend entry: the friend's name is read from the UserName column of their own
                // record, the same kind of lookup Page_Load does for the owner.
                case 10:
                    //添加好友
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 0);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            UserAction += "<div class=\"feed feed-friend\"><a href=\"/user/Space/FeedType.aspx?ActionType=10\" class=\"type\">好友</a>";
                            #region '系统跟踪生产1.0.1
                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 和 <a href=\"/user/space/?r=" + CorrespondInfoID + "\">" + dt.Rows[0]["UserName"].ToString() + "</a> 成为好友了。";
                            UserAction = UserAction + "<span class=\"time\">" + Time + "</span></div></div>";
                            #endregion
                        }
                    }
                    break;
                #endregion

                #region '修改基本信息动态
                // Profile entries 33 and 34 show the row's own Description after the user name,
                // with no lookup.
                case 33:
                    UserAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">基本信息</a>";
                    #region '系统跟踪生产1.0.1
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " " + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + Time + "</span></div></div>";
                    #endregion                      
                    break;
                #endregion
                #region '修改个性资料动态
                case 34:
                    UserAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";
                    #region '系统跟踪生产1.0.1
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " " + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + Time + "</span></div></div>";
                    #endregion                      
                    break;
                #endregion
                #region '修改联系信息动态
                // Contact info entry: fixed wording with no lookup.
                case 32:
                    UserAction += "<div class=\"feed feed-contact\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">联系信息</a>";
                    #region '系统跟踪生产1.0.1
                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 更新了联系信息。<span class=\"time\">" + Time + "</span></div></div>";
                    #endregion                      
                    break;
                #endregion
                #region '发表日志
                // Blog post: it shows the title, then an excerpt of at most 50 characters of the
                // content after HTML filtering and trimming, then links to read more and to
                // comment.
                case 20:
                    //日志
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 16);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["PicPath"].ToString() != "")
                            {
                                dt.Rows[0]["PicPath"] = "<a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\"><img src=\"" + VelmeRia.Config.PicConfig.BlogOrigDir + dt.Rows[0]["PicPath"].ToString() + "\" alt=\"" + dt.Rows[0]["Title"].ToString() + "\" /></a>";
                            }
                            //过滤掉HTML标记
                            dt.Rows[0]["Content"] = VelmeRia.Common.Input.FilterLogHTML(dt.Rows[0]["Content"].ToString()).Trim();
                            // Example: filtered content of 80 characters is cut to its first 50;
                            // content of 50 or fewer is kept whole.
                            if (dt.Rows[0]["Content"].ToString().Length > 50)
                            {
                                dt.Rows[0]["Content"] = dt.Rows[0]["Content"].ToString().Substring(0, 50);
                            }
                            UserAction += "<div class=\"feed feed-blog\"><a href=\"/user/Space/FeedType.aspx?ActionType=20\" class=\"type\">日志</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 发表了新日志。<span class=\"time\">" + Time + "</span></div>";
                            #region '系统跟踪生产1.0.1
                            UserAction = UserAction + "<div class=\"detail\">";
                            UserAction = UserAction + "<strong><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\" >" + dt.Rows[0]["Title"].ToString() + "</a></strong>";
                            // The excerpt element gets the id b_ plus the post id, and that id is
                            // passed to the client function ajControl.smallInnerImg with 48 and
                            // 48.
                            UserAction = UserAction + "<p class=\"quote\"><p id=\"b_" + CorrespondInfoID + "\">" + dt.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + CorrespondInfoID + "\",48,48);</script></p>";
                            UserAction = UserAction + "<br /><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">阅读全文</a>  <a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "#comment\">发表评论</a></div></div>";
                            #endregion
                        }
                    }
                    break;
                #endregion
                #region 分享日志
                // Shared blog post: PicPath is rewritten below into a photo block that is placed
                // in the share content; a blank PicPath adds nothing there.
                case 38:
                    //分享日志
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 17);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["PicPath"].ToString() != "")
                            {
                                dt.Rows[0]["PicPath"] = "<div class=\"share-content-photo\"><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\"><img src=\"" + VelmeRia.Config.PicConfig.BlogOrigDir + dt.Rows[0]["PicPath"].ToString() + "\" alt=\"" + dt.Rows[0]["Title"].ToString() + "\" /></a></div>";
                            }
                            UserAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 分享了一篇日志。<span class=\"time\">" + Time + "</span></div>";
                            UserAction = UserAction + "<div class=\"share-content\">";
                            UserAction = UserAction + dt.Rows[0]["PicPath"].ToString();
                            UserAction = UserAction + "<div class=\"share-content-desc\">";
                            // The author link points to myid, the feed owner, with userName as its
                            // text.
                            UserAction = UserAction + "<strong><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + "</a></strong><br /><a href=\"/user/space/?r=" + myid + "\">" + userName + "</a><br />" + dt.Rows[0]["Content"].ToString() + "<br />";
                            UserAction = UserAction + "<a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">阅读全文</a></div></div>";
                            UserAction = UserAction + "<div class=\"detail\">";
                            UserAction = UserAction + "<div class=\"share-comment\"><p>" + dt.Rows[0]["Description"].ToString() + "</p></div>";
                            UserAction = UserAction + "<div class=\"user-comment\"><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">" + dt.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + dt.Rows[0]["ID"].ToString() + "\">发表评论</a></div></div></div>";
                        }
                    }
                    break;
                #endregion
                #region '分享相册动态
                // Shared album: a second lookup keyed by the shared row's AlbumID decides the
                // cover. When it finds no row, the fixed image /images/PL.jpg is used.
                case 39:
                    //分享相册
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 21);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            shdt = sp.getUserInfo(int.Parse(dt.Rows[0]["AlbumID"].ToString()), 7);
                            Alblpath = "";
                            if (shdt != null && shdt.Rows.Count > 0)
                            {
                                // The cover path comes from ab.CoverPath for the album id in the
                                // second lookup and is turned into a small picture URL.
                                Alblpath = base.GetSmallPic(ab.CoverPath(int.Parse(shdt.Rows[0]["AlbumID"].ToString())), 1);
                            }
                            else
                            {
                                Alblpath = "/images/PL.jpg";
                            }
                            UserAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 分享了一个相册。<span class=\"time\">" + Time + "</span></div>";
                            UserAction = UserAction + "<div class=\"share-content\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + Alblpath + "\" alt=\"相册\" /></a>";
                            UserAction = UserAction + "<div class=\"share-content-desc\"><strong><a href=\"/user/Album/Albumview.aspx?r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + " </a></strong><br />" + dt.Rows[0]["ImagesCount"].ToString() + " 张照片<br />";
                            UserAction = UserAction + "<a href=\"/user/space/?r=" + myid + "\">" + userName + "</a>";
                            UserAction = UserAction + "</div></div><div class=\"detail\"><div class=\"share-comment\"><p>" + dt.Rows[0]["Description"].ToString() + " </p></div>";
                            UserAction = UserAction + "<div class=\"user-comment\"><a href=\"/user/Album/Albumview.aspx?r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\">" + dt.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span>";
                            UserAction = UserAction + "<a href=\"/user/Album/Albumview.aspx?r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\">发表评论</a></div></div></div>";
                        }
                    }
                    break;
                #endregion
                #region '分享电影动态
                // Movie rating: Score is turned into a label before it is written, and the poster
                // comes from a separate movie lookup by MovieID.
                case 35:    //分享电影
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 18);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            Score = dt.Rows[0]["Score"].ToString();
                            // Score "-1" shows want to watch, "0" shows not interested, and "1"
                            // shows a two-star span; any other value is written out as its raw
                            // text.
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
                            // movieinfo.PosterFile is read with no null check on the result of
                            // GetMovieInfo.
                            movieinfo = movie.GetMovieInfo(int.Parse(dt.Rows[0]["MovieID"].ToString()));
                            UserAction += "<div class=\"feed feed-movie\"><a href=\"/user/Space/FeedType.aspx?ActionType=35\" class=\"type\">电影</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 评价了电影 <a href=\"/user/Movie/mymovie.aspx?ID=" + dt.Rows[0]["MovieID"].ToString() + "\">" + dt.Rows[0]["Title"].ToString() + "</a>。<span class=\"time\">" + Time + "</span></div>";
                            UserAction = UserAction + "<div class=\"detail\"><p class=\"poster\"><a href=\"/user/Movie/mymovie.aspx?ID=" + dt.Rows[0]["MovieID"].ToString() + "\"><img src=\"" + movieinfo.PosterFile + "\" alt=\"" + dt.Rows[0]["Title"].ToString() + "\" /></a></p>";
                            UserAction = UserAction + Score + "<p class=\"quote\"><q>" + dt.Rows[0]["Comment"].ToString() + "</q></p></div></div>";
                        }
                    }
                    break;
                #endregion
                #region '修改了家乡动态
                // Hometown/network entry: the text uses Province, which Page_Load filled from the
                // owner's record and which stays empty if that column was blank.
                case 31://修改了家乡
                    UserAction += "<div class=\"feed feed-network\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户网络</a>";

                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 加入网络： " + Province + "。<span class=\"time\">" + Time + "</span></div></div>";
                    break;
                #endregion
                #region '更新资料动态
                // Profile update with fixed wording and no lookup; it shares the profile FeedType
                // link group.
                case 37://更新资料
                    UserAction += "<div class=\"feed feed-profile\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">个人资料</a>";

                    UserAction = UserAction + "<div class=\"brief\">" + userName + " 更新了家乡。<span class=\"time\">" + Time + "</span></div></div>";
                    break;
                #endregion
                #region '上传照片动态
                // Photo uploads: one entry covers a whole day. It shows up to six thumbnails, and
                // the count in its text covers every photo returned.
                case 13:
                    //上传照片   
                    DataTable ds1;
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        // Only the first upload row of a date that differs from the last rendered
                        // upload date builds an entry. Later upload rows of the same date return
                        // empty and are not counted, as long as no other upload date was rendered
                        // in between.
                        if (dtime.ToShortDateString() != Convert.ToDateTime(ds.Rows[k]["LogTime"].ToString()).ToShortDateString())
                        {
                            // Passes the type, the owner id and this row's LogTime; an empty
                            // result renders nothing and leaves dtime unchanged.
                            ds1 = sp.getPhoto(ActionType, myid, LogTime);
                            if (ds1 != null && ds1.Rows.Count > 0)
                            {
                                UserAction += "<div class=\"feed feed-photo\"><a href=\"/user/Space/FeedType.aspx?ActionType=13\" class=\"type\">相册</a>";
                                // The number shown is the total rows returned, for example 10
                                // photos gives "uploaded 10 new photos" even though at most six
                                // thumbnails follow.
                                UserAction = UserAction + "<div class=\"brief\">" + userName + " 上传了 " + ds1.Rows.Count + " 张新照片。 </div><p class=\"image\">";
                                string tr = "";
                                string tr1 = "";
                                int count = 0;
                                for (int i = 0; i < ds1.Rows.Count; i++)
                                {
                                    if (ds1.Rows[i]["CorrespondInfo"].ToString() != "")
                                    {
                                        CorrespondInfoID = Convert.ToInt32(ds1.Rows[i]["CorrespondInfo"].ToString());
                                        dt = sp.getUserInfo(CorrespondInfoID, 19);
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            // A <br/> follows every third thumbnail: count 2 and
                                            // 5, which are the third and sixth images, satisfy
                                            // (count + 1) % 3 == 0.
                                            if ((count + 1) % 3 == 0)
                                            {
                                                tr = tr + "  <a href=\"/user/Album/PhotoView.aspx?r[0]=" + CorrespondInfoID + "&r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + base.GetSmallPic(dt.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a><br/>";
                                            }
                                            else
                                            {
                                                tr = tr + "   <a href=\"/user/Album/PhotoView.aspx?r[0]=" + CorrespondInfoID + "&r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\"><img src=\"" + base.GetSmallPic(dt.Rows[0]["FilePath"].ToString(), 1) + "\" alt=\"照片\" /></a>";
                                            }
                                            count++;
                                            // After the sixth thumbnail, count becomes 6, the
                                            // "click here to see more photos" link to the owner's
                                            // photos is added, and the loop stops. Rows with blank
                                            // CorrespondInfo or no lookup result do not count.
                                            if (count > 5)
                                            {
                                                tr = tr + "<br/><a href=\"/user/Album/photos.aspx?r[0]=" + myid + "\">点击这里查看更多相片</a>";
                                                break;
                                            }
                                        }
                                    }
                                }

                                UserAction = UserAction + tr1 + tr;
                                UserAction = UserAction + "</p></div>";
                                // Records this date so that further upload rows from the same day
                                // are skipped.
                                dtime = LogTime;
                            }
                        }
                    }
                    break;
                #endregion
                #region '创建心情日记动态
                // 创建小日记
                case 40:
                    //日记
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        // Mood diary: the diary record and a second lookup for the reply figure
                        // both use CorrespondInfo.
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 20);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            DataTable dt1 = sp.getUserInfo(CorrespondInfoID, 25);
                            // Defaults to "0" when the second lookup finds no row; otherwise the
                            // first row's ID column is shown as the reply figure.
                            string ReplyCount = "0";
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                ReplyCount = dt1.Rows[0]["ID"].ToString();
                            }
                            string beginImg = "";
                            string endText = "";
                            //判断小日记是否包含图片
                            VelmeRia.Common.Input.splitImgAndText(dt.Rows[0]["Content"].ToString(), ref beginImg, ref endText);

                            // When the text part is longer than 20 characters, the content becomes
                            // its first 20 characters followed by the split-off image markup.
                            // Example: 35 characters of text plus one image give 20 characters and
                            // then the image. Shorter text leaves Content exactly as stored.
                            if (endText.Length > 20)
                            {
                                dt.Rows[0]["Content"] = endText.Substring(0, 20) + beginImg;
                            }
                            UserAction += "<div class=\"feed feed-miniblog\"><a href=\"/user/Space/FeedType.aspx?ActionType=40\" class=\"type\">心情日记</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 发布了<a href=\"/user/miniblog/mymini.aspx?r=" + myid + "\">心情日记</a>。<span class=\"time\">" + Time + "</span></div>";
                            UserAction = UserAction + "<p class=\"quote\"><q id=\"x_" + CorrespondInfoID + "\">" + dt.Rows[0]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + CorrespondInfoID + "\",24,24);</script></p><br/>";
                            UserAction = UserAction + "<div class=\"flatcmt-list\"><p class=\"flatcmt-add\"><a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + CorrespondInfoID + "#re_" + CorrespondInfoID + "\">回复(" + ReplyCount + ")</a></p></div></div>";
                        }
                    }
                    break;
                #endregion
                #region '相分享回传录入动态
                //相片分享回传录入

                case 41:
                    // Shared photo: the thumbnail comes from FilePath, the album link uses
                    // AlbumID, and the comment links use PhotoID and AlbumID.
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        dt = sp.getUserInfo(CorrespondInfoID, 22);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            string simagepath = "";
                            simagepath = base.GetSmallPic(dt.Rows[0]["FilePath"].ToString(), 1);
                            UserAction += "<div class=\"feed feed-share\"><a href=\"/user/Space/FeedType.aspx?ActionType=38|39|41\" class=\"type\">分享</a>";

                            UserAction = UserAction + "<div class=\"brief\">" + userName + " 分享了一张照片。<span class=\"time\">" + Time + "</span></div>";
                            UserAction = UserAction + "<div class=\"share-content\"><a href=\"/User/Album/AlbumView.aspx?r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\" class=\"share-content-photo\"><img src=\"" + simagepath + "\" alt=\"照片\" /></a>";
                            UserAction = UserAction + "<div class=\"share-content-desc\"><em>" + dt.Rows[0]["PhotoDes"].ToString() + "<br /></em>所属相册：<strong>" + dt.Rows[0]["Title"].ToString() + "</strong><br /></div></div>";
                            UserAction = UserAction + "<div class=\"detail\"><div class=\"share-comment\"><p>" + dt.Rows[0]["Description"].ToString() + "</p></div>";
                            UserAction = UserAction + "<div class=\"user-comment\"><a href=\"/user/Album/PhotoView.aspx?r[0]=" + dt.Rows[0]["PhotoID"] + "&r[1]=" + dt.Rows[0]["AlbumID"].ToString() + "\">" + dt.Rows[0]["Comments"].ToString() + " 个评论</a><span class=\"pipe\">|</span><a href=\"/user/Album/PhotoView.aspx?r[0]=" + dt.Rows[0]["PhotoID"] + "&r[1]=" + dt.Rows[0]["AlbumID"] + "\">发表评论</a></div></div></div>";
                        }
                    }
                    break;
                #endregion
                #region '姓名
                // Name change: the brief is the row's Description alone, with no userName in
                // front.
                case 29:
                    //修改姓名
                    UserAction += "<div class=\"feed feed-realname\"><a href=\"/user/Space/FeedType.aspx?ActionType=15|29|31|32|33|34\" class=\"type\">用户姓名</a>";

                    UserAction = UserAction + "<div class=\"brief\">" + ds.Rows[k]["Description"].ToString() + "<span class=\"time\">" + Time + "</span></div></div>";
                    break;
                #endregion
                #region "理财动态"
                // Finance entry: every row the reader returns adds a separate div, so one log row
                // can render several entries or, if the reader is empty, none.
                case 45:
                    //理财
                    if (ds.Rows[k]["CorrespondInfo"].ToString() != "")
                    {
                        VelmeRia.BLL.User.Financial fd = new VelmeRia.BLL.User.Financial();
                        CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        IDataReader dread = fd.getFinancialDByID(CorrespondInfoID);

                        while (dread.Read())
                        {
                            UserAction += "<div class=\"feed feed-licai\">";
                            UserAction = UserAction + "<div class=\"brief\">" + userName + "『" + dread["Name"] + "』" + dread["ExpenditureTwo"] + " 【" + dread["FamilyName"] + "】   ￥：" + dread["Amount"] + " 元。<span class=\"time\">" + Time + "。</span></div></div>";
                        }
                        // Closes the reader once the loop ends; an exception inside the loop skips
                        // this line.
                        dread.Close();
                    }
                    break;
                #endregion
                #region "动态搜房"
                // This case does not check for a blank CorrespondInfo; the entry's class comes
                // from the action's ActionType, and its text from ParseActionStr with UserID and
                // false.
                case 46: //搜房动态
                    CorrespondInfoID = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                    SellFriend sfa = new SellFriend();
                    SellActionInfo sai = sfa.GetAction(CorrespondInfoID);

                    string diaryAction = sfa.ParseActionStr(sai, UserID, false);
                    UserAction += "<div class=\"info " + sai.ActionType + "\">";
                    UserAction += "<div class=\"brief\">"+diaryAction+"</div></div>";
                    break;
                #endregion
                #region "创建投票动态"
                // Vote created: the title comes from Vote.Info for the id in CorrespondInfo; vote
                // entries carry no time text.
                case 47:
                    int VoteId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                    VoteInfo VoteInfo = new VoteInfo();
                    Vote VoteInfoc = new Vote();
                    VoteInfo = VoteInfoc.Info(VoteId);
                    UserAction += "<div class=\"feed feed-vote\">";
                    UserAction+="<div class=\"brief\">添加了一个投票 <a href=\"/user/vote/vote.aspx?r="+VoteId+"\">"+VoteInfo.Title+"</a>。</div></div>";
                    break;
                #endregion
                #region "参与投票动态"
                // Vote taken part in: built the same way as case 47, with different wording.
                case 48:
                        int VId = Convert.ToInt32(ds.Rows[k]["CorrespondInfo"].ToString());
                        VoteInfo VInfo = new VoteInfo();
                        Vote VInfoc = new Vote();
                        VInfo = VInfoc.Info(VId);
                        UserAction += "<div class=\"feed feed-vote\">";
                        UserAction+="<div class=\"brief\">参与了一个投票 <a href=\"/user/vote/vote.aspx?r="+VId+"\">"+VInfo.Title+"</a>。</div></div>";
                    break;
                #endregion
            }
            #endregion
            // Only entries with content are wrapped; when myid differs from UserID, the markup is
            // returned without an li wrapper or delete link.
            if (UserAction != "")
            {
                if (myid == UserID)
                {
                    // The delete link calls DelUserLog with the row ID, a date text and a type,
                    // the same order as the ID, time and Actiontype values that Page_Load's DelLog
                    // branch reads. Ordinary entries pass an empty date and 0.
                    if (ActionType != 13)
                    {
                        // Ordinary entry: the delete link refers to this one row only.
                        UserAction = "<li class=\"self\">" + UserAction + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'',0);\" class=\"mf-del\">删除</a></li>";
                    }
                    else
                    {
                        //动态类型13的需要日期
                        UserAction = "<li class=\"self\">" + UserAction + "<a href=\"javascript:DelUserLog(" + ds.Rows[k]["ID"].ToString() + ",'" + LogTime.ToShortDateString() + "'," + ActionType + ");\" class=\"mf-del\">删除</a></li>";
                    }
                }
            }
            // Empty unless one of the cases built markup; getLogInfo relies on that to skip the
            // row.
            return UserAction;
        }
    }
}
