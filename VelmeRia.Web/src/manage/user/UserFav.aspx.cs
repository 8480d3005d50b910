/*
 * Lets a manager view and edit one member's hobby and favourites texts. On first load the user id
 * from query key "r" is stored in a hidden field, and the UserBasicInfo from GetUserBasic fills
 * ten text areas. Button1 copies the text areas back into a new UserBasicInfo keyed by that hidden
 * id and saves it through Space.UpdateUserInfo. The hidden field is what carries the id across the
 * postback.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;



namespace VelmeRia.Web.manage.user
{
    public partial class UserFav : VelmeRia.Web.UI.Page.ManagePage
    {
        Space sp = new Space();
        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                txtUserID.Value = Request.QueryString["r"];
                // int.Parse throws if "r" is missing or not a whole number, so this page needs a
                // numeric id in the query string.
                getFavInfo(int.Parse(txtUserID.Value));
            }
        }
        public void getFavInfo(int UserId)
        {
            UserBasicInfo ui = us.GetUserBasic(UserId);
            Favourite.Value = ui.Favourite;
            FavMusics.Value = ui.FavMusics;
            FavSports.Value = ui.FavSports;
            FavMovies.Value = ui.FavMovies;
            FavGames.Value = ui.FavGames;
            FavCartoons.Value = ui.FavCartoons;
            FavBooks.Value = ui.FavBooks;
            FavAdages.Value = ui.FavAdages;
            AppreciateMen.Value = ui.AppreciateMen;
            Presetation.Value = ui.Presetation;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            UserBasicInfo userbasic = new UserBasicInfo();
            userbasic.UserID = int.Parse(txtUserID.Value);
            userbasic.Favourite = Favourite.Value;
            userbasic.FavMusics = FavMusics.Value;
            userbasic.FavSports = FavSports.Value;
            userbasic.FavMovies = FavMovies.Value;
            userbasic.FavGames = FavGames.Value;
            userbasic.FavCartoons = FavCartoons.Value;
            userbasic.FavBooks = FavBooks.Value;
            userbasic.FavAdages = FavAdages.Value;
            userbasic.AppreciateMen = AppreciateMen.Value;
            userbasic.Presetation = Presetation.Value;
            // Only a return value of 1 counts as success; any other value leads to PageError with
            // the same return page.
            int flag = sp.UpdateUserInfo(userbasic, int.Parse(txtUserID.Value), 3);
            if (flag == 1)
            {
                PageRight("修改会员爱好信息成功!", "UserList.aspx");
            }
            else
            {
                PageError("修改会员爱好信息失败!", "UserList.aspx");
            }
        }
    }
}
