/*
 * Shows and saves a user's interests and self-description. The first GET fills the ten text areas
 * from sp.getUserInfo and may set a first-login banner. A post with Type "Edit" goes to Submit,
 * which copies the posted fields into a UserBasicInfo, saves it with sp.UpdateUserInfo and replies
 * with plain text on success.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.HttpKF;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Space
{
    public partial class UserLove : VelmeRia.Web.UI.Page.UserPage
    {
        private VelmeRia.BLL.User.Space sp = new BLL.User.Space();
        /// <summary>
        /// Because it is static, the value is shared by every request to this page in the
        /// application, and it is reassigned on each first GET.
        /// </summary>
        public static string GetDivStr = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any non-empty cr query value shows the banner.
                if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"] != null)
                    GetDivStr = "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                else
                    GetDivStr = string.Empty;
                getLXInfo(UserID);
            }
            // Response.End inside Submit raises ThreadAbortException. The runtime raises it again
            // after the empty catch, so the plain-text reply still ends the response.
            try
            {
                string Atype = Request.Form["Type"];
                if (Atype == "Edit")
                {
                    Submit();
                }
            }
            catch { }
        }
        public void getLXInfo(int UserId)
        {
            // Only the first row is used; a null table or one with no rows leaves the text areas
            // blank.
            DataTable dt = sp.getUserInfo(UserId, 11);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    Favourite.Value = dt.Rows[0]["Favourite"].ToString();
                    FavMusics.Value = dt.Rows[0]["FavMusics"].ToString();
                    FavMovies.Value = dt.Rows[0]["FavMovies"].ToString();
                    FavCartoons.Value = dt.Rows[0]["FavCartoons"].ToString();
                    FavGames.Value = dt.Rows[0]["FavGames"].ToString();
                    FavSports.Value = dt.Rows[0]["FavSports"].ToString();
                    FavBooks.Value = dt.Rows[0]["FavBooks"].ToString();
                    FavAdages.Value = dt.Rows[0]["FavAdages"].ToString();
                    AppreciateMen.Value = dt.Rows[0]["AppreciateMen"].ToString();
                    // The column is named Presentation, while the control and the model property
                    // are spelled Presetation; each name must stay as it is.
                    Presetation.Value = dt.Rows[0]["Presentation"].ToString();
                }
            }
        }

        public void Submit()
        {
            VelmeRia.Model.UserBasicInfo m = new VelmeRia.Model.UserBasicInfo();
            m.UserID = UserID;
            m.Favourite = Request.Form["Favourite"];
            m.FavMovies = Request.Form["FavMovies"];
            m.FavMusics = Request.Form["FavMusics"];
            m.FavCartoons = Request.Form["FavCartoons"];
            m.FavGames = Request.Form["FavGames"];
            m.FavSports = Request.Form["FavSports"];
            m.FavBooks = Request.Form["FavBooks"];
            m.FavAdages = Request.Form["FavAdages"];
            m.AppreciateMen = Request.Form["AppreciateMen"];
            // The form keys must match the text area names, including Presetation.
            m.Presetation = Request.Form["Presetation"];
            // Only a return of 1 writes the success text; any other result writes nothing here,
            // and the page renders as usual.
            if (sp.UpdateUserInfo(m, UserID, 3) == 1)
            {
                Response.Write("修改成功!");
                Response.End();
            }

        }
    }
}
