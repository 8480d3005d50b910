/*
 * Renders a user's personal space page. Page_Load works out whose space to show from the query
 * string or a posted friend-removal form. It redirects for some owners or when the viewer is
 * refused, records the visit, and then writes a per-user HTML template whose {Label} placeholders
 * ReplaceLabel fills. Each placeholder is served by a builder that queries sp.getUserInfo with a
 * numeric selector, applies the owner's privacy settings through CheckSpace or ChecPrivacy, and
 * returns an HTML fragment. The builders share the page's fields: gUserID (the owner) and UserID
 * (the viewer) drive the queries, IsFriends must set IsFriend before any privacy check, and
 * getUserInfo must load userName, Photo, Click and the other profile fields before fragments that
 * embed them are built. Several builders set count fields as a side effect, so ReplaceLabel runs a
 * list builder before it substitutes the matching count label.
 */
using System;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Web.UI;
using VelmeRia.Web.Inc.Ajax;
using VelmeRia.Model;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace VelmeRia.Web.user.Space
{
    /// <summary>
    /// Code-behind page whose output is built entirely from strings; the instance fields below
    /// carry state between Page_Load, ReplaceLabel and the builder methods within one request.
    /// </summary>
    public class MySpace : VelmeRia.Web.UI.Page.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        /// <summary>
        /// Owner ID as a string. It starts null, Page_Load resolves it, and most methods parse it
        /// with int.Parse, so it must hold a valid integer before ReplaceLabel or any builder runs.
        /// </summary>
        public string gUserID = null;
        public string userName = string.Empty;
        public string Photo = string.Empty;
        public string Network = string.Empty;
        public string Province = string.Empty;
        /// <summary>
        /// Viewer's relation to the owner as returned by Friend.GetRelation. It stays 0 when the
        /// viewer is the owner. Code here treats 2 as friend-level access and renders different
        /// friend actions for 0, 3 and 4.
        /// </summary>
        public int IsFriend = 0;
        /// <summary>
        /// These counts are set only as a side effect of their list builders, and only when the
        /// query returns rows. They read 0 if the builder never ran, was refused by privacy, or
        /// found nothing.
        /// </summary>
        public int FriendNum = 0;
        public int BlogNum = 0;
        public int ShareCount = 0;
        public int MovieCount = 0;
        public int GroupCount = 0;
        public int AlbumListCount = 0;
        public int BlogCount = 0;
        /// <summary>
        /// Kept as a string starting at "0". getUserInfo replaces it only when the column is
        /// non-empty, and Page_Load parses it to record the next click count.
        /// </summary>
        public string Click = "0";
        public int GuestCount = 0;
        public int PreNewsCount = 0;
        public string UserHtml = string.Empty;
        public string LastMini = string.Empty;
        /// <summary>
        /// Same default-and-overwrite rule as Click; written unchanged into the {integral} label.
        /// </summary>
        public string integral = "0";

        /// <summary>
        /// Business-layer helpers shared by all builders: sp serves the section queries through
        /// getUserInfo(id, selector), and us serves user checks, basic info and privacy settings.
        /// </summary>
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();

        /// <summary>
        /// Logged-in viewer's ID from the base page's GetUserID. Comparing it with the parsed
        /// gUserID separates the owner's own view from a visitor's view.
        /// </summary>
        protected int UserID = 0;

        /// <summary>
        /// Runs only on a non-postback request, in a fixed order: resolve the owner, possibly
        /// redirect, load the relation, check access while loading the profile, record the visit,
        /// then either remove a friend or write the template. Each step relies on fields set by the
        /// steps before it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read before anything else because the fallback owner, the access checks and the
            // visit record all need the viewer's ID.
            this.UserID = GetUserID();

            if (!IsPostBack)
            {
                // The r query value names whose space to show; the steps below may replace it.
                gUserID = Request.QueryString["r"];

                string type = string.Empty;

                #region 判断URL是否正确
                try
                {
                    // A posted Type of DelFriend switches the target to the posted FriendID, so
                    // the friend-removal branch at the end acts on that user.
                    type = Request.Form["Type"];
                    if (type == "DelFriend")
                    {
                        gUserID = Request.Form["FriendID"];
                    }
                }
                catch { }
                // A missing or empty r falls back to the viewer's own space.
                if (gUserID == string.Empty || gUserID == null)
                {
                    gUserID = this.UserID.ToString();
                }
                // int.Parse throws on a non-numeric value here and is outside any try, so r must
                // be an integer string. An ID that CheckUser rejects also falls back to the
                // viewer's own space.
                if (!us.CheckUser(int.Parse(gUserID)))
                {
                    gUserID = this.UserID.ToString();
                }

                // When GetKid returns non-zero, the request goes to bookspace.aspx instead.
                // Response.Redirect ends the request, so nothing below runs for that owner.
                int iKid = new VelmeRia.BLL.User.User().GetKid(int.Parse(gUserID));
                if (iKid != 0)
                {
                    Response.Redirect("/user/space/bookspace.aspx?r=" + int.Parse(gUserID));
                    Response.End();
                }
                #endregion

                #region 是否好友
                // Must run before the access check, because CheckSpace reads IsFriend for privacy
                // levels 1 and 2.
                IsFriends();
                #endregion

                #region 是否有访问权限
                // The owner skips the check. A visitor is checked against the owner's PrivacySpace
                // level and sent to Spacefriend.aspx when refused.
                if (this.UserID != int.Parse(gUserID))
                {
                    PrivacyInfo p = us.GetPrivacy(int.Parse(gUserID));
                    if (!CheckSpace((int)p.PrivacySpace))
                    {
                        Response.Redirect("/user/space/Spacefriend.aspx?r=" + int.Parse(gUserID));
                        Response.End();
                    }
                    else
                    {
                        // Called for its side effects: it loads userName, Photo, Click, integral,
                        // Network and Province, which later labels and the click count rely on.
                        // The HTML it returns is discarded here.
                        getUserInfo();  //以下方法公用
                    }
                }
                else
                {
                    getUserInfo();  //以下方法公用
                }
                #endregion

                #region 访问量、点击率
                // Only visitor views are recorded. InsertClick receives the count read by
                // getUserInfo plus one: a stored Click of "41" writes 42, while {Click} later
                // shows 41 because the field itself is not updated. Any exception here, including
                // a non-numeric Click, is swallowed, so a failure does not stop the page.
                try
                {
                    if (this.UserID != int.Parse(gUserID))
                    {
                        sp.InserVisit(int.Parse(gUserID), UserID);
                        //更新访问量
                        sp.InsertClick(int.Parse(gUserID), int.Parse(Click) + 1);   //空间点击量由1开始显示
                    }
                }
                catch { }
                #endregion

                // Friend removal: Diffidation is asked to break the relation between the viewer
                // and the posted FriendID. A result of 1 redirects to searchnone.aspx; any other
                // result falls through without running the template branch.
                if (type == "DelFriend")
                {
                    VelmeRia.BLL.User.Friend fi = new VelmeRia.BLL.User.Friend();
                    if (fi.Diffidation(this.UserID, int.Parse(Request.Form["FriendID"])) == 1)
                    {
                        Response.Redirect("/user/friend/searchnone.aspx?r=" + int.Parse(gUserID));
                    }
                }
                else
                {
                    if (!IsPostBack)
                    {
                        //Template ID处理
                        string TemplatePath = "";

                        // Reads the owner's template name from a per-user XML file under
                        // /logs/xml/. An empty result means no template is set for this owner, and
                        // the request is redirected to index.aspx below.
                        TemplatePath = Public.getXML("/logs/xml/" + gUserID + ".xml", "stylename", "gudian",1);

                        if (TemplatePath != string.Empty)
                        {
                            // The name is passed through FilterHTML before it becomes a folder in
                            // both the template path and the CSS path built in ReplaceLabel.
                            TemplatePath = VelmeRia.Common.Input.FilterHTML(TemplatePath);
                            string getRootPath = GetTemplet("/logs/space/template/" + TemplatePath + "/index.html");
                            // The filled template is the whole response: Response.End stops the
                            // page before any markup of its own is rendered.
                            Response.Write(ReplaceLabel(getRootPath, TemplatePath));
                            Response.End();
                        }
                        else
                        {
                            if (gUserID != string.Empty && gUserID != null)
                            {
                                Response.Redirect("index.aspx?r=" + gUserID + "");
                            }
                            else
                            {
                                Response.Redirect("index.aspx");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Thin wrapper that loads template text for a site-relative path through
        /// Public.getTempleContent.
        /// </summary>
        protected string GetTemplet(string tPath)
        {
            return Public.getTempleContent(tPath);
        }

        /// <summary>
        /// Fills each {Label} by plain string replacement. Presence is tested on the original
        /// TemplateContent, so a builder runs only when the template itself uses its label, and
        /// Replace swaps every occurrence in the text built so far. For a list with a count, the
        /// builder runs first because it sets the count field: a template with only {FriendCount}
        /// still runs getFriendInfo, so FriendNum is not left at 0.
        /// </summary>
        protected string ReplaceLabel(string TemplateContent, string getTemplatePath)
        {
            string txt = "";
            txt = TemplateContent;

            #region {UserID}
            if (TemplateContent.IndexOf("{UserID}") > -1)
            {
                // {UserID} and {defineBGPIC} both become the owner ID string.
                txt = txt.Replace("{UserID}", gUserID);
            }
            #endregion

            #region {CSSPath}
            if (TemplateContent.IndexOf("{CSSPath}") > -1)
            {
                // The CSS path sits inside the template's own folder, the same folder whose
                // index.html Page_Load loaded.
                string subMenuCSSPath = "/logs/space/template/" + getTemplatePath + "/css/style.css";
                txt = txt.Replace("{CSSPath}", subMenuCSSPath);
            }
            #endregion

            #region {defineBGPIC}
            if (TemplateContent.IndexOf("{defineBGPIC}") > -1)
            {
                txt = txt.Replace("{defineBGPIC}", gUserID);
            }
            #endregion

            #region {SpaceURL}
            if (TemplateContent.IndexOf("{SpaceURL}") > -1)
            {
                // Absolute link built from the configured domain, with the owner ID in r.
                txt = txt.Replace("{SpaceURL}", "http://" + VelmeRia.Config.UiConfig.Domain + "/user/space/?r=" + gUserID);
            }
            #endregion

            #region {HeadPic}
            if (TemplateContent.IndexOf("{HeadPic}") > -1)
            {
                // Photo, userName and Network were filled by the getUserInfo call in Page_Load and
                // are inserted as stored.
                txt = txt.Replace("{HeadPic}", Photo);
            }
            #endregion

            #region {UserName}
            if (TemplateContent.IndexOf("{UserName}") > -1)
            {
                txt = txt.Replace("{UserName}", userName);
            }
            #endregion

            #region {Network}
            if (TemplateContent.IndexOf("{Network}") > -1)
            {
                txt = txt.Replace("{Network}", Network);
            }
            #endregion

            #region {Info}
            if (TemplateContent.IndexOf("{Info}") > -1)
            {
                // Calls getUserInfo a second time. It re-queries the profile, refreshes the shared
                // fields and returns the <p> lines used here.
                txt = txt.Replace("{Info}", getUserInfo());
            }
            #endregion

            #region {DongZhuo}
            if (TemplateContent.IndexOf("{DongZhuo}") > -1)
            {
                // Header action links. They depend on IsFriend, and on userName and Photo already
                // being loaded.
                txt = txt.Replace("{DongZhuo}", getDZ());
            }
            #endregion

            #region {FriendList}{FriendCount}
            if (TemplateContent.IndexOf("{FriendCount}") > -1 || TemplateContent.IndexOf("{FriendList}") > -1)
            {
                // One call both builds the list and sets FriendNum, so either label alone is
                // enough to run it.
                string friendInfo = getFriendInfo();
                if (TemplateContent.IndexOf("{FriendCount}") > -1)
                {
                    txt = txt.Replace("{FriendCount}", FriendNum.ToString());
                }
                if (TemplateContent.IndexOf("{FriendList}") > -1)
                {
                    txt = txt.Replace("{FriendList}", friendInfo);
                }
            }
            #endregion

            #region {MiniList}{MinCount}
            if (TemplateContent.IndexOf("{MiniList}") > -1 || TemplateContent.IndexOf("{MinCount}") > -1)
            {
                // getBlogInfo also sets BlogNum and LastMini, which is why {LastMini} further down
                // depends on this block having run.
                string miniInfo = getBlogInfo();
                if (TemplateContent.IndexOf("{MinCount}") > -1)
                {
                    txt = txt.Replace("{MinCount}", BlogNum.ToString());
                }
                if (TemplateContent.IndexOf("{MiniList}") > -1)
                {
                    txt = txt.Replace("{MiniList}", miniInfo);
                }
            }
            #endregion

            #region {ShareList}{ShareCount}
            if (TemplateContent.IndexOf("{ShareList}") > -1 || TemplateContent.IndexOf("{ShareCount}") > -1)
            {
                // getShareInfo sets ShareCount from the query's own Num column rather than from a
                // row count.
                string shareInfo = getShareInfo();
                if (TemplateContent.IndexOf("{ShareCount}") > -1)
                {
                    txt = txt.Replace("{ShareCount}", ShareCount.ToString());
                }
                if (TemplateContent.IndexOf("{ShareList}") > -1)
                {
                    txt = txt.Replace("{ShareList}", shareInfo);
                }
            }
            #endregion

            #region {MovieList}{MovieCount}
            if (TemplateContent.IndexOf("{MovieList}") > -1 || TemplateContent.IndexOf("{MovieCount}") > -1)
            {
                string movieInfo = getMovieInfo();
                if (TemplateContent.IndexOf("{MovieCount}") > -1)
                {
                    txt = txt.Replace("{MovieCount}", MovieCount.ToString());
                }
                if (TemplateContent.IndexOf("{MovieList}") > -1)
                {
                    txt = txt.Replace("{MovieList}", movieInfo);
                }
            }
            #endregion

            #region {GroupList}{GroupCount}
            if (TemplateContent.IndexOf("{GroupList}") > -1 || TemplateContent.IndexOf("{GroupCount}") > -1)
            {
                string groupInfo = getGroupInfo();
                if (TemplateContent.IndexOf("{GroupCount}") > -1)
                {
                    txt = txt.Replace("{GroupCount}", GroupCount.ToString());
                }
                if (TemplateContent.IndexOf("{GroupList}") > -1)
                {
                    txt = txt.Replace("{GroupList}", groupInfo);
                }
            }
            #endregion

            #region {PreNews}
            if (TemplateContent.IndexOf("{PreNews}") > -1)
            {
                Dynamic c = new Dynamic();
                // The activity feed comes from Dynamic.getLogInfo, given the owner, the viewer,
                // userName and Province plus a final true. It reads userName and Province, so it
                // relies on getUserInfo having run.
                txt = txt.Replace("{PreNews}", c.getLogInfo(int.Parse(gUserID), this.UserID, userName, Province, true));
            }
            #endregion

            #region {PreNewsCount}
            if (TemplateContent.IndexOf("{PreNewsCount}") > -1)
            {
                // getLeaveNum returns an empty string rather than "0" when its query has no rows,
                // so the label can come out blank.
                txt = txt.Replace("{PreNewsCount}", getLeaveNum(false));
            }
            #endregion

            #region {AlbumList}{AlbumListCount}
            if (TemplateContent.IndexOf("{AlbumList}") > -1 || TemplateContent.IndexOf("{AlbumListCount}") > -1)
            {
                // getAlbumInfo applies privacy per album and has no section gate, so
                // AlbumListCount is set for visitors whenever albums exist.
                string getAlbumInfo = this.getAlbumInfo();
                if (TemplateContent.IndexOf("{AlbumListCount}") > -1)
                {
                    txt = txt.Replace("{AlbumListCount}", AlbumListCount.ToString());
                }
                if (TemplateContent.IndexOf("{AlbumList}") > -1)
                {
                    txt = txt.Replace("{AlbumList}", getAlbumInfo);
                }
            }
            #endregion

            #region {BlogList}{BlogCount}
            if (TemplateContent.IndexOf("{BlogList}") > -1 || TemplateContent.IndexOf("{BlogCount}") > -1)
            {
                // The {BlogList} fragment comes from getRssInfo, which also sets BlogCount.
                string rssInfo = getRssInfo();
                if (TemplateContent.IndexOf("{BlogCount}") > -1)
                {
                    txt = txt.Replace("{BlogCount}", BlogCount.ToString());
                }
                if (TemplateContent.IndexOf("{BlogList}") > -1)
                {
                    txt = txt.Replace("{BlogList}", rssInfo);
                }
            }
            #endregion

            #region {UserInfo}
            // Career, school and contact rows are joined in that order. Each builder returns table
            // rows starting with its own caption row, or an empty string when it has nothing.
            if (TemplateContent.IndexOf("{UserInfo}") > -1)
            {
                string CareerInfo = getCareerInfo();
                string ShoolInfo = getShoolInfo();
                string LXInfo = getLXInfo();
                string UserBlackInfo = CareerInfo + ShoolInfo + LXInfo;
                txt = txt.Replace("{UserInfo}", UserBlackInfo);
            }
            #endregion

            #region {GuestBook}
            if (TemplateContent.IndexOf("{GuestBook}") > -1)
            {
                // The guest book fragment is an empty string when the owner's leave-word privacy
                // refuses the viewer.
                txt = txt.Replace("{GuestBook}", getMsgInfo());
            }
            #endregion

            #region {GuestCount}
            if (TemplateContent.IndexOf("{GuestCount}") > -1)
            {
                // Counted with the other selector of getLeaveNum; the same empty-string-on-no-rows
                // rule applies.
                txt = txt.Replace("{GuestCount}", getLeaveNum(true));
            }
            #endregion

            #region {DeleteFriend}  删除好友
            if (TemplateContent.IndexOf("{DeleteFriend}") > -1)
            {
                // {DeleteFriend} yields a link only when IsFriend is 2; {ShareFriend} below always
                // yields a share link.
                txt = txt.Replace("{DeleteFriend}", DeShareFriend(true));
            }
            #endregion

            #region {ShareFriend}   分享好友
            if (TemplateContent.IndexOf("{ShareFriend}") > -1)
            {
                txt = txt.Replace("{ShareFriend}", DeShareFriend(false));
            }
            #endregion

            #region {Click}
            if (TemplateContent.IndexOf("{Click}") > -1)
            {
                // Shows the value read before this visit was counted in Page_Load.
                txt = txt.Replace("{Click}", Click);
            }
            #endregion

            #region {LastMini}
            if (TemplateContent.IndexOf("{LastMini}") > -1)
            {
                // LastMini is set only when {MiniList} or {MinCount} ran getBlogInfo earlier in
                // this method, so otherwise it stays empty.
                txt = txt.Replace("{LastMini}", LastMini);
            }
            #endregion

            #region {integral}
            if (TemplateContent.IndexOf("{integral}") > -1)
            {
                txt = txt.Replace("{integral}", integral);
            }
            #endregion

            #region {LoginUserID}
            if (TemplateContent.IndexOf("{LoginUserID}") > -1)
            {
                // Uses the raw r query value, HTML-encoded, not the resolved gUserID. It therefore
                // differs from {UserID} when r was missing or was rejected by CheckUser.
                txt = txt.Replace("{LoginUserID}", Server.HtmlEncode(Request.QueryString["r"]));
            }
            #endregion
            return txt;
        }

        #region - 个人基本资料 -

        /// <summary>
        /// 用户基本信息
        /// </summary>
        public string getUserInfo()
        {
            // Loads the owner's profile with selector 0 and fills userName, Photo (head picture,
            // size argument 3), Click, integral, Network and Province for the rest of the page. It
            // returns one <p> per non-empty field: sex, constellation, birthday, location, home
            // town and trade. With no rows it returns an empty string.
            string strInfo = string.Empty;
            int id = int.Parse(gUserID);
            DataTable dt = sp.getUserInfo(id, 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();
                    Photo = base.GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 3, id);

                    // DBNull converts to an empty string with ToString, so the empty check is the
                    // one that matters, and the "0" default stands for a missing value.
                    if (dt.Rows[0]["Click"].ToString() != null && dt.Rows[0]["Click"].ToString() != "")
                    {
                        Click = dt.Rows[0]["Click"].ToString();
                    }
                    if (dt.Rows[0]["integral"].ToString() != null && dt.Rows[0]["integral"].ToString() != "")
                    {
                        integral = dt.Rows[0]["integral"].ToString();
                    }

                    dt.Columns.Add("Info", typeof(string));
                    if (dt.Rows[0]["Province"].ToString() != "") //所属网络
                    {
                        // Network links to the network user list, with the Pro column as r and
                        // Province as the text. Province is also kept plain for the {PreNews}
                        // call.
                        Network = "<a href=\"/user/network/userlist.aspx?r=" + dt.Rows[0]["Pro"].ToString() + "\">" + dt.Rows[0]["Province"].ToString() + "</a>";
                        Province = dt.Rows[0]["Province"].ToString();
                    }
                    if (dt.Rows[0]["Sex"].ToString() != "") //性别
                    {
                        strInfo += "<p>性别：" + dt.Rows[0]["Sex"].ToString() + "</p>";
                    }
                    if (dt.Rows[0]["Constellation"].ToString() != "") //星座
                    {
                        strInfo += "<p>星座：" + dt.Rows[0]["Constellation"].ToString() + "</p>";
                    }

                    #region - 生日 -
                    // A BirthidayDisplay of "3" hides the birthday entirely. Otherwise the stored
                    // date is split into parts, and some parts may be blanked before display.
                    if (dt.Rows[0]["Birthday"].ToString() != "" && dt.Rows[0]["BirthidayDisplay"].ToString() != "3")
                    {
                        //生日
                        // 按 年-月-日 拆分 (zh-CN 的默认短日期是 yyyy/M/d)
                        string[] parts = Convert.ToDateTime(dt.Rows[0]["Birthday"]).ToString("yyyy-M-d H:mm:ss").Split('-');
                        // The format uses literal hyphens, so 1985-03-05 02:00:00 becomes
                        // "1985-3-5 2:00:00" and splits into "1985", "3" and "5 2:00:00".
                        // Splitting the third part on ':' leaves "5 2" in ts[0].
                        if (parts.Length == 3)
                        {
                            string BirthidayYear = parts[0].ToString();
                            string BirthidayMonth = parts[1].ToString();
                            string[] ts = parts[2].Split(':');
                            string BirthidayDay = "0";
                            string TsTp = "3";
                            string ResultTime = "";

                            // ts[0] holds the day, a space and the hour. Three characters, such as
                            // "5 2", give day "5" and TsTp "2"; four, such as "15 2", give day
                            // "15" and TsTp "2". Any other length keeps the defaults: day "0" and
                            // TsTp "3".
                            if (ts[0].Length == 3)
                            {
                                BirthidayDay = ts[0].Substring(0, 1);
                                TsTp = ts[0].Substring(2, 1);
                            }
                            else if (ts[0].Length == 4)
                            {
                                BirthidayDay = ts[0].Substring(0, 2);
                                TsTp = ts[0].Substring(3, 1);
                            }
                            // Years 1900 to 1903 are never shown: the year is blanked, and 1901,
                            // 1902 and 1903 also blank the month, the day, or both. For any other
                            // year the hour digit in TsTp decides: 2 blanks the day, 3 blanks the
                            // month, 1 blanks both.
                            if (BirthidayYear == "1900")
                            {
                                BirthidayYear = "";
                            }
                            else if (BirthidayYear == "1901")
                            {
                                BirthidayYear = "";
                                BirthidayMonth = "";
                            }
                            else if (BirthidayYear == "1902")
                            {
                                BirthidayYear = "";
                                BirthidayDay = "";
                            }
                            else if (BirthidayYear == "1903")
                            {
                                BirthidayYear = "";
                                BirthidayMonth = "";
                                BirthidayDay = "";
                            }
                            else
                            {
                                if (TsTp == "2")
                                {
                                    BirthidayDay = "";
                                }
                                else if (TsTp == "3")
                                {
                                    BirthidayMonth = "";
                                }
                                else if (TsTp == "1")
                                {
                                    BirthidayMonth = "";
                                    BirthidayDay = "";
                                }
                            }

                            // The display setting then picks what may show: "0" shows whatever
                            // survived, "1" only month and day, "2" only the year. For 1985-3-5 at
                            // hour 2 with "0", the day is blanked and "1985年3月" results. In "0", a
                            // year and day without a month match no branch, so ResultTime stays
                            // empty.
                            switch (dt.Rows[0]["BirthidayDisplay"].ToString())
                            {
                                case "0":
                                    if (BirthidayYear != "" && BirthidayMonth != "" && BirthidayDay != "")
                                    {
                                        //所有
                                        ResultTime = BirthidayYear + "年" + BirthidayMonth + "月" + BirthidayDay + "日";
                                    }
                                    else if (BirthidayYear != "" && BirthidayMonth != "" && BirthidayDay == "")
                                    {
                                        //年月
                                        ResultTime = BirthidayYear + "年" + BirthidayMonth + "月";
                                    }
                                    else if (BirthidayYear != "" && BirthidayMonth == "" && BirthidayDay == "")
                                    {
                                        //年
                                        ResultTime = BirthidayYear + "年";
                                    }
                                    else if (BirthidayYear == "" && BirthidayMonth != "" && BirthidayDay != "")
                                    {
                                        //月日
                                        ResultTime = BirthidayMonth + "月" + BirthidayDay + "日";
                                    }
                                    else if (BirthidayYear == "" && BirthidayMonth != "" && BirthidayDay == "")
                                    {
                                        //月
                                        ResultTime = BirthidayMonth + "月";
                                    }
                                    else if (BirthidayYear == "" && BirthidayMonth == "" && BirthidayDay != "")
                                    {
                                        //日
                                        ResultTime = BirthidayDay + "日";
                                    }
                                    break;
                                case "1":
                                    if (BirthidayMonth != "" && BirthidayDay != "")
                                    {
                                        ResultTime = BirthidayMonth + "月" + BirthidayDay + "日";
                                    }
                                    else if (BirthidayMonth != "" && BirthidayDay == "")
                                    {
                                        ResultTime = BirthidayMonth + "月";
                                    }
                                    else if (BirthidayMonth == "" && BirthidayDay != "")
                                    {
                                        ResultTime = BirthidayDay + "日";
                                    }
                                    break;
                                case "2":
                                    if (BirthidayYear != "")
                                    {
                                        ResultTime = BirthidayYear + "年";
                                    }
                                    break;
                            }
                            // An empty ResultTime, whether from blanking or an unmatched display
                            // value, adds no birthday line.
                            if (ResultTime != "")
                            {
                                strInfo += "<p><span>生日：</span>" + ResultTime + "</p>";
                            }
                        }
                    }
                    #endregion
                    // Location pairs Province with City. The line is skipped when Province is
                    // empty, even if City is set.
                    if (dt.Rows[0]["Province"].ToString() != "") //所在地
                    {
                        strInfo += "<p>所在地：" + dt.Rows[0]["Province"].ToString() + " " + dt.Rows[0]["City"].ToString() + "</p>";
                    }
                    // Home town pairs HomeProv with HomeCity under the same rule.
                    if (dt.Rows[0]["HomeProv"].ToString() != "") //家乡
                    {
                        strInfo += "<p>家乡：" + dt.Rows[0]["HomeProv"].ToString() + " " + dt.Rows[0]["HomeCity"].ToString() + "</p>";
                    }
                    if (dt.Rows[0]["VocName"].ToString() != "") //职业
                    {
                        strInfo += "<p>行业：" + dt.Rows[0]["VocName"].ToString() + "</p>";
                    }
                }
            }
            dt.Clear();
            dt.Dispose();
            return strInfo;
        }

        /// <summary>
        /// 判断用户是否为当前登录用户的好友
        /// </summary>
        protected void IsFriends()
        {
            // For the owner, IsFriend keeps its default 0. GetRelation receives the viewer first
            // and the owner second.
            if (this.UserID != int.Parse(gUserID))//未登录状态或非当前访问者时执行
            {
                VelmeRia.BLL.User.Friend fri = new VelmeRia.BLL.User.Friend();
                IsFriend = fri.GetRelation(this.UserID, int.Parse(gUserID));
            }
        }
        /// <summary>
        /// 被圈的照片
        /// </summary>
        public String quanR()
        {
            // Reads a count from the "number" column of the selector 23 query, or "0" with no
            // rows, and wraps it in a list item linking to tphotos.aspx. The owner sees a
            // first-person label; visitors see one prefixed with userName, so userName must
            // already be loaded.
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 23);
            string num = "0";
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    num = dt.Rows[0]["number"].ToString();
                }
            }
            if (int.Parse(gUserID) == UserID)
            {
                num = "<li><a href=\"/user/album/tphotos.aspx?r=" + int.Parse(gUserID) + "\">我被圈的照片(" + num + ")</a></li>";
            }
            else
            {
                num = "<li><a href=\"/user/album/tphotos.aspx?r=" + gUserID + "\">" + userName + "被圈的照片(" + num + ")</a></li>";
            }
            return num;
        }
        /// <summary>
        /// 访问权限检查
        /// </summary>
        public bool CheckSpace(int Privacy)
        {
            // Maps a privacy level to yes or no for the current viewer. Level 0 admits anyone; 1
            // admits a friend (IsFriend 2) or anyone for whom sp.CheckSameNet with viewer and
            // owner returns true; 2 admits a friend or the owner; 3 admits only the owner. Any
            // other level returns false. It is used for whole sections with PrivacyInfo levels and
            // for single rows with a row's Privacy column.
            bool flag = false;
            switch (Privacy)
            {
                case 0:
                    flag = true;
                    break;
                case 1:
                    if (IsFriend == 2 || sp.CheckSameNet(this.UserID, int.Parse(gUserID)) == true)
                    {
                        flag = true;
                    }
                    break;
                case 2://好友
                    if (IsFriend == 2 || int.Parse(gUserID) == this.UserID)
                    {
                        flag = true;
                    }
                    break;
                case 3://仅自己
                    if (int.Parse(gUserID) == this.UserID)
                    {
                        flag = true;
                    }
                    break;
            }
            return flag;
        }
        internal static string JsArg(string s)
        {
            // Prepares a value for a single-quoted JavaScript string inside an HTML attribute.
            // Backslashes are doubled first, so the backslash added before each quote is not
            // doubled again: a'b\ becomes a\'b\\. Percent signs become %25 because a javascript:
            // URL is percent-decoded before it runs, turning %25 back into %. HTML-encoding comes
            // last to protect the attribute itself.
            return System.Web.HttpUtility.HtmlEncode(s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("%", "%25"));
        }
        /// <summary>
        /// 动作
        /// </summary>
        public string getDZ()
        {
            string DZ = string.Empty;
            string BookStype = string.Empty;
            // A visitor gets actions only if the owner's PrivacyLasso level admits them: the
            // tagged-photo link, a private-letter link, a greeting link, then one friend action
            // chosen by IsFriend. 0 adds an add-friend link, 3 a pending notice, 4 a link to
            // confirm requests; any other value, including 2, adds nothing. Refused visitors get a
            // plain privacy notice, and the owner gets the tagged-photo link plus an edit-profile
            // link.
            if (int.Parse(gUserID) != this.UserID)
            {
                PrivacyInfo p = us.GetPrivacy(int.Parse(gUserID));
                if (CheckSpace((int)p.PrivacyLasso))//访问权限检查
                {

                    DZ = quanR();
                    DZ += " <li><a href=\"/user/letter/writeletter.aspx?userid=" + gUserID + "\">发送私信</a></li>";
                    DZ += "<li><a href=\"javascript:Greet('" + gUserID + "','" + JsArg(userName) + "','" + Photo + "');\"  class=\"complexlink poke-send\">打招呼</a></li>";
                    if (IsFriend == 0)
                    {
                        DZ += "<li><a href=\"javascript:AddFrd(" + gUserID + ",'" + JsArg(userName) + "','" + Photo + "','" + "addok(" + gUserID + ")');\"  class=\"complexlink friend-add\" id=\"add_as_friend\">加为好友</a></li>";
                    }
                    else if (IsFriend == 3)
                    {
                        DZ += "<li>等待好友验证</li>";
                    }
                    else if (IsFriend == 4)
                    {
                        DZ += "<li><a href=\"/user/friend/frdconfirm.aspx\">处理好友请求</a></li>";
                    }
                }
                else
                {
                    DZ = "该好友已设置隐私！";
                }
            }
            else
            {
                DZ = quanR() + "<li><a href=\"/user/Space/UserBase.aspx\">编辑我的资料</a></li>";
            }
            return DZ;
        }
        #endregion

        #region - 个人信息 -

        /// <summary>
        /// 个人信息
        /// </summary>
        public string getUserFriend()
        {
            // Builds a standalone profile card for the owner. It re-queries the profile with
            // selector 0, reloads userName and Photo at size argument 2, and overwrites Province
            // with a parenthesised form: "X" becomes "(X)".
            string strHtml = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();

                    Photo = base.GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 2, (int)dt.Rows[0]["UserID"]);
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        Province = "(" + dt.Rows[0]["Province"].ToString() + ")";
                    }
                }
            }


            // With IsFriend 2 the result is a header with a size-1 picture and a notice. Otherwise
            // it is a card with letter, greeting and friend-list links, plus the friend action,
            // prompt and button chosen by IsFriend.
            if (IsFriend == 2)
            {
                strHtml = "<div id=\"header\"><p class=\"image\"><a href=\"/user/Space/?r=" + gUserID + "\">";
                strHtml += "<img src=\"" + base.GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 1, (int)dt.Rows[0]["UserID"]) + "\" alt=\"" + userName + "\" /></a></p>";
                strHtml += "<h2>" + userName + "的好友</h2><p class=\"actions\"><a href=\"/user/Space/?r=" + gUserID + "\">返回" + userName + "的空间</a></p>";
                strHtml += "</div><div class=\"msg-error\"><p>由于<%=userName%>的隐私设置，你不能访问<%=userName%>的空间。</p> </div>";
            }
            else if (IsFriend != 2)
            {
                string tishi = string.Empty;
                string Haoyou = string.Empty;
                strHtml += "<div id=\"wrap\"><div class=\"sect-content\"><ol class=\"il\"><li>";
                strHtml += "<div class=\"people\"><p class=\"image\"><a href=\"/user/Space/?r=" + gUserID + "\">";
                strHtml += "<img src=\"" + Photo + "\" alt=\"" + userName + "\" /></a></p>";
                strHtml += "<table class=\"info\"><caption>";
                strHtml += "<a href=\"/user/Space/default.aspx?r=" + gUserID + "\">" + userName + "</a> <span class=\"network\">" + Province + "</span></caption></table>";
                strHtml += "<ul class=\"actions\"><li><a href=\"/user/letter/writeletter.aspx?userid=" + gUserID + "\">发送私信</a></li>";
                strHtml += "<li><a href=\"javascript:Greet(" + gUserID + ",'" + JsArg(userName) + "','" + Photo + "')\" class=\"complexlink poke-send\">打招呼</a></li>";
                strHtml += "<li><a href=\"/user/friend/list.aspx?r=" + gUserID + "\">查看好友</a></li>";
                if (IsFriend == 0)
                {
                    strHtml += "<li><a href=\"javascript:AddFrd(" + gUserID + ",'" + JsArg(userName) + "','" + Photo + "','" + "addok(" + gUserID + ")');\" class=\"complexlink friend-add\">加为好友</a></li>";
                    tishi = "<h3 style=\"margin-bottom:.5em\">如果你想认识" + userName + "，可以添加为好友。</h3>";
                    // The button sits in an onclick attribute, so the name is
                    // JavaScript-string-encoded and then HTML-encoded, the same two layers JsArg
                    // applies in the href links.
                    Haoyou = "<input type=\"submit\" name=\"submit\" value=\"加为好友\" class=\"f-button\" onclick=\"javascript:AddFrd(" + gUserID + ",'" + Server.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(userName)) + "','" + Photo + "','" + "addok(" + gUserID + ")');\" />";
                }
                else if (IsFriend == 3)
                {
                    strHtml += "<li>等待好友验证</li>";
                    tishi = "<h3 style=\"margin-bottom:.5em\">已向" + userName + "发出好友请求，请等待验证。</h3>";
                }
                else if (IsFriend == 4)
                {
                    strHtml += "<li><a href=\"/user/friend/frdconfirm.aspx\">处理好友请求</a></li>";
                    tishi = "";
                }
                strHtml += " </ul></div></li></ol></div>";
                strHtml += "<div class=\"msg-system\" style=\"text-align:center;margin:0px 10px 0px 10px\">";
                strHtml += "" + tishi + "<p>加为好友后，就可以在首页第一时间看到" + userName + "上传的照片、发表的日志等。" + Haoyou + "</p>";
                strHtml += "</div></div>";
            }
            return strHtml;
        }

        /// <summary>
        /// 个人好友
        /// </summary>
        public string getFriendInfo()
        {
            // A visitor is refused with a notice when the owner's PrivacyFriends level does not
            // admit them, and FriendNum then stays 0.
            if (int.Parse(gUserID) != this.UserID)
            {
                PrivacyInfo p = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)p.PrivacyFriends))
                {
                    return "该好友已设置隐私！";
                }
            }
            string strHtml = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 1);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // FriendNum counts every returned row, but only the first six are rendered: 10
                    // rows give FriendNum 10 and six list items.
                    FriendNum = dt.Rows.Count;
                    int count = dt.Rows.Count;
                    if (count > 6)
                    {
                        count = 6;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        // Each rendered row's FilePath is overwritten with GetHeadImage for that
                        // friend's UserID and then used as the picture source.
                        dt.Rows[i]["FilePath"] = GetHeadImage(int.Parse(dt.Rows[i]["UserID"].ToString()));
                        strHtml = strHtml + "<li><a href=\"/user/space/?r=" + dt.Rows[i]["UserID"].ToString() + "\"><img src=\"" + dt.Rows[i]["FilePath"].ToString() + "\" style=\"width:45px;height:45px;\" alt=\"" + dt.Rows[i]["UserName"].ToString() + "\"/><span>" + dt.Rows[i]["UserName"].ToString() + "</span></a></li>";
                    }
                }
            }
            return strHtml;
        }

        /// <summary>
        /// 个人微博
        /// </summary>
        public string getBlogInfo()
        {
            PrivacyInfo p = null;
            // Same visitor gate as the friend list, using the PrivacyMiniBlog level.
            if (int.Parse(gUserID) != this.UserID)
            {
                p = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)p.PrivacyMiniBlog))
                {
                    return "该好友已设置隐私！";
                }
            }
            string strHtml = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 2);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // BlogNum counts every returned row, while at most the first three are
                    // rendered.
                    BlogNum = dt.Rows.Count;
                    dt.Columns.Add("Time", typeof(string));
                    int count = dt.Rows.Count;
                    if (count > 3)
                    {
                        count = 3;
                    }
                    string strT = "";
                    string strC = "";
                    for (int i = 0; i < count; i++)
                    {
                        // splitImgAndText fills strT and strC from the post. strC is cut to 20
                        // characters and HTML-encoded, and strT is appended as returned.
                        Input.splitImgAndText(dt.Rows[i]["Content"].ToString(), ref strT, ref strC);
                        if (strC.Length > 20)
                        {
                            strC = strC.Substring(0, 20);
                        }
                        dt.Rows[i]["Content"] = Server.HtmlEncode(strC) + strT;
                        // Each item is wrapped in a q element with id x_ plus the row ID, followed
                        // by a script that passes that id to ajControl.smallInnerImg with 24 and
                        // 24.
                        dt.Rows[i]["Content"] = "<q id=\"x_" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + dt.Rows[i]["ID"].ToString() + "\",24,24);</script>";
                        dt.Rows[i]["Time"] = Public.getTimeSpan(Convert.ToDateTime(dt.Rows[i]["PostTime"].ToString()));
                        strHtml = strHtml + "<li>" + dt.Rows[i]["Content"].ToString() + "<a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + dt.Rows[i]["ID"].ToString() + "#re_" + dt.Rows[i]["ID"].ToString() + "\">回复</a>  <span>" + dt.Rows[i]["Time"].ToString() + "</span></li>";
                        // The first rendered row also becomes LastMini, without its time span, for
                        // the {LastMini} label.
                        if (i == 0)
                        {
                            LastMini = dt.Rows[i]["Content"].ToString() + "<a id=\"addcomment-343935\" class=\"flatcmt-get\" href=\"/user/miniblog/Recentmini.aspx?mid=" + dt.Rows[i]["ID"].ToString() + "#re_" + dt.Rows[i]["ID"].ToString() + "\">回复</a>";
                        }
                    }
                }
            }
            return strHtml;
        }
        /// <summary>
        /// 分享
        /// </summary>
        /// <returns></returns>
        public string getShareInfo()
        {
            PrivacyInfo p = null;
            if (int.Parse(gUserID) != this.UserID)
            {
                // Visitor gate on the owner's PrivacyShare level.
                p = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)p.PrivacyShare))
                {
                    return "好友已设置隐私！";
                }
            }
            string strHTML = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 3);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    int tp = 0;
                    // ShareCount comes from the Num column of the first row, not from the row
                    // count. Every returned row is then walked with no cap.
                    ShareCount = Convert.ToInt32(dt.Rows[0]["Num"].ToString());
                    dt.Columns.Add("Css", typeof(string));
                    dt.Columns.Add("Time", typeof(string));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bool fg = false;
                        // A visitor sees a row only if sp.CheckPar, given the row's Privacy, the
                        // owner and the viewer, returns true; the owner sees every row. Refused
                        // rows add a plain notice with no list item around it.
                        if (int.Parse(gUserID) != this.UserID)
                        {
                            if (sp.CheckPar(int.Parse(dt.Rows[i]["Privacy"].ToString()), int.Parse(gUserID), this.UserID))
                            {
                                fg = true;
                            }
                        }
                        if (fg || int.Parse(gUserID) == this.UserID)
                        {
                            tp = int.Parse(dt.Rows[i]["ShareType"].ToString());
                            switch (tp)
                            {
                                case 1:
                                    dt.Rows[i]["Css"] = "share-type-blog";
                                    break;
                                case 2:
                                    dt.Rows[i]["Css"] = "share-type-photo";
                                    break;
                                case 3:
                                    dt.Rows[i]["Css"] = "share-type-album";
                                    break;
                                case 4: //视频分享
                                    dt.Rows[i]["Css"] = "share-type-blog";
                                    break;
                                default:
                                    break;
                            }
                            // Titles longer than 8 characters are cut to 8 and get "...". Each
                            // item links to the owner's share index rather than to the shared
                            // item.
                            if (dt.Rows[i]["Title"].ToString().Length > 8)
                            {
                                dt.Rows[i]["Title"] = dt.Rows[i]["Title"].ToString().Substring(0, 8) + "...";
                            }
                            dt.Rows[i]["Time"] = Public.getTimeSpan(Convert.ToDateTime(dt.Rows[i]["PostTime"].ToString()));
                            strHTML += "<li class=\"list1\"><a href=\"/user/share/index.aspx?r=" + gUserID + "\">" + dt.Rows[i]["Title"].ToString() + "</a>" +
                            dt.Rows[i]["Time"].ToString() + "</li>";
                        }
                        else
                        {
                            strHTML += "此条分享好友已设置隐私！";
                        }
                    }
                }
            }
            return strHTML;
        }
        /// <summary>
        /// 电影
        /// </summary>
        public string getMovieInfo()
        {
            PrivacyInfo p = null;
            if (int.Parse(gUserID) != this.UserID)
            {
                // Visitor gate on the owner's PrivacyMovies level.
                p = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)p.PrivacyMovies))
                {
                    return "该好友已设置隐私！";
                }
            }
            string strHTML = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 5);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    VelmeRia.BLL.User.Movie mo = new VelmeRia.BLL.User.Movie();
                    // MovieCount counts every row. The first three are rendered, each with an
                    // extra GetMovieInfo lookup by MovieID for the poster path.
                    MovieCount = dt.Rows.Count;
                    dt.Columns.Add("Type", typeof(string));
                    int count = dt.Rows.Count;
                    if (count > 3)
                    {
                        count = 3;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        MovieInfo m = mo.GetMovieInfo(int.Parse(dt.Rows[i]["MovieID"].ToString()));
                        // Title and Comment are HTML-encoded. The poster links to movie.aspx and
                        // the title to mymovie.aspx, both by MovieID.
                        strHTML += "<li><dl><dt><a  href=\"/user/Movie/movie.aspx?ID=" + dt.Rows[i]["MovieID"].ToString() + "\"><img src=\"" + m.PosterFile + "\" alt=\"" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\" align=\"left\"/></a></dt>";
                        strHTML += "<dd><p class=\"name\"><a href=\"/user/Movie/mymovie.aspx?ID=" + dt.Rows[i]["MovieID"].ToString() + "\">" + Server.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</a> " + getCSS(dt.Rows[i]["Score"].ToString()) + "</p>";
                        strHTML += "<p class=\"film_con\">" + Server.HtmlEncode(dt.Rows[i]["Comment"].ToString()) + "</p></dd></dl></li>";
                    }
                }
            }
            return strHTML;
        }
        protected string getCSS(object type)
        {
            string str = "";
            // Maps a Score value to a rating span: -1 and 0 get their own classes, and 1 to 5 get
            // a star class carrying that number. Any other value, including an empty one, gives an
            // empty string.
            switch (type.ToString())
            {
                case "-1":
                    str = "<span class=\"movie-notinterested\"></span>";
                    break;
                case "0":
                    str = "<span class=\"movie-wannasee\"></span>";
                    break;
                case "1":
                    str = "<span class=\"rate-star rate-star1\"></span>";
                    break;
                case "2":
                    str = "<span class=\"rate-star rate-star2\"></span>";
                    break;
                case "3":
                    str = "<span class=\"rate-star rate-star3\"></span>";
                    break;
                case "4":
                    str = "<span class=\"rate-star rate-star4\"></span>";
                    break;
                case "5":
                    str = "<span class=\"rate-star rate-star5\"></span>";
                    break;
            }
            return str;
        }
        /// <summary>
        /// 小组
        /// </summary>
        public string getGroupInfo()
        {
            PrivacyInfo p = null;
            if (int.Parse(gUserID) != this.UserID)
            {
                // Visitor gate on the owner's PrivacyGroup level.
                p = us.GetPrivacy(int.Parse(gUserID));
                if (!CheckSpace((int)p.PrivacyGroup))
                {
                    return "该好友已设置隐私！";
                }
            }
            string strHTML = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 4);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // GroupCount counts every row, and at most six are rendered as comma-separated
                    // links in one paragraph. The comma is left off the last rendered link, so
                    // eight groups give six links with five commas.
                    GroupCount = dt.Rows.Count;
                    int count = dt.Rows.Count;
                    if (count > 6)
                    {
                        count = 6;
                    }
                    strHTML += "<p class=\"qunzu\">";
                    for (int i = 0; i < count; i++)
                    {
                        if (i + 1 != count)
                        {
                            strHTML += "<a href=\"/user/Group/group.aspx?GroupID=" + dt.Rows[i]["GroupID"].ToString() + "\">" + dt.Rows[i]["GroupName"].ToString() + "</a>,";
                        }
                        else
                        {
                            strHTML += "<a href=\"/user/Group/group.aspx?GroupID=" + dt.Rows[i]["GroupID"].ToString() + "\">" + dt.Rows[i]["GroupName"].ToString() + "</a>";
                        }
                    }
                    strHTML += "</p>";
                }
            }
            return strHTML;
        }
        /// <summary>
        /// 相册
        /// </summary>
        public string getAlbumInfo()
        {
            // There is no section-level gate here. Instead, each rendered album is checked with
            // CheckSpace against its own Privacy column.
            string strHTML = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 6);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
                    // AlbumListCount counts all albums, hidden ones included. The two-row cap
                    // applies before the privacy test, so if the first album is refused, at most
                    // one is shown even when later albums would be visible.
                    AlbumListCount = dt.Rows.Count;
                    dt.Columns.Add("FilePath", typeof(string));
                    dt.Columns.Add("Time", typeof(string));
                    int count = dt.Rows.Count;
                    if (count > 2)
                    {
                        count = 2;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        bool fg = false;
                        if (int.Parse(gUserID) != this.UserID)
                        {
                            if (CheckSpace(int.Parse(dt.Rows[i]["Privacy"].ToString())))
                            {
                                fg = true;
                            }
                        }
                        if (fg || int.Parse(gUserID) == this.UserID)
                        {
                            // The cover comes from ab.CoverPath for the album ID, passed through
                            // GetSmallPic with size argument 1.
                            dt.Rows[i]["FilePath"] = base.GetSmallPic(ab.CoverPath(int.Parse(dt.Rows[i]["AlbumID"].ToString())), 1);//含配置图片类型
                            // Time stays empty when LastUploadTime is blank, which leaves an empty
                            // span in the output.
                            if (dt.Rows[i]["LastUploadTime"].ToString() != "")
                            {
                                dt.Rows[i]["Time"] = "更新于 " + Public.getTimeSpan(Convert.ToDateTime(dt.Rows[i]["LastUploadTime"].ToString()));
                            }
                            strHTML += "<dl class=\"xc_content\">";
                            strHTML += "<dt><a href=\"/user/Album/AlbumView.aspx?r[0]=" + gUserID + "&r[1]=" + dt.Rows[i]["AlbumID"].ToString() + "\"><img src=\"" + dt.Rows[i]["FilePath"].ToString() + "\" /></a></dt>";
                            strHTML += "<dd><p><a href=\"/user/Album/AlbumView.aspx?r[0]=" + gUserID + "&r[1]=" + dt.Rows[i]["AlbumID"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a></p>";
                            strHTML += "<p><span>" + dt.Rows[i]["ImagesCount"].ToString() + " 张照片</span></p>";
                            strHTML += "<p><span>" + dt.Rows[i]["Time"].ToString() + "</span></p></dd></dl>";
                        }
                    }
                }
            }
            return strHTML;
        }
        /// <summary>
        /// 日志
        /// </summary>
        public string getRssInfo()
        {
            // No section gate: each of at most three posts is checked with CheckSpace on its own
            // Privacy. Row index 0, when visible, becomes a featured block with title, excerpt and
            // footer; rows 1 and 2 become one-line entries appended after it. If row 0 is refused,
            // there is no featured block.
            string strHTML = string.Empty, strHTMLs = string.Empty;
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 8);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // BlogCount counts every returned post, hidden ones included.
                    BlogCount = dt.Rows.Count;
                    dt.Columns.Add("Time", typeof(string));
                    dt.Columns.Add("Comment", typeof(string));
                    int count = dt.Rows.Count;
                    if (count > 3)
                    {
                        count = 3;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        bool fg = false;
                        if (int.Parse(gUserID) != this.UserID)
                        {
                            if (CheckSpace(int.Parse(dt.Rows[i]["Privacy"].ToString())))
                            {
                                fg = true;
                            }
                        }
                        if (fg || int.Parse(gUserID) == this.UserID)
                        {
                            dt.Rows[i]["PicPath"] = VelmeRia.Config.PicConfig.BlogOrigDir + dt.Rows[i]["PicPath"].ToString();//含配置图片类型
                            dt.Rows[i]["Time"] = Public.getTimeSpan(Convert.ToDateTime(dt.Rows[i]["LastModTime"].ToString()));
                            // A Comments value of "0" shows a no-comments text; otherwise the text
                            // is a link to the article's comment list carrying the count.
                            if (dt.Rows[i]["Comments"].ToString() == "0")
                            {
                                dt.Rows[i]["Comment"] = "没有评论";
                            }
                            else
                            {
                                dt.Rows[i]["Comment"] = "<a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "#blog-cmtlist\">" + dt.Rows[i]["Comments"].ToString() + "&nbsp;个评论</a>";
                            }
                            if (i == 0)
                            {
                                // The excerpt is filtered by FilterLogHTML and trimmed before the
                                // 50-character cut, so the cut counts filtered text.
                                dt.Rows[i]["Content"] = Input.FilterLogHTML(dt.Rows[i]["Content"].ToString()).Trim();
                                if (dt.Rows[i]["Content"].ToString().Length > 50)
                                {
                                    dt.Rows[i]["Content"] = dt.Rows[i]["Content"].ToString().Substring(0, 50);
                                }
                                strHTML = "<p><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a></p>";
                                strHTML += "<p id=\"b_" + dt.Rows[i]["ID"].ToString() + "\" class=\"diary_con\">" + dt.Rows[i]["Content"].ToString() + "<script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + dt.Rows[i]["ID"].ToString() + "\",24,24);</script></q>";
                                strHTML += "<p><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">阅读全文</a>|<span class=\"time\">" + dt.Rows[i]["Time"].ToString() + "</span>|" + dt.Rows[i]["Comment"].ToString() + "</p>";
                            }
                            else
                            {
                                strHTMLs = strHTMLs + "<p><strong><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a></strong>";
                                strHTMLs += "<span class=\"pipe\">|</span><span class=\"time\">" + dt.Rows[i]["Time"].ToString() + "</span>";
                                strHTMLs = strHTMLs + "<span class=\"pipe\">|</span><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "#blog-cmtlist\">" + dt.Rows[i]["Comment"].ToString() + "</a></p>";
                            }
                        }
                    }
                }
            }
            // The result always ends with </ul>, even when no rows were found, so with no posts
            // the label becomes just that tag.
            return (strHTML + strHTMLs + "</ul>");
        }
        #endregion

        #region - 个人资料 -

        /// <summary>
        /// 工作经历
        /// </summary>
        public string getCareerInfo()
        {
            string strHTML = "";
            // Work history: a caption row, with an edit link for the owner, then one table row per
            // job with a company search link, a time span and Description.
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 9);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dt.Columns.Add("Career", typeof(string));
                    dt.Columns.Add("Time", typeof(string));
                    dt.Columns.Add("Temp", typeof(string));
                    if (int.Parse(gUserID) == UserID)
                    {
                        strHTML += "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserCareer.aspx?cr=\">(编辑)</a>工作信息</td></tr>";
                    }
                    else
                    {
                        strHTML += "<tr><td colspan=\"2\" class=\"cap\">工作信息</td></tr>";
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The label cell reads row 0's Career column, which is rewritten on every
                        // pass: "公司:" on the first pass and empty afterwards. Only the first job
                        // is therefore labelled.
                        if (i == 0)
                        {
                            dt.Rows[0]["Career"] = "公司:";
                        }
                        else
                        {
                            dt.Rows[0]["Career"] = "";
                        }
                        // A join year or month that is empty or 0 shows no span. A missing leave
                        // date shows join-to-now; otherwise both dates show, so join 2008/3 and
                        // leave 2011/7 give "(2008-3  -  2011-7)".
                        if (dt.Rows[i]["JoinYear"].ToString() == "" || dt.Rows[i]["JoinMonth"].ToString() == "" || dt.Rows[i]["JoinYear"].ToString() == "0" || dt.Rows[i]["JoinMonth"].ToString() == "0")
                        {
                            dt.Rows[i]["Time"] = "";
                        }
                        else
                        {
                            if (dt.Rows[i]["LeaveYear"].ToString() == "" || dt.Rows[i]["LeaveMonth"].ToString() == "" || dt.Rows[i]["LeaveYear"].ToString() == "0" || dt.Rows[i]["LeaveMonth"].ToString() == "0")
                            {
                                dt.Rows[i]["Time"] = "(" + dt.Rows[i]["JoinYear"].ToString() + "-" + dt.Rows[i]["JoinMonth"].ToString() + "  -  现在)";
                            }
                            else
                            {
                                dt.Rows[i]["Time"] = "(" + dt.Rows[i]["JoinYear"].ToString() + "-" + dt.Rows[i]["JoinMonth"].ToString() + "  -  " + dt.Rows[i]["LeaveYear"].ToString() + "-" + dt.Rows[i]["LeaveMonth"].ToString() + ")";
                            }
                        }
                        // The company name is URL-encoded with Input.URLEncode for the search
                        // link's r[1] value.
                        strHTML += "<tr><td class=\"infoname\">" + dt.Rows[0]["Career"].ToString() + "</td><td><a href=\"/user/Space/Search.aspx?r[0]=Company&r[1]=" + Input.URLEncode(dt.Rows[i]["Company"].ToString()) + "\">" + dt.Rows[i]["Company"].ToString() +
                            "</a>" + dt.Rows[i]["Time"].ToString() + "<span>" + dt.Rows[i]["Description"].ToString() + "</span></td></tr>";
                    }
                }
            }
            return strHTML;
        }

        /// <summary>
        /// 教育经历
        /// </summary>
        public string getShoolInfo()
        {
            string strHTML = "";
            // Rows are sorted into five text buckets by DegreeID 1 to 5, and rows with any other
            // DegreeID are dropped. Each entry is the school name, a dash, the Name column and an
            // enrolment-year suffix unless MatriculationYear is "0".
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 10);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    int SchoolType = 0;
                    string czInfo = "";
                    string gzInfo = "";
                    string dxInfo = "";
                    string yjsInfo = "";
                    string bsInfo = "";
                    string yearinfo = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        yearinfo = "";
                        SchoolType = int.Parse(dt.Rows[i]["DegreeID"].ToString());
                        if (dt.Rows[i]["MatriculationYear"].ToString() != "0")
                        {
                            yearinfo = "(" + dt.Rows[i]["MatriculationYear"].ToString() + " 年入学)";
                        }
                        switch (SchoolType)
                        {
                            case 1:
                                czInfo += dt.Rows[i]["SchoolName"].ToString() + " - " + dt.Rows[i]["Name"].ToString() + "" + yearinfo + "<br/>";
                                break;
                            case 2:
                                gzInfo += dt.Rows[i]["SchoolName"].ToString() + " - " + dt.Rows[i]["Name"].ToString() + "" + yearinfo + "<br/>";
                                break;
                            case 3:
                                dxInfo += dt.Rows[i]["SchoolName"].ToString() + " - " + dt.Rows[i]["Name"].ToString() + "" + yearinfo + "<br/>";
                                break;
                            case 4:
                                yjsInfo += dt.Rows[i]["SchoolName"].ToString() + " - " + dt.Rows[i]["Name"].ToString() + "" + yearinfo + "<br/>";
                                break;
                            case 5:
                                bsInfo += dt.Rows[i]["SchoolName"].ToString() + " - " + dt.Rows[i]["Name"].ToString() + "" + yearinfo + "<br/>";
                                break;
                        }
                    }
                    // Buckets are emitted in a fixed order, junior high through doctorate,
                    // whatever the row order. The caption is prepended only when at least one
                    // bucket has text.
                    if (czInfo != "")
                    {
                        strHTML += "<tr><td class=\"infoname\">初中：</td><td>" + czInfo + "</td></tr>";
                    }
                    if (gzInfo != "")
                    {
                        strHTML += "<tr><td class=\"infoname\">高中：</td><td>" + gzInfo + "</td></tr>";
                    }
                    if (dxInfo != "")
                    {
                        strHTML += "<tr><td class=\"infoname\">大学：</td><td>" + dxInfo + "</td></tr>";
                    }
                    if (yjsInfo != "")
                    {
                        strHTML += "<tr><td class=\"infoname\">研究生：</td><td>" + yjsInfo + "</td></tr>";
                    }
                    if (bsInfo != "")
                    {
                        strHTML += "<tr><td class=\"infoname\">博士：</td><td>" + bsInfo + "</td></tr>";
                    }
                    if (strHTML != "")
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            strHTML = "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/EducationInfo.aspx?cr=\">(编辑)</a>学校信息</td></tr>" + strHTML;
                        }
                        else
                        {
                            strHTML = "<tr><td colspan=\"2\" class=\"cap\">学校信息</td></tr>" + strHTML;
                        }
                    }
                }
            }
            return strHTML;
        }

        /// <summary>
        /// 联系方式
        /// </summary>
        public string getLXInfo()
        {
            string strHTML = string.Empty;
            // Contact and preference rows come from the first row of selector 11. Visibility of
            // each contact field comes from the privacy levels in UserBasicInfo.
            DataTable dt = sp.getUserInfo(int.Parse(gUserID), 11);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dt.Columns.Add("Career", typeof(string));
                    dt.Columns.Add("Contact", typeof(string));

                    string strContact = string.Empty;//联系信息
                    string strPreferences = string.Empty;//个人爱好

                    UserBasicInfo m = us.GetUserBasic(int.Parse(gUserID));
                    // Contact values are HTML-encoded here because ChecPrivacy inserts flag-true
                    // content unchanged.
                    strContact += ChecPrivacy(m.EmailPrivacy, Server.HtmlEncode(dt.Rows[0]["Email"].ToString()), "Email", true, "");
                    strContact += ChecPrivacy(m.MSNPrivacy, Server.HtmlEncode(dt.Rows[0]["MSN"].ToString()), "MSN", true, "");
                    strContact += ChecPrivacy(m.GTalkPrivacy, Server.HtmlEncode(dt.Rows[0]["GTalk"].ToString()), "GTalk", true, "");
                    strContact += ChecPrivacy(m.QQPrivacy, Server.HtmlEncode(dt.Rows[0]["QQ"].ToString()), "QQ", true, "");
                    strContact += ChecPrivacy(m.SkypePrivacy, Server.HtmlEncode(dt.Rows[0]["Skype"].ToString()), "Skype", true, "");
                    strContact += ChecPrivacy(m.MobilePrivacy, Server.HtmlEncode(dt.Rows[0]["Mobile"].ToString()), "手机", true, "");
                    strContact += ChecPrivacy(m.TelPrivacy, Server.HtmlEncode(dt.Rows[0]["Tel"].ToString()), "电话", true, "");
                    strContact += ChecPrivacy(m.AddrPrivacy, Server.HtmlEncode(dt.Rows[0]["Addr"].ToString()), "住址", true, "");
                    if (dt.Rows[0]["WebSite"].ToString().Trim() != "")
                    {
                        // The website is linked through IndexSpace.WebSiteLink and is offered only
                        // when it is non-blank.
                        strContact += ChecPrivacy(m.WebSitePrivacy, IndexSpace.WebSiteLink(dt.Rows[0]["WebSite"].ToString().Trim()), "个人网址", true, "");
                    }

                    // Preferences pass level 0 and flag false, so ChecPrivacy shows them to anyone
                    // and turns comma lists into search links keyed by the last argument.
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["Favourite"].ToString(), "兴趣爱好", false, "Favourite");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavMusics"].ToString(), "喜欢的音乐", false, "FavMusics");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavMovies"].ToString(), "喜欢的电影", false, "FavMovies");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavCartoons"].ToString(), "喜欢的动漫", false, "FavCartoons");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavGames"].ToString(), "喜欢的游戏", false, "FavGames");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavSports"].ToString(), "喜欢的运动", false, "FavSports");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavBooks"].ToString(), "喜欢的书", false, "FavBooks");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["AppreciateMen"].ToString(), "欣赏的人", false, "AppreciateMen");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["FavAdages"].ToString(), "喜欢的格言", false, "FavAdages");
                    strPreferences += ChecPrivacy(0, dt.Rows[0]["Presentation"].ToString(), "自述", false, "Presentation");
                    // Each group gets a caption only when it produced rows; the owner's captions
                    // carry an edit link.
                    if (strContact != string.Empty)
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            strHTML += "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserContact.aspx?cr=\">(编辑)</a>联系信息</td></tr>";
                        }
                        else
                        {
                            strHTML += "<tr><td colspan=\"2\" class=\"cap\">联系信息</td></tr>";
                        }
                        strHTML += strContact;
                    }
                    if (strPreferences != string.Empty)
                    {
                        if (int.Parse(gUserID) == UserID)
                        {
                            strHTML = strHTML + "<tr><td colspan=\"2\" class=\"cap\"><a href=\"/user/Space/UserLove.aspx?cr=\">(编辑)</a>个人爱好</td></tr>";
                        }
                        else
                        {
                            strHTML += "<tr><td colspan=\"2\" class=\"cap\">个人爱好</td></tr>";
                        }
                        strHTML += strPreferences;
                    }
                }
            }
            return strHTML;
        }
        public string ChecPrivacy(int IPrivacy, string Content, string title, bool flag, string hrefTitle)
        {
            string reStr = "";
            // Returns one table row or an empty string, and blank content gives nothing. With flag
            // true, the level follows the same rules as CheckSpace, content goes in unchanged, and
            // an unknown level gives nothing. With flag false, content is split on commas, and
            // each non-blank piece becomes an encoded search link with hrefTitle as r[0], so
            // "a,,b" gives two links.
            if (Content.Trim() != "" && Content != null)
            {
                if (flag)
                {
                    switch (IPrivacy)
                    {
                        case 0://公开
                            reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            break;
                        case 1:
                            if (IsFriend == 2 || sp.CheckSameNet(this.UserID, int.Parse(gUserID)) == true)
                            {
                                reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                        case 2:
                            if (IsFriend == 2 || int.Parse(gUserID) == this.UserID)
                            {
                                reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                        case 3://仅自己可见
                            if (int.Parse(gUserID) == this.UserID)
                            {
                                reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Content + "</td></tr>";
                            }
                            break;
                    }
                }
                else
                {
                    reStr = "";
                    // Which form is used depends on the display title: these two titles keep the
                    // whole text, HTML-encoded. Renaming either title in getLXInfo would switch it
                    // to the comma-link form.
                    if (title == "喜欢的格言" || title == "自述")
                    {
                        reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + Server.HtmlEncode(Content) + "</td></tr>";
                    }
                    else
                    {
                        String[] arr = Content.Split(',');
                        String temp = "";
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if (arr[i].ToString().Trim() != "")
                            {
                                temp += "<a href=\"/user/Space/Search.aspx?r[0]=" + hrefTitle + "&r[1]=" + Input.URLEncode(arr[i].ToString()) + "\">" + Server.HtmlEncode(arr[i].ToString()) + "</a>  ";
                            }
                        }
                        reStr = "<tr><td class=\"infoname\">" + title + "：</td><td>" + temp + "</td></tr>";
                    }
                }
            }
            return reStr;
        }
        #endregion

        /// <summary>
        /// 留言
        /// </summary>
        /// <returns></returns>
        public string getMsgInfo()
        {
            string strHtml = string.Empty;
            // Unlike the other builders, this gate also applies to the owner. Levels 2 and 3 admit
            // the owner by ID, level 0 admits anyone, and level 1 admits only through IsFriend or
            // CheckSameNet. A refused viewer gets an empty string rather than a notice.
            PrivacyInfo p = us.GetPrivacy(int.Parse(gUserID));
            if (CheckSpace((int)p.PrivacyLeaveWord))
            {
                VelmeRia.Web.Inc.Ajax.LeaveWord lw = new VelmeRia.Web.Inc.Ajax.LeaveWord();
                // LeaveWord.getLeaveWord receives the owner, the viewer and IsFriend, plus a final
                // true passed as given.
                strHtml = lw.getLeaveWord(int.Parse(gUserID), this.UserID, IsFriend, true);
            }
            return strHtml;
        }

        #region {DeleteFriend}  删除好友
        /// <summary>
        /// 删除好友
        /// </summary>
        /// <returns></returns>
        public string DeShareFriend(bool fg)
        {
            string QLink = string.Empty;
            // fg picks the link. true gives a DelFriend link only for a friend (IsFriend 2); false
            // always gives a ShowShareDiv share link with the owner ID, the JsArg-escaped name and
            // the viewer ID.
            if (fg)
            {
                if (IsFriend == 2)
                {
                    QLink += "<a href=\"javaScript:DelFriend(" + gUserID + ");\">删除好友</a>";
                }
            }
            else
            {
                QLink += "<a href=\"javascript:ShowShareDiv(6," + gUserID + ",'" + JsArg(userName) + "','','','" + UserID + "');\"  class=\"rightlink\">分享</a>";
            }
            return QLink;
        }
        #endregion
        /// <summary>
        /// 访客&&留言数量
        /// </summary>
        public string getLeaveNum(bool fg)
        {
            string Num = string.Empty;
            DataTable dt = null;
            // fg true counts the rows of selector 12 and false counts selector 13.
            if (fg)
            {
                dt = sp.getUserInfo(int.Parse(gUserID), 12);
            }
            else
            {
                dt = sp.getUserInfo(int.Parse(gUserID), 13);
            }
            // The count is the number of returned rows as a string. A null table or no rows gives
            // an empty string, not "0".
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    Num = dt.Rows.Count.ToString();
                }
            }
            return Num;
        }
    }
}
