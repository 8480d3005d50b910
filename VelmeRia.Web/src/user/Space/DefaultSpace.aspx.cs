/*
 * Renders a user's personal space page by loading that user's chosen HTML template and replacing
 * its {Label} placeholders with HTML fragments: profile, actions, friends, mini-blog, shares,
 * movies, groups, albums, logs, contact details and guestbook. Page_Load resolves the target user
 * into gUserID and may redirect elsewhere. It then sets the viewer's relationship in IsFriend,
 * applies the space-level privacy check, fills the shared profile fields through getUserInfo,
 * writes ReplaceLabel's result and ends the response. The section builders read gUserID, UserID
 * and IsFriend, and set count fields such as FriendNum or BlogNum as a side effect. For that
 * reason ReplaceLabel runs each list builder before it substitutes that list's count. Most
 * section-level visibility decisions go through CheckSpace, which maps a privacy level from 0 to 3
 * onto the viewer's relationship to the target.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.Web.user.Space
{
    /// <summary>
    /// Page class deriving from BasePage. The class is not partial, so UserID, which is compared
    /// with gUserID throughout, and helpers such as GetSmallHeadPic, GetHeadImage and GetSmallPic
    /// are members it inherits.
    /// </summary>
    public class DefaultSpace : BasePage
    {
        protected HtmlForm form1;
        /// <summary>
        /// Id of the user whose space is shown, held as text. It is null until Page_Load fills it,
        /// and nearly every method parses it with int.Parse, so it must hold a numeric id before
        /// any of them run.
        /// </summary>
        public string gUserID = null;
        /// <summary>
        /// userName, Photo, Network and Province are filled by getUserInfo, and getUserFriend
        /// overwrites them. ReplaceLabel reads them for {UserName}, {HeadPic} and {Network}, and
        /// Province is passed into the {PreNews} fragment.
        /// </summary>
        public string userName = string.Empty;
        public string Photo = string.Empty;
        public string Network = string.Empty;
        public string Province = string.Empty;
        /// <summary>
        /// Relationship code of the viewer toward the target, set by IsFriends. It stays 0 when
        /// viewers look at their own space. CheckSpace and ChecPrivacy treat 2 as friends. getDZ
        /// and getUserFriend show an add-friend link for 0, a waiting note for 3 and a link to the
        /// request page for 4.
        /// </summary>
        public int IsFriend = 0;
        /// <summary>
        /// Totals set by the section builders as a side effect: FriendNum by getFriendInfo, BlogNum
        /// by getBlogInfo, ShareCount by getShareInfo, MovieCount by getMovieInfo, GroupCount by
        /// getGroupInfo, AlbumListCount by getAlbumInfo and BlogCount by getRssInfo. Each stays 0
        /// when its builder finds no rows or returns early on privacy.
        /// </summary>
        public int FriendNum = 0;
        public int BlogNum = 0;
        public int ShareCount = 0;
        public int MovieCount = 0;
        public int GroupCount = 0;
        public int AlbumListCount = 0;
        public int BlogCount = 0;
        /// <summary>
        /// Visit counter as text, defaulting to "0". getUserInfo replaces it only when the stored
        /// value is non-empty, and Page_Load stores one more than it for visitors.
        /// </summary>
        public string Click = "0";
        public int GuestCount = 0;
        public int PreNewsCount = 0;
        public string UserHtml = string.Empty;
        /// <summary>
        /// Markup of the newest mini-blog entry, set from row 0 inside getBlogInfo. It stays empty
        /// unless getBlogInfo has already run and found rows.
        /// </summary>
        public string LastMini = string.Empty;
        /// <summary>
        /// Points value as text. Like Click, it keeps "0" unless getUserInfo reads a non-empty
        /// value.
        /// </summary>
        public string integral = "0";
        /// <summary>
        /// Business objects shared by every method in this class. ASP.NET builds a new page
        /// instance for each request, so each request gets its own pair.
        /// </summary>
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        protected void Page_Load(object sender, EventArgs e)
        {
            // All work happens only when IsPostBack is false. On a postback, Page_Load leaves the
            // response to the page markup.
            if (!IsPostBack)
            {
                // The target normally comes from the query key r. A form post with Type DelFriend
                // replaces it with FriendID, so the privacy check, the click count and the delete
                // all act on that friend.
                gUserID = Request.QueryString["r"];
                string gReqType = string.Empty;
                // Any exception while reading the form is swallowed. gReqType then keeps whatever
                // was read so far and gUserID keeps the query value.
                try
                {
                    gReqType = Request.Form["Type"];
                    if (gReqType == "DelFriend")
                    {
                        gUserID = Request.Form["FriendID"];
                    }
                }
                catch { }

                // A missing or empty r falls back to the viewer's own id, so the page then shows
                // the viewer's own space.
                if (gUserID == string.Empty || gUserID == null)
                {
                    gUserID = UserID.ToString();
                }
                // An id that CheckUser rejects also falls back to the viewer. A non-numeric r
                // makes int.Parse throw FormatException at this point, outside any try block.
                if (!us.CheckUser(int.Parse(gUserID)))
                {
                    gUserID = UserID.ToString();
                }

                // A non-zero GetKid result sends the request to bookspace.aspx with the same id.
                // Response.Redirect(url) ends the response itself, so the rest of Page_Load does
                // not run.
                int shareID = (new VelmeRia.BLL.User.User()).GetKid(int.Parse(gUserID));
                if (shareID != 0)
                {
                    // 跳转
                    Response.Redirect("/user/space/bookspace.aspx?r=" + int.Parse(gUserID));
                    Response.End();
                }

                // IsFriend must be set before any CheckSpace call, because levels 1 and 2 read it.
                IsFriends();

                // The owner skips the space-level check. A visitor whose PrivacySpace level fails
                // CheckSpace gets a script alert followed by history back, and Response.End stops
                // the page. Both allowed paths call getUserInfo so the profile fields are filled
                // before ReplaceLabel reads them.
                if (UserID != int.Parse(gUserID))
                {
                    PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                    if (!CheckSpace((int)pi.PrivacySpace))
                    {
                        Response.Write("<script>alert('该用户已设置空间访问权限,请登录后再访问！');window.history.back();</script>");
                        Response.End();
                    }
                    else { getUserInfo(); }
                }
                else
                {
                    getUserInfo();
                }

                try
                {
                    // Visitors store the counter as Click + 1, using the value getUserInfo just
                    // read, so "41" is stored as 42. Any parse or storage exception is swallowed
                    // so the page still renders.
                    if (UserID != int.Parse(gUserID))
                    {
                        sp.InsertClick(int.Parse(gUserID), (int.Parse(Click) + 1));
                    }
                }
                catch { }

                // In the DelFriend case, a result of 1 from Diffidation redirects to
                // searchnone.aspx with r set to the removed friend's id. Any other result falls
                // through, and no template output is written.
                if (gReqType == "DelFriend")
                {
                    Friend friend = new Friend();
                    if (friend.Diffidation(UserID, int.Parse(Request.Form["FriendID"])) == 1)
                    {
                        Response.Redirect("/user/friend/searchnone.aspx?r=" + int.Parse(gUserID));
                    }
                }
                else //主页显示模版
                {
                    if (!IsPostBack)
                    {
                        // The style name is read through Public.getXML from the per-user XML file
                        // under /logs/xml, named after gUserID. It passes through Input.FilterHTML
                        // before it becomes a folder name in the template path.
                        string stylename = Public.getXML("/logs/xml/" + gUserID + ".xml", "stylename", "gudian", 1); //获得模板名称
                        if (stylename != string.Empty)
                        {
                            stylename = Input.FilterHTML(stylename);
                            string mb = GetTemplet("/logs/space/template/" + stylename + "/index.html");                            
                            // The filled template is the whole response. Response.End stops
                            // processing, so nothing else is rendered after it.
                            Response.Write(ReplaceLabel(mb, stylename));
                            Response.End();
                        }
                        else
                        {
                            // Without a style name the request goes to IndexSpace.aspx, with r
                            // carrying the resolved target id.
                            if (gUserID != string.Empty && gUserID != null)
                            {
                                Response.Redirect("IndexSpace.aspx?r="+gUserID+"");
                            }
                            else
                            {
                                Response.Redirect("IndexSpace.aspx");
                            }
                            
                        }
                    }                    
                }
            }
        }
        #region 获取相应数据
        /// <summary>
        /// Loads the template text for a site-relative path, such as
        /// /logs/space/template/{style}/index.html, through Public.getTempleContent.
        /// </summary>
        protected string GetTemplet(string tPath)
        {
            return Public.getTempleContent(tPath);
        }
        /// <summary>
        /// 替换标签
        /// </summary>
        /// <param name="TemplateContent"></param>
        /// <param name="getTemplatePath"></param>
        /// <returns></returns>
        protected string ReplaceLabel(string TemplateContent, string getTemplatePath)
        {
            // Every presence test checks the original TemplateContent, while the replacements
            // accumulate in templetelabel. Whether a label gets filled therefore depends only on
            // the template as loaded. Each Replace swaps every occurrence of its label.
            string templetelabel;
            templetelabel = TemplateContent;
            if (TemplateContent.IndexOf("{UserID}") > -1)
            {
                // {UserID} and {defineBGPIC} both receive the resolved target id. After
                // Page_Load's fallbacks this can differ from the raw r value used for
                // {LoginUserID}.
                templetelabel = templetelabel.Replace("{UserID}", gUserID.ToString());
            }

            //模板风格
            if (TemplateContent.IndexOf("{CSSPath}") > -1)
            {
                // The stylesheet lives in the same style folder as the template. For example,
                // style gudian gives /logs/space/template/gudian/css/style.css.
                string CSSPath = "/logs/space/template/" + getTemplatePath + "/css/style.css";
                templetelabel = templetelabel.Replace("{CSSPath}", CSSPath);
            }
            //自定义背景
            if (TemplateContent.IndexOf("{defineBGPIC}") > -1)
            {
                templetelabel = templetelabel.Replace("{defineBGPIC}", gUserID.ToString());
            }
            //域名
            if (TemplateContent.IndexOf("{SpaceURL}") > -1)
            {
                templetelabel = templetelabel.Replace("{SpaceURL}", "http://" + UiConfig.Domain + "/user/space/?r=" + gUserID + "");
            }
            //头像
            if (TemplateContent.IndexOf("{HeadPic}") > -1)
            {
                // {HeadPic}, {UserName} and {Network} use the fields getUserInfo filled during
                // Page_Load.
                templetelabel = templetelabel.Replace("{HeadPic}", Photo);
            }
            //用户名称
            if (TemplateContent.IndexOf("{UserName}") > -1)
            {
                templetelabel = templetelabel.Replace("{UserName}", userName);
            }
            //网络和省
            if (TemplateContent.IndexOf("{Network}") > -1)
            {
                templetelabel = templetelabel.Replace("{Network}", Network);
            }
            //基本资料
            if (TemplateContent.IndexOf("{Info}") > -1)
            {
                // {Info} calls getUserInfo a second time. That call re-reads the profile row, sets
                // the same fields again and returns the basic-info paragraphs.
                templetelabel = templetelabel.Replace("{Info}", getUserInfo());
            }
            //动作
            if (TemplateContent.IndexOf("{DongZhuo}") > -1)
            {
                // {DongZhuo} takes the action links from getDZ, which relies on IsFriend and
                // userName already being set.
                templetelabel = templetelabel.Replace("{DongZhuo}", getDZ());
            }
            //好友信息
            if (TemplateContent.IndexOf("{FriendCount}") > -1 || TemplateContent.IndexOf("{FriendList}") > -1)
            {
                // The list builder runs before either label is replaced, because FriendNum is only
                // set inside getFriendInfo. A template with only {FriendCount} still triggers the
                // full list query. Each paired section below follows the same order.
                string friendInfo = getFriendInfo();
                if (TemplateContent.IndexOf("{FriendCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{FriendCount}", FriendNum.ToString());
                }
                if (TemplateContent.IndexOf("{FriendList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{FriendList}", friendInfo);
                }
            }
            //微博信息
            if (TemplateContent.IndexOf("{MiniList}") > -1 || TemplateContent.IndexOf("{MinCount}") > -1)
            {
                // Besides the list, getBlogInfo sets BlogNum and LastMini, and {LastMini} further
                // down depends on this call.
                string BlogInfo = getBlogInfo();
                if (TemplateContent.IndexOf("{MinCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{MinCount}", BlogNum.ToString());
                }
                if (TemplateContent.IndexOf("{MiniList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{MiniList}", BlogInfo);
                }
            }
            //分享信息
            if (TemplateContent.IndexOf("{ShareList}") > -1 || TemplateContent.IndexOf("{ShareCount}") > -1)
            {
                // ShareCount is set inside getShareInfo from a column of the result rather than
                // from the row count.
                string ShareInfo = getShareInfo();
                if (TemplateContent.IndexOf("{ShareCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{ShareCount}", ShareCount.ToString());
                }
                if (TemplateContent.IndexOf("{ShareList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{ShareList}", ShareInfo);
                }
            }
            //电影信息
            if (TemplateContent.IndexOf("{MovieList}") > -1 || TemplateContent.IndexOf("{MovieCount}") > -1)
            {
                // MovieCount is set inside getMovieInfo, which also checks PrivacyMovies for
                // visitors.
                string MovieInfo = getMovieInfo();
                if (TemplateContent.IndexOf("{MovieCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{MovieCount}", MovieCount.ToString());
                }
                if (TemplateContent.IndexOf("{MovieList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{MovieList}", MovieInfo);
                }
            }
            //圈子信息
            if (TemplateContent.IndexOf("{GroupList}") > -1 || TemplateContent.IndexOf("{GroupCount}") > -1)
            {
                // GroupCount is set inside getGroupInfo, which also checks PrivacyGroup for
                // visitors.
                string GroupInfo = getGroupInfo();
                if (TemplateContent.IndexOf("{GroupCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{GroupCount}", GroupCount.ToString());
                }
                if (TemplateContent.IndexOf("{GroupList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{GroupList}", GroupInfo);
                }
            }
            //动态信息
            if (TemplateContent.IndexOf("{PreNews}") > -1)
            {
                // {PreNews} is produced by the Dynamic Ajax class from the target id, the viewer
                // id, userName and the Province value getUserInfo set.
                VelmeRia.Web.Inc.Ajax.Dynamic ajax = new VelmeRia.Web.Inc.Ajax.Dynamic();
                templetelabel = templetelabel.Replace("{PreNews}", ajax.getLogInfo(int.Parse(gUserID), UserID, userName, Province, true));
            }
            if (TemplateContent.IndexOf("{PreNewsCount}") > -1)
            {
                // getLeaveNum(false) returns an empty string, not "0", when no rows come back.
                templetelabel = templetelabel.Replace("{PreNewsCount}", getLeaveNum(false));
            }
            //相册列表
            if (TemplateContent.IndexOf("{AlbumList}") > -1 || TemplateContent.IndexOf("{AlbumListCount}") > -1)
            {
                // The album section has no section-level privacy gate. getAlbumInfo checks each
                // album's own Privacy value instead.
                string GroupInfo = getAlbumInfo();
                if (TemplateContent.IndexOf("{AlbumListCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{AlbumListCount}", AlbumListCount.ToString());
                }
                if (TemplateContent.IndexOf("{AlbumList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{AlbumList}", GroupInfo);
                }
            }
            //日志列表
            if (TemplateContent.IndexOf("{BlogList}") > -1 || TemplateContent.IndexOf("{BlogCount}") > -1)
            {
                // BlogCount is set inside getRssInfo, and each log's own Privacy is checked there.
                string RssInfo = getRssInfo();
                if (TemplateContent.IndexOf("{BlogCount}") > -1)
                {
                    templetelabel = templetelabel.Replace("{BlogCount}", BlogCount.ToString());
                }
                if (TemplateContent.IndexOf("{BlogList}") > -1)
                {
                    templetelabel = templetelabel.Replace("{BlogList}", RssInfo);
                }
            }
            //用户基本资料
            if (TemplateContent.IndexOf("{UserInfo}") > -1)
            {
                // {UserInfo} joins table rows for work, then schools, then contact details and
                // interests. Each part is empty when its query returns nothing.
                string career = getCareerInfo();            // 用户工作信息
                string school = getShoolInfo();             // 用户教育信息
                string contact = getLXInfo();               // 用户联系信息
                string UserInfo = career + school + contact;
                templetelabel = templetelabel.Replace("{UserInfo}", UserInfo);
            }
            //留言信息
            if (TemplateContent.IndexOf("{GuestBook}") > -1)
            {
                // Guestbook content appears only when the PrivacyLeaveWord level passes
                // CheckSpace. Otherwise the label becomes an empty string.
                templetelabel = templetelabel.Replace("{GuestBook}", getMsgInfo());
            }
            if (TemplateContent.IndexOf("{GuestCount}") > -1)
            {
                templetelabel = templetelabel.Replace("{GuestCount}", getLeaveNum(true));
            }
            //删除好友
            if (TemplateContent.IndexOf("{DeleteFriend}") > -1)
            {
                // {DeleteFriend} and {ShareFriend} both come from DeShareFriend, which returns an
                // empty string when UserID is 0.
                templetelabel = templetelabel.Replace("{DeleteFriend}", DeShareFriend(true));
            }
            //好友分享
            if (TemplateContent.IndexOf("{ShareFriend}") > -1)
            {
                templetelabel = templetelabel.Replace("{ShareFriend}", DeShareFriend(false));
            }            
            //总访问量
            if (TemplateContent.IndexOf("{Click}") > -1)
            {
                // {Click} shows the value read before Page_Load stored the increment, so visitors
                // see the count without their own visit.
                templetelabel = templetelabel.Replace("{Click}", Click);
            }
            //最新微博信息
            if (TemplateContent.IndexOf("{LastMini}") > -1)
            {                
                // {LastMini} is replaced after the mini-blog block. If the template has neither
                // {MiniList} nor {MinCount}, getBlogInfo never ran and this label becomes an empty
                // string.
                templetelabel = templetelabel.Replace("{LastMini}", LastMini);
            }
            //积分
            if (TemplateContent.IndexOf("{integral}") > -1)
            {
                templetelabel = templetelabel.Replace("{integral}", integral);
            }
            //请求中的用户ID
            if (TemplateContent.IndexOf("{LoginUserID}") > -1)
            {
                // {LoginUserID} echoes the raw query value r, HTML-encoded, rather than gUserID.
                // When r was missing it is empty even though the page shows the viewer's own
                // space.
                templetelabel = templetelabel.Replace("{LoginUserID}", HttpUtility.HtmlEncode(Request.QueryString["r"]));
            }
            return templetelabel;

        }

        /// <summary>
        /// 获得个人信息
        /// </summary>
        /// <returns></returns>
        public string getUserInfo()
        {
            // Builds the basic-info paragraphs from row 0 of selector 0, and as a side effect
            // fills userName, Photo, Click, integral, Network and Province. A null or empty table
            // returns an empty string and leaves those fields as they were.
            string info = string.Empty;
            int iUserID = int.Parse(gUserID);
            DataTable dt = sp.getUserInfo(iUserID, 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();
                    // The head picture goes through GetSmallHeadPic with size argument 3.
                    // getUserFriend uses 2 and 1 on the same column.
                    Photo = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 3, iUserID);
                    // DBNull.ToString() yields an empty string, so a NULL Click or integral column
                    // keeps the "0" default.
                    if (dt.Rows[0]["Click"].ToString() != null && dt.Rows[0]["Click"].ToString() != "")
                    {
                        Click = dt.Rows[0]["Click"].ToString();
                    }
                    if (dt.Rows[0]["integral"].ToString() != null && dt.Rows[0]["integral"].ToString() != "")
                    {
                        integral = dt.Rows[0]["integral"].ToString();
                    }
                    /*--------------------新增项--------------------*/
                    dt.Columns.Add("Info", typeof(string));
                    /*----------------------------------------------*/
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        // Network is a link to the network user list, keyed by the Pro column and
                        // labelled with the province name. Both Network and Province stay empty
                        // when Province is blank.
                        Network = "<a href=\"/user/network/userlist.aspx?r=" + dt.Rows[0]["Pro"].ToString() + "\">" + dt.Rows[0]["Province"].ToString() + "</a>";
                        Province = dt.Rows[0]["Province"].ToString();
                    }
                    if (dt.Rows[0]["Sex"].ToString() != "")
                    {
                        info += "<p>性别：" + dt.Rows[0]["Sex"].ToString() + "</p>";
                    }
                    if (dt.Rows[0]["Constellation"].ToString() != "")
                    {
                        info += "<p>星座：" + dt.Rows[0]["Constellation"].ToString() + "</p>";
                    }
                    // A birthday is shown only when one is stored and BirthidayDisplay is not "3".
                    if (dt.Rows[0]["Birthday"].ToString() != "" && dt.Rows[0]["BirthidayDisplay"].ToString() != "3")
                    {
                        // 按 年-月-日 拆分 (zh-CN 的默认短日期是 yyyy/M/d)
                        string[] sBirth = Convert.ToDateTime(dt.Rows[0]["Birthday"]).ToString("yyyy-M-d H:mm:ss").Split('-');
                        // The format yyyy-M-d H:mm:ss split on '-' yields the year, the month and
                        // a day-plus-time tail. For example, 1985-07-09 02:00:00 gives "1985", "7"
                        // and "9 2:00:00", and splitting the tail on ':' leaves "9 2" as day[0].
                        if (sBirth.Length == 3)
                        {
                            string year = sBirth[0].ToString();
                            string month = sBirth[1].ToString();
                            string[] day = sBirth[2].Split(':');
                            string dayStr = "0";
                            string birthStr = "3";
                            string Birthay = "";
                            // day[0] holds the day and the hour together. Length 3 ("9 2") gives
                            // dayStr "9" and birthStr "2". Length 4 ("19 2") gives "19" and "2".
                            // Any other length keeps the defaults dayStr "0" and birthStr "3".
                            if (day[0].Length == 3)
                            {
                                dayStr = day[0].Substring(0, 1);
                                birthStr = day[0].Substring(2, 1);
                            }
                            else if (day[0].Length == 4)
                            {
                                dayStr = day[0].Substring(0, 2);
                                birthStr = day[0].Substring(3, 1);
                            }
                            // Years 1900 to 1903 blank the year and also nothing (1900), the month
                            // (1901), the day (1902) or both (1903). Any other year uses the hour
                            // digit instead: 2 blanks the day, 3 the month, 1 both, and 0 keeps
                            // all parts.
                            if (year == "1900") { year = ""; }
                            else if (year == "1901") { year = ""; month = ""; }
                            else if (year == "1902") { year = ""; dayStr = ""; }
                            else if (year == "1903") { year = ""; month = ""; dayStr = ""; }
                            else
                            {
                                if (birthStr == "2") { dayStr = ""; }
                                else if (birthStr == "3") { month = ""; }
                                else if (birthStr == "1") { month = ""; dayStr = ""; }
                            }
                            // BirthidayDisplay chooses the parts to show. "0" shows whatever of
                            // year, month and day remain, "1" only month and day, and "2" only the
                            // year. For example, 1985-07-09 at hour 0 under "0" gives 1985年7月9日.
                            switch (dt.Rows[0]["BirthidayDisplay"].ToString())
                            {
                                case "0":
                                    // Under "0", a year and day without a month, or all three
                                    // blank, matches none of these tests and leaves Birthay empty.
                                    if (year == "" || month == "" || dayStr == "") { }
                                    else
                                    {
                                        Birthay = year + "年" + month + "月" + dayStr + "日";
                                    }
                                    if (year != "" && month != "" && dayStr == "")
                                    {
                                        Birthay = year + "年" + month + "月";
                                    }
                                    if (year != "" && month == "" && dayStr == "")
                                    {
                                        Birthay = year + "年";
                                    }
                                    if (year == "" && month != "" && dayStr != "")
                                    {
                                        Birthay = month + "月" + dayStr + "日";
                                    }
                                    if (year == "" && month != "" && dayStr == "")
                                    {
                                        Birthay = month + "月";
                                    }
                                    if (year == "" && month == "" && dayStr != "")
                                    {
                                        Birthay = dayStr + "日";
                                    }
                                    break;
                                case "1":
                                    // Under "1", a month alone gives 7月, a day alone gives 9日 and
                                    // both give 7月9日. The year is never shown.
                                    if (month != "" && dayStr == "")
                                    {
                                        Birthay = month + "月";
                                    }
                                    else
                                    {
                                        if (month == "" && dayStr != "")
                                        {
                                            Birthay = dayStr + "日";
                                        }
                                        else if (month != "" && dayStr != "")
                                        {
                                            Birthay = month + "月" + dayStr + "日";
                                        }
                                    }
                                    break;
                                case "2":
                                    if (year != "")
                                    {
                                        Birthay = year + "年";
                                    }
                                    break;
                            }
                            // Nothing is added when the chosen display leaves no part. For
                            // example, "2" with the year blanked by 1900 adds nothing.
                            if (Birthay != "")
                                info += "<p><span>生日：</span>" + Birthay + "</p>";
                        }
                    }

                    // The location row joins Province and City, and the hometown row joins
                    // HomeProv and HomeCity. Each row is added only when its province value is
                    // non-empty.
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        info += "<p>所在地：" + dt.Rows[0]["Province"].ToString() + " " + dt.Rows[0]["City"].ToString() + "</p>";
                    }
                    if (dt.Rows[0]["HomeProv"].ToString() != "")
                    {
                        info += "<p>家乡：" + dt.Rows[0]["HomeProv"].ToString() + " " + dt.Rows[0]["HomeCity"].ToString() + "</p>";
                    }
                    if (dt.Rows[0]["VocName"].ToString() != "")
                    {
                        info += "<p>行业：" + dt.Rows[0]["VocName"].ToString() + "</p>";
                    }
                }
            }
            return info;
        }
        /// <summary>
        /// 判断好友关系
        /// </summary>
        protected void IsFriends()
        {
            // Only a visitor gets a relationship from GetRelation. The owner keeps IsFriend at 0,
            // so for owners CheckSpace's level 2 passes through the id comparison instead.
            if (UserID != int.Parse(gUserID))
            {
                Friend friend = new Friend();
                IsFriend = friend.GetRelation(UserID, int.Parse(gUserID));
            }
        }
        /// <summary>
        /// 被圈照片
        /// </summary>
        /// <returns></returns>
        public string quanR()
        {
            // The count comes from the number column in row 0 of selector 23 and stays "0" when
            // there is none. The link text uses 我 for the owner, and otherwise userName, which
            // getUserInfo must already have set.
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 23);
            string tphoto = "0";
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    tphoto = dt.Rows[0]["number"].ToString();
                }
            }
            if (int.Parse(gUserID) == UserID)
            {
                tphoto = "<li><a href=\"/user/album/tphotos.aspx?r=" + int.Parse(gUserID) + "\">我被圈的照片(" + tphoto + ")</a></li>";
            }
            else
            {
                tphoto = "<li><a href=\"/user/album/tphotos.aspx?r=" + gUserID + "\">" + userName + "被圈的照片(" + tphoto + ")</a></li>";
            }
            return tphoto;
        }

        /// <summary>
        /// 空间权限
        /// </summary>
        /// <param name="Privacy"></param>
        /// <returns></returns>
        public bool CheckSpace(int Privacy)
        {
            // Turns a privacy level into a yes or no for this viewer. Level 0 always passes. Level
            // 1 passes for a friend (IsFriend 2) or when CheckSameNet is true. Level 2 passes for
            // a friend or the owner. Level 3 passes only for the owner. Any other value returns
            // false.
            bool isTrue = false;
            switch (Privacy)
            {
                case 0://无限制
                    isTrue = true;
                    break;
                case 1://同学可见
                    if (IsFriend == 2 || sp.CheckSameNet(UserID, int.Parse(gUserID)))
                    {
                        isTrue = true;
                    }
                    break;
                case 2://好友可见
                    if (IsFriend == 2 || int.Parse(gUserID) == UserID)
                    {
                        isTrue = true;
                    }
                    break;
                case 3://私有
                    if (int.Parse(gUserID) == UserID)
                    {
                        isTrue = true;
                    }
                    break;
            }
            return isTrue;
        }

        /// <summary>
        /// 显示动作
        /// </summary>
        public string getDZ()
        {
            string ReturnInfo = string.Empty;
            // Visitors get action links only when PrivacyLasso passes CheckSpace, and otherwise a
            // privacy notice. IsFriend 2 adds no friendship item, because no case matches it. The
            // owner gets the tagged-photo link and an edit-profile link.
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                if (CheckSpace((int)pi.PrivacyLasso))
                {
                    ReturnInfo = quanR();
                    ReturnInfo += " <li><a href=\"/user/letter/writeletter.aspx?userid=" + gUserID + "\">发送私信</a></li>";
                    // userName passes through MySpace.JsArg before it is placed inside the quoted
                    // javascript: arguments. The id and Photo are concatenated directly.
                    ReturnInfo += "<li><a href=\"javascript:Greet('" + gUserID + "','" + MySpace.JsArg(userName) + "','" + Photo + "');\"  class=\"complexlink poke-send\">打招呼</a></li>";
                    switch (IsFriend)
                    {
                        case 0:
                            ReturnInfo += "<li><a href=\"javascript:AddFrd(" + gUserID + ",'" + MySpace.JsArg(userName) + "','" + Photo + "','addok(" + gUserID + ")');\"  class=\"complexlink friend-add\" id=\"add_as_friend\">加为好友</a></li>";
                            break;
                        case 3:
                            ReturnInfo += "<li>等待好友验证</li>";
                            break;
                        case 4:
                            ReturnInfo += "<li><a href=\"/user/friend/frdconfirm.aspx\">处理好友请求</a></li>";
                            break;
                    }
                }
                else { ReturnInfo = "该好友已设置隐私！"; }
            }
            else
            {
                ReturnInfo = quanR() + "<li><a href=\"/user/Space/UserBase.aspx\">编辑我的资料</a></li>";
            }
            return ReturnInfo;
        }

        /// <summary>
        /// 获取好友信息
        /// </summary>
        /// <returns></returns>
        public string getFriendInfo()
        {
            // A visitor blocked by PrivacyFriends gets a fixed notice, and FriendNum stays 0.
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi1 = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)pi1.PrivacyFriends))
                {
                    return "该好友已设置隐私！";
                }
            }
            string tWeb = string.Empty;
            DataTable dtFriends = sp.getUserInfo(int.Parse(gUserID), 1);
            if (dtFriends != null)
            {
                if (dtFriends.Rows.Count > 0)
                {
                    // FriendNum records every row, but only the first six are rendered. For
                    // example, 10 friends give FriendNum 10 and six tiles.
                    FriendNum = dtFriends.Rows.Count;
                    int fnum = dtFriends.Rows.Count;
                    if (fnum > 6)
                    {
                        fnum = 6;
                    }
                    for (int i = 0; i < fnum; i++)
                    {
                        // Each rendered row's FilePath is replaced by GetHeadImage for that
                        // friend's id before use. The name is HTML-encoded for both the alt text
                        // and the caption.
                        dtFriends.Rows[i]["FilePath"] = GetHeadImage(int.Parse(dtFriends.Rows[i]["UserID"].ToString()));
                        tWeb += "<li><a href=\"/user/space/DefaultSpace.aspx?r=" + dtFriends.Rows[i]["UserID"].ToString() + "\"><img src=\"" + dtFriends.Rows[i]["FilePath"].ToString() + "\" style=\"width:45px;height:45px;\" alt=\"" + Server.HtmlEncode(dtFriends.Rows[i]["UserName"].ToString()) + "\"/><span>" + Server.HtmlEncode(dtFriends.Rows[i]["UserName"].ToString()) + "</span></a></li>";
                    }

                }
            }
            return tWeb;
        }

        /// <summary>
        /// 微博
        /// </summary>
        /// <returns></returns>
        public string getBlogInfo()
        {
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)pi.PrivacyMiniBlog))
                {
                    return "该好友已设置隐私！";
                }
            }
            string Blog = string.Empty;
            DataTable dtBlog = sp.getUserInfo(int.Parse(gUserID), 2);
            if (dtBlog != null)
            {
                if (dtBlog.Rows.Count > 0)
                {
                    // BlogNum counts every row, but only the first three are rendered.
                    BlogNum = dtBlog.Rows.Count;
                    dtBlog.Columns.Add("Time", typeof(string));
                    int iSetCount = dtBlog.Rows.Count;
                    if (iSetCount > 3)
                    {
                        iSetCount = 3;
                    }
                    string sImg = "";
                    string sText = "";
                    for (int i = 0; i < iSetCount; i++)
                    {
                        // splitImgAndText returns the text and image parts through ref. The text
                        // is cut to 20 characters and HTML-encoded, and the image markup is
                        // appended after it.
                        Input.splitImgAndText(dtBlog.Rows[i]["Content"].ToString(),ref sImg,ref sText);
                        if (sText.Length > 20)
                        {
                            sText = sText.Substring(0, 20);
                        }
                        dtBlog.Rows[i]["Content"] = HttpUtility.HtmlEncode(sText) + sImg;
                        // The entry is wrapped in a q element with id x_{ID}. A script after it
                        // calls ajControl.smallInnerImg on that id with 24 and 24, so each script
                        // targets its own entry.
                        dtBlog.Rows[i]["Content"] = "<q id=\"x_" + dtBlog.Rows[i]["ID"].ToString() + "\">" + dtBlog.Rows[i]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + dtBlog.Rows[i]["ID"].ToString() + "\",24,24);</script>";
                        // The relative time comes from Public.getTimeSpan applied to PostTime.
                        dtBlog.Rows[i]["Time"] = VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(dtBlog.Rows[i]["PostTime"].ToString()));
                        Blog += "<li>" + dtBlog.Rows[i]["Content"].ToString() + "<a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + dtBlog.Rows[i]["ID"].ToString() + "#re_" + dtBlog.Rows[i]["ID"].ToString() + "\">回复</a>  <span>" + dtBlog.Rows[i]["Time"].ToString() + "</span></li>";
                        // Row 0 is also copied into LastMini, with the reply link but without the
                        // time.
                        if (i == 0)
                        {
                            LastMini = dtBlog.Rows[i]["Content"].ToString() + "<a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + dtBlog.Rows[i]["ID"].ToString() + "#re_" + dtBlog.Rows[i]["ID"].ToString() + "\">回复</a>";
                        }
                    }
                }
            }
            return Blog;
        }

        /// <summary>
        /// 显示分享信息
        /// </summary>
        /// <returns></returns>
        public string getShareInfo()
        {
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)pi.PrivacyShare))
                {
                    return "好友已设置隐私！";
                }
            }
            string ShareInfo = string.Empty;
            DataTable dtShare = sp.getUserInfo(int.Parse(gUserID), 3);
            if (dtShare != null)
            {
                if (dtShare.Rows.Count > 0)
                {
                    int iShareType = 0;
                    // ShareCount comes from the Num column of row 0, not from the row count.
                    // Unlike the capped sections, every returned row is processed here.
                    ShareCount = Convert.ToInt32(dtShare.Rows[0]["Num"].ToString());
                    dtShare.Columns.Add("Css", typeof(string));
                    dtShare.Columns.Add("Time", typeof(string));
                    if (dtShare.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtShare.Rows.Count; i++)
                        {
                            bool isDisplay = false;
                            // 隐私验证
                            if (int.Parse(gUserID) != UserID)
                            {
                                if (sp.CheckPar(int.Parse(dtShare.Rows[i]["Privacy"].ToString()), int.Parse(gUserID), UserID))
                                {
                                    isDisplay = true;
                                }
                            }

                            if (isDisplay || int.Parse(gUserID) == UserID)
                            {
                                iShareType = int.Parse(dtShare.Rows[i]["ShareType"].ToString());
                                if (iShareType == 1)
                                {
                                    dtShare.Rows[i]["Css"] = "share-type-blog";
                                }
                                else if (iShareType == 2)
                                {
                                    dtShare.Rows[i]["Css"] = "share-type-photo";
                                }
                                else if (iShareType == 3)
                                {
                                    dtShare.Rows[i]["Css"] = "share-type-album";
                                }
                                else if (iShareType == 4)
                                {
                                    dtShare.Rows[i]["Css"] = "share-type-blog";
                                }
                                // Titles longer than eight characters keep their first eight and
                                // gain "...". For example, a ten-character title shows eight
                                // characters and then "...".
                                if (dtShare.Rows[i]["Title"].ToString().Length > 8)
                                {
                                    dtShare.Rows[i]["Title"] = dtShare.Rows[i]["Title"].ToString().Substring(0, 8) + "...";
                                }
                                // The relative time comes from Public.getTimeSpan applied to
                                // PostTime, as in the mini-blog list.
                                dtShare.Rows[i]["Time"] = VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(dtShare.Rows[i]["PostTime"].ToString()));
                                ShareInfo += "<li class=\"list1\"><a href=\"/user/share/index.aspx?r="+gUserID+"\">" + dtShare.Rows[i]["Title"].ToString() + "</a>" + dtShare.Rows[i]["Time"].ToString() + "</li>";
                            }
                            else
                            {
                                ShareInfo += "此条分享好友已设置隐私！";
                            }

                        }
                    }
                }
            }
            return ShareInfo;
        }

        /// <summary>
        /// 电影信息
        /// </summary>
        /// <returns></returns>
        public string getMovieInfo()
        {
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)pi.PrivacyMovies))
                {
                    return "该好友已设置隐私！";
                }
            }
            string movie = string.Empty;
            DataTable dtMovie = sp.getUserInfo(int.Parse(gUserID), 5);
            if (dtMovie != null)
            {
                if (dtMovie.Rows.Count > 0)
                {
                    VelmeRia.BLL.User.Movie ms = new VelmeRia.BLL.User.Movie();
                    // MovieCount is the full row count. At most three movies are rendered, and
                    // each one loads its MovieInfo through Movie.GetMovieInfo to get the poster
                    // path.
                    MovieCount = dtMovie.Rows.Count;

                    /*--------------------新增项--------------------*/
                    dtMovie.Columns.Add("Type", typeof(string));
                    /*----------------------------------------------*/
                    int iMovieNum = dtMovie.Rows.Count;
                    if (iMovieNum > 3)
                        iMovieNum = 3;
                    for (int i = 0; i < iMovieNum; i++)
                    {
                        VelmeRia.Model.MovieInfo mInfo = ms.GetMovieInfo(int.Parse(dtMovie.Rows[i]["MovieID"].ToString()));
                        movie = movie + "<li><dl><dt><a  href=\"/user/Movie/movie.aspx?ID=" + dtMovie.Rows[i]["MovieID"].ToString() + "\"><img src=\"" + mInfo.PosterFile + "\" alt=\"" + Server.HtmlEncode(dtMovie.Rows[i]["Title"].ToString()) + "\" align=\"left\"/></a></dt>";
                        // The Score column becomes a rating span through getCSS. The title and the
                        // comment are HTML-encoded.
                        movie = movie + "<dd><p class=\"name\"><a href=\"/user/Movie/mymovie.aspx?ID=" + dtMovie.Rows[i]["MovieID"].ToString() + "\">" + Server.HtmlEncode(dtMovie.Rows[i]["Title"].ToString()) + "</a> " + getCSS(dtMovie.Rows[i]["Score"].ToString()) + "</p>";
                        movie += "<p class=\"film_con\">" + Server.HtmlEncode(dtMovie.Rows[i]["Comment"].ToString()) + "</p></dd></dl></li>";
                    }
                }
            }
            return movie;
        }

        /// <summary>
        /// Maps a score value, via its text, to a span: "-1" to the not-interested class, "0" to
        /// want-to-see, and "1" to "5" to the star class with that number. Any other text, such as
        /// "6", gives an empty string.
        /// </summary>
        protected string getCSS(object type)
        {
            string css = "";
            switch (type.ToString())
            {
                case "-1"://Not Interested
                    css = "<span class=\"movie-notinterested\"></span>";
                    break;
                case "0"://Want to see
                    css = "<span class=\"movie-wannasee\"></span>";
                    break;
                case "1"://1 stars
                    css = "<span class=\"rate-star rate-star1\"></span>";
                    break;
                case "2"://2 stars
                    css = "<span class=\"rate-star rate-star2\"></span>";
                    break;
                case "3"://3 stars
                    css = "<span class=\"rate-star rate-star3\"></span>";
                    break;
                case "4"://4 stars
                    css = "<span class=\"rate-star rate-star4\"></span>";
                    break;
                case "5"://5 stars
                    css = "<span class=\"rate-star rate-star5\"></span>";
                    break;
            }
            return css;
        }

        /// <summary>
        /// 显示新的圈子信息 
        /// </summary>
        /// <returns></returns>
        public string getGroupInfo()
        {
            // A visitor blocked by PrivacyGroup gets a fixed notice, and GroupCount stays 0.
            if (int.Parse(gUserID) != UserID)
            {
                PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)pi.PrivacyGroup))
                {
                    return "该好友已设置隐私！";
                }
            }
            string Group = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 4);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // GroupCount is the total. Up to six group links are rendered in one p
                    // element, separated by commas with none after the last, so three groups give
                    // A,B,C.
                    GroupCount = dt.Rows.Count;
                    int gnum = dt.Rows.Count;
                    if (gnum > 6)
                    {
                        gnum = 6;
                    }
                    Group = Group + "<p class=\"qunzu\">";
                    for (int i = 0; i < gnum; i++)
                    {
                        if ((i + 1) != gnum)
                        {
                            Group = Group + "<a href=\"/user/Group/group.aspx?GroupID=" + dt.Rows[i]["GroupID"].ToString() + "\">" + dt.Rows[i]["GroupName"].ToString() + "</a>,";
                        }
                        else
                        {
                            Group = Group + "<a href=\"/user/Group/group.aspx?GroupID=" + dt.Rows[i]["GroupID"].ToString() + "\">" + dt.Rows[i]["GroupName"].ToString() + "</a>";
                        }
                    }
                    Group = Group + "</p>";
                }
            }
            return Group;
        }

        /// <summary>
        /// 相册列表
        /// </summary>
        /// <returns></returns>
        public string getAlbumInfo()
        {
            string xc_Img = string.Empty;
            DataTable dtAlbum = sp.getUserInfo(int.Parse(gUserID), 6);
            if (dtAlbum != null)
            {
                if (dtAlbum.Rows.Count > 0)
                {
                    VelmeRia.BLL.User.Album al = new VelmeRia.BLL.User.Album();
                    // AlbumListCount records every row, while only the first two albums are
                    // considered for display.
                    AlbumListCount = dtAlbum.Rows.Count;
                    dtAlbum.Columns.Add("FilePath", typeof(string));
                    dtAlbum.Columns.Add("Time", typeof(string));
                    int iSetCount = dtAlbum.Rows.Count;
                    if (iSetCount > 2)
                    {
                        iSetCount = 2;
                    }
                    for (int i = 0; i < iSetCount; i++)
                    {

                        // For visitors each album's own Privacy value goes through CheckSpace. A
                        // hidden album is skipped without a notice, so a visitor may see fewer
                        // than two albums even when more exist.
                        bool isDisplay = false;
                        if (int.Parse(gUserID) != UserID)
                        {
                            if (CheckSpace(int.Parse(dtAlbum.Rows[i]["Privacy"].ToString())))
                            {
                                isDisplay = true;
                            }
                        }

                        if (isDisplay || int.Parse(gUserID) == UserID)
                        {
                            // The cover comes from Album.CoverPath for the album id and is passed
                            // to GetSmallPic with size argument 1.
                            dtAlbum.Rows[i]["FilePath"] = GetSmallPic(al.CoverPath(int.Parse(dtAlbum.Rows[i]["AlbumID"].ToString())), 1);
                            // When LastUploadTime is empty, Time stays DBNull and prints as an
                            // empty span.
                            if (dtAlbum.Rows[i]["LastUploadTime"].ToString() != "")
                            {
                                dtAlbum.Rows[i]["Time"] = "更新于 " + Public.getTimeSpan(Convert.ToDateTime(dtAlbum.Rows[i]["LastUploadTime"].ToString()));
                            }
                            xc_Img += "<dl class=\"xc_content\">";
                            xc_Img += "<dt><a href=\"/user/Album/AlbumView.aspx?r[0]=" + gUserID + "&r[1]=" + dtAlbum.Rows[i]["AlbumID"].ToString() + "\"><img src=\"" + dtAlbum.Rows[i]["FilePath"].ToString() + "\" /></a></dt>";
                            xc_Img += "<dd><p><a href=\"/user/Album/AlbumView.aspx?r[0]=" + gUserID + "&r[1]=" + dtAlbum.Rows[i]["AlbumID"].ToString() + "\">" + dtAlbum.Rows[i]["Title"].ToString() + "</a></p>";
                            xc_Img += "<p><span>" + dtAlbum.Rows[i]["ImagesCount"].ToString() + " 张照片</span></p>";
                            xc_Img += "<p><span>" + dtAlbum.Rows[i]["Time"].ToString() + "</span></p></dd></dl>";
                        }
                    }
                }
            }
            return xc_Img;
        }

        /// <summary>
        /// 日志列表
        /// </summary>
        /// <returns></returns>
        public string getRssInfo()
        {
            string RssInfo = string.Empty;
            string RssInfo1 = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 8);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // BlogCount records every row. Only the first three rows are considered, and
                    // each one is checked against its own Privacy value for visitors.
                    BlogCount = dt.Rows.Count;
                    dt.Columns.Add("Time", typeof(string));
                    dt.Columns.Add("Comment", typeof(string));
                    int createnum = dt.Rows.Count;
                    if (createnum > 3)
                    {
                        createnum = 3;
                    }

                    for (int i = 0; i < createnum; i++)
                    {
                        bool isDisplay = false;
                        if (int.Parse(gUserID) != UserID)
                        {
                            if (CheckSpace(int.Parse(dt.Rows[i]["Privacy"].ToString())))
                            {
                                isDisplay = true;
                            }
                        }

                        if (isDisplay || int.Parse(gUserID) == UserID)
                        {
                            // PicPath is rewritten with PicConfig.BlogOrigDir as a prefix.
                            dt.Rows[i]["PicPath"] = PicConfig.BlogOrigDir + dt.Rows[i]["PicPath"].ToString();
                            dt.Rows[i]["Time"] = VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(dt.Rows[i]["LastModTime"].ToString()));
                            // A comment count of "0" shows 没有评论. Any other count becomes a link to
                            // the article's comment list.
                            if (dt.Rows[i]["Comments"].ToString() == "0")
                            {
                                dt.Rows[i]["Comment"] = "没有评论";
                            }
                            else
                            {
                                dt.Rows[i]["Comment"] = "<a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "#blog-cmtlist\">" + dt.Rows[i]["Comments"].ToString() + "&nbsp;个评论</a>";
                            }
                            // The featured layout goes to index 0, not to the first visible row.
                            // If row 0 is hidden, the remaining visible rows still render in the
                            // compact form and no featured entry appears.
                            if (i == 0)
                            {
                                // The featured text is filtered with Input.FilterLogHTML, trimmed
                                // and cut to 50 characters. Its p element gets id b_{ID} so the
                                // following script can shrink images inside it.
                                dt.Rows[i]["Content"] = VelmeRia.Common.Input.FilterLogHTML(dt.Rows[i]["Content"].ToString()).Trim();
                                if (dt.Rows[i]["Content"].ToString().Length > 50)
                                {
                                    dt.Rows[i]["Content"] = dt.Rows[i]["Content"].ToString().Substring(0, 50);
                                }
                                RssInfo = "<p><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a></p>";
                                RssInfo = RssInfo + "<p id=\"b_" + dt.Rows[i]["ID"].ToString() + "\" class=\"diary_con\">" + dt.Rows[i]["Content"].ToString() + "<script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + dt.Rows[i]["ID"].ToString() + "\",24,24);</script></q>";
                                RssInfo = RssInfo + "<p><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">阅读全文</a>|<span class=\"time\">" + dt.Rows[i]["Time"].ToString() + "</span>|" + dt.Rows[i]["Comment"].ToString() + "</p>";
                            }
                            else
                            {
                                RssInfo1 = RssInfo1 + "<p><strong><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a></strong>";
                                RssInfo1 = RssInfo1 + "<span class=\"pipe\">|</span><span class=\"time\">" + dt.Rows[i]["Time"].ToString() + "</span>";
                                RssInfo1 = RssInfo1 + "<span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "#blog-cmtlist\">" + dt.Rows[i]["Comment"].ToString() + "</a></p>";
                            }
                        }
                    }
                }
            }
            return RssInfo + RssInfo1 + "</ul>";
        }
        /// <summary>
        /// 获得工作信息
        /// </summary>
        /// <returns></returns>
        public string getCareerInfo()
        {
            string career = "";
            DataTable dtCareer = sp.getUserInfo(int.Parse(gUserID), 9);
            if (dtCareer != null)
            {
                if (dtCareer.Rows.Count > 0)
                {
                    dtCareer.Columns.Add("Career", typeof(string));
                    dtCareer.Columns.Add("Time", typeof(string));
                    dtCareer.Columns.Add("Temp", typeof(string));
                    // Only the owner's heading carries the edit link to UserCareer.aspx.
                    if (int.Parse(gUserID) == UserID)
                    {
                        career += "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserCareer.aspx?cr=\">(编辑)</a>工作信息</td></tr>";
                    }
                    else
                    {
                        career += "<tr><td colspan=\"2\" class=\"cap\">工作信息</td></tr>";
                    }
                    for (int i = 0; i < dtCareer.Rows.Count; i++)
                    {
                        // The label is always written to and read from row 0. It holds 公司: while
                        // row 0 is printed and is blanked afterwards, so only the first company
                        // line carries the label.
                        if (i == 0)
                        {
                            dtCareer.Rows[0]["Career"] = "公司:";
                        }
                        else
                        {
                            dtCareer.Rows[0]["Career"] = "";
                        }
                        // A join year or month that is empty or "0" leaves no time. A missing
                        // leave date gives an open range, such as (2008-3  -  现在). Join 2008-3
                        // with leave 2011-6 gives (2008-3  -  2011-6).
                        if (dtCareer.Rows[i]["JoinYear"].ToString() == "" || dtCareer.Rows[i]["JoinMonth"].ToString() == "" || dtCareer.Rows[i]["JoinYear"].ToString() == "0" || dtCareer.Rows[i]["JoinMonth"].ToString() == "0")
                        {
                            dtCareer.Rows[i]["Time"] = "";
                        }
                        else
                        {
                            if (dtCareer.Rows[i]["LeaveYear"].ToString() == "" || dtCareer.Rows[i]["LeaveMonth"].ToString() == "" || dtCareer.Rows[i]["LeaveYear"].ToString() == "0" || dtCareer.Rows[i]["LeaveMonth"].ToString() == "0")
                            {
                                dtCareer.Rows[i]["Time"] = "(" + dtCareer.Rows[i]["JoinYear"].ToString() + "-" + dtCareer.Rows[i]["JoinMonth"].ToString() + "  -  现在)";
                            }
                            else
                            {
                                dtCareer.Rows[i]["Time"] = "(" + dtCareer.Rows[i]["JoinYear"].ToString() + "-" + dtCareer.Rows[i]["JoinMonth"].ToString() + "  -  " + dtCareer.Rows[i]["LeaveYear"].ToString() + "-" + dtCareer.Rows[i]["LeaveMonth"].ToString() + ")";
                            }
                        }
                        // The company name is URL-encoded in the search link but printed as
                        // stored.
                        career += "<tr><td class=\"infoname\">" + dtCareer.Rows[0]["Career"].ToString()
                            + "</td><td><a href=\"/user/Space/Search.aspx?r[0]=Company&r[1]=" + Input.URLEncode(dtCareer.Rows[i]["Company"].ToString()) + "\">" + dtCareer.Rows[i]["Company"].ToString() + "</a>"
                            + dtCareer.Rows[i]["Time"].ToString() + "<span>" + dtCareer.Rows[i]["Description"].ToString() + "</span></td></tr>";
                    }
                }
            }
            return career;
        }
        /// <summary>
        /// 获取学校信息
        /// </summary>
        /// <returns></returns>
        public string getShoolInfo()
        {
            string School = "";
            DataTable dtSchool = sp.getUserInfo(int.Parse(gUserID), 10);
            if (dtSchool != null)
            {
                if (dtSchool.Rows.Count > 0)
                {
                    // 学历 1-初中 2-高中 3-大学 4-研究生 5-博士
                    int IDegree = 0;
                    string Xiao = "";
                    string Zhong = "";
                    string Gao = "";
                    string Yan = "";
                    string Si = "";
                    string MatriculationYear = "";

                    // Rows are grouped by DegreeID into the five buckets. A DegreeID outside 1 to
                    // 5 is dropped, and a non-numeric one makes int.Parse throw.
                    for (int i = 0; i < dtSchool.Rows.Count; i++)
                    {
                        MatriculationYear = "";
                        IDegree = int.Parse(dtSchool.Rows[i]["DegreeID"].ToString());
                        // A MatriculationYear of "0" omits the entry-year note. Otherwise it
                        // appears in parentheses, such as (2003 年入学).
                        if (dtSchool.Rows[i]["MatriculationYear"].ToString() != "0")
                        {
                            MatriculationYear = "(" + dtSchool.Rows[i]["MatriculationYear"].ToString() + " 年入学)";
                        }
                        if (IDegree == 1)
                        {
                            Xiao += dtSchool.Rows[i]["SchoolName"].ToString() + " - " + dtSchool.Rows[i]["Name"].ToString() + MatriculationYear + "<br/>";
                        }
                        else if (IDegree == 2)
                        {
                            Zhong += dtSchool.Rows[i]["SchoolName"].ToString() + " - " + dtSchool.Rows[i]["Name"].ToString() + MatriculationYear + "<br/>";
                        }
                        else if (IDegree == 3)
                        {
                            Gao += dtSchool.Rows[i]["SchoolName"].ToString() + " - " + dtSchool.Rows[i]["Name"].ToString() + MatriculationYear + "<br/>";
                        }
                        else if (IDegree == 4)
                        {
                            Yan += dtSchool.Rows[i]["SchoolName"].ToString() + " - " + dtSchool.Rows[i]["Name"].ToString() + MatriculationYear + "<br/>";
                        }
                        else if (IDegree == 5)
                        {
                            Si += dtSchool.Rows[i]["SchoolName"].ToString() + " - " + dtSchool.Rows[i]["Name"].ToString() + MatriculationYear + "<br/>";
                        }
                    }
                    // Buckets are printed in a fixed order from 1 to 5, each as one table row with
                    // its entries separated by br.
                    if (Xiao != "")
                    {
                        School = School + "<tr><td class=\"infoname\">初中：</td><td>" + Xiao + "</td></tr>";
                    }
                    if (Zhong != "")
                    {
                        School = School + "<tr><td class=\"infoname\">高中：</td><td>" + Zhong + "</td></tr>";
                    }
                    if (Gao != "")
                    {
                        School = School + "<tr><td class=\"infoname\">大学：</td><td>" + Gao + "</td></tr>";
                    }
                    if (Yan != "")
                    {
                        School = School + "<tr><td class=\"infoname\">研究生：</td><td>" + Yan + "</td></tr>";
                    }
                    if (Si != "")
                    {
                        School = School + "<tr><td class=\"infoname\">博士：</td><td>" + Si + "</td></tr>";
                    }
                    // The heading is added only when at least one bucket has entries, and it links
                    // to the editor only for the owner.
                    if (School != "")
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            School = "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/EducationInfo.aspx?cr=\">(编辑)</a>学校信息</td></tr>" + School;
                        }
                        else
                        {
                            School = "<tr><td colspan=\"2\" class=\"cap\">学校信息</td></tr>" + School;
                        }
                    }

                }
            }
            return School;
        }

        /// <summary>
        /// 获取联系信息
        /// </summary>
        /// <returns></returns>
        public string getLXInfo()
        {
            string contact = string.Empty;
            DataTable dtContact = sp.getUserInfo(int.Parse(gUserID), 11);
            if (dtContact != null)
            {
                if (dtContact.Rows.Count > 0)
                {
                    dtContact.Columns.Add("Career", typeof(string));
                    dtContact.Columns.Add("Contact", typeof(string));
                    string LXinfo = string.Empty;
                    string AIHinfo = string.Empty;
                    // Each contact field's own privacy level comes from GetUserBasic. Values are
                    // HTML-encoded before ChecPrivacy places them in a table row.
                    UserBasicInfo ub = us.GetUserBasic(int.Parse(gUserID));
                    LXinfo += ChecPrivacy(ub.EmailPrivacy, Server.HtmlEncode(dtContact.Rows[0]["Email"].ToString()), "Email", true, "");
                    LXinfo += ChecPrivacy(ub.MSNPrivacy, Server.HtmlEncode(dtContact.Rows[0]["MSN"].ToString()), "MSN", true, "");
                    LXinfo += ChecPrivacy(ub.GTalkPrivacy, Server.HtmlEncode(dtContact.Rows[0]["GTalk"].ToString()), "GTalk", true, "");
                    LXinfo += ChecPrivacy(ub.QQPrivacy, Server.HtmlEncode(dtContact.Rows[0]["QQ"].ToString()), "QQ", true, "");
                    LXinfo += ChecPrivacy(ub.SkypePrivacy, Server.HtmlEncode(dtContact.Rows[0]["Skype"].ToString()), "Skype", true, "");
                    LXinfo += ChecPrivacy(ub.MobilePrivacy, Server.HtmlEncode(dtContact.Rows[0]["Mobile"].ToString()), "手机", true, "");
                    LXinfo += ChecPrivacy(ub.TelPrivacy, Server.HtmlEncode(dtContact.Rows[0]["Tel"].ToString()), "电话", true, "");
                    LXinfo += ChecPrivacy(ub.AddrPrivacy, Server.HtmlEncode(dtContact.Rows[0]["Addr"].ToString()), "住址", true, "");
                    // The website row is added only for a non-blank address, and its markup comes
                    // from IndexSpace.WebSiteLink.
                    if (dtContact.Rows[0]["WebSite"].ToString().Trim() != "")
                    {
                        LXinfo += ChecPrivacy(ub.WebSitePrivacy, IndexSpace.WebSiteLink(dtContact.Rows[0]["WebSite"].ToString().Trim()), "个人网址", true, "");
                    }
                    /*    以下为个人爱好              */
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["Favourite"].ToString(), "兴趣爱好", false, "Favourite"); //爱好
                    // The interest fields, from the favourite field onward, pass privacy 0 with
                    // flag false. ChecPrivacy then ignores the level and shows every non-empty
                    // one.
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavMusics"].ToString(), "喜欢的音乐", false, "FavMusics"); //音乐
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavMovies"].ToString(), "喜欢的电影", false, "FavMovies"); //电影
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavCartoons"].ToString(), "喜欢的动漫", false, "FavCartoons"); //动漫
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavGames"].ToString(), "喜欢的游戏", false, "FavGames"); //游戏
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavSports"].ToString(), "喜欢的运动", false, "FavSports"); //运动
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavBooks"].ToString(), "喜欢的书", false, "FavBooks"); //书
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["AppreciateMen"].ToString(), "欣赏的人", false, "AppreciateMen"); //欣赏人
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["FavAdages"].ToString(), "喜欢的格言", false, "FavAdages"); //格言
                    AIHinfo += ChecPrivacy(0, dtContact.Rows[0]["Presentation"].ToString(), "自述", false, "Presentation"); //自述


                    // Each section heading is added only when that section produced rows. Only the
                    // owner's headings link to the edit pages.
                    if (LXinfo != string.Empty)
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            contact += "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserContact.aspx?cr=\">(编辑)</a>联系信息</td></tr>";
                        }
                        else
                        {
                            contact += "<tr><td colspan=\"2\" class=\"cap\">联系信息</td></tr>";
                        }
                        contact += LXinfo;
                    }
                    if (AIHinfo != string.Empty)
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            contact += "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserLove.aspx?cr=\">(编辑)</a>个人爱好</td></tr>";
                        }
                        else
                        {
                            contact += "<tr><td colspan=\"2\" class=\"cap\">个人爱好</td></tr>";
                        }
                        contact += AIHinfo;
                    }
                }
            }
            return contact;
        }

        /// <summary>
        /// 判断
        /// </summary>
        /// <param name="IPrivacy">权限</param>
        /// <param name="Content">内容</param>
        /// <param name="title">标题</param>
        /// <param name="flag">是否有连接</param>
        /// <param name="hrefTitle">连接类型</param>
        /// <returns></returns>
        public string ChecPrivacy(int IPrivacy, string Content, string title, bool flag, string hrefTitle)
        {
            // Blank or whitespace-only content returns an empty string, so fields the user left
            // empty produce no row.
            string ReturnStr = "";
            if (Content.Trim() != "" && Content != null)
            {
                if (flag)
                {
                    // With flag true, the level follows the same rules as CheckSpace, written
                    // inline. Any level outside 0 to 3 hides the row. Content is inserted as
                    // given, so callers encode it first.
                    switch (IPrivacy)
                    {
                        case 0:
                            ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            break;
                        case 1:
                            if (IsFriend == 2 || sp.CheckSameNet(UserID, int.Parse(gUserID)))
                            {
                                ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                        case 2:
                            if (IsFriend == 2 || int.Parse(gUserID) == UserID)
                            {
                                ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                        case 3:
                            if (int.Parse(gUserID) == UserID)
                            {
                                ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                    }
                }
                else
                {
                    ReturnStr = "";
                    // 喜欢的格言 and 自述 are shown as one HTML-encoded text. Every other interest
                    // becomes a list of search links.
                    if (title == "喜欢的格言" || title == "自述")
                    {
                        ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Server.HtmlEncode(Content) + "</td></tr>";
                    }
                    else
                    {
                        // The value is split on commas and blank items are skipped. For example,
                        // "a,,b" gives links for "a" and "b", and each link carries hrefTitle as
                        // the search field with the item URL-encoded.
                        string[] temstr = Content.Split(',');
                        string contectStr = "";
                        for (int i = 0; i < temstr.Length; i++)
                        {
                            if (temstr[i].ToString().Trim() != "")
                            {
                                contectStr = contectStr + "<a href=\"/user/Space/Search.aspx?r[0]="
                            + hrefTitle + "&r[1]=" + VelmeRia.Common.Input.URLEncode(temstr[i].ToString()) + "\">"
                            + Server.HtmlEncode(temstr[i].ToString()) + "</a>  ";
                            }
                        }
                        ReturnStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + contectStr + "</td></tr>";
                    }
                }
            }
            return ReturnStr;
        }

        /// <summary>
        /// 留言
        /// </summary>
        public string getMsgInfo()
        {
            string msg = string.Empty;
            // Unlike most builders, this applies CheckSpace to the owner as well. For the owner,
            // levels 0, 2 and 3 pass, and level 1 depends on CheckSameNet.
            PrivacyInfo pi = us.GetPrivacy(int.Parse(gUserID));
            if (CheckSpace((int)pi.PrivacyLeaveWord))
            {
                VelmeRia.Web.Inc.Ajax.LeaveWord lw = new VelmeRia.Web.Inc.Ajax.LeaveWord();
                msg = lw.getLeaveWord(int.Parse(gUserID), UserID, IsFriend, true);
            }
            return msg;
        }
        /// <summary>
        /// 获得好友关系信息
        /// </summary>
        /// <returns></returns>
        public string getUserFriend()
        {
            // Reloads the profile with head size 2 and stores Province wrapped in parentheses,
            // overwriting the plain value getUserInfo set.
            string UF = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();
                    Photo = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 2, int.Parse(gUserID));
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        Province = "(" + dt.Rows[0]["Province"].ToString() + ")";
                    }
                }
            }
            // Friends (IsFriend 2) get a header block with a size-1 head picture and a privacy
            // message. Everyone else gets a card with message, greeting and friend-list links plus
            // an add-friend prompt that depends on IsFriend.
            if (IsFriend == 2)
            {
                UF = "<div id=\"header\"><p class=\"image\"><a href=\"/user/Space/DefaultSpace.aspx?r=" + gUserID + "\">";
                UF = UF + "<img src=\"" + GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 1, int.Parse(gUserID)) + "\" alt=\"" + userName + "\" /></a></p>";
                UF = UF + "<h2>" + userName + "的好友</h2><p class=\"actions\"><a href=\"/user/Space/DefaultSpace.aspx?r=" + gUserID + "\">返回" + userName + "的空间</a></p>";
                UF += "</div><div class=\"msg-error\"><p>由于<%=userName%>的隐私设置，你不能访问<%=userName%>的空间。</p> </div>";
            }
            else if (IsFriend != 2)
            {
                string check = string.Empty;
                string qqHtml = string.Empty;

                UF += "<div id=\"wrap\"><div class=\"sect-content\"><ol class=\"il\"><li>";
                UF = UF + "<div class=\"people\"><p class=\"image\"><a href=\"/user/Space/DefaultSpace.aspx?r=" + gUserID + "\">";
                UF = UF + "<img src=\"" + Photo + "\" alt=\"" + userName + "\" /></a></p>";
                UF += "<table class=\"info\"><caption>";
                UF = UF + "<a href=\"/user/Space/DefaultSpace.aspx?r=" + gUserID + "\">" + userName + "</a> <span class=\"network\">" + Province + "</span></caption></table>";
                UF = UF + "<ul class=\"actions\"><li><a href=\"/user/letter/writeletter.aspx?userid=" + gUserID + "\">发送私信</a></li>";
                UF = UF + "<li><a href=\"javascript:Greet(" + gUserID + ",'" + MySpace.JsArg(userName) + "','" + Photo + "')\" class=\"complexlink poke-send\">打招呼</a></li>";
                UF = UF + "<li><a href=\"/user/friend/list.aspx?r=" + gUserID + "\">查看好友</a></li>";
                if (IsFriend == 0)
                {
                    UF = UF + "<li><a href=\"javascript:AddFrd(" + gUserID + ",'" + MySpace.JsArg(userName) + "','" + Photo + "','addok(" + gUserID + ")');\" class=\"complexlink friend-add\">加为好友</a></li>";
                    qqHtml = "<h3 style=\"margin-bottom:.5em\">如果你想认识" + userName + "，可以添加为好友。</h3>";
                    // This onclick attribute encodes userName with JavaScriptStringEncode and then
                    // HtmlEncode, because the name sits in a script string inside an HTML
                    // attribute.
                    check = "<input type=\"submit\" name=\"submit\" value=\"加为好友\" class=\"f-button\" onclick=\"javascript:AddFrd(" + gUserID + ",'" + Server.HtmlEncode(HttpUtility.JavaScriptStringEncode(userName)) + "','" + Photo + "','addok(" + gUserID + ")');\" />";
                }
                else if (IsFriend == 3)
                {
                    UF += "<li>等待好友验证</li>";
                    qqHtml = "<h3 style=\"margin-bottom:.5em\">已向" + userName + "发出好友请求，请等待验证。</h3>";
                }
                else if (IsFriend == 4)
                {
                    UF += "<li><a href=\"/user/friend/frdconfirm.aspx\">处理好友请求</a></li>";
                    qqHtml = "";
                }
                UF += " </ul></div></li></ol></div>";
                UF += "<div class=\"msg-system\" style=\"text-align:center;margin:0px 10px 0px 10px\">";
                UF += qqHtml + "<p>加为好友后，就可以在首页第一时间看到" + userName + "上传的照片、发表的日志等。";
                UF = UF + check + "</p></div></div>";
            }
            return UF;
        }

        public string DeShareFriend(bool fg)
        {
            string qqHtml = string.Empty;
            // An empty string is returned when UserID is 0. Otherwise the result is always wrapped
            // in a bottomlink div.
            if (UserID != 0)
            {
                string qqHtml1 = "<div class=\"bottomlink\">";
                // With fg true, a delete link appears only for a friend (IsFriend 2), and anyone
                // else gets an empty div. With fg false, a share link carries the target id, name
                // and viewer id.
                if (fg)
                {
                    if (IsFriend == 2)
                    {
                        qqHtml = qqHtml + "<a href=\"javaScript:DelFriend(" + gUserID + ");\">删除好友</a>";
                    }
                }
                else
                {
                    qqHtml = qqHtml + "<a href=\"javascript:ShowShareDiv(6," + gUserID + ",'" + MySpace.JsArg(userName) + "','','','" + UserID + "');\"  class=\"rightlink\">分享</a>";
                }
                qqHtml = qqHtml1 + qqHtml + "</div>";
            }
            return qqHtml;
        }

        /// <summary>
        /// 获得留言数量
        /// </summary>
        /// <returns></returns>
        public string getLeaveNum(bool fg)
        {
            string Num = string.Empty;
            DataTable dt = null;
            // fg true reads selector 12, which serves {GuestCount}, and false reads selector 13,
            // which serves {PreNewsCount}.
            if (fg)
            {
                dt = sp.getUserInfo(int.Parse(gUserID), 12);
            }
            else
            {
                dt = sp.getUserInfo(int.Parse(gUserID), 13);
            }
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // The result is the number of rows as text, for example "5". An empty string
                    // comes back when the table is null or has no rows.
                    Num = dt.Rows.Count.ToString();
                }
            }
            return Num;
        }
        #endregion
    }
}
