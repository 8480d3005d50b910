/*
 * Adds a comment to a photo when the request carries form fields. The photo ID comes from query
 * key r and the text from form field body, both passed through Input.Filter. The comment is stored
 * unlocked with the client IP and current time, and the browser is then redirected to that photo's
 * view page.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Album
{
    public class PhotoCommentAdd : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A plain GET carries no form fields, so the page renders without saving anything.
            if (Request.Form.Count > 0)
            {
                saveComment();
            }
        }

        protected void saveComment()
        {
            PhotoCommentInfo info = new PhotoCommentInfo();
            info.IsLock = EnumIsLock.Open;
            info.PhotoID = Convert.ToInt32(Input.Filter((string)Request.QueryString["r"]));
            info.PostIP = Public.GetClientIP();
            info.PostTime = DateTime.Now;
            info.UserID = UserID;
            info.Content = Input.Filter((string)Request.Form["body"]);
            PhotoComment dal = new PhotoComment();
            dal.Add(info, UserID);
            Response.Redirect("PhotoView.aspx?r[0]=" + info.PhotoID);
        
        }
    }
}
