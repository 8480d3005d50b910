/*
 * Lets an album's owner or an admin edit the photos of one album. On postback SaveEdit applies
 * deletions, captions and the cover and head-picture radio choices, then redirects back to the
 * album. Otherwise Page_Load resolves the album from query key "r", where 0 stands for a
 * head-picture album built in memory for the current user, checks ownership and renders one
 * editing block per photo, 20 to a page. Form field names are keyed by PhotoID (delete[id],
 * caption[id]), and SaveEdit reads them back for each id listed in the posted formphotoids field.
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
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.user.Album
{
    public partial class PhotoEdit : VelmeRia.Web.UI.Page.UserPage {
        /// <summary>
        /// Album id text taken from query key "r"; "0" selects the head-picture album.
        /// </summary>
        protected string R = "";
        protected string errmsg = "";
        public string FormContent = "";
        /// <summary>
        /// Total number of photos reported by the pager, not just the rows shown on this page.
        /// </summary>
        protected int PhotoCount = 0;
        protected VelmeRia.Model.AlbumInfo AbInf = new VelmeRia.Model.AlbumInfo();
        /// <summary>
        /// Comma-separated PhotoIDs of the rows on this page, built in formContent with the
        /// trailing comma removed.
        /// </summary>
        protected string PhotoIDS = "";
        protected void Page_Load(object sender, EventArgs e) {
            // SaveEdit ends in Response.Redirect, and the one-argument overload ends the response,
            // so the album lookup and rendering below only run on a normal GET.
            if (this.Page.IsPostBack) {
                SaveEdit();
            }            
            if (!string.IsNullOrEmpty(Request.QueryString["r"]))
            {
                R = Request.QueryString["r"];
            }
            VelmeRia.BLL.User.Album bll = new VelmeRia.BLL.User.Album();
            // Album 0 has no stored record, so an AlbumInfo owned by the current user is filled in
            // by hand, which lets the ownership check below pass for it.
            if (Convert.ToInt32(R) == 0)
            {
                AbInf.Title = "头像相册";
                AbInf.AlbumID = 0;
                AbInf.Description = "";
                AbInf.UserID = UserID;
            }
            else
            {
                AbInf = bll.Info(Convert.ToInt32(R));
            }
            // Anyone who is neither the album's owner nor an admin is sent to PageError with the
            // current URL.
            if (UserID != AbInf.UserID && !IsAdmin())
            {
                PageError("不是你的相册，您没有权限修改", Request.RawUrl);
            }
            formContent();
        }
        /// <summary>
        /// 表单
        /// </summary>
        protected void formContent()
        {
            int recordcount;
            int pagecount;
            int page = 1;
            // The head-picture album is listed by a different stored procedure; both get the same
            // @UserID and @AlbumID parameters.
            string proc = "Album_View";
            if (Convert.ToInt32(R) == 0)
            {
                proc = "Album_Head_View";
            }
            
            if (Request.QueryString["Page"] != null)
                page = Convert.ToInt32(Request.QueryString["Page"]);
            // Pages of 20 rows; recordcount and pagecount come back as out values and drive
            // PhotoCount and the pager.
            DataTable dt = UtilPage.GetPage(proc, page, 20, out recordcount, out pagecount,
                new SqlConditionInfo("@UserID", UserID, TypeCode.Int32),
                new SqlConditionInfo("@AlbumID", Convert.ToInt32(R), TypeCode.Int32));
            string url = "PhotoEdit.aspx"; //这里就赋予URL了
            // A one-column table whose every row is a finished HTML block, bound to the formrpt
            // repeater.
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("d1", typeof(string));
            PhotoCount = recordcount;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                PhotoIDS += dt.Rows[i]["PhotoID"] + ",";
                DataRow dr;
                dr = dt1.NewRow();
                StringBuilder sb = new StringBuilder();
                string coveronchecked = "";
                // coveronchecked pre-checks this photo's radio when the row is marked as cover.
                if (Convert.ToBoolean(dt.Rows[i]["IsCover"]))
                {
                    coveronchecked = "checked";
                }
                string headonchecked = "";
                if (Convert.ToBoolean(dt.Rows[i]["IsCover"]))
                {
                    headonchecked = "checked";
                }
                sb.Append(" <li>\n");
                sb.Append("     <div class=\"pe-thumb\">\n");
                // PhotoType 1 thumbnails come from GetSmallPic; any other type goes through
                // GetSmallHeadPic, which also needs the uploader's id.
                if (Convert.ToInt32(dt.Rows[i]["PhotoType"]) == 1)
                {
                    sb.Append("         <p><img src=\"" + GetSmallPic(dt.Rows[i]["FilePath"].ToString(), 2) + "\" alt=\"#\" /></p>\n");
                }
                else
                {
                    sb.Append("         <p><img src=\"" + GetSmallHeadPic(dt.Rows[i]["FilePath"].ToString(), 2, (Int32)dt.Rows[i]["UploadUser"]) + "\" alt=\"#\" /></p>\n");
                }
                
                // Type 1 photos get a "coverid" radio and others a "headid" radio; radios sharing
                // a name post at most one value, which SaveEdit compares with each id.
                if (Convert.ToInt32(dt.Rows[i]["PhotoType"]) == 1)
                {
                    sb.Append("         <p><label for=\"p-cov-" + i + "\"><input type=\"radio\" name=\"coverid\" value=\"" + dt.Rows[i]["PhotoID"] + "\" id=\"p-cov-" + i + "\" " + coveronchecked + "/> 设置为封面</label></p>\n");
                }
                else
                {
                    sb.Append("         <p><label for=\"p-head-" + i + "\"><input type=\"radio\" name=\"headid\" value=\"" + dt.Rows[i]["PhotoID"] + "\" id=\"p-head-" + i + "\" " + headonchecked + " " + headonchecked + "/> 设为默认头像</label></p>\n");
                }

                // A delete box appears only on type 0 photos and not on the first row of the page;
                // with rows 0 to 3, only rows 1, 2 and 3 get one.
                if (Convert.ToInt32(dt.Rows[i]["PhotoType"]) == 0 && i>0)
                {
                    // The checkbox value is the PhotoID itself, so SaveEdit can tell a ticked box
                    // by comparing the posted value with the id.
                    sb.Append("         <p><label for=\"p-del-" + i + "\"><input type=\"checkbox\" value=\"" + dt.Rows[i]["PhotoID"] + "\" name=\"delete[" + dt.Rows[i]["PhotoID"] + "]\" class=\"checkbox\" id=\"p-del-" + i + "\" /> 删除</label></p>\n");
                }

                sb.Append("     </div>");
                sb.Append("     <div class=\"pe-info\">\n");
                sb.Append("         <p>描述：</p>\n");
                // Descriptions are HTML-encoded so stored text shows literally inside the
                // textarea.
                sb.Append("         <p><textarea name=\"caption[" + dt.Rows[i]["PhotoID"] + "]\" maxlength=\"1000\" class=\"f-text\">" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["Description"])) + "</textarea></p>\n");
                sb.Append("     </div>\n");
                sb.Append(" </li>\n");
                dr["d1"] = sb.ToString();
                dt1.Rows.Add(dr);
            }
            if (PhotoIDS != "")
            {
                // Drops the trailing comma, e.g. "5,8," becomes "5,8"; an empty page leaves "" as
                // is.
                PhotoIDS = PhotoIDS.Substring(0, PhotoIDS.Length - 1);
            }
            formrpt.DataSource = dt1;
            formrpt.DataBind();
            url += "?r=" + R;
            // The pager is filled only when there are more than 20 photos; otherwise its container
            // is hidden.
            if (recordcount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(page, pagecount, url);
            }
            else
            {
                DivPage.Visible = false;
            }
            dt1.Dispose();
            dt.Dispose();
        }
        /// <summary>
        /// 保存编辑过的信息
        /// </summary>
        protected void SaveEdit()
        {
            //如果选中了任何一个RADIO那么接受的数据就是他们的值
            //没有选择的RADIO则返回NULL
            VelmeRia.BLL.User.Photo bll = new VelmeRia.BLL.User.Photo();
            string coverid = Request.Form["coverid"];
            string headid = Request.Form["headid"];
            string pids = Request.Form["formphotoids"];
            // Each entry is one PhotoID text; all later lookups convert it with Convert.ToInt32.
            string[] ps = pids.Split(',');
            // Ends up as the album of the last photo that was kept; if every listed photo was
            // deleted it stays 0 and the redirect goes to r=0.
            int AlbumID = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                string ck = Request.Form["delete[" + ps[i] + "]"];
                // A ticked box posts its own id as value, so the equality means delete; unticked
                // boxes post nothing and give null.
                if (ck == ps[i])
                {
                    VelmeRia.Model.PhotoInfo dmf = bll.Info(Convert.ToInt32(ps[i]));
                    // Deletion needs the photo's uploader to be the current user or an admin.
                    if (dmf.UploadUser == UserID || IsAdmin())
                    {
                        bll.Del(Convert.ToInt32(ps[i]));
                    }
                    else
                    {
                        this.PageError("不是你的相册，你没有权限修改", Request.RawUrl);
                    }
                }
                else
                {
                    VelmeRia.Model.PhotoInfo mf = bll.Info(Convert.ToInt32(ps[i]));
                    AlbumID = mf.AlbumID;
                    if (mf.UploadUser != UserID && !IsAdmin())
                    {
                        this.PageError("不是你的相册，你没有权限修改", Request.RawUrl);
                    }
                    // The caption posted for this id replaces the description before Edit saves
                    // the photo.
                    mf.Description = Request.Form["caption[" + ps[i] + "]"];
                    bll.Edit(mf);
                    if (coverid == ps[i])
                    {
                        // The last argument tells SetCover which choice is being set: false for
                        // the album cover, true for the head picture.
                        bll.SetCover(Convert.ToInt32(ps[i]), UserID,false);
                    }
                    if (headid == ps[i])
                    {
                        bll.SetCover(Convert.ToInt32(ps[i]), UserID, true);
                        //添加cookie
                        cookieToken["headpic"] = mf.FilePath;
                    }
                }
            }
            // Returns to the same editor for the album found above, which turns this postback into
            // a fresh GET.
            Response.Redirect("PhotoEdit.aspx?r=" + AlbumID.ToString());
        }
    }
}
