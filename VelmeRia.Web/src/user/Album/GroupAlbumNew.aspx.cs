/*
 * Lets a group member create an album tied to a group. Page_Load sets UserID first, because both
 * later steps read it. On postback SaveAlbum filters the form fields, builds an AlbumInfo and adds
 * it. Every path in SaveAlbum ends in a redirect, so setGroup effectively serves only non-postback
 * loads. Error text travels to the next load through Session["ErrMSG"]. setGroup reads groupid
 * from the query string and either shows a join prompt to non-members or fills the GroupID
 * dropdown for members.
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
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Album
{
    public class GroupAlbumNew : BasePage
    {
        /// <summary>
        /// Assigned from GetUserID at the start of every load, before setGroup or SaveAlbum read
        /// it.
        /// </summary>
        protected int UserID;
        protected HtmlGenericControl pagetitle;
        protected HtmlGenericControl addtip;
        protected HtmlGenericControl addform;
        protected DropDownList GroupID;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            if (this.Page.IsPostBack)
            {
                SaveAlbum();
            }
            setGroup();
        }

        protected void setGroup()
        {
            int groupid = 0;
            try
            {
                // A missing or non-numeric groupid makes int.Parse throw, and the empty catch
                // leaves groupid at 0.
                groupid = int.Parse(Request.QueryString["groupid"]);
            }
            catch { }

            // A groupid of 0 sends the user to PageError with photos.aspx as the return page.
            if (groupid == 0)
            {
                PageError("参数传递错误!", "photos.aspx");
            }

            UserGroup BLL = new UserGroup();
            // Non-members get a tip holding a join link built with this groupid, and the form is
            // hidden. Members see the form and the tip is hidden.
            if (!BLL.IsMyGroup(groupid, UserID))
            {
                addtip.InnerHtml = "<ul><li>您不是群组成员，不能发布群相册</li><li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定加入此群吗？</li></ul>','加入',function (){self.location='../group/group.aspx?Action=Join&GroupID="+groupid+"';})\">加入此群</a></li></ul>";
                addform.Visible = false;
            }
            else
            {
                addform.Visible = true;
                addtip.Visible = false;
                // Lists every group the user belongs to and preselects the one whose id equals the
                // query groupid. For example, groupid=7 selects the item with value "7"; if no
                // group matches, nothing is selected.
                List<UserGroupInfo> ugrouplist = BLL.GetUserGroup(UserID);
                for (int i = 0; i < ugrouplist.Count; i++)
                {
                    ListItem li = new ListItem(ugrouplist[i].GroupName, ugrouplist[i].GroupID.ToString());
                    if (ugrouplist[i].GroupID == groupid) li.Selected = true;
                    GroupID.Items.Add(li);
                }
            }
        }

        protected void SaveAlbum()
        {
            string title = VelmeRia.Common.Input.Filter(Request.Form["title"]);
            string desc = VelmeRia.Common.Input.Filter(Request.Form["desc"]);
            string attr = VelmeRia.Common.Input.Filter(Request.Form["attr"]);
            string groupid = VelmeRia.Common.Input.Filter(Request.Form["groupid"]);

            // An empty title stores an error in session and redirects back to this page with the
            // same groupid, so the album is never added.
            if (title == "")
            {
                Session["ErrMSG"] = "<ul><li>相册的名称不能为空</ul>";
                Response.Redirect("GroupAlbumNew.aspx?groupid=" + groupid);
            }

            // When CheckKey returns a non-empty string, every occurrence of exactly that string in
            // desc is replaced by "***".
            string havaKeyStr = Public.CheckKey(desc, true);
            if (havaKeyStr != "")
            {
                desc = desc.Replace(havaKeyStr, "***");
            }

            int g_id=0;
            try
            {
                // A non-numeric groupid leaves g_id at 0.
                g_id=int.Parse (groupid);
            }
            catch {}

            VelmeRia.BLL.User.Album BLL = new VelmeRia.BLL.User.Album();
            AlbumInfo BI = new AlbumInfo();
            BI.Title = title;
            BI.UserID = UserID;
            BI.Description = desc;
            BI.ImagesCount = 0;
            BI.CreateTime = DateTime.Now;
            BI.GroupID = g_id;
            // Posted values "0" to "3" map to the four privacy levels. Any other value falls back
            // to EnumPrivacy.All.
            switch (attr)
            {
                case "0":
                    BI.Privacy = EnumPrivacy.All; break;
                case "1":
                    BI.Privacy = EnumPrivacy.NetUser; break;
                case "2":
                    BI.Privacy = EnumPrivacy.Friend; break;
                case "3":
                    BI.Privacy = EnumPrivacy.Hidden; break;
                default:
                    BI.Privacy = EnumPrivacy.All; break;
            }
            // An Add result of 1 counts as success. The new album is then found with LastAlbumID
            // for this user, and the user goes to the photo upload page for it.
            if (BLL.Add(BI) == 1)
            {
                Session.Remove("ErrMSG");
                Response.Redirect("PhotoAdd.aspx?r=" + BLL.LastAlbumID(UserID) + "&u=" + UserID+"");
            }
            else
            {
                Session["ErrMSG"] = "<li>添加相册失败";
            }
            // On failure, the "<li>" message is wrapped in "<ul>" before the redirect back, so the
            // next load can show it as a list.
            if (Convert.ToString(Session["ErrMSG"]) != "")
            {
                Session["ErrMSG"] = "<ul>" + Convert.ToString(Session["ErrMSG"]) + "</ul>";
            }
            Response.Redirect("GroupAlbumNew.aspx?groupid=" + groupid);
        }
    }
}
