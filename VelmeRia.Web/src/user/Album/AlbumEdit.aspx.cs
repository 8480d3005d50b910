/*
 * Edits the title, description and privacy of one album. The album ID comes from the filtered "r"
 * query parameter, and the album is loaded before the check that only its owner or an admin may
 * continue. A first request fills the privacy list with the album's current setting. A postback
 * saves the edited album and, on success, stores a message in session and redirects to the album
 * view.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Album
{
    public partial class AlbumEdit : UserPage
    {
        /// <summary>
        /// Holds the loaded album; saveEdit changes this same object, and the redirect reads its
        /// UserID and AlbumID.
        /// </summary>
        protected AlbumInfo ABI = new AlbumInfo();
        protected string R = "";

        /// <summary>
        /// 引用外部文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ErrMSG;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.DropDownList attr;

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传递过来的参数
            R = Input.Filter(Request.QueryString["r"]);
            if (string.IsNullOrEmpty(R))
            {
                PageError("缺少必要的参数", Request.RawUrl);
            }
            // The album must be loaded before the ownership check, which compares its UserID with
            // the logged-in user.
            setCurrentAlbumInfo();
            //如果UserID与当前登录的用户ID不一样，则判断是否为管理员，如果不是管理员则跳出页面
            if (UserID != ABI.UserID && !IsAdmin())
            {
                PageError("不是你的相册，你没有权限修改", Request.RawUrl);
            }

            // The error label is hidden on every request and shown only when saveEdit rejects an
            // empty title.
            ErrMSG.Visible = false;
            if (Page.IsPostBack)
            {
                int re = saveEdit();
                if (re == 1)
                {
                    Session["SuccessMSG"] = "修改成功";
                    // The redirect runs only when Edit returns 1; any other result re-renders the
                    // edit page.
                    Response.Redirect("Albumview.aspx?r[0]=" + ABI.UserID + "&r[1]=" + ABI.AlbumID + "");
                }
            }
            else
            {
                setSelectList();
            }

        }

        protected void setCurrentAlbumInfo()
        {
            VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
            ABI = ab.Info(System.Convert.ToInt32(R));
        }

        protected int saveEdit()
        {
            // csi refers to the same object as ABI, so the changes below also change ABI.
            AlbumInfo csi = ABI;
            VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
            csi.Description = Input.Filter(Request.Form["desc"]);
            csi.Title = Input.Filter(Request.Form["title"]);
            if (csi.Title == "")
            {
                ErrMSG.InnerText = "相册的名称不能为空";
                ErrMSG.Visible = true;
                return 0;
            }
            else
            {

                // CheckKey returns the first matched keyword or an empty string, and only that
                // keyword is masked with "***".
                string TempCheckKey = Public.CheckKey(csi.Description, true);
                if (TempCheckKey != "")
                {
                    csi.Description = csi.Description.Replace(TempCheckKey, "***");
                }

                // Posted values "0" to "3" map to the four privacy levels; any other or missing
                // value falls back to All.
                switch (Request.Form["attr"])
                {
                    case "0":
                        csi.Privacy = EnumPrivacy.All;
                        break;
                    case "1":
                        csi.Privacy = EnumPrivacy.SameCollege;
                        break;
                    case "2":
                        csi.Privacy = EnumPrivacy.Friend;
                        break;
                    case "3":
                        csi.Privacy = EnumPrivacy.Self;
                        break;
                    default:
                        csi.Privacy = EnumPrivacy.All;
                        break;
                }

                return ab.Edit(csi);
            }
        }


        //设置列表
        protected void setSelectList()
        {
            // Options are added with values "0" to "3" in order, so each option's index equals its
            // value.
            for (int m = 0; m <= 3; m++)
            {
                System.Web.UI.WebControls.ListItem li = null;
                switch (m)
                {
                    case 0:
                        li = new System.Web.UI.WebControls.ListItem("全站用户可见", "0");
                        this.attr.Items.Add(li);
                        break;
                    case 1:
                        li = new System.Web.UI.WebControls.ListItem("相同网络用户及好友可见", "1");
                        this.attr.Items.Add(li);
                        break;
                    case 2:
                        li = new System.Web.UI.WebControls.ListItem("仅好友可见", "2");
                        this.attr.Items.Add(li);
                        break;
                    case 3:
                        li = new System.Web.UI.WebControls.ListItem("仅自己可见", "3");
                        this.attr.Items.Add(li);
                        break;
                }
            }

            // Selects the option by index using the enum's numeric value, which matches only while
            // EnumPrivacy All, SameCollege, Friend and Self are 0 to 3.
            attr.SelectedIndex = System.Convert.ToInt32(ABI.Privacy);
        }
    }
}
