/*
 * Shows a photo with album details, tags and paged comments, and limits how many photos of other
 * users a viewer without a head picture may open. Page_Load reads the photo id r[0] and the
 * optional album id r[1], applies the session-held view limit, then runs the set and fix helpers
 * in a fixed order, since they pass data to each other only through page fields. The album's
 * privacy setting is checked last; when access is denied, the photo blocks are hidden and a
 * message with an optional add-friend link replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.Web.user.Album
{
    public partial class PhotoView : BasePage
    {
        // 每个会员自己的已看照片与计数, 存在会话里, 不在所有请求共用的静态字段里
        protected string phID { get { return Convert.ToString(Session["PhotoView.phID"]); } set { Session["PhotoView.phID"] = value; } }
        /// <summary>
        /// Defaults to 1 when the session holds nothing, so the first photo opened already counts
        /// as one: the check below finds that photo in phID and does not increment.
        /// </summary>
        protected int num { get { return Session["PhotoView.num"] == null ? 1 : (int)Session["PhotoView.num"]; } set { Session["PhotoView.num"] = value; } }
        /// <summary>
        /// Static, so one value is shared by every request in the application; each non-postback
        /// load refreshes it from UiConfig.PhotoNum, and the limit check compares num against it.
        /// </summary>
        public static int photonum = 0;
        protected int UserID;
        /// <summary>
        /// Index 0 is the photo id and index 1 the album id; index 1 may stay empty until
        /// setPhotoInfo fills it.
        /// </summary>
        protected string[] r = new string[] { string.Empty, string.Empty };
        protected string Whos = "我的";
        protected string WhosHeadImage = "";
        protected UserInfo WhosUserInfo = new UserInfo();
        protected AlbumInfo AbInf = new AlbumInfo();
        protected PhotoInfo Phi = new PhotoInfo();
        protected string photoPath = "";
        protected int nextPhotoID = 0;
        protected int prePhotoID = 0;
        protected int photoTheNumber = 1;
        protected string sucMSG = "";
        protected string photoQuanvalue = "";
        /// <summary>
        /// Owner of the head album: the query value r, else the viewer; setPhotoInfo may replace it
        /// with the photo's uploader.
        /// </summary>
        protected string R = string.Empty;
        protected string LinkUrl = "Albumview.aspx";
        protected string orgPhotoPath = "";
        protected string PhotoTitle = "点击查看下一张";
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UserID = this.GetUserID();
            if (!string.IsNullOrEmpty(Request.QueryString["r[0]"]))
            {
                r[0] = Request.QueryString["r[0]"];
            }
            else
            {
                // The view limit and setPhotoInfo both convert r[0] to an int, so it must be
                // present.
                this.PageError("缺少必要的参数", Request.RawUrl);
            }

            if (!string.IsNullOrEmpty(Request.QueryString["r[1]"]))
            {
                r[1] = Request.QueryString["r[1]"];
            }

            this.R = Request.QueryString["r"];
            if (string.IsNullOrEmpty(this.R))
            {
                this.R = UserID.ToString();
            }
            #region AntiReflashAttack
            string headpic = "";
            if (!IsPostBack)
            {
                // The head picture is looked up only on the first GET; on postbacks headpic stays
                // empty, so the limit below applies then too.
                headpic = this.GetHeadPath(this.UserID);
                photonum = VelmeRia.Config.UiConfig.PhotoNum;
            }
            if (headpic == null || headpic == "")
            {
                // Photos the viewer uploaded never count toward the limit.
                if (new Photo().Info(Convert.ToInt32(r[0])).UploadUser != UserID)
                {
                    // An empty list is seeded with the current photo id, so the loop below finds
                    // it and this first view adds nothing to num.
                    if (phID == "")
                    {
                        phID += r[0];
                    }
                    string[] phid = phID.Split('|');
                    bool handle = false;
                    // handle ends true only when no entry equals r[0].
                    for (int j = 0; j < phid.Length; j++)
                    {
                        if (phid[j].ToString() == r[0])
                        {
                            handle = false;
                            break;
                        }
                        handle = true; continue;
                    }
                    // Example with photonum 2: opening photo 5 sets phID to 5 with num 1; photo 7
                    // is new, so num becomes 2 and phID 5|7; reopening 5 or 7 changes nothing;
                    // photo 9 makes num 3, which exceeds 2 and triggers the block below.
                    if (handle)
                    {
                        num++;
                        if (num != 1)
                        {
                            phID = phID + "|" + r[0];
                        }
                    }

                    // Over the limit, the session list and counter are cleared, a script alert
                    // sends the browser to the head picture page, and the response ends before the
                    // helpers below run.
                    if (num > photonum)
                    {
                        phID = "";
                        num = 0;
                        Response.Write("<script>alert(\"对不起，你没有上传自己的头像，只能查看" + photonum + "张相片！\");window.location.href=\"/user/Space/UserHeadPhoto.aspx\";</script>");
                        Response.End();
                        return;
                    }
                }
            }
            #endregion
            // The success message is read once and removed so it appears only on this request.
            this.sucMSG = Convert.ToString(Session["successMSG"]);
            Session.Remove("successMSG");
            // Order matters: setPhotoInfo may rewrite r[1] and R before setAlbumInfo reads them,
            // fixPhoto needs the final r[1], setWhos needs AbInf.UserID, and setimghead,
            // seth2title and setreturnaction read the owner data setWhos loads.
            this.setPhotoInfo();
            this.setAlbumInfo();
            this.fixPhoto();
            this.setWhos();
            this.setimghead();
            this.seth2title();
            this.setreturnaction();
            this.setPhotoLasso();
            this.setComments();

            // A position of 0 from TheNumber is shown as the album's image count instead.
            if (this.photoTheNumber == 0)
            {
                this.photoTheNumber = this.AbInf.ImagesCount;
            }


            // Members of the album's group return here with the denial block still hidden.
            this.awrap.Visible = false;
            UserGroup ug = new UserGroup();
            if (ug.IsMyGroup(AbInf.GroupID, UserID))
                return;
            if (!base.PrivacyAvailable(this.AbInf.Privacy, this.AbInf.UserID))
            {
                string addfriend = string.Empty;
                string showmsg = string.Empty;

                // Only these three privacy values produce a message; for any other value showmsg
                // stays empty and nothing is hidden.
                switch (this.AbInf.Privacy)
                {
                    case EnumPrivacy.PassFriendVisit:
                        showmsg = "加" + this.WhosUserInfo.Username + "为好友后可查看";
                        addfriend = this.AddFriend(this.WhosUserInfo.UserID, this.WhosUserInfo.Username, this.WhosHeadImage);
                        break;
                    case EnumPrivacy.FriendVisit:
                        showmsg = "加" + this.WhosUserInfo.Username + "为好友后可查看";
                        addfriend = this.AddFriend(this.WhosUserInfo.UserID, this.WhosUserInfo.Username, this.WhosHeadImage);
                        break;
                    case EnumPrivacy.OnesVisit:
                        showmsg = "此人设置了照片仅为自己查看";
                        addfriend = "";
                        break;
                }

                if (showmsg != string.Empty)
                {
                    this.awrap.Visible = true;
                    this.toc.Visible = false;

                    this.awrap.InnerHtml =
                        "<div style=\"text-align:center;padding:10px\">" +
                        showmsg + "&nbsp;&nbsp;" +
                        addfriend +
                        "</div>";
                    this.wrap.Visible = false;
                    this.photoabout.Visible = false;
                }
            }

        }
        /// <summary>
        /// Loads the album owner's profile and head image; Whos becomes the owner's name plus 的
        /// when the owner is not the viewer, else keeps 我的, and the title and return link reuse it.
        /// </summary>
        protected void setWhos()
        {
            User user = new User();
            this.WhosUserInfo = user.GetUserInfo(AbInf.UserID);
            this.WhosHeadImage = GetHeadImage(AbInf.UserID);

            if (
                this.WhosUserInfo.UserID != UserID)
            {
                Whos = WhosUserInfo.Username + "的";
            }
        }
        /// <summary>
        /// Loads the album by r[1]; for album 0 the loaded values are overwritten with a head album
        /// owned by R, linking back to HeadAlbum.aspx and counted with HeadCount.
        /// </summary>
        protected void setAlbumInfo()
        {
            VelmeRia.BLL.User.Album album = new VelmeRia.BLL.User.Album();
            this.AbInf = album.Info(Convert.ToInt32(r[1]));
            Photo ph = new Photo();
            if (r[1] == "0")
            {
                AbInf.AlbumID = 0;
                AbInf.Title = "头像相册";
                this.LinkUrl = "HeadAlbum.aspx";
                AbInf.UserID = Convert.ToInt32(this.R);
                AbInf.ImagesCount = ph.HeadCount(Convert.ToInt32(r[0]), Convert.ToInt32(this.R));
            }
        }
        /// <summary>
        /// Loads the photo, its previous and next ids and its position, then counts the view; for
        /// album 0 these lookups also take R as an argument.
        /// </summary>
        protected void setPhotoInfo()
        {
            Photo photo = new Photo();
            this.Phi = photo.Info(Convert.ToInt32(r[0]));
            if (this.Phi.PhotoType == 0)
            {
                r[1] = "0";
                R = this.Phi.UploadUser.ToString();
            }

            if (r[1] != "0")
            {
                this.nextPhotoID = photo.NextPhotoID(this.Phi.PhotoID);
                this.prePhotoID = photo.PrePhotoID(this.Phi.PhotoID);
                this.photoTheNumber = photo.TheNumber(this.Phi.PhotoID);
            }
            else
            {
                this.nextPhotoID = photo.NextPhotoID(this.Phi.PhotoID, Convert.ToInt32(this.R));
                this.prePhotoID = photo.PrePhotoID(this.Phi.PhotoID, Convert.ToInt32(this.R));
                this.photoTheNumber = photo.TheNumber(this.Phi.PhotoID, Convert.ToInt32(this.R));
            }
            // With no album id given, the photo's own AlbumID is used; later helpers pass r[1] to
            // Convert.ToInt32, which throws on an empty string.
            if (r[1] == "" || string.IsNullOrEmpty(r[1]))
            {
                r[1] = Phi.AlbumID.ToString();
            }
            // The view is counted on every load that gets this far, before Page_Load's privacy
            // check runs.
            photo.AddViews(this.Phi.PhotoID);
        }
        /// <summary>
        /// Builds both paths from FilePath, using the head-picture helpers for album 0 and the
        /// regular ones otherwise; an empty FilePath leaves both paths empty.
        /// </summary>
        protected void fixPhoto()
        {
            if (this.Phi.FilePath != "")
            {
                if (Convert.ToInt32(r[1]) == 0)
                {
                    this.photoPath = "" + GetOrgHeadPic(this.Phi.FilePath);
                    this.orgPhotoPath = "" + GetOrgHeadPic(this.Phi.FilePath);
                }
                else
                {
                    this.photoPath = "" + GetOrgPic(this.Phi.FilePath);

                    this.orgPhotoPath = "" + GetOrgPic(this.Phi.FilePath);
                }
                // The file is opened only to read its width; any failure, such as a missing or
                // unreadable file, is swallowed and the full-size path stays.
                try
                {
                    System.Drawing.Bitmap img = new System.Drawing.Bitmap(this.Server.MapPath(photoPath));
                    // Wider than 600 pixels: photoPath switches to a smaller copy while
                    // orgPhotoPath keeps the original, and the title tells the viewer to open the
                    // original image.
                    if (img.Width > 600)
                    {
                        this.PhotoTitle = "此照片已经过缩放处理，请点击上面“查看原始图像”查看原始照片";
                        if (Convert.ToInt32(r[1]) == 0)
                        {
                            this.photoPath = GetSmallHeadPic(this.Phi.FilePath, 3, Phi.UploadUser);
                        }
                        else
                        {
                            this.photoPath = GetSmallPic(this.Phi.FilePath, 6);
                        }

                    }
                    img.Dispose();
                }
                catch { }
            }
            else
            {
                this.photoPath = "";
            }
        }
        /// <summary>
        /// Binds one page of 20 comments for the photo, marks which rows may show a delete control,
        /// and shows a pager only when there are more than 20 comments.
        /// </summary>
        protected void setComments()
        {
            int total, pageCount;
            int pageIndex = 1;
            // Page defaults to 1; an empty or non-numeric value makes Convert.ToInt32 throw.
            if (Request.QueryString["Page"] != null)
                pageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = UtilPage.GetPage("PhotoCommentList", pageIndex, 20, out total, out pageCount, new SqlConditionInfo("@PhotoID", Phi.PhotoID, TypeCode.Int32));
            string linkurl = "PhotoView.aspx";
            RptData.DataSource = dt;
            // The column is added after DataSource is set but before DataBind, so the repeater
            // sees it; the rows write it as availdel, which DataTable resolves case-insensitively.
            dt.Columns.Add("availDel", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The viewer's own comments, and every comment when the viewer is an admin, get an
                // empty attribute; all others get display:none.
                if (dt.Rows[i]["userid"].ToString() == this.UserID.ToString() || this.IsAdmin())
                {
                    dt.Rows[i]["availdel"] = "";
                }
                else
                {
                    dt.Rows[i]["availdel"] = "style=\"display:none\"";
                }
                dt.Rows[i]["content"] = dt.Rows[i]["content"].ToString();
            }

            RptData.DataBind();


            linkurl = linkurl + "?r[0]=" + r[0] + "&r[1]=" + r[1];
            if (total > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(pageIndex, pageCount, linkurl);
            }
            else
            {
                this.DivPage.Visible = false;
            }
        }
        /// <summary>
        /// The (int) casts here and in getArea unbox, so the argument must be a boxed int; any
        /// other type throws.
        /// </summary>
        protected UserInfo getUser(object userid)
        {
            User user = new User();
            return user.GetUserInfo((int)userid);
        }
        protected string getArea(object province)
        {
            Dict dict = new Dict();
            return dict.GetAreaName((int)province);
        }
        protected string getAreaByUserID(object userid)
        {
            return getArea(getUser(userid).Province);
        }

        /// <summary>
        /// Builds the tagged-user list and photoQuanvalue, a pipe-separated list of
        /// userid,username,x,y,w,h records. Example with two tags: photoQuanvalue becomes
        /// 12,a,10,20,30,40|15,b,50,60,30,40 and the list shows two names separated by a full-width
        /// comma. With no tags both stay empty.
        /// </summary>
        protected void setPhotoLasso()
        {
            PhotoLasso plso = new PhotoLasso();
            List<PhotoLassoInfo> list = plso.InfoList(this.Phi.PhotoID);
            StringBuilder sb = new StringBuilder();
            StringBuilder quanvalue = new StringBuilder();
            if (list.Count > 0)
            {
                sb.Append("<div style=\"padding:5px;\" class=\"tagged-users\">");
                sb.Append("<strong>照片中有：</strong>");
                for (int i = 0; i < list.Count; i++)
                {
                    PhotoLassoInfo env = list[i];
                    User u = new User();
                    UserInfo ui = u.GetUserInfo(env.FriendID);
                    string jsondata = ui.UserID + "," + ui.Username + "," + env.PosX + "," + env.PosY + "," + env.PosW + "," + env.PosH;
                    string selfdel = "";
                    // A delete link is added only to tags whose UserID equals the viewer.
                    if (env.UserID == this.UserID)
                    {
                        selfdel = "&nbsp;&nbsp;<a href=\"javascript:void(0);\" rev=\"plsodelete\" rel=\"/Inc/Ajax/photooperator.aspx?action=plsoDel&r=" + env.ID + "\">删除</a>";
                    }
                    quanvalue.Append(jsondata);
                    sb.Append("<span><a value=\"" + Server.HtmlEncode(jsondata) + "\" rel=\"rel\" rev=\"quanquanview\" href=\"/user/Space/?r=" + ui.UserID + "\">" + Server.HtmlEncode(ui.Username) + "</a>(<a href=\"tphotos.aspx?r=" + ui.UserID + "\">照片</a>" + selfdel + ")");
                    if (i < list.Count - 1)
                    {
                        sb.Append("，");
                        quanvalue.Append("|");
                    }
                    sb.Append("</span>");
                }
                sb.Append("</div>");
            }
            this.quanview.InnerHtml = sb.ToString();
            this.photoQuanvalue = quanvalue.ToString();
        }

        /// <summary>
        /// Returns an empty string for the viewer's own id; otherwise relation 0 gives an
        /// add-friend list item, 3 a waiting note, 4 a link to the request page, and any other
        /// value an empty string.
        /// </summary>
        protected string AddFriend(int uid, string unm, string upic)
        {
            Friend f = new Friend();
            string addFriendLink = string.Empty;
            int FriendID = uid;
            if (FriendID != this.UserID)
            {
                int relation = f.GetRelation(this.UserID, FriendID);
                if (relation == 0)
                {
                    addFriendLink = "<li id=\"li_req_" + FriendID + "\"><a href=\"javascript:AddFriend("
                                + FriendID + ",'" + unm + "','" + upic + "','li_req_" + uid
                                + "');\" class=\"complexlink friend-add\">加为好友</a></li>\r\n";
                }
                else if (relation == 3)
                {
                    addFriendLink = "<li>等待好友验证</li>";
                }
                else if (relation == 4)
                {
                    addFriendLink = "<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>";
                }
            }

            return addFriendLink;
        }

        /// <summary>
        /// Personal albums (GroupID 0) show the owner's head image linking to the owner's space;
        /// group albums show the group portrait linking to the group page. seth2title and
        /// setreturnaction follow the same split, each loading the group again.
        /// </summary>
        protected void setimghead()
        {
            if (AbInf.GroupID == 0)
            {
                this.imghead.InnerHtml = "<a href=\"/user/Space/?r=" + AbInf.UserID + "\"><img src=\"" + this.WhosHeadImage + "\" alt=\"" + WhosUserInfo.Username + "\" style=\"width:48px;height:48px;\" /></a>";
            }
            else
            {


                VelmeRia.BLL.User.UserGroup ug = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.Model.UserGroupInfo ugi = ug.Info(AbInf.GroupID);

                this.imghead.InnerHtml = "<a href=\"/user/Group/Group.aspx?GroupID=" + AbInf.GroupID + "\"><img src=\"" + ugi.Portrait + "\" alt=\"" + ugi.GroupName + "\" style=\"width:48px;height:48px;\" /></a>";
            }
        }
        protected void seth2title()
        {
            if (AbInf.GroupID == 0)
            {
                this.h2title.InnerHtml = " " + Whos + "相册<span class=\"pipe\">-</span><em>" + AbInf.Title + "</em>";
            }
            else
            {

                VelmeRia.BLL.User.UserGroup ug = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.Model.UserGroupInfo ugi = ug.Info(AbInf.GroupID);

                this.h2title.InnerHtml = "群组相册<span class=\"pipe\">-</span><em>" + ugi.GroupName + "</em>";
            }
        }
        protected void setreturnaction()
        {
            if (AbInf.GroupID == 0)
            {
                this.returnaction.InnerHtml = "<a href=\"/user/Space/?r=" + this.WhosUserInfo.UserID + "\">返回" + Whos + "空间</a>";
            }
            else
            {

                VelmeRia.BLL.User.UserGroup ug = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.Model.UserGroupInfo ugi = ug.Info(AbInf.GroupID);

                this.returnaction.InnerHtml = "<a href=\"/user/Group/Group.aspx?GroupID=" + ugi.GroupID + "\">返回" + ugi.GroupName + "群</a>";
            }
        }
    }
}
