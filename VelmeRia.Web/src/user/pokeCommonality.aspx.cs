/*
 * Handles a poke from the query string. The actions "clear" and "repoke" both call UpdatePoke with
 * the fid value and the current user, passing 1 and 0 respectively. Any other action fills the
 * public fields with the friend's name and ID, the user's own ID and the friend's head image.
 * Query keys match case-insensitively, so "fid" and "fId" read one parameter, as do "ID" and "Id".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.user
{
    public partial class pokeCommonality : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.UserIndex uindex = new VelmeRia.BLL.User.UserIndex();
        public string GUserName = string.Empty;        
        public string UserHeadPic = string.Empty;
        public string FriendID = string.Empty;
        
        public string GUserID = string.Empty;
        public string GID = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            GID = Request.QueryString["ID"];
            string syn = Request.QueryString["action"];
            if (syn == "clear")
            {
                
                // A missing fid converts to 0 rather than throwing.
                uindex.UpdatePoke(Convert.ToInt32(Request.QueryString["fid"]),Convert.ToInt32(UserID),1);
            }
            else if (syn == "repoke")
            {
                string fIds = Request.QueryString["fId"];
                string uid = UserID.ToString();

                uindex.UpdatePoke(Convert.ToInt32(fIds), Convert.ToInt32(uid), 0);               
            }
            else
            {
                GUserName = Request.QueryString["username"];
                FriendID = Request.QueryString["Id"];
                GUserID = UserID.ToString();
                UserHeadPic = base.GetHeadImage(Convert.ToInt32(FriendID),2);
            }
            
            
        }
    }
}
