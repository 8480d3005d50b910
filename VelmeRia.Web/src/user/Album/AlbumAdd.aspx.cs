/*
 * Creates a photo album for the signed-in user and sends them on to photoAdd.aspx. A postback only
 * forwards the filtered a and r query values to photoAdd.aspx; a request with form fields that is
 * not a postback runs SaveAlbum; a plain request fills the r drop-down with the user's albums.
 * SaveAlbum reports problems through Session["ErrMSG"] and redirects back to AlbumAdd.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Album
{
    public partial class AlbumAdd : UserPage
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			if (this.Page.IsPostBack)
			{
				string aid = Input.Filter(Request.QueryString["a"]);
				string idd = Input.Filter(Request.QueryString["r"]);
				Response.Redirect("photoAdd.aspx?a=" + aid + "&r=" + idd + "&u=" + UserID + "");
				Response.End();
			}

			if (Request.Form.Count > 0)
			{
				SaveAlbum();
			}
			else
			{ 
				
				setAlbumList();
			}
		}


        //保存用户传过来的信息
        protected void SaveAlbum()
        {
			string title = Input.Filter(Request.Form["title"]);
            string desc = Input.Filter(Request.Form["desc"]);
            string privacy = Input.Filter(Request.Form["attr"]);
            string groupid = Input.Filter(Request.Form["groupid"]);
            // An empty title sets the message and redirects; Response.Redirect ends the request,
            // so nothing below runs.
            if (title == "")
			{
				Session["ErrMSG"] = "<ul><li>相册的名称不能为空</ul>";
				Response.Redirect("AlbumAdd.aspx");
			}
			// Only the single word returned by CheckKey is masked, at every place it occurs: "a
			// bad b" with "bad" becomes "a *** b".
			string keyword = Public.CheckKey(desc, true);
			if (keyword != "")
			{ desc = desc.Replace(keyword, "***"); }
			int gid=0;
            // A missing or non-numeric groupid makes int.Parse throw, which leaves gid at 0.
            try
            {
                gid = int.Parse(groupid);
            }
            catch
            {
            }

            VelmeRia.BLL.User.Album opera = new VelmeRia.BLL.User.Album();
            AlbumInfo info = new AlbumInfo();
            info.Title = title;
            info.UserID = UserID;
            info.Description = desc;
            info.ImagesCount = 0;
            info.CreateTime = DateTime.Now;
            info.GroupID = gid;
            // Codes 0 to 3 map to all, network, friend and self; any other value, empty included,
            // falls back to settingall.
            switch (privacy)
            {
                case "0":
                    info.Privacy = EnumPrivacy.settingall;
                    break;
                case "1":
                    info.Privacy = EnumPrivacy.settingnetwork;
                    break;
                case "2":
                    info.Privacy = EnumPrivacy.settingfriend;
                    break;
                case "3":
                    info.Privacy = EnumPrivacy.settingself;
                    break;
                default:
                    info.Privacy = EnumPrivacy.settingall;
                    break;
            }

            // On success the new album's ID comes from LastAlbumID and the redirect ends the
            // request; on failure the message is wrapped in <ul> and the user is sent back to this
            // page.
            if (opera.Add(info) == 1)
            {
				Session.Remove("ErrMSG");
                Response.Redirect("photoAdd.aspx?r=" + opera.LastAlbumID(UserID) + "&u=" + UserID);
            }
            else
            {
                this.Session["ErrMSG"] = "<li>添加相册失败";
            }
            if (Convert.ToString(Session["ErrMSG"]) != "") 
            { Session["ErrMSG"] = "<ul>" + Convert.ToString(Session["ErrMSG"]) + "</ul>"; }

			Response.Redirect("AlbumAdd.aspx");

        }


        protected void setAlbumList()
        {
            

            VelmeRia.BLL.User.Album spc = new VelmeRia.BLL.User.Album();
            List<AlbumInfo> list = spc.AlbumList(UserID);
            // Clearing first keeps the items from being added twice when the list already holds
            // entries.
            r.Items.Clear();

            for (int i = 0; i < list.Count; i++)
            {
                ListItem lst = new ListItem();
                lst.Text = list[i].Title;
                lst.Value = Convert.ToString(list[i].AlbumID);
                r.Items.Add(lst);
            }
        }
		 

    }
}
