/*
 * Shows one photo album as a paged grid. The owner's user id and the album id come from the query
 * keys r[0] and r[1]. Page_Load loads AbInf, then calls the builders in order. albumContent sets
 * PhotoCount for setToc, and setWhos sets Whos and WhosHeadImage for the header, title, back link
 * and friend prompt. Last, group membership and privacy can hide the grid and show a message in
 * awrap instead.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Common;
namespace VelmeRia.Web.user.Album
{
    public class AlbumView : BasePage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlGenericControl imghead;
        protected HtmlGenericControl h2title;
        protected HtmlGenericControl returnaction;
        protected HtmlGenericControl toc;
        protected HtmlGenericControl SuccessMSG;
        protected HtmlGenericControl awrap;
        protected HtmlGenericControl wrap;
        protected DataList albumviewer;
        protected HtmlGenericControl DivPage;
        protected string AlbumContent;
        protected int UserID = 0;

        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // UserID holds the result of GetUserID. It is compared against the album's owner and
            // used when checking group membership and friend relations.
            UserID = GetUserID();
            // The query keys are literally "r[0]" and "r[1]". Each one overrides the empty default
            // in r only when it is present and not empty.
            if (!string.IsNullOrEmpty(Request.QueryString["r[0]"]))
            {
                r[0] = Request.QueryString["r[0]"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["r[1]"]))
            {
                r[1] = Request.QueryString["r[1]"];
            }
            // An album id is required. Without one the request is sent to photos.aspx.
            if (string.IsNullOrEmpty(r[1]))
                Response.Redirect("photos.aspx");
            #region 获取相册信息
            //获取相册信息
            VelmeRia.BLL.User.Album db = new VelmeRia.BLL.User.Album();
            // A non-numeric r[1] makes Convert.ToInt32 throw here. When r[0] was not given, the
            // album's own UserID fills it, so the later owner comparisons still work.
            AbInf = db.Info(Convert.ToInt32(r[1]));
            //如果UserID为空，将相册信息中的UserID赋给他
            if (string.IsNullOrEmpty(r[0]))
                r[0] = AbInf.UserID.ToString();
            #endregion

            // The toolbar starts visible only when the owner id in r[0] equals UserID. The group
            // and privacy checks further down can override this.
            if (Convert.ToInt32(r[0]) == UserID)
            {
                toc.Visible = true;
            }
            else
            {
                toc.Visible = false;
            }

            SuccessMSG.Visible = false;
            // The message is shown once and then removed from the session, so a reload does not
            // show it again.
            if (Session["SuccessMSG"] != null)
            {
                SuccessMSG.InnerText = Session["SuccessMSG"].ToString();
                SuccessMSG.Visible = true;
                Session.Remove("SuccessMSG"); 
            }

          
            //相册内容
            albumContent();
            //谁的相册
            setWhos();
            //相片数量
            setQuan();
            //设置头像图
            setimghead();
            //设置标题
            seth2title();
            //返回动作
            setreturnaction();
            //设置相册描述、和发文件按钮、
            setToc();
            //申明awarp外层，默认不显示
            awrap.Visible = false;
            // Group membership is checked first, and a member sees the toolbar and content
            // whatever the album's privacy setting is.
            UserGroup ug = new UserGroup();
            // 是本群成员
            if (ug.IsMyGroup(AbInf.GroupID, UserID))
            {
                toc.Visible = true;
                isGroupMember = true;
            }
            else
            {
                // 是否有私密权限
                if (!PrivacyAvailable(AbInf.Privacy, AbInf.UserID))
                {
                    string module = string.Empty;
                    string moduleinfo = string.Empty;
                    switch (AbInf.Privacy)
                    {
                        case  Model.EnumPrivacy.好友:
                            moduleinfo = "加" + HttpUtility.HtmlEncode(Whos) + "为好友后可查看";
                            module = AddFriend(AbInf.UserID, Whos, WhosHeadImage);
                            break;
                        case  Model.EnumPrivacy.注册用户:
                            moduleinfo = "加" + HttpUtility.HtmlEncode(Whos) + "为好友后可查看";
                            module = AddFriend(AbInf.UserID, Whos, WhosHeadImage);
                            break;
                        case Model.EnumPrivacy.仅自己:
                            moduleinfo = "此人设置了照片仅为自己查看";
                            module = "";
                            break;
                    }
                    // Once a message exists, the grid wrapper and toolbar are hidden and awrap
                    // shows the message with any friend link.
                    if (moduleinfo != string.Empty)
                    {
                        awrap.Visible = true;
                        toc.Visible = false;
                        // Whos is already HTML-encoded inside moduleinfo, and module comes from
                        // AddFriend, which escapes its arguments itself.
                        awrap.InnerHtml = "<div style=\"text-align:center;padding:10px\">" + moduleinfo + "&nbsp;&nbsp;" + module + "</div>";
                        wrap.Visible = false;
                    }
                }
            }
        }
        #endregion

        #region 内容输出部分
        /// <summary>
        /// 相册的内容，分页相关
        /// </summary>
        protected void albumContent()
        {
            #region 内容输出部分
            //相册的内容，分页相关
            int RowCount, PageCount;
            // The page defaults to 1 when Page is missing. A Page value that is present but not
            // numeric throws.
            int page = 1;
            if (Request.QueryString["Page"] != null)
                page = Convert.ToInt32(Request.QueryString["Page"]);
            // The paged query is filtered by both the owner id and the album id, and returns 20
            // photos per page.
            DataTable dt = UtilPage.GetPage("Album_View", page, 20, out RowCount, out PageCount,
                                                   new Model.SqlConditionInfo("@UserID", Convert.ToInt32(r[0]), TypeCode.Int32),
                                                   new Model.SqlConditionInfo("@AlbumID", Convert.ToInt32(r[1]), TypeCode.Int32)
                                                  );
            string url = "Albumview.aspx";
            // urldt has one string column, d1. Each of its rows holds ready-made
            // link-and-thumbnail HTML for one photo, and the DataList renders that HTML.
            DataTable urldt = new DataTable();
            urldt.Columns.Add("d1", typeof(string));
            // PhotoCount is the total across all pages, not just this page. For example, with 45
            // photos, page 3 shows 5 items but PhotoCount is 45.
            PhotoCount = RowCount;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = urldt.NewRow();
                StringBuilder sb = new StringBuilder();
                sb.Append("                <a class=\"photo\" href=\"PhotoView.aspx?r[0]=" + dt.Rows[i]["PhotoID"] + "&r[1]=" + dt.Rows[i]["AlbumID"] + "\">\n");
                // The thumbnail path is attribute-encoded and the description is HTML-encoded.
                // Convert.ToString turns a null description into an empty alt.
                sb.Append("                    <img src=\"" + HttpUtility.HtmlAttributeEncode(GetSmallPic(dt.Rows[i]["FilePath"].ToString(), 2)) + "\" alt=\"" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["Description"])) + "\" /></a>");
                dr["d1"] = sb.ToString();
                urldt.Rows.Add(dr);
            }
            // With RepeatDirection.Vertical, items fill each of the 4 columns from top to bottom
            // before moving to the next column.
            albumviewer.RepeatColumns = 4;
            albumviewer.RepeatDirection = RepeatDirection.Vertical;
            albumviewer.DataSource = urldt;
            albumviewer.DataBind();
            // The pager URL keeps both r keys, so later pages show the same album.
            url = url + "?r[0]=" + r[0] + "&r[1]=" + r[1];
            //分页部分
            if (RowCount > 20)
            {
                // The navigator appears only when there is more than one page of 20. Otherwise
                // DivPage is hidden completely.
                DivPage.InnerHtml = Web.UI.Control.PageNavigator.Pagination(page, PageCount, url);
            }
            else
            {
                DivPage.Visible = false;
            }
            urldt.Dispose();
            dt.Dispose();

            #endregion
        }
        #endregion


        /// <summary>
        /// r holds the owner's user id and the album id as raw query text. The empty defaults let
        /// the IsNullOrEmpty checks in Page_Load work.
        /// </summary>
        protected string[] r = new string[2] { "", "" };
        protected string errmsg = "";

        #region 谁的相册
        /// <summary>
        /// 谁的相册
        /// </summary>
        protected int PhotoCount = 0;
        /// <summary>
        /// Whos defaults to 我 and is replaced by the owner's username in setWhos. This happens
        /// before any builder that prints it.
        /// </summary>
        protected string Whos = "我";
        protected string WhosHeadImage = "";
        protected void setWhos()
        {
            User user = new User();
            // The profile is loaded for the id in r[0], which Page_Load has already filled from
            // the album when the query did not give it.
            Model.UserInfo uinfo = user.GetUserInfo(Convert.ToInt32(r[0]));
            Photo db = new Photo();
            Whos = uinfo.Username;
            WhosHeadImage = GetHeadImage(uinfo.UserID);
        }
        #endregion

        #region 设置相册内容中谁是相片的主人
        /// <summary>
        /// AbInf starts as an empty AlbumInfo and is replaced in Page_Load before any method reads
        /// it.
        /// </summary>
        protected Model.AlbumInfo AbInf = new Model.AlbumInfo();
        protected string Quan = string.Empty;

        /// <summary>
        /// Builds the list of people tagged in the album's photos, with each person shown once, a
        /// link to their space and a link to their photos. Names are separated by 「，」 but no
        /// separator follows the last one. For example, FriendIDs 5, 7, 5 become 5, 7 and give
        /// "A(照片)，B(照片)". When the list is empty, Quan is an empty string.
        /// </summary>
        protected void setQuan()
        {
            PhotoLasso plls = new PhotoLasso();
            System.Collections.Generic.List<Model.PhotoLassoInfo> lists = plls.AlbumLasso(AbInf.AlbumID);
            lists = deleteRe(lists);
            StringBuilder sb = new StringBuilder();
            if (lists.Count > 0)
            {
                sb.Append("<div style=\"padding:5px;\" class=\"tagged-users\">");
                sb.Append("<strong>相册中有：</strong>");
                for (int i = 0; i < lists.Count; i++)
                {
                    Model.PhotoLassoInfo my = lists[i];
                    VelmeRia.BLL.User.User usr = new User();
                    // One profile lookup is made for each distinct tagged person, and the username
                    // is HTML-encoded before output.
                    Model.UserInfo uinfo = usr.GetUserInfo(my.FriendID);
                    string aboutme = "";
                    sb.Append("<span><a href=\"/user/Space/?r=" + uinfo.UserID + "\">" + HttpUtility.HtmlEncode(uinfo.Username) + "</a>(<a href=\"tphotos.aspx?r=" + uinfo.UserID + "\">照片</a>" + aboutme + ")");
                    if (i < (lists.Count - 1))
                    {
                        sb.Append("，");
                    }
                    sb.Append("</span>");
                }
                sb.Append("</div>");
            }
            Quan = sb.ToString();
        }

        /// <summary>
        /// 在将多的相片放到一起时去掉重复的人
        /// </summary>
        /// <param name="infolist"></param>
        /// <returns></returns>
        protected System.Collections.Generic.List<Model.PhotoLassoInfo> deleteRe(System.Collections.Generic.List<Model.PhotoLassoInfo> infolist)
        {
            // Keeps the first entry for each FriendID in its original order. Each check scans the
            // results built so far, so the cost grows with the square of the list length.
            System.Collections.Generic.List<Model.PhotoLassoInfo> returnlist = new System.Collections.Generic.List<Model.PhotoLassoInfo>();
            for (int i = 0; i < infolist.Count; i++)
            {
                if (!existUserIDinList(returnlist, infolist[i].FriendID))
                    returnlist.Add(infolist[i]);
            }
            return returnlist;
        }

        /// <summary>
        /// A linear scan that returns true on the first entry whose FriendID matches.
        /// </summary>
        protected bool existUserIDinList(System.Collections.Generic.List<Model.PhotoLassoInfo> infolist, int userid)
        {
            for (int i = 0; i < infolist.Count; i++)
            {
                if (userid == infolist[i].FriendID)
                {
                    return true;
                }
            }
            return false;
        }

         /// <summary>
         /// Returns list-item HTML for the friend prompt. It returns an empty string when uid is
         /// the viewer, or when GetRelation returns anything other than 0, 3 or 4. A 0 gives the
         /// add-friend link, a 3 gives the waiting text, and a 4 gives the link to handle requests.
         /// </summary>
         protected string AddFriend(int uid, string unm, string upic)
        {
            Friend fd = new Friend();
            string r = string.Empty;
            int uid1 = uid;
            if (uid1 != UserID)
            {
                int i = fd.GetRelation(UserID, uid1);
                if (i == 0)
                {
                    // The name and picture are passed through JsArg because they land inside a
                    // quoted JavaScript string that sits inside an href attribute.
                    r = "<li id=\"li_req_" + uid1 + "\"><a href=\"javascript:AddFriend(" + uid1 + ",'" + JsArg(unm) + "','" + JsArg(upic) + "','li_req_" + uid + "');\" class=\"complexlink friend-add\">加为好友</a></li>\r\n";
                }
                else if (i == 3)
                {
                    r = "<li>等待好友验证</li>";
                }
                else if (i == 4)
                {
                    r = "<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>";
                }
            }
            return r;
        }

        /// <summary>
        /// Backslashes are doubled first, so the backslashes added by later replacements are not
        /// doubled again. Quotes, angle brackets, ampersands and line breaks become JavaScript
        /// escapes, and the result is then attribute-encoded for the surrounding href. For example,
        /// O'Neil becomes O\'Neil.
        /// </summary>
        private static string JsArg(string value)
        {
            if (value == null)
                return string.Empty;
            string s = value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\x22")
                            .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("&", "\\x26")
                            .Replace("\r", "\\r").Replace("\n", "\\n");
            return HttpUtility.HtmlAttributeEncode(s);
        }
        #endregion
        /// <summary>
        /// isGroupMember is set to true in Page_Load when the viewer belongs to the album's group.
        /// </summary>
        protected bool isGroupMember = false;
        #region 设置head2
        protected void setimghead()
        {
            // A GroupID of 0 selects the personal header, which is the owner's avatar linking to
            // their space. Any other GroupID shows the group portrait and links to the group page.
            if (AbInf.GroupID == 0)
            {
                // r[0] is raw query text, so it is URL-encoded before being placed in the link.
                imghead.InnerHtml = "<a href=\"/user/Space/?r=" + HttpUtility.UrlEncode(r[0]) + "\"><img src=\"" + HttpUtility.HtmlAttributeEncode(WhosHeadImage) +"\" alt=\"" + HttpUtility.HtmlEncode(Whos) + "\" style=\"width:48px;height:48px;\" /></a>";
            }
            else
            {
                UserGroup ugdb=new UserGroup ();
                Model.UserGroupInfo ugInfo =ugdb.Info(AbInf.GroupID);
                imghead.InnerHtml="<a href=\"/user/Group/Group.aspx?GroupID="+AbInf.GroupID+"\"><img src=\""+HttpUtility.HtmlAttributeEncode(ugInfo.Portrait) +"\" alt=\""+HttpUtility.HtmlEncode(ugInfo.GroupName) +"\" style=\"width:48px;height:48px;\" /></a>";
            }
        }
         protected void seth2title(){

             // The title uses the same GroupID split: the owner's name and album title for GroupID
             // 0, or the group name otherwise.
             if (AbInf.GroupID == 0)
             {
                 h2title.InnerHtml = " " + HttpUtility.HtmlEncode(Whos) + "的相册<span class=\"pipe\">-</span><em>" + HttpUtility.HtmlEncode(AbInf.Title) + "</em>";
             }
             else
             {
                 UserGroup ugdb=new UserGroup ();
                 Model.UserGroupInfo ugInfo =ugdb.Info(AbInf.GroupID);
                 h2title.InnerHtml="群组相册<span class=\"pipe\">-</span><em>"+HttpUtility.HtmlEncode(ugInfo.GroupName) +"</em>";
             }
         }
         protected void setreturnaction() { 
                 // The back link goes to the owner's space when GroupID is 0, and to the group
                 // page otherwise.
                 if (AbInf.GroupID == 0)
             {
                 returnaction.InnerHtml = "<a href=\"/user/Space/?r=" + HttpUtility.UrlEncode(r[0]) + "\">返回" + HttpUtility.HtmlEncode(Whos) + "的空间</a>";
             }
             else
             {
                 UserGroup ugdb=new UserGroup ();
                 Model.UserGroupInfo ugInfo =ugdb.Info(AbInf.GroupID);
                 returnaction.InnerHtml="<a href=\"/user/Group/Group.aspx?GroupID="+ugInfo.GroupID +"\">返回"+HttpUtility.HtmlEncode(ugInfo.GroupName) +"群</a>";
             }
         }
        #endregion

        #region 设置顶部
        /// <summary>
        /// Builds the toolbar HTML. It has the photo count (using the total from albumContent), an
        /// edit link only when AbInf.UserID equals the viewer, an upload link carrying the album id
        /// and viewer id, and a back link. This HTML is written even when toc has been hidden.
        /// </summary>
        protected void setToc()
        {
            StringBuilder tocHtml = new StringBuilder();
            tocHtml.Append("<p class=\"bar\">");

            if (PhotoCount > 0)
            {
                tocHtml.Append(PhotoCount);
                tocHtml.Append("张照片");
            }
            else
            {
                tocHtml.Append("没有照片");
            }
            if (AbInf.UserID == UserID)
            {
                tocHtml.Append("<span class=\"pipe\">|</span><a href=\"AlbumEdit.aspx?r=");
                tocHtml.Append(r[1]);
                tocHtml.Append("\">编辑相册</a>");
            }
            tocHtml.Append("<span class=\"pipe\">|</span>");
            tocHtml.Append("<a href=\"photoAdd.aspx?r=");
            tocHtml.Append(r[1]);
            tocHtml.Append("&u=");
            tocHtml.Append(UserID);
            tocHtml.Append("\">上传");
            // Inserting 更多 turns the link text 上传…照片 into 上传更多照片 when the album already has
            // photos.
            if (PhotoCount > 0)
            {
                tocHtml.Append("更多");
            }
            // The back link defaults to the owner's album list and is replaced by the group's
            // album list whenever GroupID is not 0.
            string url = "photos.aspx?r[0]="+r[0];

           

            if (AbInf.GroupID != 0)
            {
                url = "/user/Group/Album.aspx?GroupID=" + AbInf.GroupID;
            }

            
            tocHtml.Append("照片</a><span class=\"pipe\">|</span><a href=\"" + url + "\">");
            if (AbInf.GroupID == 0)
            {
                tocHtml.Append("返回我的所有相册");
            }
            else
            {
                tocHtml.Append("返回群组所有相册");
            }
            tocHtml.Append("</a></p>");
            toc.InnerHtml = tocHtml.ToString();
        }
        #endregion
    }
}
