/*
 * Builds a member's personal space page on the first request. It works out whose space to show,
 * sends some accounts to another space page, then fills public fields, repeaters and HTML controls
 * one section at a time. Each loader fetches a DataTable through sp.getUserInfo with a selector
 * number, turns some rows into display columns or HTML strings, and binds them. A visitor's view
 * is gated by CheckSpace, which reads the shared fields myid, UserID and IsFriend, so AddFriend
 * must set IsFriend before any gate runs. On every request, postbacks included, a posted DelFriend
 * form is handled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.Inc.Ajax;

namespace VelmeRia.Web.user.Space
{
    public partial class IndexSpace :BasePage
    {

        #region 部件定义
        /// <summary>
        /// Helper objects shared by the loaders below; every DataTable on this page comes from
        /// sp.getUserInfo, chosen by its second argument.
        /// </summary>
        private VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        private VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        private VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
        private UserIndex uIndex = new UserIndex();
        private User us = new User();
        private Friend frd = new Friend();
        #endregion

        /// <summary>
        /// Output fields filled by the loaders. A section skipped by a privacy gate leaves its
        /// field at these defaults, so FriendNum, for example, stays 0.
        /// </summary>
        public string userName = "";
        public string Photo = "";
        public string Rss="";
        public string Shool="";
        public int FriendNum=0;
        public int BlogNum=0;
        public int ShareNum=0;
        public int GroupNum=0;
        public int MovieNum=0;
        public int PhotoNum=0;
        public int RssNum=0;
        public int LogNum=0;
        public string Province="";
        public string Number = "";
        /// <summary>
        /// The id of the space being shown. Comparing it with UserID tells the owner's view from a
        /// visitor's in every gate.
        /// </summary>
        public int myid=0;
        /// <summary>
        /// Set from frd.GetRelation only for visitors and stays 0 for the owner. The gates compare
        /// it with 2.
        /// </summary>
        public int IsFriend = 0;
        /// <summary>
        /// Set true by the career or school loaders when they find rows, or by getLXInfo when both
        /// its strings are non-empty; nothing here sets it back to false.
        /// </summary>
        public bool flag=false;
        public string Strhref = "";
        public string Career = "";  //职业信息
        public string Contact = ""; //联系方式
        public string photosmall = ""; //小头像
        public string ff = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading happens only on the first request; a postback reaches only the DelFriend
            // handling at the end.
            if (!IsPostBack)
            {
                #region 用户判断

                //判断是否直接查看自己
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim()!=String.Empty)
                {
                    myid = Int32.Parse(Request.QueryString["r"]);
                }
                else
                {
                    myid = this.UserID;
                }

                // An id that CheckUser rejects falls back to the current UserID, so the viewer's
                // own space is shown instead.
                if (!us.CheckUser(myid))
                {
                    myid = this.UserID;
                }

                //判断用户性质
                int Kid = us.GetKid(myid);
                // Any non-zero Kid redirects to bookspace.aspx for the same id, and Response.End
                // stops the request, so none of the loading below runs.
                if (Kid != 0)
                {
                    Response.Redirect("/user/space/bookspace.aspx?r=" + myid);
                    Response.End();
                }

                #endregion

                // Must run before the privacy gates, because CheckSpace and ChecPrivacy read
                // IsFriend and only AddFriend sets it.
                AddFriend();

                // Visitor path: each section loads only when its level in the owner's PrivacyInfo
                // passes CheckSpace.
                if (UserID != myid)
                {
                    PrivacyInfo pinfo=us.GetPrivacy(myid);

                    // When the whole space fails the gate, txtSpace is set to "false" and only the
                    // brief profile from getUserFriend loads; no other section runs.
                    if (!CheckSpace((int)pinfo.PrivacySpace))
                    {
                        txtSpace.Value = "false";
                        getUserFriend();
                    }
                    else
                    {
                        // getUserInfo runs first because it sets userName and Province, which the
                        // tagged-photo link below and getLogInfo read later.
                        getUserInfo(myid);

                        // The education level gates both career and school, the two loaders that
                        // set flag when they find rows.
                        if (CheckSpace((int)pinfo.PrivacyEducate))
                        {
                            getCareerInfo(myid);
                            getShoolInfo(myid);
                        }

                        if (CheckSpace((int)pinfo.PrivacyLasso))
                        {
                            // Number starts as "0" and takes the number column of the first row
                            // when one exists. It is then wrapped in a list item that links to
                            // tphotos.aspx, so a value of 4 gives link text ending in "(4)".
                            DataTable dt = sp.getUserInfo(myid, 23);
                            Number = "0";
                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    Number = dt.Rows[0]["number"].ToString();
                                }
                            }
                            Number = "<li><a href=\"/user/album/tphotos.aspx?r="+myid+"\">"+HttpUtility.HtmlEncode(userName)+"被圈的照片("+Number+")</a></li>";
                        }
                        if (CheckSpace((int)pinfo.PrivacyFriends))
                        {
                            getFriendInfo(myid);
                        }

                        if (CheckSpace((int)pinfo.PrivacyShare))
                        {
                            getShareInfo(myid);
                        }

                        if (CheckSpace((int)pinfo.PrivacyMiniBlog))
                        {
                            getBlogInfo(myid);
                        }

                        if (CheckSpace((int)pinfo.PrivacyMovies))
                        {
                            getMovieInfo(myid);
                        }

                        // A denied leave-word level sets txtMsg to "false" instead of loading the
                        // messages.
                        if (!CheckSpace((int)pinfo.PrivacyLeaveWord))
                        {
                            txtMsg.Value = "false";
                        }
                        else
                        {
                            getMsgInfo(myid);
                        }

                        if (CheckSpace((int)pinfo.PrivacyGroup))
                        {
                            getGroupInfo(myid);
                        }

                        // These run without a section gate. getPhotoInfo and getRssInfo check each
                        // row's own Privacy value, and getLXInfo checks each field through
                        // ChecPrivacy.
                        getPhotoInfo(myid);
                        getRssInfo(myid);
                        getLXInfo(myid);
                        getLogInfo(myid);
                    }
                }
                else
                {
                    // Owner path: the same tagged-photo count with a first-person label, then
                    // every section with no gates. getUserInfo still runs before getLogInfo, so
                    // userName and Province are set in time.
                    DataTable dt = sp.getUserInfo(myid, 23);
                    Number = "0";
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            Number = dt.Rows[0]["number"].ToString();
                        }
                    }
                    Number = "<li><a href=\"/user/album/tphotos.aspx?r=" + myid + "\">我被圈的照片(" + Number + ")</a></li>";
                    getUserInfo(myid);
                    getPhotoInfo(myid);
                    getRssInfo(myid);
                    getLXInfo(myid);
                    getLogInfo(myid);
                    getCareerInfo(myid);
                    getShoolInfo(myid);
                    getFriendInfo(myid);
                    getShareInfo(myid);
                    getBlogInfo(myid);
                    getMovieInfo(myid);
                    getMsgInfo(myid);
                    getGroupInfo(myid);
                }
            }
            // A posted Type of DelFriend calls Diffidation with the current UserID and the posted
            // FriendID, and a result of 1 redirects to searchnone.aspx.
            try
            {
                string mode = Request.Form["Type"];
                if (mode == "DelFriend")
                {
                Friend frd=new Friend();
                if(frd.Diffidation(this.UserID,Int32.Parse(Request.Form["FriendID"]))==1)
                { Response.Redirect("/user/friend/searchnone.aspx?r="+myid); }
                }
            }
            catch { }	
        }
        
      
        #region 获取用户资料
        
        /// <summary>
        /// Reads the profile row and sets userName, Photo (head picture at size 3) and Strhref. It
        /// then builds one HTML string of table rows and stores it in a new Info column on row 0
        /// before binding the whole table to RptUserInfo. A row is added only when its column is
        /// non-empty; the points and footprint rows are always added.
        /// </summary>
        public void getUserInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string Htmltmp = "";
                    userName = dt.Rows[0]["UserName"].ToString();
                    Photo = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 3,UserId);
                    Strhref = "/User/Album/headAlbum.aspx?r[0]=" + UserId + "&r[1]=0";
                    dt.Columns.Add("Info", typeof(String));
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        // The link target uses the Pro column while the visible text uses
                        // Province; both are encoded for their context.
                        Htmltmp += "<tr><th>网络：</th><td><a href=\"/user/network/userlist.aspx?r=" + HttpUtility.UrlEncode(dt.Rows[0]["Pro"].ToString()) + "\">" + HttpUtility.HtmlEncode(dt.Rows[0]["Province"].ToString()) + "</a></td></tr>";
                        Province = dt.Rows[0]["Province"].ToString();
                    }
                    if (dt.Rows[0]["Sex"].ToString() != "")
                    {
                        Htmltmp += "<tr><th>性别：</th><td>" + HttpUtility.HtmlEncode(dt.Rows[0]["Sex"].ToString()) + "</td></tr>";
                    }
                    if (dt.Rows[0]["Constellation"].ToString() != "")
                    {
                        Htmltmp += "<tr><th>星座：</th><td>" + HttpUtility.HtmlEncode(dt.Rows[0]["Constellation"].ToString()) + "</td></tr>";
                    }
                    // A BirthidayDisplay of "3" hides the birthday entirely, as does an empty
                    // Birthday value.
                    if (dt.Rows[0]["Birthday"].ToString() != "" && dt.Rows[0]["BirthidayDisplay"].ToString()!="3")
                    {
                        // 按 年-月-日 拆分 (zh-CN 的默认短日期是 yyyy/M/d)
                        string[] Date = Convert.ToDateTime(dt.Rows[0]["Birthday"]).ToString("yyyy-M-d H:mm:ss").Split('-');
                        // Formatting with "yyyy-M-d H:mm:ss" and splitting on '-' gives three
                        // parts, the last being "d H:mm:ss"; 1985-7-5 2:00:00, for example, yields
                        // "1985", "7" and "5 2:00:00".
                        if (Date.Length == 3)
                        {
                            string Year = Date[0].ToString();
                            string Month = Date[1].ToString();
                            string[] tb = Date[2].Split(':');
                            string Day = "0";
                            string Tags = "3";
                            string Birthday = "";
                            // Splitting the last part on ':' leaves "d H" in tb[0], and its length
                            // decides how day and hour are read. "5 2" gives Day 5 and Tags 2, and
                            // "15 2" gives Day 15 and Tags 2. Any other length, such as "15 12"
                            // with a two-digit hour, keeps Day "0" and Tags "3".
                            if (tb[0].Length == 3)
                            {
                                Day = tb[0].Substring(0, 1);
                                Tags = tb[0].Substring(2, 1);
                            }
                            else if (tb[0].Length == 4)
                            {
                                Day = tb[0].Substring(0, 2);
                                Tags = tb[0].Substring(3, 1);
                            }
                           
                          
                            // Years 1900 to 1903 blank the year and, in turn, nothing else, the
                            // month, the day, or both. For other years, Tags 2 blanks the day, 3
                            // the month and 1 both, and any other Tags keeps all three parts.
                            if (Year == "1900")
                            {
                                Year = "";
                            }
                            else if (Year == "1901")
                            {
                                Year = "";
                                Month = "";
                            }
                            else if (Year == "1902")
                            {
                                Year = "";
                                Day = "";
                            }
                            else if (Year == "1903")
                            {
                                Year = "";
                                Month = "";
                                Day = "";
                            }
                            else
                            {
                                if (Tags == "2")
                                {
                                    Day = "";
                                }
                                else if (Tags == "3")
                                {
                                    Month = "";
                                }
                                else if (Tags == "1")
                                {
                                    Month = "";
                                    Day = "";
                                }
                            }


                            //生日输出处理
                            switch(dt.Rows[0]["BirthidayDisplay"].ToString())
                            {
                                // With year and month both present, the full date is shown, or
                                // just year and month when the day is blank, and the case ends at
                                // once. Other mixes fall to the checks below, where a year and a
                                // day without a month show nothing.
                                case "0":   //全部显示
                                    if (Year != "" && Month != "")
                                    {
                                        if (Day != "")
                                        {
                                            Birthday = Year + "年" + Month + "月" + Day + "日";
                                            break;
                                        }
                                        else
                                        {
                                            Birthday = Year + "年" + Month + "月";
                                            break;
                                        }
                                    }
                                    if (Year != "" && Month == "" && Day == "")
                                    {
                                        Birthday = Year + "年";
                                    }
                                    else if (Year == "" && Month != "" && Day != "")
                                    {
                                        Birthday = Month + "月" + Day + "日";
                                    }
                                    else if (Year == "" && Month != "" && Day == "")
                                    {
                                        Birthday = Month + "月";
                                    }
                                    else if (Year == "" && Month == "" && Day != "")
                                    {
                                        Birthday = Day + "日";
                                    }
                                    break;
                                // Ignores the year and shows whatever of month and day is left.
                                case "1":   //只显示月日
                                    if (Month != "" && Day != "")
                                    {
                                        Birthday = Month + "月" + Day + "日";
                                    }
                                    else if (Month != "" && Day == "")
                                    {
                                        Birthday = Month + "月";
                                    }
                                    else if (Month == "" && Day != "")
                                    {
                                        Birthday = Day + "日";
                                    }
                                    break;
                                // Shows only the year; any mode other than 0, 1 or 2 leaves
                                // Birthday empty, so no row is added.
                                case "2":
                                    if(Year!="")
                                    Birthday = Year + "年";
                                    break;

                            }
                           
                            if (Birthday != "")
                            {
                                // Birthday holds only digits from the formatted date and fixed
                                // characters, so it is inserted without HtmlEncode.
                                Htmltmp += "<tr><th>生日：</th><td>" + Birthday + "</td></tr>";
                            }
                        }
                    }
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        Htmltmp += "<tr><th>所在地：</th><td>" + HttpUtility.HtmlEncode(dt.Rows[0]["Province"].ToString()) + " " + HttpUtility.HtmlEncode(dt.Rows[0]["City"].ToString()) + "</td></tr>";
                    }
                    if (dt.Rows[0]["HomeProv"].ToString() != "")
                    {
                        Htmltmp += "<tr><th>家乡：</th><td>" + HttpUtility.HtmlEncode(dt.Rows[0]["HomeProv"].ToString()) + " " + HttpUtility.HtmlEncode(dt.Rows[0]["HomeCity"].ToString()) + "</td></tr>";
                    }
                    if (dt.Rows[0]["VocName"].ToString() != "")
                    {
                        Htmltmp += "<tr><th>行业：</th><td>" + HttpUtility.HtmlEncode(dt.Rows[0]["VocName"].ToString()) + "</td></tr>";
                    }
                    Htmltmp += "<tr><th>积分：</th><td>" + dt.Rows[0]["integral"].ToString() + "</td></tr>";
                    Htmltmp += "<tr><th>我的足迹：</th><td><a href=\"/user/car/zuji.aspx?r=" + UserId + "\">查看</a></td></tr>";
                    // Only row 0 receives Info, and the repeater is bound to the full table.
                    dt.Rows[0]["Info"] = Htmltmp;
                    RptUserInfo.DataSource = dt;
                    RptUserInfo.DataBind();
                }
            }
        }
        #endregion

        #region 获取好友信息
        /// <summary>
        /// FriendNum counts every returned row, but only the first six go into sdt. Before copying,
        /// each row's FilePath is replaced by GetHeadImage for that row's UserID, so the FilePath
        /// column must already be in the result. For example, 10 rows give FriendNum 10 and six
        /// bound items.
        /// </summary>
        public void getFriendInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 1);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    FriendNum = dt.Rows.Count;
                    // Clone copies the columns but no rows, so sdt holds only what ImportRow adds.
                    DataTable sdt = dt.Clone();
                    int i = dt.Rows.Count;
                    if (i > 6)
                    {
                        i = 6;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        dt.Rows[j]["FilePath"] = GetHeadImage(Int32.Parse(dt.Rows[j]["UserID"].ToString()));
                        sdt.ImportRow(dt.Rows[j]);
                    }
                    RptFriend.DataSource = sdt;
                    RptFriend.DataBind();
                }
            }
        }
        #endregion

        #region 获取微博信息
        /// <summary>
        /// BlogNum counts all rows. For the first three, splitImgAndText splits the content into an
        /// image part and a text part; the text is cut to 20 characters and encoded, and the image
        /// part is appended as it is. The result is wrapped in a q element whose id x_ID is passed
        /// to ajControl.smallInnerImg at 24 by 24. Time is a relative span from PostTime.
        /// </summary>
        public void getBlogInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 2);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    BlogNum = dt.Rows.Count;
                    dt.Columns.Add("Time", typeof(String));
                    DataTable sdt = dt.Clone();
                    int i = dt.Rows.Count;
                    if (i > 3)
                    {
                        i = 3;
                    }
                    // These are passed by ref and reused across iterations, so each row uses
                    // whatever splitImgAndText leaves in them.
                    string imgstr = "";
                    string noimgstr = "";
                    for (int j = 0; j < i; j++)
                    {
                        VelmeRia.Common.Input.splitImgAndText(dt.Rows[j]["Content"].ToString(), ref imgstr, ref noimgstr);
                        if (noimgstr.Length > 20)
                        {
                            noimgstr = noimgstr.Substring(0, 20);
                        }
                        dt.Rows[j]["Content"] = HttpUtility.HtmlEncode(noimgstr) + imgstr;
                        dt.Rows[j]["Content"] = "<q id=\"x_" + dt.Rows[j]["ID"].ToString() + "\">" + dt.Rows[j]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + dt.Rows[j]["ID"].ToString() + "\",24,24);</script>";
                        dt.Rows[j]["Time"] = Public.getTimeSpan(System.Convert.ToDateTime(dt.Rows[j]["PostTime"].ToString()));
                        sdt.ImportRow(dt.Rows[j]);
                    }
                    RptBlog.DataSource = sdt;
                    RptBlog.DataBind();
                }
            }
        }
        #endregion

        #region 获取分享信息
        /// <summary>
        /// ShareNum comes from the Num column of row 0, not from the row count, and every returned
        /// row is bound. For a visitor, each row's Privacy is checked with sp.CheckPar. A failing
        /// row keeps its place, but its title becomes the privacy notice and its Css and Time stay
        /// null.
        /// </summary>
        public void getShareInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 3);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    int tag = 0;
                    ShareNum = Convert.ToInt32(dt.Rows[0]["Num"].ToString());
                    dt.Columns.Add("Css", typeof(String));
                    dt.Columns.Add("Time", typeof(string));
                    DataTable sdt = dt.Clone();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bool chk = false;
                        if (myid != UserID)
                        {
                            if (!sp.CheckPar(Int32.Parse(dt.Rows[i]["Privacy"].ToString()), myid, UserID))
                            {
                                dt.Rows[i]["Title"] = "好友已设置隐私";
                                chk = true;
                            }
                        }
                        if (!chk)
                        {
                            tag = Int32.Parse(dt.Rows[i]["ShareType"].ToString());
                            // ShareType 1 and 4 share the blog style; values outside 1 to 4 leave
                            // Css null.
                            if (tag == 1)
                            {
                                dt.Rows[i]["Css"] = "share-type-blog";
                            }
                            else if (tag == 2)
                            {
                                dt.Rows[i]["Css"] = "share-type-photo";
                            }
                            else if (tag == 3)
                            {
                                dt.Rows[i]["Css"] = "share-type-album";
                            }
                            else if (tag == 4)
                            {
                                dt.Rows[i]["Css"] = "share-type-blog";
                            }
                            // Titles longer than 8 characters are cut to 8 and followed by "...",
                            // so a 12-character title becomes 11 characters long.
                            if (dt.Rows[i]["Title"].ToString().Length > 8)
                            {
                                dt.Rows[i]["Title"] = dt.Rows[i]["Title"].ToString().Substring(0, 8) + "...";
                            }
                            dt.Rows[i]["Time"] = Public.getTimeSpan(System.Convert.ToDateTime(dt.Rows[i]["PostTime"].ToString()));
                        }
                        sdt.ImportRow(dt.Rows[i]);
                    }
                    RptShare.DataSource = sdt;
                    RptShare.DataBind();
                }

            }
        }
        #endregion

        #region 获取群组信息
        /// <summary>
        /// GroupNum counts all rows. The first six are appended to divGroup as links joined by
        /// commas, so three groups give "A,B,C". InnerHtml is appended to, not replaced.
        /// </summary>
        public void getGroupInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 4);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    //添加CSS HTML
                    GroupNum = dt.Rows.Count;
                    int i = dt.Rows.Count;
                    if (i > 6)
                    {
                        i = 6;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        // j + 1 equals i only for the last link printed, which is why it gets no
                        // trailing comma.
                        if (j + 1 != i)
                        {
                            divGroup.InnerHtml += "<a href=\"/user/Group/group.aspx?GroupID=" + HttpUtility.UrlEncode(dt.Rows[j]["GroupID"].ToString()) + "\">" + HttpUtility.HtmlEncode(dt.Rows[j]["GroupName"].ToString()) + "</a>,";
                        }
                        else
                        {
                            divGroup.InnerHtml += "<a href=\"/user/Group/group.aspx?GroupID=" + HttpUtility.UrlEncode(dt.Rows[j]["GroupID"].ToString()) + "\">" + HttpUtility.HtmlEncode(dt.Rows[j]["GroupName"].ToString()) + "</a>";
                        }
                    }
                }
            }
        }
        #endregion

        #region 获取影视信息
        /// <summary>
        /// MovieNum counts all rows. For the first three, movie.GetMovieInfo is called once per row
        /// to overwrite PosterFile before the row is copied into sdt.
        /// </summary>
        public void getMovieInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 5);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    MovieNum = dt.Rows.Count;
                    dt.Columns.Add("Type", typeof(String));
                    DataTable sdt = dt.Clone();
                    int i = dt.Rows.Count;
                    if (i > 3)
                    {
                        i = 3;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        MovieInfo minfo = movie.GetMovieInfo(Int32.Parse(dt.Rows[j]["MovieID"].ToString()));
                        dt.Rows[j]["PosterFile"] = minfo.PosterFile;
                        sdt.ImportRow(dt.Rows[j]);
                    }
                    RptMovie.DataSource = sdt;
                    RptMovie.DataBind();
                }
            }
        }

        /// <summary>
        /// Maps a rating read through ToString to a styled span: -1 and 0 have their own classes,
        /// and 1 to 5 pick a star class. Any other value returns an empty string.
        /// </summary>
        protected string getCSS(object type)
        {
            string css = "";
            switch(type.ToString())
            {
                case "-1":
                    css="<span class=\"movie-notinterested\"></span>";
                break;
                case "0":
                    css="<span class=\"movie-wannasee\"></span>";
                break;
                case "1":
                   css="<span class=\"rate-star rate-star1\"></span>";;
                break;
                case "2":
                    css="<span class=\"rate-star rate-star2\"></span>";;
                break;
                case "3":
                    css="<span class=\"rate-star rate-star3\"></span>";;
                break;
                case "4":
                    css="<span class=\"rate-star rate-star4\"></span>";;
                break;
                case "5":
                    css="<span class=\"rate-star rate-star5\"></span>";;
                break;
            }
            return css;
        }
        #endregion

        #region 获取相册信息
        /// <summary>
        /// PhotoNum counts all rows whatever their privacy, but only the first two rows are
        /// examined, and each is bound only when its Privacy passes CheckSpace. A visitor may
        /// therefore see fewer than two albums, or none, while the count stays the same.
        /// </summary>
        public void getPhotoInfo(int UserId)
        {
            
            DataTable dt = sp.getUserInfo(UserId, 6);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    PhotoNum = dt.Rows.Count;
                    // Both columns are added here, so rows left out keep them null.
                    dt.Columns.Add("FilePath", typeof(string));
                    dt.Columns.Add("Time", typeof(string));
                    DataTable sdt = dt.Clone();
                    int i = dt.Rows.Count;
                    if (i > 2)
                    {
                        i = 2;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        if (CheckSpace(Int32.Parse(dt.Rows[j]["Privacy"].ToString())))
                        {
                            // The cover path from ab.CoverPath goes through GetSmallPic at size 1.
                            // Time is set only when LastUploadTime is non-empty.
                            dt.Rows[j]["FilePath"] = GetSmallPic(ab.CoverPath(Int32.Parse(dt.Rows[j]["AlbumID"].ToString())), 1);
                            if (dt.Rows[j]["LastUploadTime"].ToString() != "")
                            {
                                dt.Rows[j]["Time"] = "更新于 " + Public.getTimeSpan(System.Convert.ToDateTime(dt.Rows[j]["LastUploadTime"].ToString()));
                            }
                            sdt.ImportRow(dt.Rows[j]);
                        }
                    }
                    RptPhoto.DataSource = sdt;
                    RptPhoto.DataBind();
                }
            }
        }
        #endregion

        #region 获取日志信息
        /// <summary>
        /// RssNum counts all rows. Of the first three, only those whose own Privacy passes
        /// CheckSpace are shown. Index 0 is written straight into the Rss string as a title, an
        /// excerpt and a stat line, while indexes 1 and 2 go to RptRss. If row 0 fails its check,
        /// Rss stays empty and only the others are bound.
        /// </summary>
        public void getRssInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 8);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    RssNum = dt.Rows.Count;
                    dt.Columns.Add("Time", typeof(string));
                    dt.Columns.Add("Comment", typeof(string));
                    DataTable sdt = dt.Clone();
                    int num = dt.Rows.Count;
                    if (num > 3)
                    {
                        num = 3;
                    }
                    for (int i = 0; i < num; i++)
                    {
                        if (CheckSpace(Int32.Parse(dt.Rows[i]["Privacy"].ToString())))
                        {
                            //添加图片路径
                            dt.Rows[i]["PicPath"] = VelmeRia.Config.PicConfig.BlogOrigDir + dt.Rows[i]["PicPath"].ToString();
                            //时间
                            dt.Rows[i]["Time"] = Public.getTimeSpan(System.Convert.ToDateTime(dt.Rows[i]["LastModTime"].ToString()));
                            //添加连接字符
                            if (dt.Rows[i]["Comments"].ToString() == "0")
                            {
                                // Zero comments shows a plain label. Otherwise the text is a link
                                // to the article's comment list with the count, so 5 gives
                                // "5&nbsp;个评论".
                                dt.Rows[i]["Comment"] = "没有评论";
                            }
                            else
                            {
                                dt.Rows[i]["Comment"] = "<a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "#blog-cmtlist\">" + dt.Rows[i]["Comments"].ToString() + "&nbsp;个评论</a>";
                            }
                            if (i == 0)
                            {
                                // Only the first entry gets an excerpt: the FilterLogHTML output,
                                // trimmed and cut to 50 characters, placed in an element whose id
                                // b_ID is passed to ajControl.smallInnerImg.
                                dt.Rows[i]["Content"] = VelmeRia.Common.Input.FilterLogHTML(dt.Rows[i]["Content"].ToString()).Trim();
                                if (dt.Rows[i]["Content"].ToString().Length > 50)
                                {
                                    dt.Rows[i]["Content"] =  dt.Rows[i]["Content"].ToString().Substring(0, 50);
                                }
                                Rss = "<ul><li class=\"first\"><h4><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</a></h4>";
                                Rss += "<div class=\"content\"><p id=\"b_" + dt.Rows[i]["ID"].ToString() + "\">" + dt.Rows[i]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_" + dt.Rows[i]["ID"].ToString() + "\",24,24);</script></p></div>";
                                Rss += "<br/><p class=\"stat\"><a href=\"/user/blog/article.aspx?r=" + dt.Rows[i]["ID"].ToString() + "\">阅读全文</a>" +
                                                                 "<span class=\"pipe\">|</span><span class=\"time\">" + dt.Rows[i]["Time"].ToString() + "</span>" +
                                                                 "<span class=\"pipe\">|</span>" + dt.Rows[i]["Comment"].ToString() + "</p></li>";
                            }
                            else
                            {
                                sdt.ImportRow(dt.Rows[i]);
                            }
                        }
                    }

                    RptRss.DataSource = sdt;
                    RptRss.DataBind();
                }
            }
        }
        #endregion

        #region 获取职业经历
        /// <summary>
        /// Binds every row to RptCareer with three added columns. Career holds the company label on
        /// the first row only and empty text on the rest, Time holds a period string, and Temp
        /// holds the URL-encoded company name.
        /// </summary>
        public void getCareerInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 9);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    flag = true;
                    dt.Columns.Add("Career", typeof(string));
                    dt.Columns.Add("Time", typeof(string));
                    dt.Columns.Add("Temp", typeof(string));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            dt.Rows[i]["Career"] = "公司:";
                        }
                        else
                        {
                            dt.Rows[i]["Career"] = "";
                        }
                        // A missing or zero join year or month leaves Time empty. With a valid
                        // join date, a missing or zero leave date gives a string like "(2005-3  -
                        // 现在)"; otherwise it reads "(2005-3  -  2008-7)".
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
                        dt.Rows[i]["Temp"] =VelmeRia.Common.Input.URLEncode(dt.Rows[i]["Company"].ToString());
                    }

                    RptCareer.DataSource = dt;
                    RptCareer.DataBind();
                }
            }
        }
        #endregion

        #region 获取学校信息
        /// <summary>
        /// Sorts rows by DegreeID 1 to 5 into five strings, one for each school level labelled in
        /// the HTML below, and drops other DegreeID values. Each entry is the encoded school and
        /// name plus an enrolment-year span. The non-empty groups become table rows inside a block
        /// that gets an edit link only for the owner. The result goes to Shool, which ends up empty
        /// when no group has entries.
        /// </summary>
        public void getShoolInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 10);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    flag = true;
                    int tag = 0;
                    string jsc = "";
                    string gz = "";
                    string dx="";
                    string yjs="";
                    string bs="";
                    string html = "";
                    string Time = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        tag = Int32.Parse(dt.Rows[i]["DegreeID"].ToString());
                        if (dt.Rows[i]["MatriculationYear"].ToString() != "0")
                        {
                            Time = "<span class=\"time\">(" + dt.Rows[i]["MatriculationYear"].ToString() + " 年入学)</span>";
                        }
                        if (tag == 1)
                        {
                            jsc += HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + " - " + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "" + Time + "<br/>";
                        }
                        else if (tag == 2)
                        {
                            gz += HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + " - " + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "" + Time + "<br/>";
                        }
                        else if (tag == 3)
                        {
                            dx += HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + " - " + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "" + Time + "<br/>";
                        }
                        else if (tag == 4)
                        {
                            yjs += HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + " - " + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "" + Time + "<br/>";
                        }
                        else if (tag == 5)
                        {
                            bs += HttpUtility.HtmlEncode(dt.Rows[i]["SchoolName"].ToString()) + " - " + HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()) + "" + Time + "<br/>";
                        }
                    }
                    if (jsc != "")
                    {
                        html += "<tr><th>初中：</th><td>" + jsc + "</td></tr>";
                    }
                    if (gz != "")
                    {
                        html += "<tr><th>高中：</th><td>" + gz + "</td></tr>";
                    }
                    if (dx != "")
                    {
                        html += "<tr><th>大学：</th><td>" + dx + "</td></tr>";
                    }
                    if (yjs != "")
                    {
                        html += "<tr><th>研究生：</th><td>" + yjs + "</td></tr>";
                    }
                    if (bs != "")
                    {
                        html += "<tr><th>博士：</th><td>" + bs + "</td></tr>";
                    }
                    if (html != "")
                    {
                        if (myid == UserID)
                        {
                            html = "<dt>学校信息 <a href=\"EducationInfo.aspx\" class=\"edit\">[编辑]</a></dt><dd><table><tbody>"+html+"</tbody></table></dd>";
                        }
                        else
                        {
                            html = "<dt>学校信息</dt><dd><table><tbody>" + html + "</tbody></table></dd>";
                        }
                    }
                    Shool = html;
                }
            }
        }
        #endregion

        #region 获取联系方式
        /// <summary>
        /// Reads row 0 together with the per-field privacy levels from us.GetUserBasic. Contact
        /// fields are HTML-encoded first and pass through ChecPrivacy with flag true, so each
        /// appears only when its level allows; they collect in Career. Interest fields go through
        /// with flag false and collect in Contact. Both are appended with +=, so a second call
        /// would repeat them.
        /// </summary>
        public void getLXInfo(int UserId)
        {
            DataTable dt = sp.getUserInfo(UserId, 11);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    dt.Columns.Add("Career", typeof(string));
                    dt.Columns.Add("Contact", typeof(string));
                    UserBasicInfo ub = us.GetUserBasic(UserId);
                    Career += ChecPrivacy(ub.EmailPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["Email"].ToString()), "Email", true, "");
                    Career += ChecPrivacy(ub.MSNPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["MSN"].ToString()), "MSN", true, "");
                    Career += ChecPrivacy(ub.GTalkPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["GTalk"].ToString()), "GTalk", true, "");
                    Career += ChecPrivacy(ub.QQPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["QQ"].ToString()), "QQ", true, "");
                    Career += ChecPrivacy(ub.SkypePrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["Skype"].ToString()), "Skype", true, "");
                    Career += ChecPrivacy(ub.MobilePrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["Mobile"].ToString()), "手机", true, "");
                    Career += ChecPrivacy(ub.TelPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["Tel"].ToString()), "电话", true, "");
                    Career += ChecPrivacy(ub.AddrPrivacy, HttpUtility.HtmlEncode(dt.Rows[0]["Addr"].ToString()), "住址", true, "");
                    // The website row is built only for a non-blank value, and WebSiteLink decides
                    // whether it becomes a link.
                    if (dt.Rows[0]["WebSite"].ToString().Trim() != "")
                    {
                        Career += ChecPrivacy(ub.WebSitePrivacy, WebSiteLink(dt.Rows[0]["WebSite"].ToString()), "个人网址", true, "");
                    }
                    // With flag false, the privacy argument 0 is never read, so these rows show
                    // for anyone who reaches this loader.
                    Contact += ChecPrivacy(0, dt.Rows[0]["Favourite"].ToString(), "兴趣爱好", false, "Favourite");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavMusics"].ToString(), "喜欢的音乐", false, "FavMusics");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavMovies"].ToString(), "喜欢的电影", false, "FavMovies");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavCartoons"].ToString(), "喜欢的动漫", false, "FavCartoons");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavGames"].ToString(), "喜欢的游戏", false, "FavGames");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavSports"].ToString(), "喜欢的运动", false, "FavSports");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavBooks"].ToString(), "喜欢的书", false, "FavBooks");
                    Contact += ChecPrivacy(0, dt.Rows[0]["AppreciateMen"].ToString(), "欣赏的人", false, "AppreciateMen");
                    Contact += ChecPrivacy(0, dt.Rows[0]["FavAdages"].ToString(), "喜欢的格言", false, "FavAdages");
                    Contact += ChecPrivacy(0, dt.Rows[0]["Presentation"].ToString(), "自述", false, "Presentation");
                    // flag becomes true only when both strings are non-empty; one alone leaves
                    // flag as it was.
                    if (Career != "" && Contact != "")
                    {
                        flag = true;
                    }
                }
            }
        }

        internal static string WebSiteLink(string url)
        {
            // The checks use the trimmed raw value, but href and link text both use the encoded
            // untrimmed one.
            string text = HttpUtility.HtmlEncode(url);
            string trimmed = url.Trim();
            if (trimmed.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || trimmed.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || trimmed.IndexOf(':') < 0)
            {
                return "<a href=\"" + text + "\" target=\"_blank\">" + text + "</a>";
            }
            return text;
        }
        #endregion

        /// <summary>
        /// Passes myid rather than its argument, together with the current UserID and IsFriend, to
        /// LeaveWord.getLeaveWord; an empty result hides divWord.
        /// </summary>
        public void getMsgInfo(int UserId)
        {          
            VelmeRia.Web.Inc.Ajax.LeaveWord leaveWordBll = new VelmeRia.Web.Inc.Ajax.LeaveWord();
            divWord.InnerHtml = leaveWordBll.getLeaveWord(myid, this.UserID, IsFriend, false);
            if (divWord.InnerHtml == "")
            {
                divWord.Visible = false;
                return;
            }
            else
            {
                divWord.Visible = true;
            }
        }

        /// <summary>
        /// Passes myid, the current UserID, and the userName and Province fields to
        /// Dynamic.getLogInfo, so it must run after getUserInfo has set them. An empty feed hides
        /// minifeed.
        /// </summary>
        public void getLogInfo(int UserId)
        {
            Dynamic dynBll = new Dynamic();
            feedlist.InnerHtml = dynBll.getLogInfo(myid, this.UserID, userName, Province, false);
            if (feedlist.InnerHtml == "")
            {
                minifeed.Visible = false;
                return;
            }
            else
            {
                minifeed.Visible = true;
            }
        }
        #region 添加好友足迹
        /// <summary>
        /// Stores the relation from the current UserID to myid in IsFriend for visitors only. The
        /// owner keeps 0 and passes the gates through their myid == UserID checks instead.
        /// </summary>
        protected void AddFriend()
        {
            if (this.UserID != myid)
            {
                IsFriend = frd.GetRelation(this.UserID, myid);
            }
        }
        #endregion

        #region 输出权限所有信息;

        /// <param name="IPrivacy">权限值</param>
        /// <param name="Content">输出字符</param>
        /// <param name="title">提示信息</param>
        /// <param name="flag">是否是联系方式信息</param>
        /// <param name="hrefTitle">Search字符串</param>
        public string ChecPrivacy(int IPrivacy, string Content, string title, bool flag, string hrefTitle)
        {
            // Returns one table row, or an empty string when Content is blank or no rule matches.
            string html = "";
            if (Content.Trim() != "" && Content !=null)
            {
                // Contact mode uses the same levels as CheckSpace: 0 for everyone, 1 for relation
                // 2 or sp.CheckSameNet, 2 for relation 2 or the owner, and 3 for the owner only.
                // Any other level yields nothing. Content is inserted as given, so callers encode
                // it first.
                if (flag)
                {
                    switch (IPrivacy)
                    {
                        case 0:
                            html = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            break;
                        case 1:
                            if (IsFriend == 2 || sp.CheckSameNet(UserID, myid))
                            {
                                html = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                        case 2:
                            if (IsFriend == 2 || myid == UserID)
                            {
                                html = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                        case 3:
                            if (myid == UserID)
                            {
                                html = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                    }
                }
                else
                {
                    html = "";
                    // These two titles show the whole text encoded. Every other interest is split
                    // on commas into search links, and blank pieces are skipped. "music,,films",
                    // for example, gives two links with r[0] set to hrefTitle and r[1] to each
                    // URL-encoded term.
                    if (title == "喜欢的格言" || title == "自述")
                    {
                        html = "<tr><th style=\"width:80px;\">" + title + "：</th><td>" + HttpUtility.HtmlEncode(Content) + "</td></tr>";
                        return html;
                    }
                    else
                    {
                        string[] tb = Content.Split(',');
                        string tags = "";
                        for (int i = 0; i < tb.Length; i++)
                        {
                            if (tb[i].ToString().Trim() != "")
                            {
                                // The link text is encoded but not trimmed, so a piece after ", "
                                // keeps its leading space.
                                tags +="<a href=\"/user/Space/Search.aspx?r["+ 0 +"]=" + hrefTitle + "&r["+1+"]=" + VelmeRia.Common.Input.URLEncode(tb[i].ToString()) + "\">" + HttpUtility.HtmlEncode(tb[i].ToString()) + "</a>  ";
                            }
                        }
                        html = "<tr><th style=\"width:80px;\">" + title + "：</th><td class=\"tags\">" + tags + "</td></tr>";
                    }
                }
            }

            return html;
        }
        #endregion

        #region 足迹权限
        /// <summary>
        /// Applies the same level rules as ChecPrivacy's contact mode but returns a bool: 0 passes
        /// for everyone, 1 needs relation 2 or sp.CheckSameNet, 2 needs relation 2 or the owner,
        /// and 3 the owner only. Any other value fails.
        /// </summary>
        public bool CheckSpace(int Privacy)
        {
            bool rtn = false;
            switch (Privacy)
            {
                case 0:
                    rtn = true;
                    break;
                case 1:
                    if (IsFriend == 2 || sp.CheckSameNet(UserID, myid))
                    {
                        rtn = true;
                    }
                    break;
                case 2:
                    if (IsFriend == 2 || myid == UserID)
                    {
                        rtn = true;
                    }
                    break;
                case 3:
                    if (myid == UserID)
                    {
                        rtn = true;
                    }
                    break;
            }
            return rtn;
        }
        #endregion

        #region 获取用户简要信息
        /// <summary>
        /// Brief profile for a space that fails the whole-space gate. It sets userName, head
        /// pictures at sizes 2 and 1, Strhref, and Province wrapped in parentheses; getUserInfo
        /// stores the bare value instead.
        /// </summary>
        public void getUserFriend()
        {
            DataTable dt = sp.getUserInfo(myid, 0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();
                    Photo=GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 2,myid);
                    photosmall = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(), 1,myid);
                    
                    Strhref = "/User/Album/headAlbum.aspx?r[0]=" + myid + "&r[1]=0";
                    if (dt.Rows[0]["Province"].ToString() != "")
                    {
                        Province = "(" + dt.Rows[0]["Province"].ToString() + ")";
                    }
                }
            }
        }
        #endregion
    }
}
