/*
 * Builds the tagged-photo page in one of two modes, chosen by the r query parameter. With r
 * present, it loads that user's profile and head image, shows the wrap_b layout, and binds two
 * three-column thumbnail lists from PhotoLasso: photos whose tag is the user's own, and the rest.
 * Without r, it shows the signed-in user's friend tags as paged two-column cards from the
 * FriendLasso_List source. Both modes put finished HTML strings into a one-column DataTable bound
 * to a DataList. QuangCount ends up holding the count shown on the page.
 */
namespace VelmeRia.Web.user.Album
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Config;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Control;
    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// The tphotos.
    /// </summary>
    public class tphotos : UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbcontrol;
        protected System.Web.UI.HtmlControls.HtmlGenericControl wrap;
        protected System.Web.UI.HtmlControls.HtmlGenericControl wrap_a;
        /// <summary>
        /// Two-column list of friend cards, filled only in the mode without r.
        /// </summary>
        protected System.Web.UI.WebControls.DataList FriendLasso;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl wrap_b;
        protected System.Web.UI.HtmlControls.HtmlGenericControl myh;
        /// <summary>
        /// selfTag takes the own-tag thumbnails and otherTag the rest; both are used only when r is
        /// given.
        /// </summary>
        protected System.Web.UI.WebControls.DataList selfTag;
        protected System.Web.UI.HtmlControls.HtmlGenericControl otherh;
        protected System.Web.UI.WebControls.DataList otherTag;

        /// <summary>
        /// The head image and titles.
        /// </summary>
        protected string HeadImage = string.Empty, visiteUserID = string.Empty, h2Title = "相册", spaceTitle = "我的空间";

        /// <summary>
        /// the user info.
        /// </summary>
        protected UserInfo CU = new UserInfo(), UI = new UserInfo();

        /// <summary>
        /// the Fquarry count.
        /// </summary>
        protected int QuangCount = 0;

        /// <summary>
        /// the visited user ID.
        /// </summary>
        protected string r = string.Empty;

        /// <summary>
        /// The a.
        /// </summary>
        protected string a = string.Empty, Photos = string.Empty;

        /// <summary>
        /// The title.
        /// </summary>
        protected string Title = string.Empty;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.r = base.Request.QueryString["r"];
            this.a = base.Request.QueryString["a"];

            // A present r selects the per-user view. r is converted with Convert.ToInt32 several
            // times below, and any of those calls throws on a non-numeric value.
            if (!string.IsNullOrEmpty(this.r))
            {
                this.visiteUserID = this.r;
                this.CU = this.getUserInfo(Convert.ToInt32(this.r));
                this.HeadImage = this.GetHeadImage(Convert.ToInt32(this.r));
                this.Title = this.CU.Username + "最新被圈照片";
                this.h2Title = this.CU.Username + "最新被圈照片";
                // The back link names the visited user only when r differs from the signed-in
                // UserID; for one's own ID the default title stays.
                if (Convert.ToInt32(this.r) != this.UserID)
                {
                    this.spaceTitle = "返回" + this.CU.Username + "的空间";
                }

                this.wrap_a.Visible = false;
                this.wrap_b.Visible = true;
                this.wrap.Attributes.Add("class", "tagged-photos");

                // These UserPage members are set before the two binding calls; nothing else on
                // this page reads them.
                this.Enum_Privacy_Type = EnumPrivacyType.OnlyFriend;
                this.VisitedUserID = Convert.ToInt32(this.r);

                // 标签属于自己的照片绑定 
                this.bindDataMytag();

                // 标签属于别人的照片绑定  
                this.bindDataOtherTag();
            }
            else
            {
                // Without r, the signed-in user's ID supplies the visited ID, the profile and the
                // head image.
                this.visiteUserID = this.UserID.ToString();
                this.Title = "最新被圈好友";
                this.CU = this.getUserInfo(this.UserID);
                this.HeadImage = this.GetHeadImage(this.UserID);
                this.setPhotos();
                this.wrap_a.Visible = true;
                this.wrap_b.Visible = false;
            }
            
        }

        /// <summary>
        /// 得到相册图片
        /// </summary>
        protected void setPhotos()
        {
            int count, pageCount;
            int pageIndex = 1;
            // Page defaults to 1 when absent. A present but empty or non-numeric value makes
            // Convert.ToInt32 throw.
            if (Request.QueryString["Page"] != null)
            {
                pageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            }

            // Fetches one page of 20 rows from the named source, filtered by the signed-in UserID.
            // count receives the total across all pages, pageCount the number of pages, and that
            // total becomes QuangCount.
            DataTable dt = UtilPage.GetPage(
                            "FriendLasso_List", pageIndex, 20, out count, out pageCount, new SqlConditionInfo("@UserID", this.UserID, TypeCode.Int32));

            // 标签好友是照片数
            this.QuangCount = count;
            // Base link for the pager; "?a=all" is appended after binding.
            string url = "tphotos.aspx";

            // 照片
            DataTable tab = new DataTable();
            // Each row carries one card's complete HTML in the single string column d1.
            tab.Columns.Add("d1", typeof(string));

            // 与我关连的标签遍历
            UserInfo use;
            Album al = new Album();
            User ul;
            // Every row triggers its own lookups for the friend's user info, their province's area
            // entry and the photo, so a full page of 20 rows means 20 of each.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // 取得用户信息
                ul = new User();
                use = ul.GetUserInfo((int)dt.Rows[i]["FriendID"]);

                // 用户地址
                Dict d = new Dict();
                // The area is found from the friend's Province value, and its Name appears in
                // parentheses after the friend's name.
                DictAreaInfo area = d.Info(use.Province);

                // 照片
                StringBuilder sb = new StringBuilder();
                PhotoInfo pho = this.getPhotoInfo((int)dt.Rows[i]["PhotoID"]);

                DataRow dr = tab.NewRow();

                // The thumbnail depends on the photo type. Type 0 uses the head-picture thumbnail
                // built from the path and the uploader, and every other type uses the regular
                // small picture. Size 1 is used here, against 2 and 3 in the tag lists.
                string SmallSrc = this.GetSmallPic(pho.FilePath, 1);

                if (pho.PhotoType == 0)
                {
                    SmallSrc = this.GetSmallHeadPic(pho.FilePath, 1, pho.UploadUser);
                }
                
                // Each card has a thumbnail linking to PhotoView.aspx for the photo ID, the
                // friend's name linking to their space with the area name, and a link to that
                // friend's own view via r. It ends with the day span since PostTime, from
                // Public.getDaySpan.
                sb.Append("                        <div class=\"photo-album\">\n");
                sb.Append("                            <p class=\"image\">\n");
                sb.Append("                                <a href=\"PhotoView.aspx?r[0]=" + dt.Rows[i]["PhotoID"] + "\">\n");
                sb.Append("                                    <img src=\"" + SmallSrc + "\" alt=\"" + use.Username + "\" /></a></p>\n");
                sb.Append("                            <table class=\"info\">\n");
                sb.Append("                                <tr>\n");
                sb.Append("                                    <td>\n");
                sb.Append("                                        <a href=\"/user/Space/?r=" + use.UserID + "\">" + use.Username + "</a> (" + area.Name + ")</td>\n");
                sb.Append("                                </tr>\n");
                sb.Append("                                <tr>\n");
                sb.Append("                                    <td>\n");
                sb.Append("                                        <a href=\"tphotos.aspx?r=" + use.UserID + "\">" + use.Username + "被圈的照片</a></td>\n");
                sb.Append("                                </tr>\n");
                sb.Append("                                <tr>\n");
                sb.Append("                                    <td class=\"time\">\n");
                sb.Append("                                        被圈于" + Public.getDaySpan(Convert.ToDateTime(dt.Rows[i]["PostTime"])) + " 天前</td>\n");
                sb.Append("                                </tr>\n");
                sb.Append("                            </table>\n");
                sb.Append("                        </div>\n");

                dr["d1"] = sb.ToString();
                tab.Rows.Add(dr);
            }

            // Cards are laid out two per row, filled down each column before moving to the next.
            FriendLasso.Visible = true;
            FriendLasso.DataSource = tab;
            FriendLasso.RepeatColumns = 2;
            FriendLasso.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            FriendLasso.DataBind();
            url += "?a=all";

            // Pager HTML is built only when the total exceeds one page of 20: a count of 20 hides
            // the pager div and 21 shows it.
            if (count > 20)
            {
                // 页面导航
                this.DivPage.InnerHtml = PageNavigator.Pagination(pageIndex, pageCount, url);
            }
            else
            {
                this.DivPage.Visible = false;
            }
        }

        /// <summary>
        /// 获得相片信息
        /// </summary>
        /// <param name="photoid">
        /// 相片ID
        /// </param>
        /// <returns>
        /// the <see cref="PhotoInfo"/>.
        /// </returns>
        private PhotoInfo getPhotoInfo(int photoid)
        {
            // Each call creates its own Photo object for a single lookup by ID.
            Photo pot = new Photo();
            return pot.Info(photoid);
        }

        /// <summary>
        /// 获得被圈人的信息
        /// </summary>
        /// <param name="userid">
        /// 被圈人ID
        /// </param>
        /// <returns>
        /// the <see cref="UserInfo"/>.
        /// </returns>
        private UserInfo getUserInfo(int userid)
        {
            // Each call creates its own User object for a single lookup by ID.
            User user = new User();
            return user.GetUserInfo(userid);
        }

        /// <summary>
        /// The get area.
        /// </summary>
        /// <param name="dict">
        /// The dict.
        /// </param>
        /// <returns>
        /// the <see cref="DictAreaInfo"/>.
        /// </returns>
        private DictAreaInfo getArea(int dict)
        {
            Dict d = new Dict();
            return d.Info(dict);
        }

        /// <summary>
        /// 绑定相册照片,标签属于自己的
        /// </summary>
        protected void bindDataMytag()
        {
            PhotoLasso PhL = new PhotoLasso();

            // true asks for tag records belonging to the visited user, whose ID comes from CU as
            // loaded from r. bindDataOtherTag makes the same call with false.
            List<PhotoLassoInfo> p = PhL.UserInfoList(this.CU.UserID, true);
            DataTable pic = new DataTable();
            pic.Columns.Add("d1", typeof(string));

            // setPhotos never runs in this mode, so QuangCount starts at 0 and takes the own-tag
            // count. If that is 0 as well, bindDataOtherTag fills it with its own count. For
            // example, 0 own and 4 other tags give 4, while 3 own and 4 other give 3.
            if (this.QuangCount == 0)
            {
                this.QuangCount = p.Count;
            }
            // With no records only the heading is hidden; the list is still bound, to an empty
            // table.
            if (p.Count < 1)
            {
                this.myh.Visible = false;
            }
            for (int i = 0; i < p.Count; i++)
            {
                DataRow dr = pic.NewRow();
                PhotoInfo phot = this.getPhotoInfo(p[i].PhotoID);

                // Thumbnail size 2 is used, or head-picture size 3 for type 0 photos.
                string SmallSrc = this.GetSmallPic(phot.FilePath, 2);

                if (phot.PhotoType == 0)
                {
                    SmallSrc = this.GetSmallHeadPic(phot.FilePath, 3, phot.UploadUser);
                }
                
                // Each cell is a bare thumbnail, with empty alt text, linking to PhotoView.aspx
                // for that photo ID.
                dr["d1"] = "<a class=\"photo\" href=\"PhotoView.aspx?r[0]=" + p[i].PhotoID + "\"><img src=\"" + SmallSrc + "\" alt=\"\" /></a>";

                pic.Rows.Add(dr);
            }

            // Three thumbnails per row, filled column by column.
            this.selfTag.RepeatColumns = 3;
            this.selfTag.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            this.selfTag.DataSource = pic;
            this.selfTag.DataBind();
        }

        /// <summary>
        /// 绑定相册照片,标签不属于自己的
        /// </summary>
        protected void bindDataOtherTag()
        {
            PhotoLasso PhL = new PhotoLasso();

            // Same steps as bindDataMytag, but false selects tags that do not belong to the
            // visited user, and the otherh heading and otherTag list are used.
            List<PhotoLassoInfo> p = PhL.UserInfoList(this.CU.UserID, false);
            DataTable pic = new DataTable();
            // Takes the other-tag count only when the own-tag pass left QuangCount at 0.
            if (this.QuangCount == 0)
            {
                this.QuangCount = p.Count;
            }

            if (p.Count < 1)
            {
                this.otherh.Visible = false;
            }

            pic.Columns.Add("d1", typeof(string));
            for (int i = 0; i < p.Count; i++)
            {
                DataRow dr = pic.NewRow();
                PhotoInfo phot = this.getPhotoInfo(p[i].PhotoID);

                string SmallSrc = this.GetSmallPic(phot.FilePath, 2);

                if (phot.PhotoType == 0)
                {
                    SmallSrc = this.GetSmallHeadPic(phot.FilePath, 3, phot.UploadUser);
                }
                
                dr["d1"] = "<a class=\"photo\" href=\"PhotoView.aspx?r[0]=" + p[i].PhotoID + "\"><img src=\"" + SmallSrc + "\" alt=\"\" /></a>";

                pic.Rows.Add(dr);
            }

            // Same three-column, column-first layout as selfTag.
            this.otherTag.RepeatColumns = 3;
            this.otherTag.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            this.otherTag.DataSource = pic;
            this.otherTag.DataBind();
        }
    }
}
