/*
 * Handles an AJAX request to delete an album. Page_Load acts only when the action query value is
 * "del", and Delete removes album r for the signed-in user. The reply is a JavaScript snippet that
 * either opens the user's photo list or shows a failure alert.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.Inc.Ajax
{
    public class AlbumOperator : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            if (action == null)
            {
                return;
            }

            switch (action)
            {
                case "del":
                    Delete();
                    break;
            }
        }

        protected void Delete()
        {
            Album album = new Album();
            string r = Input.Filter(Request.QueryString["r"]);
            int result = album.Del(Convert.ToInt32(r), UserID);
            // Only a return of 1 counts as success. Any other value, 0 included, produces the
            // alert.
            if (result == 1)
            {
                Response.Write("location.href='/user/Album/photos.aspx?r[0]=" + UserID + "'");
            }
            else
            {
                Response.Write("alert('删除失败');");
            }
        }
    }
}
