/*
 * Lists photos for management in pages of 20 and applies bulk actions to checked photos. bindData
 * reads order, key and Page from the query string and uses them to choose between two named paging
 * queries. It binds the rows to RptData and shows a pager above 20 records. The delete, lock and
 * set-cover buttons each read the posted albumchkedid list, call Photo once per ID, then reload.
 * noContent, isno and viewFileSize format repeater fields.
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
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
namespace VelmeRia.Web.manage.Album
{
    public partial class PhotoList : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            bindData();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        protected void bindData()
        {
            int totalRecords, totalPages;
            int currentPage = 1;
            String order = Request.QueryString["order"];
            String key =Request.QueryString["key"];
            // The search box shows the raw query value, before the Trim and Input.Filter applied
            // below.
            Key.Text = key;
            if (String.IsNullOrEmpty(order))
            {
                order = "PhotoID";
            }
            String sqlname = "managePhotoList_aspx";
            SqlConditionInfo[] sqlcondition = new SqlConditionInfo[1];
            sqlcondition[0] = new SqlConditionInfo("@order", order, TypeCode.Int32);
            if (Request.QueryString["Page"] != null) currentPage = Convert.ToInt32(Request.QueryString["Page"]);
        
            if (!String.IsNullOrEmpty(key))
            {
                key = Input.Filter(key.Trim());
                Array.Resize(ref sqlcondition, sqlcondition.Length + 1);
                // The keyword becomes the second parameter and switches to the _key query. Blur 3
                // is handed to UtilPage.GetPage as is.
                sqlcondition[1] = new SqlConditionInfo("@key", key, TypeCode.String);
                sqlcondition[1].Blur = 3;
                sqlname = "managePhotoList_key_aspx";
            }
            DataTable dt = UtilPage.GetPage(sqlname, currentPage, 20, out totalRecords, out totalPages, sqlcondition);
            string url = "PhotoList.aspx";
            RptData.DataSource =dt;
            RptData.DataBind();
            url += "?";
            if (!String.IsNullOrEmpty(order))
            {
                url = url + "&order=" + order;
            }
            if (!String.IsNullOrEmpty(key))
            {
                url = url + "&key=" + Server.UrlEncode(key);
            }
            url = url.Replace("??", "?");
            // Removes the '?&' left by appending '&order=' after '?', giving for example
            // PhotoList.aspx?order=PhotoID&key=x.
            url = url.Replace("?&", "?");
            // Exactly 20 records hides the pager; 21 shows two pages.
            if (totalRecords > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(currentPage, totalPages, url); 
            }
            else
            {
                DivPage.Visible = false;
            }
        }

        protected void delPhoto_Click(object sender, EventArgs e)
        {
            string strAlbumids = Request.Form["albumchkedid"];
            if (string.IsNullOrEmpty(strAlbumids)) return;
            // IDs are posted as 'id1,id2'. Each goes to delPhotofuc, and the result it returns
            // from Photo.Del is not used here.
            string[] ids = strAlbumids.Split(',');
            for (var i = 0; i < ids.Length; i++)
            {
                delPhotofuc(Convert.ToInt32(ids[i]));
            }
            Response.Redirect("PhotoList.aspx"); // 文件名大小写: 区分大小写的主机上 photolist.aspx 找不到
        }
        protected int delPhotofuc(int photoID)
        {
            Photo photo = new Photo();
            return photo.Del(photoID);
        }
        /// <summary>
        /// Returns msg when the field's text is empty, e.g. an empty description. A DBNull value
        /// converts to an empty string and so also gives msg.
        /// </summary>
        protected string noContent(object content,string msg)
        {
            string str=content.ToString();
            if (string.IsNullOrEmpty(str))
            {
                return msg;
            }
            return str;
        }
        /// <summary>
        /// Unboxes straight to bool, so the bound field must hold a bool such as a bit column; true
        /// shows 是 and false 否.
        /// </summary>
        protected string isno(object isbool)
        {
            bool str = (bool)isbool;
            if (str) return "是";
            return "否";
        }
        protected void lockPhoto_Click(object sender, EventArgs e)
        {
            string strAlbumids = Request.Form["albumchkedid"];
            if (string.IsNullOrEmpty(strAlbumids)) return;
            string[] ids = strAlbumids.Split(',');
            // One Photo instance serves every ID in the loop.
            Photo photo = new Photo();
            for (var i = 0; i < ids.Length; i++)
            {
                 photo.Lock(Convert.ToInt32(ids[i]));
            }
            Response.Redirect(Request.RawUrl);
        }
        protected void setCover_Click(object sender, EventArgs e)
        {
 
            string strAlbumids = Request.Form["albumchkedid"];
            if (string.IsNullOrEmpty(strAlbumids)) return;
            string[] ids = strAlbumids.Split(',');
            Photo photo = new Photo();
            for (var i = 0; i < ids.Length; i++)
            {
                // Passes each checked photo with the logged-in UserID from the page base and
                // false.
                photo.SetCover(Convert.ToInt32(ids[i]), UserID, false);
            }
            Response.Redirect(Request.RawUrl);
        }
        /// <summary>
        /// Above 1024 bytes shows whole KB and above 1,048,576 whole MB, so 2048 gives '2KB'. Zero
        /// shows blank.
        /// </summary>
        protected string viewFileSize(object b) { 
            int filesize=Convert.ToInt32(b);
            if (filesize == 0) return "";

            string str = filesize + "字节";
            if (filesize > 1024) {
                str = (filesize / 1024) + "KB";
            }
            if (filesize > 1024*1024) {
                str = (filesize / (1024 * 1024)) + "MB";
            }
            return str;
        }
    }
}
