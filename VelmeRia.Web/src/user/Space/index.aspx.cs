/*
 * Renders a user's space home page. On the first load it takes the profile id myid from the query
 * value r, falling back to UserID. It then records a visit, redirects accounts flagged by GetKid,
 * and sets IsFriend through AddFriend. The owner gets every section, while a visitor gets each
 * section only when CheckSpace passes for the matching level in the target's PrivacyInfo. Each
 * get* loader calls sp.getUserInfo with a numeric selector, reshapes the DataTable it returns, and
 * then either binds it to a repeater or writes HTML into public string and counter fields.
 * CheckSpace and ChecPrivacy read IsFriend and myid, and getLogInfo reads userName and Province,
 * so the loader order in Page_Load matters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Manage;
using NetCMS.API.PDO;
using VelmeRia.Model;
using VelmeRia.Web.Inc.Ajax;

namespace VelmeRia.Web.user.Space
{
    /// <summary>
    /// 主页面
    /// </summary>
    public partial class index : UserPage
    {
        /// <summary>
        /// Id of the profile being shown. It is assigned only in the first-load branch of Page_Load
        /// and compared with UserID everywhere to tell the owner from a visitor.
        /// </summary>
        public int myid;

        VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
        UserIndex uIndex = new UserIndex();
        User us = new User();
        Friend frd = new Friend();

        /// <summary>
        /// Output strings written by the loaders. Rss, Shool, Number, Career and Contact hold
        /// ready-made HTML fragments rather than plain text.
        /// </summary>
        public string userName = "";
        public string Photo = "";
        public string Rss = "";
        public string Shool = "";
         

        /// <summary>
        /// Counters taken from the full query result, not from the rows displayed. ShareNum comes
        /// from the Num column of the first row, and the other loaded counters take the row count.
        /// Each stays 0 when its query returns nothing or its loader is not called.
        /// </summary>
        public int FriendNum = 0;
        public int BlogNum = 0;
        public int ShareNum = 0;
        public int GroupNum = 0;
        public int MovieNum = 0;
        public int PhotoNum = 0;
        public int RssNum = 0;
        public int LogNum = 0;

        public string Province = "";
        public string Number = "";
        /// <summary>
        /// Relation value from frd.GetRelation, set only when a visitor views another user.
        /// CheckSpace and ChecPrivacy treat the value 2 as granting friend-level access. It stays 0
        /// on the owner's own page.
        /// </summary>
        public int IsFriend = 0; 
        /// <summary>
        /// Set true by getCareerInfo or getShoolInfo when they return rows, and by getLXInfo only
        /// when both Career and Contact are non-empty. Nothing here sets it back to false.
        /// </summary>
        public bool flag = false;
        /// <summary>
        /// Link to the head-image album of the shown user, set by getUserInfo or getUserFriend.
        /// </summary>
        public string Strhref = "";
        public string Career = "";
        public string Contact = "";
        /// <summary>
        /// Small head image, filled only by getUserFriend when a visitor fails the space level.
        /// </summary>
        public string photosmall = "";
        public string ff = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            // Profile loading happens on the first request only. On a postback only the DelFriend
            // handling further down runs.
            if (!IsPostBack)
            {
                //获得自己ID值
                if (Request.QueryString["r"] != null && Request.QueryString["r"].Trim() != string.Empty)
                {
                    // A non-numeric r makes int.Parse throw, and this method does not catch it.
                    myid = int.Parse(Request.QueryString["r"]);
                }
                else
                {
                    myid = UserID;
                }
                //用户ID是否存在
                if(!us.CheckUser(myid))
                {
                    // An id that us.CheckUser rejects falls back to the current user's own space
                    // instead of failing.
                    myid = UserID;
                }
                //访客添加
                try
                {
                    // A visit is recorded only when viewing someone else's space. Any failure
                    // while recording it is swallowed, so the page still renders.
                    if (UserID != myid)
                    {
                        sp.InserVisit(myid, UserID);
                    }
                }
                catch
                {
                }

                //被访问用户是否为儿童
                int KidSign = new User().GetKid(myid);
                // Any nonzero value from GetKid sends the request to the book space page for the
                // same id. Response.End then stops the rest of Page_Load.
                if (KidSign != 0)
                {
                    Response.Redirect("/user/space/bookspace.aspx?r=" + myid);
                    Response.End();
                }

                //添加好友
                AddFriend();
                // AddFriend has just set IsFriend, which every CheckSpace call below depends on.
                // The owner skips this branch and every section loads without level checks.
                if (UserID != myid)
                {
                    //获取好友隐私权限
                    PrivacyInfo privacy = us.GetPrivacy(myid);
                    //空间权限
                    if (CheckSpace((int)privacy.PrivacySpace) == false)
                    {
                        // When the space level fails, no section loader runs. Only the identity
                        // fields are filled through getUserFriend, and txtSpace is set to "false"
                        // to mark the restricted view.
                        txtSpace.Value = "false";
                        getUserFriend();
                    }
                    else
                    {
                        //个人社区首页参数初始化
                        getUserInfo(myid);
                        //教育&职业  信息
                        if (CheckSpace((int)privacy.PrivacyEducate) == true)
                        {
                            // Career and school share the single PrivacyEducate level, so for this
                            // visitor both show or both stay empty.
                            getCareerInfo(myid);
                            getShoolInfo(myid);
                        }
                        //谁圈我
                        if (CheckSpace((int)privacy.PrivacyLasso) == true)
                        {
                            // Selector 23 returns a count in the number column of its first row;
                            // Number stays "0" when the table is null or empty. It is then wrapped
                            // in a link to the tagged-photo list. userName is already set because
                            // getUserInfo ran just before, and both values are HTML-encoded in the
                            // link text.
                            DataTable dt = sp.getUserInfo(myid, 23);
                            Number = "0";
                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    Number = dt.Rows[0]["number"].ToString();
                                }
                            }
                            //链接改成单独显示被圈照片还是全部照片
                            Number = "<li><a href=\"/user/album/tphotos.aspx?r=" + myid + "\">" + HttpUtility.HtmlEncode(userName) + "被圈的照片(" + HttpUtility.HtmlEncode(Number) + ")</a></li>";
                        }
                        //好友信息
                        if (CheckSpace((int)privacy.PrivacyFriends) == true)
                        {
                            getFriendInfo(myid);
                        }
                        //收藏分享    信息
                        if (CheckSpace((int)privacy.PrivacyShare) == true)
                        {
                            getShareInfo(myid);
                        }
                        //迷你博客
                        if (CheckSpace((int)privacy.PrivacyMiniBlog) == true)
                        {
                            getBlogInfo(myid);
                        }
                        //我喜欢的电影
                        if (CheckSpace((int)privacy.PrivacyMovies) == true)
                        {
                            getMovieInfo(myid);
                        }
                        //留言本显示方式
                        if (CheckSpace((int)privacy.PrivacyLeaveWord) == false)
                        {
                            // A failed leave-word level only marks txtMsg with "false" and skips
                            // getMsgInfo. The other sections simply stay empty when they fail.
                            txtMsg.Value = "false";
                        }
                        else
                        {
                            getMsgInfo(myid);
                        }
                        //我加入的群
                        if (CheckSpace((int)privacy.PrivacyGroup) == true)
                        {
                            // The album, blog, contact and feed loaders that follow run for every
                            // visitor who passes the space level, with no section check here.
                            // Album and blog rows still pass their own per-row CheckSpace, and
                            // contact fields go through ChecPrivacy. getLogInfo must stay after
                            // getUserInfo because it reads userName and Province.
                            getGroupInfo(myid);
                        }
                        //相册信息
                            getPhotoInfo(myid);                   
                        //日志
                        getRssInfo(myid);
                        //联系信息
                        getLXInfo(myid);
                        //动态
                        getLogInfo(myid);
                    }
                }
                else
                {
                    //用户登录开始
                    //获取当前登录会员信息
                    UserInfo UI = us.GetUserInfo(UserID); 
                    //判断用户昵称是否包含关键字
                    bool bName = Public.WordsIScn(UI.Username); 
                    //会员默认头像路径为空
                    //会员昵称不包含关键字
                    if (string.IsNullOrEmpty(base.GetHeadPath(UserID)) && !bName)
                    {
                        //未上传头像跳转到提示页
                        Response.Redirect("/user/midtip.htm");
                        // The redirect needs both conditions: GetHeadPath returns nothing and
                        // WordsIScn returns false for the username. If WordsIScn returns true, the
                        // owner stays on this page even without a head image.
                        Response.End();
                    }
                    
                    //个人社区首页参数初始化
                    DataTable dt = sp.getUserInfo(myid, 23);
                    // Same count lookup as in the visitor branch, but the label is fixed text. So
                    // it does not use userName and can run before getUserInfo.
                    Number = "0";
                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            Number = dt.Rows[0]["number"].ToString();
                        }
                    }
                    Number = "<li><a href=\"/user/album/tphotos.aspx?r=" + myid + "\">我被圈的照片(" + Number + ")</a></li>";
                    // getUserInfo must stay ahead of getLogInfo, which reads userName and
                    // Province.
                    getUserInfo(myid);
                    //相册信息
                        getPhotoInfo(myid);                    
                    //日志
                    getRssInfo(myid);
                    //联系信息
                    getLXInfo(myid);

                    //动态
                    getLogInfo(myid);
                    //教育&职业  信息
                    getCareerInfo(myid);
                    // The owner's sections load without CheckSpace here. The per-row checks and
                    // ChecPrivacy still run, and they pass for levels 0, 2 and 3 because myid
                    // equals UserID.
                    getShoolInfo(myid);
                    //好友信息
                    getFriendInfo(myid);
                    //收藏分享    信息
                    getShareInfo(myid);
                    //迷你博客
                    getBlogInfo(myid);
                    //我喜欢的电影
                    getMovieInfo(myid);
                    //留言本显示方式
                    getMsgInfo(myid);
                    //我加入的群
                    getGroupInfo(myid);
                }
            }
            // Runs on every request, postbacks included. When the posted Type is "DelFriend", the
            // posted FriendID is parsed and passed with UserID to fr.Diffidation, and a result of
            // 1 redirects to the search page. A missing or non-numeric FriendID, or any other
            // exception, is swallowed.
            try
            {
                string str = Request.Form["Type"];
                if (str == "DelFriend")
                {
                    Friend fr = new Friend();
                    if (fr.Diffidation(UserID, int.Parse(Request.Form["FriendID"])) == 1)
                    {
                        Response.Redirect("/user/friend/searchnone.aspx?r=" + myid);
                    }
                }
            }
            catch
            {
            }
        }
        #region 用户基础资料
        /// <summary>
        /// 用户基础资料
        /// </summary>
        /// <param name="UserId"></param>
        public void getUserInfo(int UserId)
        {
            // Selector 0 yields the profile row, and only row 0 is read. An Info column is added
            // and filled with all the table-row HTML, so the repeater binds one prepared string.
            // Each optional line appears only when its column is non-empty; a DBNull value becomes
            // "" through ToString and is skipped the same way.
            DataTable td = sp.getUserInfo(UserId, 0);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    string strInfo = "";
                    //昵称
                    userName = td.Rows[0]["UserName"].ToString();
                    //大图头像
                    Photo = GetSmallHeadPic(td.Rows[0]["Photo"].ToString(), 3, Convert.ToInt32(td.Rows[0]["UserID"]));
                    // Photo uses head-image size argument 3 here, while getUserFriend uses 2 and
                    // 1.
                    Strhref = "/User/Album/headAlbum.aspx?r[0]=" + UserId + "&r[1]=0";
                    //扩展列
                    td.Columns.Add("Info", typeof(string));
                    //省份
                    if (td.Rows[0]["Province"].ToString() != "")
                    {
                        // The link target uses the Pro column, URL-encoded and then
                        // attribute-encoded, while the visible text is Province. Province is also
                        // kept in its field for getLogInfo.
                        strInfo = strInfo + "<tr><th>网络：</th><td><a href=\"/user/network/userlist.aspx?r=" + HttpUtility.HtmlAttributeEncode(Input.URLEncode(td.Rows[0]["Pro"].ToString())) + "\">" + HttpUtility.HtmlEncode(td.Rows[0]["Province"].ToString()) + "</a></td></tr>";
                        //所在省份
                        Province = td.Rows[0]["Province"].ToString();
                    }
                    //性别
                    if (td.Rows[0]["Sex"].ToString() != "")
                    {
                        strInfo = strInfo + "<tr><th>性别：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["Sex"].ToString()) + "</td></tr>";
                    }
                    //星座
                    if (td.Rows[0]["Constellation"].ToString() != "")
                    {
                        strInfo = strInfo + "<tr><th>星座：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["Constellation"].ToString()) + "</td></tr>";
                    }
                    //生日
                    if (td.Rows[0]["Birthday"].ToString() != "" && td.Rows[0]["BirthidayDisplay"].ToString() != "3")
                    {
                        // 按 年-月-日 拆分 (zh-CN 的默认短日期是 yyyy/M/d)
                        string[] str = Convert.ToDateTime(td.Rows[0]["Birthday"]).ToString("yyyy-M-d H:mm:ss").Split('-');
                        // Formatting as "yyyy-M-d H:mm:ss" and splitting on '-' gives the year,
                        // the month and "day hour:mm:ss". For 1985-03-07 02:00:00 this yields
                        // "1985", "3" and "7 2:00:00". Splitting the last part on ':' leaves "7 2"
                        // in st[0].
                        if (str.Length == 3)
                        {
                            string yearm = str[0].ToString();
                            string monthm = str[1].ToString();
                            string[] st = str[2].Split(':');
                            string day = "0";
                            string state = "3";
                            string result1 = "";
                            // st[0] holds the day, a space and the hour. Three characters mean a
                            // one-digit day: "7 2" gives day "7" and state "2". Four characters
                            // mean a two-digit day: "17 2" gives day "17" and state "2". For any
                            // other length, day stays "0" and state stays "3".
                            if (st[0].Length == 3)
                            {
                                day = st[0].Substring(0, 1);
                                state = st[0].Substring(2, 1);
                            }
                            else if (st[0].Length == 4)
                            {
                                day = st[0].Substring(0, 2);
                                state = st[0].Substring(3, 1);
                            }
                            // Years 1900 to 1903 act as markers rather than years: 1900 clears the
                            // year, 1901 the year and month, 1902 the year and day, 1903 all
                            // three. For other years the state digit decides: "2" clears the day,
                            // "3" the month, "1" both. Any other state keeps all three parts.
                            if (yearm == "1900")
                            {
                                yearm = "";
                            }
                            else if (yearm == "1901")
                            {
                                yearm = "";
                                monthm = "";
                            }
                            else if (yearm == "1902")
                            {
                                yearm = "";
                                day = "";
                            }
                            else if (yearm == "1903")
                            {
                                yearm = "";
                                monthm = "";
                                day = "";
                            }
                            else
                            {
                                // Example: 1985-03-07 at hour 2 gives state "2", so the day is
                                // cleared and the parts become "1985", "3" and "".
                                if (state == "2")
                                {
                                    day = "";
                                }
                                else if (state == "3")
                                {
                                    monthm = "";
                                }
                                else if (state == "1")
                                {
                                    monthm = "";
                                    day = "";
                                }
                            }
                            // BirthidayDisplay picks the format: "0" uses whichever parts
                            // survived, "1" ignores the year and "2" shows only the year. "3"
                            // never reaches here because of the outer check, and any other value
                            // leaves result1 empty. Continuing the example, case "0" with the day
                            // cleared gives "1985年3月".
                            switch (td.Rows[0]["BirthidayDisplay"].ToString())
                            {
                                case "0":
                                    if (yearm != "" && monthm != "" && day != "")
                                    {
                                        result1 = yearm + "年" + monthm + "月" + day + "日";
                                    }
                                    else if (yearm != "" && monthm != "" && day == "")
                                    {
                                        result1 = yearm + "年" + monthm + "月";
                                    }
                                    else if (yearm != "" && monthm == "" && day == "")
                                    {
                                        result1 = yearm + "年";
                                    }
                                    else if (yearm == "" && monthm != "" && day != "")
                                    {
                                        result1 = monthm + "月" + day + "日";
                                    }
                                    else if (yearm == "" && monthm != "" && day == "")
                                    {
                                        result1 = monthm + "月";
                                    }
                                    else if (yearm == "" && monthm == "" && day != "")
                                    {
                                        result1 = day + "日";
                                    }
                                    break;
                                case "1":
                                    // Under "1", a 1901 marker year clears the month, so a day of
                                    // 7 gives just "7日".
                                    if (monthm != "" && day != "")
                                    {
                                        result1 = monthm + "月" + day + "日";
                                    }
                                    else if (monthm != "" && day == "")
                                    {
                                        result1 = monthm + "月";
                                    }
                                    else if (monthm == "" && day != "")
                                    {
                                        result1 = day + "日";
                                    }
                                    break;
                                case "2":
                                    // Under "2", a marker year leaves yearm empty, so no birthday
                                    // is shown.
                                    if (yearm != "")
                                    {
                                        result1 = yearm + "年";
                                    }
                                    break;
                            }

                            // An empty result, such as when 1903 clears every part, adds no
                            // birthday row at all.
                            if (result1 != "")
                            {
                                strInfo = strInfo + "<tr><th>生日：</th><td>" + HttpUtility.HtmlEncode(result1) + "</td></tr>";
                            }
                        }
                    }
                    //所在区域
                    if (td.Rows[0]["Province"].ToString() != "")
                    {
                        // Province and City are joined by a space before encoding. The line
                        // appears whenever Province is set, even if City is empty; the hometown
                        // line below follows the same rule with HomeProv.
                        strInfo = strInfo + "<tr><th>所在地：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["Province"].ToString() + " " + td.Rows[0]["City"].ToString()) + "</td></tr>";
                    }
                    //家乡
                    if (td.Rows[0]["HomeProv"].ToString() != "")
                    {
                        strInfo = strInfo + "<tr><th>家乡：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["HomeProv"].ToString() + " " + td.Rows[0]["HomeCity"].ToString()) + "</td></tr>";
                    }
                    //所属行业
                    if (td.Rows[0]["VocName"].ToString() != "")
                    {
                        strInfo = strInfo + "<tr><th>行业：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["VocName"].ToString()) + "</td></tr>";
                    }
                    //积分
                    strInfo = strInfo + "<tr><th>积分：</th><td>" + HttpUtility.HtmlEncode(td.Rows[0]["integral"].ToString()) + "</td></tr>";
                    // The points and footprint rows are always added, even when integral is empty.
                    strInfo = strInfo + "<tr><th>我的足迹：</th><td><a href=\"/user/car/zuji.aspx?r=" + UserId + "\">查看</a></td></tr>";

                    // Only row 0 carries the Info HTML, and the loaded table itself is bound
                    // rather than a copy.
                    td.Rows[0]["Info"] = strInfo;
                    RptUserInfo.DataSource = td;
                    RptUserInfo.DataBind();
                }
            }
        }
        #endregion 用户基础资料

        #region 好友信息
        /// <summary>
        /// 好友信息
        /// </summary>
        /// <param name="UserId"></param>
        public void getFriendInfo(int UserId)
        {
            // FriendNum counts every row from selector 1, but at most 6 rows go to the repeater.
            // Clone copies only the schema, so dnew starts empty and ImportRow adds the first
            // rows. For example, 10 rows show 6 with FriendNum 10.
            DataTable td = sp.getUserInfo(UserId, 1);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    FriendNum = td.Rows.Count;

                    DataTable dnew = td.Clone();
                    int i = td.Rows.Count;
                    if (i > 6)
                    {
                        i = 6;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        //头像大图路径
                        td.Rows[j]["FilePath"] = GetHeadImage(int.Parse(td.Rows[j]["UserID"].ToString()));
                        dnew.ImportRow(td.Rows[j]);
                    }

                    RptFriend.DataSource = dnew;
                    RptFriend.DataBind();
                }
            }
        }

        #endregion 好友信息

        #region 迷你博客
        /// <summary>
        /// 迷你博客
        /// </summary>
        /// <param name="UserId"></param>
        public void getBlogInfo(int UserId)
        {
            // BlogNum counts every row from selector 2, and at most 3 are shown. The Time column
            // is added before Clone so the copies in dnew carry it.
            DataTable td = sp.getUserInfo(UserId, 2);

            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    BlogNum = td.Rows.Count;
                    //扩展列
                    td.Columns.Add("Time", typeof(string));
                    DataTable dnew = td.Clone();
                    int i = td.Rows.Count;
                    if (i > 3)
                    {
                        i = 3;
                    }
                    string img = "";
                    string text = "";
                    for (int j = 0; j < i; j++)
                    {
                        // splitImgAndText fills the img and text variables from Content. The text
                        // is cut to 20 characters and HTML-encoded, and then the image part is
                        // appended after it.
                        Input.splitImgAndText(td.Rows[j]["Content"].ToString(), ref img, ref text);
                        //判断字符串是否超出20个字符
                        if (text.Length > 20)
                        {
                            text = text.Substring(0, 20);
                        }
                        td.Rows[j]["Content"] = HttpUtility.HtmlEncode(text) + img;
                        // Each entry is wrapped in a q element whose id is x_ plus the row ID. A
                        // script after it calls ajControl.smallInnerImg on that id with 24 and 24,
                        // so the ids need to differ per row.
                        td.Rows[j]["Content"] = "<q id=\"x_" + td.Rows[j]["ID"].ToString() + "\">" + td.Rows[j]["Content"].ToString() + "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"x_" + td.Rows[j]["ID"].ToString() + "\",24,24);</script>";
                        // Public.getTimeSpan turns PostTime into the text stored in the added Time
                        // column.
                        td.Rows[j]["Time"] = Public.getTimeSpan(Convert.ToDateTime(td.Rows[j]["PostTime"].ToString()));
                        dnew.ImportRow(td.Rows[j]);
                    }

                    RptBlog.DataSource = dnew;
                    RptBlog.DataBind();
                }
            }
        }
        #endregion 迷你博客

        #region 收藏分享
        /// <summary>
        /// 收藏分享
        /// </summary>
        /// <param name="UserId"></param>
        public void getShareInfo(int UserId)
        {
            // ShareNum comes from the Num column of the first row rather than the row count.
            // Unlike the other lists, every returned row is copied to the repeater with no cap.
            DataTable td = sp.getUserInfo(UserId, 3);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    int type = 0;
                    ShareNum = Convert.ToInt32(td.Rows[0]["Num"].ToString());

                    //扩展列
                    td.Columns.Add("Css", typeof(string));
                    td.Columns.Add("Time", typeof(string));
                    DataTable dnew = td.Clone();
                    for (int i = 0; i < td.Rows.Count; i++)
                    {
                        bool isInvalidShare = false;
                        //如果不是当前用户来请求
                        if( (myid != UserID) && (!sp.CheckPar(int.Parse(td.Rows[i]["Privacy"].ToString()), myid, UserID)))
                        {
                            //改成：“好友已设置隐私”
                            td.Rows[i]["Title"] = "好友已设置隐私";
                            isInvalidShare = true;
                        }
                        if (!isInvalidShare)
                        {
                            // ShareType 1 and 4 both get the blog style, 2 the photo style and 3
                            // the album style. Any other value leaves Css unset.
                            type = int.Parse(td.Rows[i]["ShareType"].ToString());
                            if (type == 1)
                            {
                                //分享日志类型
                                td.Rows[i]["Css"] = "share-type-blog";
                            }
                            else if (type == 2)
                            {
                                //分享照片类型
                                td.Rows[i]["Css"] = "share-type-photo";
                            }
                            else if (type == 3)
                            {
                                //分享相册类型
                                td.Rows[i]["Css"] = "share-type-album";
                            }
                            else if (type == 4)
                            {
                                //分享音乐类型
                                td.Rows[i]["Css"] = "share-type-blog";
                            }
                            // Titles longer than 8 characters are cut to 8 plus "...", so a
                            // 10-character title shows its first 8 characters and the ellipsis.
                            // Titles of 8 or fewer characters are kept whole.
                            if (td.Rows[i]["Title"].ToString().Length > 8)
                            {
                                td.Rows[i]["Title"] = td.Rows[i]["Title"].ToString().Substring(0, 8) + "...";
                            }
                            td.Rows[i]["Time"] = Public.getTimeSpan(Convert.ToDateTime(td.Rows[i]["PostTime"].ToString()));
                        }
                        dnew.ImportRow(td.Rows[i]);
                    }
                    RptShare.DataSource = dnew;
                    RptShare.DataBind();
                }
            }
        }

        #endregion 收藏分享

        #region 我加入的群
        /// <summary>
        /// 显示加入的群信息
        /// </summary>
        /// <param name="UserId"></param>
        public void getGroupInfo(int UserId)
        {
            // GroupNum counts every row from selector 4. Links for at most the first 6 rows are
            // appended to whatever divGroup.InnerHtml already holds.
            DataTable td = sp.getUserInfo(UserId, 4);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {

                    GroupNum = td.Rows.Count;

                    int i = td.Rows.Count;
                    if (i > 6)
                    {
                        i = 6;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        // A comma follows every link except the last one written. With 8 rows, i
                        // is 6, so commas follow the first 5 links.
                        if (j + 1 != i)
                        {
                            divGroup.InnerHtml = divGroup.InnerHtml + "<a href=\"/user/Group/group.aspx?GroupID=" + HttpUtility.HtmlAttributeEncode(td.Rows[j]["GroupID"].ToString()) + "\">" + HttpUtility.HtmlEncode(td.Rows[j]["GroupName"].ToString()) + "</a>" + ",";
                                                        
                        }
                        else
                        {
                            divGroup.InnerHtml = divGroup.InnerHtml + "<a href=\"/user/Group/group.aspx?GroupID=" + HttpUtility.HtmlAttributeEncode(td.Rows[j]["GroupID"].ToString()) + "\">" + HttpUtility.HtmlEncode(td.Rows[j]["GroupName"].ToString()) + "</a>";                                                     
                        }
                    }
                }
            }
        }

        #endregion 我加入的群

        #region 电影
        /// <summary>
        /// 电影
        /// </summary>
        /// <param name="UserId"></param>
        public void getMovieInfo(int UserId)
        {
            // MovieNum counts every row from selector 5, and at most 3 are shown. For each shown
            // row, movie.GetMovieInfo is called with its MovieID, and the PosterFile it returns
            // replaces the row's value before the copy.
            DataTable td = sp.getUserInfo(UserId, 5);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    MovieNum = td.Rows.Count;
                    //扩展列
                    td.Columns.Add("Type", typeof(string));
                    DataTable dnew = td.Clone();
                    int i = td.Rows.Count;
                    if (i > 3)
                    {
                        i = 3;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        MovieInfo mi = movie.GetMovieInfo(int.Parse(td.Rows[j]["MovieID"].ToString()));
                        //电影图片
                        td.Rows[j]["PosterFile"] = mi.PosterFile;
                        dnew.ImportRow(td.Rows[j]);
                    }
                    RptMovie.DataSource = dnew;
                    RptMovie.DataBind();
                }
            }
        }
        /// <summary>
        /// 电影评价所显示内容
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string getCSS(object type)
        {
            // Maps the value, read through ToString, to a styled span. "-1" and "0" each get their
            // own class, and "1" to "5" get a star class carrying that number. Anything else
            // returns an empty string, so nothing is shown.
            string css = "";
            switch (type.ToString())
            {
                //我要推荐
                case "-1":
                    css = "<span class=\"movie-notinterested\"></span>";
                    break;
                //想看
                case "0":
                    css = "<span class=\"movie-wannasee\"></span>";
                    break;
                //1星
                case "1":
                    css = "<span class=\"rate-star rate-star1\"></span>";
                    break;
                //2星
                case "2":
                    css = "<span class=\"rate-star rate-star2\"></span>";
                    break;
                //3星
                case "3":
                    css = "<span class=\"rate-star rate-star3\"></span>";
                    break;
                //4星
                case "4":
                    css = "<span class=\"rate-star rate-star4\"></span>";
                    break;
                //5星
                case "5":
                    css = "<span class=\"rate-star rate-star5\"></span>";
                    break;
            }
            return css;
        }
        #endregion 电影

        #region 相册信息
        /// <summary>
        /// 相册信息
        /// </summary>
        /// <param name="UserId"></param>
        public void getPhotoInfo(int UserId)
        {
            // PhotoNum counts every row from selector 6, but only the first 2 rows are examined,
            // and each must pass CheckSpace on its own Privacy. So if the first of five rows is
            // restricted, the repeater shows one entry while PhotoNum stays 5.
            DataTable td = sp.getUserInfo(UserId, 6);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    //图片总数
                    PhotoNum = td.Rows.Count;
                    //扩展列
                    td.Columns.Add("FilePath", typeof(string));
                    td.Columns.Add("Time", typeof(string)); 
                    
                    DataTable dnew = td.Clone();
                    int i = td.Rows.Count;
                    if (i > 2)
                    {
                        i = 2;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        //相册隐私
                        if(CheckSpace(int.Parse(td.Rows[j]["Privacy"].ToString())))
                        {
                            //封面路径
                            td.Rows[j]["FilePath"] = base.GetSmallPic(ab.CoverPath(int.Parse(td.Rows[j]["AlbumID"].ToString())), 1);
                            // An empty LastUploadTime, DBNull included, leaves Time unset instead
                            // of reaching Convert.ToDateTime.
                            if (td.Rows[j]["LastUploadTime"].ToString() != "")
                            {
                                td.Rows[j]["Time"] = "更新于 " + Public.getTimeSpan(Convert.ToDateTime(td.Rows[j]["LastUploadTime"].ToString()));
                            }
                            dnew.ImportRow(td.Rows[j]);
                        }
                    }
                    RptPhoto.DataSource = dnew;
                    RptPhoto.DataBind();
                }
            }
        }
        #endregion 相册信息

        #region 日志
        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="UserId"></param>
        public void getRssInfo(int UserId)
        {
            // RssNum counts every row from selector 8. The first 3 rows are examined, and each
            // must pass CheckSpace on its own Privacy. An allowed row 0 is written as a full HTML
            // block into Rss and kept out of the repeater, while allowed rows 1 and 2 are copied
            // to dnew. If row 0 is restricted, Rss stays empty and only the later rows appear.
            DataTable td = sp.getUserInfo(UserId, 8);

            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    //日志总数
                    RssNum = td.Rows.Count;

                    //扩展列
                    td.Columns.Add("Time", typeof(string));
                    td.Columns.Add("Comment", typeof(string));
                    DataTable dnew = td.Clone();
                    int i = td.Rows.Count;
                    if (i > 3)
                    {
                        i = 3;
                    }
                    for (int j = 0; j < i; j++)
                    {
                        //日志隐私
                        if (CheckSpace(int.Parse(td.Rows[j]["Privacy"].ToString())))
                        {
                            // PicPath gets the PicConfig.BlogOrigDir prefix for every allowed row,
                            // row 0 included.
                            td.Rows[j]["PicPath"] = PicConfig.BlogOrigDir + td.Rows[j]["PicPath"].ToString();
                            td.Rows[j]["Time"] = Public.getTimeSpan(Convert.ToDateTime(td.Rows[j]["LastModTime"].ToString()));

                            // A Comments value of "0" gives plain text. Any other value becomes a
                            // link to the article's comment anchor; for example, 4 reads
                            // "4&nbsp;个评论".
                            if (td.Rows[j]["Comments"].ToString() == "0")
                            {
                                td.Rows[j]["Comment"] = "没有评论";
                            }
                            else
                            {
                                td.Rows[j]["Comment"] = "<a href=\"/user/blog/article.aspx?r=" + td.Rows[j]["ID"].ToString() + "#blog-cmtlist\">" + td.Rows[j]["Comments"].ToString() + "&nbsp;个评论</a>";
                            }
                            if (j == 0)
                            {
                                // Only the lead row gets an excerpt: the FilterLogHTML output,
                                // trimmed and cut to 50 characters, placed in a paragraph whose id
                                // is b_ plus the row ID. The title is HTML-encoded.
                                td.Rows[j]["Content"] = Input.FilterLogHTML(td.Rows[j]["Content"].ToString()).Trim();
                                if (td.Rows[j]["Content"].ToString().Length > 50)
                                {
                                    td.Rows[j]["Content"] = td.Rows[j]["Content"].ToString().Substring(0, 50);
                                }
                                Rss = "<ul><li class=\"first\"><h4><a href=\"/user/blog/article.aspx?r="
                                    + td.Rows[j]["ID"].ToString() + "\">" + HttpUtility.HtmlEncode(td.Rows[j]["Title"].ToString()) + "</a></h4>";
                                Rss = Rss + "<div class=\"content\"><p id=\"b_" + td.Rows[j]["ID"].ToString() + "\">" + td.Rows[j]["Content"].ToString() +
                                    "</q><script  language=\"javascript\" type=\"text/javascript\">ajControl.smallInnerImg(\"b_"
                                    + td.Rows[j]["ID"].ToString() + "\",24,24);</script></p></div>";

                                // The stats line reuses the Time and Comment values set above, so
                                // those assignments must stay ahead of this block.
                                Rss = Rss + "<br/><p class=\"stat\"><a href=\"/user/blog/article.aspx?r="
                                    + td.Rows[j]["ID"].ToString() + "\">阅读全文</a>" +
                                    "<span class=\"pipe\">|</span><span class=\"time\">" + td.Rows[j]["Time"].ToString() +
                                    "</span><span class=\"pipe\">|</span>" +
                                    td.Rows[j]["Comment"].ToString() +
                                    "</p></li>";
                            }
                            else
                            {
                                dnew.ImportRow(td.Rows[j]);
                            }
                        }
                    }
                    RptRss.DataSource = dnew;
                    RptRss.DataBind();
                }
            }
        }
        #endregion 日志

        #region 职业信息
        /// <summary>
        /// 职业
        /// </summary>
        /// <param name="UserId"></param>
        public void getCareerInfo(int UserId)
        {
            // Every row from selector 9 is bound, with three added columns. Only the first row
            // gets the "公司:" label, so the repeater shows it once.
            DataTable td = sp.getUserInfo(UserId, 9);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    flag = true;
                    //扩展列
                    td.Columns.Add("Career", typeof(string));
                    td.Columns.Add("Time", typeof(string));
                    td.Columns.Add("Temp", typeof(string));
                    for (int i = 0; i < td.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            td.Rows[i]["Career"] = "公司:";
                        }
                        else
                        {
                            td.Rows[i]["Career"] = "";
                        }
                        // A missing or zero join year or month gives an empty Time. With a join
                        // date but a missing or zero leave date, the text reads, for example,
                        // "(2008-5  -  现在)". With both dates it reads "(2008-5  -  2010-7)".
                        if (td.Rows[i]["JoinYear"].ToString() == "" || td.Rows[i]["JoinMonth"].ToString() == "" || td.Rows[i]["JoinYear"].ToString() == "0" || td.Rows[i]["JoinMonth"].ToString() == "0")
                        {
                            td.Rows[i]["Time"] = "";
                        }
                        else
                        {
                            if (td.Rows[i]["LeaveYear"].ToString() == "" || td.Rows[i]["LeaveMonth"].ToString() == "" || td.Rows[i]["LeaveYear"].ToString() == "0" || td.Rows[i]["LeaveMonth"].ToString() == "0")
                            {
                                td.Rows[i]["Time"] = "(" + td.Rows[i]["JoinYear"].ToString() + "-" + td.Rows[i]["JoinMonth"].ToString() + "  -  现在)";
                            }
                            else
                            {
                                td.Rows[i]["Time"] = "(" + td.Rows[i]["JoinYear"].ToString() + "-" + td.Rows[i]["JoinMonth"].ToString() + "  -  " + td.Rows[i]["LeaveYear"].ToString() + "-" + td.Rows[i]["LeaveMonth"].ToString() + ")";
                            }
                        }
                        // Temp holds the URL-encoded Company value.
                        td.Rows[i]["Temp"] = Input.URLEncode(td.Rows[i]["Company"].ToString());
                    }
                    RptCareer.DataSource = td;
                    RptCareer.DataBind();
                }
            }
        }
        #endregion 职业信息

        #region 教育信息
        /// <summary>
        /// 教育信息
        /// </summary>
        /// <param name="UserId"></param>
        public void getShoolInfo(int UserId)
        {
            // Rows from selector 10 are grouped by DegreeID 1 to 5 into five strings. The table
            // rows come out in that fixed degree order, whatever the row order was. Any other
            // DegreeID is dropped. Despite its name, the variable sql holds only HTML.
            DataTable td = sp.getUserInfo(UserId, 10);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    flag = true;
                    int Sdd = 0;
                    string Shoolmid = "";
                    string Shoolup = "";
                    string Shooldc = "";
                    string Shooldr = "";
                    string Shoolpart = "";
                    string sql = "";
                    string year = "";
                    for (int i = 0; i < td.Rows.Count; i++)
                    {
                        Sdd = int.Parse(td.Rows[i]["DegreeID"].ToString());
                        year = "";
                        //入学时间
                        if (td.Rows[i]["MatriculationYear"].ToString() != "0")
                        {
                            year = "<span class=\"time\">(" + HttpUtility.HtmlEncode(td.Rows[i]["MatriculationYear"].ToString()) + " 年入学)</span>";
                        }
                        // SchoolName and Name are joined with " - " and encoded together before
                        // being added to a group.
                        string schoolText = HttpUtility.HtmlEncode(td.Rows[i]["SchoolName"].ToString() + " - " + td.Rows[i]["Name"].ToString());
                        if (Sdd == 1)
                        {
                            Shoolmid = Shoolmid + schoolText + year + "<br/>";
                        }
                        else if (Sdd == 2)
                        {
                            Shoolup = Shoolup + schoolText + year + "<br/>";
                        }
                        else if (Sdd == 3)
                        {
                            Shooldc = Shooldc + schoolText + year + "<br/>";
                        }
                        else if (Sdd == 4)
                        {
                            Shooldr = Shooldr + schoolText + year + "<br/>";
                        }
                        else if (Sdd == 5)
                        {
                            Shoolpart = Shoolpart + schoolText + year + "<br/>";
                        }
                    }
                    if (Shoolmid != "")
                    {
                        sql = sql + "<tr><th>初中：</th><td>" + Shoolmid + "</td></tr>";
                    }
                    if (Shoolup != "")
                    {
                        sql = sql + "<tr><th>高中：</th><td>" + Shoolup + "</td></tr>";
                    }
                    if (Shooldc != "")
                    {
                        sql = sql + "<tr><th>大学：</th><td>" + Shooldc + "</td></tr>";
                    }
                    if (Shooldr != "")
                    {
                        sql = sql + "<tr><th>研究生：</th><td>" + Shooldr + "</td></tr>";
                    }
                    if (Shoolpart != "")
                    {
                        sql = sql + "<tr><th>博士：</th><td>" + Shoolpart + "</td></tr>";
                    }
                    // If no row had a DegreeID from 1 to 5, Shool becomes an empty string.
                    // Otherwise the rows are wrapped in a dt/dd block, with an edit link only when
                    // myid equals UserID.
                    if (sql != "")
                    {
                        if (myid == UserID)
                        {
                            sql = "<dt>学校信息 <a href=\"EducationInfo.aspx\" class=\"edit\">[编辑]</a></dt><dd><table><tbody>" + sql + "</tbody></table></dd>";
                        }
                        else
                        {
                            sql = "<dt>学校信息</dt><dd><table><tbody>" + sql + "</tbody></table></dd>";
                        }
                    }
                    Shool = sql;
                }
            }
        }
        #endregion 教育信息

        #region 联系信息
        /// <summary>
        /// 联系信息
        /// </summary>
        public void getLXInfo(int UserId)
        {
            // Only row 0 of selector 11 is read. Career and Contact are appended to, not reset, so
            // they start from the field initial values.
            DataTable td = sp.getUserInfo(UserId, 11);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    //扩展列
                    td.Columns.Add("Career", typeof(string));
                    td.Columns.Add("Contact", typeof(string));
                    // Each contact field has its own level from us.GetUserBasic, checked by
                    // ChecPrivacy against IsFriend and myid. Values are HTML-encoded here because
                    // ChecPrivacy with flag true inserts Content as given.
                    UserBasicInfo ub = us.GetUserBasic(UserId);
                    //电子邮件地址
                    Career = Career + ChecPrivacy(ub.EmailPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["Email"].ToString()), "Email", true, "");
                    //MSN地址
                    Career = Career + ChecPrivacy(ub.MSNPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["MSN"].ToString()), "MSN", true, "");
                    //Google Talk地址
                    Career = Career + ChecPrivacy(ub.GTalkPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["GTalk"].ToString()), "GTalk", true, "");
                    //QQ
                    Career = Career + ChecPrivacy(ub.QQPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["QQ"].ToString()), "QQ", true, "");
                    //Skype
                    Career = Career + ChecPrivacy(ub.SkypePrivacy, HttpUtility.HtmlEncode(td.Rows[0]["Skype"].ToString()), "Skype", true, "");
                    //手机号码
                    Career = Career + ChecPrivacy(ub.MobilePrivacy, HttpUtility.HtmlEncode(td.Rows[0]["Mobile"].ToString()), "手机", true, "");
                    //座机
                    Career = Career + ChecPrivacy(ub.TelPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["Tel"].ToString()), "电话", true, "");
                    //个人住址
                    Career = Career + ChecPrivacy(ub.AddrPrivacy, HttpUtility.HtmlEncode(td.Rows[0]["Addr"].ToString()), "住址", true, "");
                    //个人网址
                    if (td.Rows[0]["WebSite"].ToString().Trim() != "")
                    {
                        // The website row is added only for a non-blank value, and its cell HTML
                        // comes from WebSiteLink.
                        Career = Career + ChecPrivacy(ub.WebSitePrivacy, WebSiteLink(td.Rows[0]["WebSite"].ToString()), "个人网址", true, "");
                    }
                    //兴趣爱好
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["Favourite"].ToString(), "兴趣爱好", false, "Favourite");
                    //喜欢的音乐
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavMusics"].ToString(), "喜欢的音乐", false, "FavMusics");
                    //喜欢的电影
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavMovies"].ToString(), "喜欢的电影", false, "FavMovies");
                    //喜欢的动漫
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavCartoons"].ToString(), "喜欢的动漫", false, "FavCartoons");
                    //喜欢的游戏
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavGames"].ToString(), "喜欢的游戏", false, "FavGames");
                    //喜欢的运动
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavSports"].ToString(), "喜欢的运动", false, "FavSports");
                    //喜欢的书
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavBooks"].ToString(), "喜欢的书", false, "FavBooks");
                    //欣赏的人
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["AppreciateMen"].ToString(), "欣赏的人", false, "AppreciateMen");
                    //喜欢的格言
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["FavAdages"].ToString(), "喜欢的格言", false, "FavAdages");
                    //自述
                    Contact = Contact + ChecPrivacy(0, td.Rows[0]["Presentation"].ToString(), "自述", false, "Presentation");

                    // flag turns true here only when both parts have content. With contact rows
                    // but no interests, flag keeps whatever the career and school loaders set.
                    if (Career != "" && Contact != "")
                    {
                        flag = true;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the website cell, and the text is always HTML-encoded. An absolute http or https
        /// URL becomes a link that opens in a new window. Any other value containing a colon, such
        /// as "mailto:a", is returned as plain text. A value without a colon, such as "foo/bar", is
        /// still linked as given, so the browser resolves it relative to this page.
        /// </summary>
        private static string WebSiteLink(string url)
        {
            string text = HttpUtility.HtmlEncode(url);
            string target = url.Trim();
            Uri uri;
            bool isWeb = Uri.TryCreate(target, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
            if (!isWeb && target.IndexOf(':') >= 0)
            {
                return text;
            }
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(target) + "\" target=\"_blank\">" + text + "</a>";
        }
        #endregion 联系信息

        #region 留言信息
        public void getMsgInfo(int UserId)
        {
            VelmeRia.Web.Inc.Ajax.LeaveWord wordUserLeave = new VelmeRia.Web.Inc.Ajax.LeaveWord();
            // getLeaveWord receives myid, UserID and IsFriend, so AddFriend must run first.
            // divWord is hidden when it returns an empty string.
            divWord.InnerHtml = wordUserLeave.getLeaveWord(myid, UserID, IsFriend, false);
            if (divWord.InnerHtml == "")
            {
                divWord.Visible = false;
            }
            else
            {
                divWord.Visible = true;
            }
        }
        #endregion 留言信息

        #region 动态信息
        /// <summary>
        /// 动态信息
        /// </summary>
        /// <param name="UserId"></param>
        public void getLogInfo(int UserId)
        {
            VelmeRia.Web.Inc.Ajax.Dynamic _Dynamic = new VelmeRia.Web.Inc.Ajax.Dynamic();
            // Passes the userName and Province filled by getUserInfo, so this call must follow it.
            // The minifeed container is hidden when no HTML comes back.
            feedlist.InnerHtml = _Dynamic.getLogInfo(myid, UserID, userName, Province, false);
            if (feedlist.InnerHtml == "")
            {
                minifeed.Visible = false;
            }
            else
            {
                minifeed.Visible = true;
            }
        }
        #endregion 动态信息

        #region 添加好友
        protected void AddFriend()
        {
            // Only a visitor gets a relation lookup. On the owner's page IsFriend stays 0, and the
            // owner passes levels 2 and 3 through the myid == UserID cases instead.
            if (UserID != myid)
            {
                IsFriend = frd.GetRelation(UserID, myid);
            }
        }
        #endregion 添加好友

        #region 显示隐私设定
        /// <summary>
        /// 显示隐私设定
        /// </summary>
        /// <param name="IPrivacy">隐私内容</param>
        /// <param name="Content">发布内容</param>
        /// <param name="title">内容标题</param>
        /// <param name="flag">是否显示隐私</param>
        /// <param name="hrefTitle">搜索时调用的列名</param>
        /// <returns></returns>
        public string ChecPrivacy(int IPrivacy, string Content, string title, bool flag, string hrefTitle)
        {
            // Blank Content returns "", so no row appears for an unset field.
            string strcon = "";
            if (Content.Trim() != "" && Content != null)
            {
                if (flag == true)
                {
                    // With flag true, the level decides: 0 shows to everyone, and 1 needs IsFriend
                    // 2 or a true sp.CheckSameNet(UserID, myid). Level 2 needs IsFriend 2 or the
                    // owner, and 3 needs the owner. Any other level returns "". The cases match
                    // CheckSpace.
                    switch (IPrivacy)
                    {
                        case 0:
                            // Title and Content go in without encoding here, which is why callers
                            // encode Content first.
                            strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            break;
                        case 1:
                            if (IsFriend == 2 || sp.CheckSameNet(UserID, myid))
                            {
                                strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                        case 2:
                            if (IsFriend == 2 || myid == UserID)
                            {
                                strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                        case 3:
                            if (myid == UserID)
                            {
                                strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td><p>" + Content + "</p></td></tr>";
                            }
                            break;
                    }
                }
                else
                {
                    strcon = "";
                    // With flag false, the adage and self-description fields render as encoded
                    // plain text, and every other field is split on commas into search links.
                    if (title == "喜欢的格言" || title == "自述")
                    {
                        strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td>" + HttpUtility.HtmlEncode(Content) + "</td></tr>";
                    }
                    else
                    {
                        // Each non-blank item becomes a search link, with hrefTitle as the column
                        // name and the item URL-encoded and then attribute-encoded. So "a,,b"
                        // gives two links, and an all-blank list still yields a row with an empty
                        // tags cell.
                        string[] lk = Content.Split(',');
                        string ls = "";
                        for (int j = 0; j < lk.Length; j++)
                        {
                            if (lk[j].ToString().Trim() != "")
                            {
                                ls = ls + "<a href=\"/user/Space/Search.aspx?r[0]=" + hrefTitle + "&r[1]=" + HttpUtility.HtmlAttributeEncode(Input.URLEncode(lk[j].ToString())) + "\">" + HttpUtility.HtmlEncode(lk[j].ToString()) + "</a>  ";
                            }
                        }
                        strcon = "<tr><th style=\"width:80px;\">" + title + "：</th><td class=\"tags\">" + ls + "</td></tr>";
                    }
                }
            }
            return strcon;
        }
        /// <summary>
        /// 显示隐私权限
        /// </summary>
        /// <param name="Privacy">隐私类型</param>
        /// <returns>true有权限 false没权限</returns>
        public bool CheckSpace(int Privacy)
        {
            // Applies the same level rules as ChecPrivacy but returns a bool: 0 is always true, 1
            // needs a friend or sp.CheckSameNet, 2 a friend or the owner, and 3 the owner. Unknown
            // levels give false, which hides the section.
            bool flag = false;
            switch (Privacy)
            {
                case 0:
                    flag = true;
                    break;
                case 1:
                    if (IsFriend == 2 || sp.CheckSameNet(UserID, myid))
                    {
                        flag = true;
                    }
                    break;
                case 2:
                    if (IsFriend == 2 || myid == UserID)
                    {
                        flag = true;
                    }
                    break;
                case 3:
                    if (myid == UserID)
                    {
                        flag = true;
                    }
                    break;
            }

            return flag;
        }
        #endregion 显示隐私设定

        #region 获得对方的资料
        /// <summary>
        /// 获得对方的资料
        /// </summary>
        public void getUserFriend()
        {
            // Restricted-view counterpart of getUserInfo. It reads the same selector-0 row for
            // myid but fills Photo with size argument 2 and photosmall with 1, and wraps Province
            // in parentheses.
            DataTable td = sp.getUserInfo(myid, 0);
            if (td != null)
            {
                if (td.Rows.Count > 0)
                {
                    //昵称
                    userName = td.Rows[0]["UserName"].ToString();
                    //大图头像
                    Photo = GetSmallHeadPic(td.Rows[0]["Photo"].ToString(), 2, Convert.ToInt32(td.Rows[0]["UserID"]));
                    photosmall = GetSmallHeadPic(td.Rows[0]["Photo"].ToString(), 1, Convert.ToInt32(td.Rows[0]["UserID"]));
                    Strhref = "/User/Album/headAlbum.aspx?r[0]=" + myid + "&r[1]=0";
                    //省份
                    if (td.Rows[0]["Province"].ToString() != "")
                    {
                        Province = "(" + td.Rows[0]["Province"].ToString() + ")";
                    }
                }
            }
        }
        #endregion 获得对方的资料
    }
}
