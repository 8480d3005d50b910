/*
 * Lists albums for management in pages of 20 and deletes checked albums. bindData reads order, key
 * and Page from the query string and picks a named paging query, using the keyword variant when
 * key is set. It binds the rows to RptData and builds the pager link from the same parameters.
 * delAlbum_Click deletes each posted album ID through the album business class, then reloads the
 * same URL, which rebinds the list.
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
    public partial class AlbumList : ManagePage
    {
        /// <summary>
        /// Binds on every load, postbacks included, so the delete handler runs after a bind and
        /// then redirects to show the new list.
        /// </summary>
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
            if (String.IsNullOrEmpty(order))
            {
                order = "AlbumID";
            }
            String sqlname = "manageAlbumList_aspx";
            SqlConditionInfo[] sqlcondition = new SqlConditionInfo[1];
            sqlcondition[0] = new SqlConditionInfo("@order", order, TypeCode.Int32);
            if (Request.QueryString["Page"] != null) currentPage = Convert.ToInt32(Request.QueryString["Page"]);
        
            if (!String.IsNullOrEmpty(key))
            {
                key = Input.Filter(key.Trim());
                // The array grows to two so the keyword becomes the second parameter. Blur is set
                // to 3 and handed to the paging helper as is.
                Array.Resize(ref sqlcondition, sqlcondition.Length + 1);
                sqlcondition[1] = new SqlConditionInfo("@key", key, TypeCode.String);
                sqlcondition[1].Blur = 3;
                sqlname = "manageAlbumlist_key_aspx";
            }
            DataTable dt = UtilPage.GetPage(sqlname, currentPage, 20, out totalRecords, out totalPages, sqlcondition);
            string url = "AlbumList.aspx";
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
            // Because order is always set, url starts as 'AlbumList.aspx?&order=…'. The Replace
            // turns that into 'AlbumList.aspx?order=AlbumID&key=x'.
            url = url.Replace("??", "?");
            url = url.Replace("?&", "?");
            // The pager appears only above one page of 20; exactly 20 records hides it.
            if (totalRecords > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(currentPage, totalPages, url); 
            }
            else
            {
                DivPage.Visible = false;
            }
        }

        protected void delAlbum_Click(object sender, EventArgs e)
        {
            string strAlbumids = Request.Form["albumchkedid"];
            if (string.IsNullOrEmpty(strAlbumids)) return;
            // IDs arrive as a comma list from the albumchkedid checkboxes, and each entry must be
            // numeric for Convert.ToInt32.
            string[] ids = strAlbumids.Split(',');
            for (var i = 0; i < ids.Length; i++)
            {
                delAlbumfuc(Convert.ToInt32(ids[i]));
            }
            Response.Redirect(Request.RawUrl);
        }
        private int delAlbumfuc(int AlbumID)
        {
            VelmeRia.BLL.User.Album album = new VelmeRia.BLL.User.Album();
            return album.Del(AlbumID);
        }
    }
}
