/*
 * Privacy settings page with two sections chosen by the "a" query value, which defaults to
 * "profile" and is lowercased. Every request loads the user's PrivacyInfo into PRI. A posted form
 * saves either the profile settings, the minifeed flags (when the posted field "a" is "minifeed"),
 * or each album's privacy, then redirects back to the page. Without a post, the matching panel is
 * shown and the album list is bound. sected and chked return " selected" or " checked" for option
 * and checkbox markup.
 */
using System;
using System.Collections.Generic;

using VelmeRia.Common;

using VelmeRia.BLL.User;
using VelmeRia.Model;

namespace VelmeRia.Web.user.privacy
{
    public partial class _default : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// The initial instance is replaced in Page_Load by GetPrivacy; the save methods start from
        /// that loaded value.
        /// </summary>
        protected PrivacyInfo PRI = new PrivacyInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            string Action = Request.QueryString["a"];
            if (string.IsNullOrEmpty(Action))
            {
                Action = "profile";
            }
            // Lowercasing lets the "Album" value from the album redirect match the "album" cases.
            Action = Action.ToLower();

            VelmeRia.BLL.User.User User = new VelmeRia.BLL.User.User();
            PRI = User.GetPrivacy(UserID);

            // Any posted form field counts as a save request; a post with an action other than
            // profile or album saves nothing and renders the page.
            if (Request.Form.Count > 0)
            {
                switch (Action)
                {
                    case "profile":
                        saveProfile();
                        break;

                    case "album":
                        saveAlbum();
                        break;
                }
            }
            else
            {
                // An unrecognized action shows neither branch, so both panels keep their markup
                // defaults.
                if (Action == "profile")
                {
                    profile.Visible = true;
                    wrap.Visible = false;
                }
                if (Action == "album")
                {
                    profile.Visible = false;
                    wrap.Visible = true;
                    viewAlbumForm();
                }
            }


        }

        protected void saveProfile()
        {
            // This reads the posted field "a", not the query value, so one profile action can
            // route to saveMinifeed.
            string jAction = Request.Form["a"];
            if (jAction == "minifeed")
            {
                saveMinifeed();
                return;
            }
            string PrivacySpace = Request.Form["PrivacySpace"];
            string PrivacyFavourite = Request.Form["PrivacyFavourite"];
            string PrivacyEducate = Request.Form["PrivacyEducate"];
            string PrivacyLasso = Request.Form["PrivacyLasso"];
            string PrivacyFriends = Request.Form["PrivacyFriends"];
            string PrivacyLeaveWord = Request.Form["PrivacyLeaveWord"];
            string PrivacyMiniBlog = Request.Form["PrivacyMiniBlog"];
            string PrivacyShare = Request.Form["PrivacyShare"];
            string PrivacyMovies = Request.Form["PrivacyMovies"];
            string PrivacyGroup = Request.Form["PrivacyGroup"];

            // Starting from the loaded settings keeps every field not assigned below at its stored
            // value.
            PrivacyInfo pri = PRI;
            // A missing field converts to 0 through Convert.ToInt32(null), and the enum cast does
            // not check that a value is defined; a non-numeric value throws FormatException.
            pri.PrivacyGroup = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyGroup);
            pri.PrivacyLeaveWord = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyLeaveWord);
            pri.PrivacySpace = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacySpace);
            pri.PrivacyFavourite = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyFavourite);
            pri.PrivacyEducate = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyEducate);
            pri.PrivacyLasso = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyLasso);
            pri.PrivacyFriends = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyFriends);
            pri.PrivacyMiniBlog = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyMiniBlog);
            pri.PrivacyShare = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyShare);
            pri.PrivacyMovies = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(PrivacyMovies);

            pri.LastPostIP = VelmeRia.Common.Public.GetClientIP();
            pri.LastPostTime = System.DateTime.Now;

            VelmeRia.BLL.User.User User = new VelmeRia.BLL.User.User();
            User.SetPrivacy(UserID, pri);

            // Redirecting after the save reloads the profile view with a GET, so refreshing the
            // page does not repost the form.
            Response.Redirect("privacy.aspx?a=profile");
            Response.End();
        }

        protected void saveMinifeed()
        {
            string minifeedProfile_space = Request.Form["minifeedProfile_space"];
            string minifeedFriend = Request.Form["minifeedFriend"];
            string minifeedWall = Request.Form["minifeedWall"];
            string minifeedPhotoComment = Request.Form["minifeedPhotoComment"];
            string minifeedGroup_leave = Request.Form["minifeedGroup_leave"];
            string minifeedGroupPost = Request.Form["minifeedGroupPost"];
            string minifeedBlogComment = Request.Form["minifeedBlogComment"];
            string minifeedMovie = Request.Form["minifeedMovie"];
            string minifeedPhotoTag = Request.Form["minifeedPhotoTag"];
            string minifeedShareComment = Request.Form["minifeedShareComment"];

            PrivacyInfo pri = PRI;
            // Each flag is parsed as an integer first: "0" or a missing field gives false, and any
            // non-zero number gives true.
            pri.ActUpdateData = Convert.ToBoolean(Convert.ToInt32(minifeedProfile_space));
            pri.ActAddFriend = Convert.ToBoolean(Convert.ToInt32(minifeedFriend));
            pri.ActLeaveWord = Convert.ToBoolean(Convert.ToInt32(minifeedWall));
            pri.ActPicComment = Convert.ToBoolean(Convert.ToInt32(minifeedPhotoComment));
            pri.ActSecede = Convert.ToBoolean(Convert.ToInt32(minifeedGroup_leave));
            pri.ActDeliver = Convert.ToBoolean(Convert.ToInt32(minifeedGroupPost));
            pri.ActLogComment = Convert.ToBoolean(Convert.ToInt32(minifeedBlogComment));
            pri.ActMovieComment = Convert.ToBoolean(Convert.ToInt32(minifeedMovie));
            pri.ActPhotoLasso = Convert.ToBoolean(Convert.ToInt32(minifeedPhotoTag));
            pri.ActShareComment = Convert.ToBoolean(Convert.ToInt32(minifeedShareComment));

            pri.LastPostIP = VelmeRia.Common.Public.GetClientIP();
            pri.LastPostTime = System.DateTime.Now;

            VelmeRia.BLL.User.User User = new VelmeRia.BLL.User.User();
            User.SetPrivacy(UserID, pri);

            Response.Redirect("privacy.aspx?a=profile");
            Response.End();
        }

        protected void saveAlbum()
        {
            VelmeRia.BLL.User.Album al = new VelmeRia.BLL.User.Album();
            List<AlbumInfo> List = al.AlbumList(UserID);
            // Each album reads the field named after its id, so album 12 reads "attr[12]"; every
            // album is edited, and a missing field sets privacy value 0.
            for (int i = 0; i < List.Count; i++)
            {
                string priva = Request.Form["attr[" + List[i].AlbumID + "]"];
                VelmeRia.Model.EnumPrivacy Privacy = (VelmeRia.Model.EnumPrivacy)Convert.ToInt32(priva);
                AlbumInfo ami = List[i];
                ami.Privacy = Privacy;
                al.Edit(ami);
            }

            Response.Redirect("privacy.aspx?a=Album");
            Response.End();
        }

        protected void viewAlbumForm()
        {
            VelmeRia.BLL.User.Album al = new VelmeRia.BLL.User.Album();
            List<AlbumInfo> List = al.AlbumList(UserID);

            albumform.DataSource = List;
            albumform.DataBind();
        }

        protected string getCover(object AlbumID)
        {
            VelmeRia.BLL.User.Album al = new VelmeRia.BLL.User.Album();
            // AlbumID must be a boxed int for this unboxing cast to succeed.
            int AlbumsID = (int)AlbumID;
            string coverpath = al.CoverPath(AlbumsID);
            return GetSmallPic(coverpath, 1);
        }

        /// <summary>
        /// The object overload unboxes the bound value; for example, priva 2 and i 2 return "
        /// selected", whose leading space lets it be appended directly to an option tag.
        /// </summary>
        protected string sected(object priva, int i)
        {
            if ((EnumPrivacy)(priva) == (EnumPrivacy)i)
            {
                return " selected";
            }
            return "";
        }
        /// <summary>
        /// Overload resolution picks this version when the argument is already typed as
        /// EnumPrivacy.
        /// </summary>
        protected string sected(EnumPrivacy priva, int i)
        {
            if (priva == (EnumPrivacy)i)
            {
                return " selected";
            }
            return "";
        }

        /// <summary>
        /// i is converted to a bool, where 0 is false and any non-zero value is true; for example,
        /// priva false and i 0 return " checked".
        /// </summary>
        protected string chked(bool priva, int i)
        {
            if (priva == Convert.ToBoolean(i))
            {
                return " checked";
            }
            return "";
        }

    }
}
