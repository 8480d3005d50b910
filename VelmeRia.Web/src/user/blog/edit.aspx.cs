/*
 * Writes a new blog entry, or edits an existing entry or draft, for the signed-in user. The first
 * load fills the privacy list and stores calid in a hidden field; with ?r=ID it loads that entry
 * (as a draft when a=draft) and refuses entries owned by another user. HidBlogId and HidIsDraft
 * carry the entry ID and draft flag across postbacks, and Save and BtnDel_Click use them to choose
 * between Blog.Edit, Deliver, DelDraft and DelBlog. Publishing a new entry and deleting a
 * published one call updateinte on the user, and a new entry can be appended to a collection
 * through setCarATCCal.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.blog
{
    public partial class edit : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                HidBlogId.Value = "0";
                DivError.Visible = false;
                DivDS.Visible = false;

				// Item values are the integer codes of EnumPrivacy, so Save can cast SelectedValue
				// back; settingall is preselected for new entries.
				ListItem lst1 = new ListItem("相同网络用户及好友可见", ((int)EnumPrivacy.settingnetwork).ToString());
				DdlPrvcy.Items.Add(lst1);
				ListItem lst2 = new ListItem("全站用户可见", ((int)EnumPrivacy.settingall).ToString());
				lst2.Selected = true;
				DdlPrvcy.Items.Add(lst2);
				ListItem lst3 = new ListItem("仅好友可见", ((int)EnumPrivacy.settingfriend).ToString());
				DdlPrvcy.Items.Add(lst3);
				ListItem lst4 = new ListItem("仅自己可见", ((int)EnumPrivacy.settingself).ToString());
				DdlPrvcy.Items.Add(lst4);

				LtrCaption.Text = "写新日志";

				//接收外部vs_calid指定cal文集
				string sClaID = Request.QueryString["calid"];
				if (!string.IsNullOrEmpty(sClaID))
				{
					calid.Value = sClaID;
				}

                //编辑日志
                if (Request.QueryString["r"] != null)
                {
                    int blogid = int.Parse(Request.QueryString["r"]);
                    HidBlogId.Value = blogid.ToString();

                    LtrCaption.Text = "编辑日志";

                    bool isDraft = false;
                    if (Request.QueryString["a"] != null && Request.QueryString["a"].ToLower() == "draft")
                    {
                        isDraft = true;
                        HidIsDraft.Value = "1";
                    }
                    else
                    {
                        // The draft button is hidden only when an existing published entry is
                        // edited; new entries and drafts keep it.
                        BtnDraft.Visible = false;
                    }

                    Blog blog = new Blog();
                    BlogInfo info = blog.GetBlog(blogid,isDraft);
                    // Throws when the entry belongs to another user; this handler does not catch
                    // it.
                    if (info.UserID != this.UserID) throw new Exception("没有权限编辑该日志");
                    TxtTitle.Text = info.Title;
                    TxtContent.Value = info.Content;
					DdlPrvcy.SelectedValue = ((int)info.Privacy).ToString();
                }
                else
                {
                    // A new entry has nothing to delete yet.
                    BtnDel.Visible = false;
                }


            }
        }


        protected void BtnSave_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        protected void BtnDraft_Click(object sender, EventArgs e)
        {
            Save(true);
        }

        protected void Save(bool isDraft)
        {
            string title = TxtTitle.Text.Trim();
            string content = TxtContent.Value;

            // Only both fields empty is rejected; a title alone or content alone is saved.
            if (title == string.Empty && content == string.Empty)
            {
                DivError.Visible = true;
                return;
            }

            //过滤危险代码
            content = Input.loseIframe(content);
            content = Input.loseScript(content);

            //过滤敏感词生成掩码
            string keyword = Public.CheckKey(content, true);
            if (keyword != "")
            {
                content = content.Replace(keyword, "***");
            }


            BlogInfo info = new BlogInfo();
            info.UserID = UserID;
            info.Title = title;
            info.Content = content;
			info.Privacy = (EnumPrivacy)int.Parse(DdlPrvcy.SelectedValue);
			// HidBlogId is "0" for a new entry, which sends Save down the create branch below.
			info.ID = int.Parse(HidBlogId.Value);
            Blog blog = new Blog();
            //修改日志
            if (info.ID > 0)
            {
                // The second argument to Edit depends on the case: 1 when saving as a draft, 2
                // when a stored draft is published (its return value is the ID used in the
                // redirect), and 0 when a published entry is edited.
                if (isDraft)
                {
                    blog.Edit(info,1);
                }
                else
                {
                    int blogid = 0;
                    //如果原日志是草稿则同时修改日志箱状态
                    if (HidIsDraft.Value == "1")
                    {
                        blogid = blog.Edit(info, 2);
                    }
                    else
                    {
                        blog.Edit(info,0);
                        blogid = info.ID;
                    }

                    Response.Redirect("article.aspx?r=" + blogid);
                }
            }
            //创建日志
            else
            {
                // Deliver stores the entry, as a draft when isDraft, and its return value is the
                // new entry's ID.
                int newblogid = blog.Deliver(info, isDraft);

				//将日志注入cal文集
				string str_caid = Request.Form["calid"];
				if (!string.IsNullOrEmpty(str_caid))
				{
					setCarATCCal(newblogid, int.Parse(str_caid));
				}

                // Storing the new ID makes a later save on this page edit this entry instead of
                // creating another.
                HidBlogId.Value = newblogid.ToString();
                //新存的草稿再次保存或发布时按草稿处理
                if (isDraft) HidIsDraft.Value = "1";

                if (!isDraft)
                {
					VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
						user.updateinte(UserID, 2, 0, 0, "发表日志");
                    Response.Redirect("article.aspx?r=" + newblogid);
                }
            }

            // Only draft saves get here without a redirect, so the saved-draft notice is shown.
            if (isDraft)
            {
                DivDS.Visible = true;
            }
        }


        protected void BtnDel_Click(object sender, EventArgs e)
        {
            // HidBlogId still holds "0" for an unsaved entry, but BtnDel is hidden in that case.
            int blogid = int.Parse(HidBlogId.Value);
            Blog blog = new Blog();
            //草稿
            if (HidIsDraft.Value == "1")
            {
                blog.DelDraft(this.UserID, blogid);
                Response.Redirect("draft.aspx");
            }
            else
            {
                blog.DelBlog(this.UserID, blogid);
				VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
				user.updateinte(UserID,2,0,1,"删除日志");
                Response.Redirect("myblog.aspx");
            }
        }

		/// <summary>
		/// 更新cal文集
		/// </summary>
		protected void setCarATCCal(int blogid, int calid)
		{
			//如果取到的参数为空 返回
			if (calid == 0) return;
			
			// Appends the blog ID to the collection's comma-separated LogIDS: "4,9" plus 15
			// becomes "4,9,15", and an empty LogIDS becomes ",15". A calid of 0 returns before any
			// lookup.
			CarATCCalInfo InfoCar = new CarATCCalInfo();
			VelmeRia.BLL.User.CarATCCal BllCar = new VelmeRia.BLL.User.CarATCCal();

			//实例化指定id的model
			InfoCar = BllCar.GetInfo(calid);
			//注入新的logid到logids
			InfoCar.LogIDS = InfoCar.LogIDS + "," + blogid;
			//更新cal文集
			BllCar.Update(InfoCar);
		}
    }
}
