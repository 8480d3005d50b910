/*
 * Renders a user group's home page and handles its join, exit and new-topic requests. Page_Load
 * runs CheckPublicity, Operate and getInfo in that order on every request. CheckPublicity reads
 * GroupID from the query, loads usergroupinfo, counts the visit and checks access. Operate acts on
 * an Action query value using that info, and getInfo fills the header, member and admin lists,
 * operation menu, one page of discussions and the album. The small get* helpers take object
 * values, as produced by data binding, and return HTML fragments, while Button1_Click posts a new
 * discussion topic.
 */
using System;
using System.Collections.Generic;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Group
{
	public class Group : BasePage
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

				/// <summary>
		/// form1 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		
		/// <summary>
		/// H2_GroupName 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl H2_GroupName;
		
		/// <summary>
		/// P_Publicity 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_Publicity;
		
		/// <summary>
		/// div_Error 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
		
		/// <summary>
		/// Img_GroupHead 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlImage Img_GroupHead;
		
		/// <summary>
		/// Ul_GroupAdminOp 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl Ul_GroupAdminOp;
		
		/// <summary>
		/// Span_UserCount 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span_UserCount;
		
		/// <summary>
		/// A_AllMember 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlAnchor A_AllMember;
		
		/// <summary>
		/// Rpt_MemberList 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.Repeater Rpt_MemberList;
		
		/// <summary>
		/// P_GroupType 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl P_GroupType;
		
		/// <summary>
		/// A_Edit 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlAnchor A_Edit;
		
		/// <summary>
		/// Rpt_GroupAdminList 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.Repeater Rpt_GroupAdminList;
		
		/// <summary>
		/// Div_sect 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_sect;
		
		/// <summary>
		/// Div_Album 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_Album;
		
		/// <summary>
		/// groupalbum 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.DataList groupalbum;
		
		/// <summary>
		/// span_DiscussCount 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl span_DiscussCount;
		
		/// <summary>
		/// Rpt_DiscussList 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.Repeater Rpt_DiscussList;
		
		/// <summary>
		/// DivPage 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
		
		/// <summary>
		/// Div_JoinGroup 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_JoinGroup;
		
		/// <summary>
		/// but_Join 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlInputButton but_Join;
		
		/// <summary>
		/// PostDiss 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl PostDiss;
		
		/// <summary>
		/// Topic 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlInputText Topic;
		
		/// <summary>
		/// Content 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.HtmlControls.HtmlTextArea Content;
		
		/// <summary>
		/// Hid_GroupID 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.HiddenField Hid_GroupID;
		
		/// <summary>
		/// Button1 控件。
		/// </summary>
		/// <remarks>
		/// 自动生成的字段。
		/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
		/// </remarks>
		protected global::System.Web.UI.WebControls.Button Button1;

        /// <summary>
        /// Loaded by CheckPublicity and read afterwards by Operate's Exit case and by getInfo, so
        /// both of those must run after it.
        /// </summary>
        protected UserGroupInfo usergroupinfo;
		/// <summary>
		/// Zero stands for a visitor who is not logged in; Page_Load overwrites it with GetUserID
		/// on every request, and several checks below test it against 0.
		/// </summary>
		protected int UserID = 0;
		private VelmeRia.BLL.User.GroupMember groupmember = new VelmeRia.BLL.User.GroupMember();
		/// <summary>
		/// Parsed from the GroupID query value in CheckPublicity; setGroupAlbum reads this field,
		/// while getInfo and Button1_Click re-read the ID from Hid_GroupID.
		/// </summary>
		protected int GroupID;

		/// <summary>
		/// Runs on postbacks too, so a posted topic still counts a visit and reloads all page data
		/// before Button1_Click fires.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
            UserID = GetUserID();
			
			// The order matters: Operate's Exit case and getInfo both read usergroupinfo and
			// Hid_GroupID, which CheckPublicity sets.
			CheckPublicity();
			Operate();
			getInfo();
		}

		protected void CheckPublicity()
		{
			bool flag = false;
			string getid = Request.QueryString["GroupID"];
			// A missing or empty GroupID goes to PageError; a non-numeric one makes
			// Convert.ToInt32 below throw FormatException.
			if (getid == null || getid == "")
			{
				PageError("参数传递错误！", "calrania.aspx");
			}
			// The join panel starts hidden and is shown only to non-members, who also have the
			// posting form hidden.
			Div_JoinGroup.Visible = false;
			GroupID = Convert.ToInt32(getid);
			if (!groupmember.IsGroupMember(UserID, GroupID))
			{
				PostDiss.Visible = false;
				Div_JoinGroup.Visible = true;
				// Logged-in non-members get a button that reloads this page with Action=Join,
				// which Operate handles; anonymous visitors get an alert and a redirect to the
				// user index page.
				if (UserID != 0)
                    but_Join.Attributes.Add("onclick", "self.location='group.aspx?Action=Join&GroupID=" + GroupID + "'");
				else
                    but_Join.Attributes.Add("onclick", "alert('您还没有登陆！');location.href='/user/index.aspx'");
			}
			// Kept in a hidden field so the ID survives postbacks and is available to getInfo and
			// Button1_Click.
			Hid_GroupID.Value = getid;
			UserGroup usergroupdal = new UserGroup();
            usergroupinfo = usergroupdal.Info(GroupID);
			// The visit and hot counts are updated before the access check, so they are recorded
			// even for a visitor who is then refused.
			usergroupdal.AddVisit(GroupID, UserID);
			usergroupdal.AddHot(GroupID);
			// A false result from the publicity check sends the visitor to the error page.
			flag = usergroupdal.CheckPublicity(GroupID, UserID,false);
			if (!flag)
			{
				PageError("您没有访问权限！", "calrania.aspx");
			}
		}

		protected void Operate()
		{
			// Without an Action value nothing happens here and the page renders normally.
			string action = Request.QueryString["Action"];
			int out_value = 0;
			GroupMemberInfo groupmemberinfo = new GroupMemberInfo();
			if (action != null && action != "")
			{
				string getid = Request.QueryString["GroupID"];
				if (getid == null || getid == "")
					PageError("参数传递错误!", "calrania.aspx");
				groupmemberinfo.GroupID = Convert.ToInt32(getid);
                // Both actions need a logged-in user, so an anonymous request is sent to the login
                // page.
                if (UserID == 0) PageError("您没有登录!", "/user/login.aspx");
                groupmemberinfo.UserID = UserID;
				switch (action)
				{
					case "Join":
						// ID 0, normal-member grade and the current time describe a new membership
						// row for Join to create.
						groupmemberinfo.ID = 0;
						groupmemberinfo.Grade = EnumGroupGrade.NormalMember;
						groupmemberinfo.JoinTime = DateTime.Now;
						// Only a return of 1 counts as success; it reloads this group page without
						// the Action value, and Response.Redirect ends the response, so getInfo
						// does not run. Any other value shows an error.
						out_value = groupmember.Join(groupmemberinfo);
						if (out_value == 1)
						{
							Response.Redirect("group.aspx?GroupID=" + getid);
						}
						else {
							PageError("加入群组失败!", "calrania.aspx");
						}
						break;

					case "Exit":

						// When the leaving user is the creator and the only member, the whole
						// group is deleted instead of one membership: with Members 1 and the
						// creator leaving, Del is called; with Members 3, Out is called.
						if (usergroupinfo.UserID == UserID && usergroupinfo.Members == 1)
						{
							VelmeRia.BLL.User.UserGroup usergroup = new VelmeRia.BLL.User.UserGroup();
							out_value = usergroup.Del(Convert.ToInt32(getid), UserID);
						}
						else {
							out_value = groupmember.Out(UserID, Convert.ToInt32(getid));
						}
						// The OutGroup cookie is set only on a result of 1, but the redirect to
						// grouplist.aspx happens either way.
						if (out_value == 1)
							Response.Cookies["OutGroup"].Value = "true";
						Response.Redirect("grouplist.aspx");
						break;
				}
			}
		}

		protected void getInfo()
		{
			// The ID comes from the hidden field CheckPublicity filled, so it equals GroupID.
			int getgroupid = Convert.ToInt32(Hid_GroupID.Value);
			
			// Name and bulletin are HTML-encoded before going into InnerHtml; the publicity name
			// is inserted exactly as returned.
			H2_GroupName.InnerHtml = Input.HtmlEncode(usergroupinfo.GroupName);
			P_Publicity.InnerHtml = VelmeRia.BLL.User.UserGroup.getPublicityName(usergroupinfo.Publicity);
			Div_sect.InnerHtml = Input.HtmlEncode(usergroupinfo.Bulletin);
			Img_GroupHead.Src = GetGroupHead(usergroupinfo.Portrait);
			Img_GroupHead.Alt = usergroupinfo.GroupName;
			Span_UserCount.InnerHtml = usergroupinfo.Members.ToString();
			A_AllMember.HRef = "groupmember.aspx?GroupID=" + Hid_GroupID.Value;
			// The repeater builds its items during DataBind, so clearing and disposing the table
			// afterwards leaves the rendered member list intact.
			DataTable membergridview = groupmember.Top6GroupMemberList(getgroupid);
			if (membergridview != null)
			{
				Rpt_MemberList.DataSource = membergridview;
				Rpt_MemberList.DataBind();
				membergridview.Clear();
				membergridview.Dispose();
			}
			A_Edit.HRef = "step1.aspx?GroupID=" + Hid_GroupID.Value;
			P_GroupType.InnerHtml = getGroupType(usergroupinfo.Publicity);

			// Members are listed by grade value 2 and bound to Rpt_GroupAdminList the same way as
			// the member list above.
			DataTable admingridview = groupmember.GroupMemberGradeList(2, getgroupid);
			if (admingridview != null)
			{
				Rpt_GroupAdminList.DataSource = admingridview;
				Rpt_GroupAdminList.DataBind();
				admingridview.Clear();
				admingridview.Dispose();
			}
			string sbhtml = "";
			bool IsCreator = false;
			bool IsAdmin = false;
			// Creator means the group's owner ID matches the viewer; admin status comes from a
			// separate lookup, so a viewer can be both.
			if (usergroupinfo.UserID == UserID)
				IsCreator = true;
			if (groupmember.IsGroupAdmin(UserID, getgroupid))
				IsAdmin = true;

            //汽车俱乐部
            string strGroupBoss = string.Empty;
            VelmeRia.Model.CarClubInfo modelCarClubInfo = new VelmeRia.Model.CarClubInfo();
            UserGroup uBLL = new UserGroup();
            // A car-club record with id 0 means the group has none and strGroupBoss stays empty;
            // otherwise the encoded club name becomes a link that both menus below include.
            modelCarClubInfo = uBLL.GetCarClubInfo(getgroupid);
            if (modelCarClubInfo.id != 0)
            {
                strGroupBoss = "<li><a href=\"/user/car/clubinfo.aspx?id=" + getgroupid + "\">" + Input.HtmlEncode(modelCarClubInfo.clubName) + "</a></li>";
            }

			// Creators and admins get discussion, album, settings, member-management and invite
			// links; the last two point at the same step3 URL.
			if (IsCreator || IsAdmin)
			{
				sbhtml = "<li><a href=\"GroupDiscuss.aspx?GroupID=" + getgroupid + "\">查看讨论区</a></li>";
				sbhtml += "<li><a href=\"album.aspx?GroupID=" + getgroupid + "\">查看相册</a></li>";
                sbhtml += strGroupBoss;
				sbhtml += "<li><a href=\"step1.aspx?GroupID=" + getgroupid + "\">设置群组</a></li>";
				sbhtml += "<li><a href=\"step3.aspx?GroupID=" + getgroupid + "&a=1\">管理成员</a></li>";
				sbhtml += "<li><a href=\"step3.aspx?GroupID=" + getgroupid + "&a=1\">邀请好友加入</a></li>";
				// An exit link appears here only if the group has a single member or the viewer is
				// an admin, so a creator who is not an admin of a larger group gets none.
				if (usergroupinfo.Members == 1 || IsAdmin)
					sbhtml += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要退出此群吗？</li></ul>','退出',function (){self.location='?Action=Exit&GroupID=" + getgroupid + "';})\">退出此群</a></li>";
			}
			else
			{
				sbhtml = "<li><a href=\"GroupDiscuss.aspx?GroupID=" + getgroupid + "\">查看讨论区</a></li>";
				sbhtml += "<li><a href=\"album.aspx?GroupID=" + getgroupid + "\">查看相册</a></li>";
                sbhtml += strGroupBoss;
				// Other visitors see discussion and album links; logged-in ones also get join or
				// exit depending on membership, anonymous ones get neither. Both links run the
				// page's Confirm script and then reload with the matching Action value.
				if (UserID != 0)
				{
					if (!groupmember.IsGroupMember(UserID, getgroupid))
						sbhtml += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定加入此群吗？</li></ul>','加入',function (){self.location='?Action=Join&GroupID=" + getgroupid + "';})\">加入此群</a></li>";
					else
						sbhtml += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要退出此群吗？</li></ul>','退出',function (){self.location='?Action=Exit&GroupID=" + getgroupid + "';})\">退出此群</a></li>";
				}
			}
			Ul_GroupAdminOp.InnerHtml = sbhtml;

			DivPage.Visible = false;
			int out_count = 0;
			int out_pagecount = 0;
			int curpage = 0;
			// A missing Page value converts to 0, which is passed to UtilPage.GetPage unchanged.
			curpage = Convert.ToInt32(Request.QueryString["Page"]);

			SqlConditionInfo SqlCondition = new SqlConditionInfo("@GroupID", getgroupid, TypeCode.Int32);
			// Fetches one 25-row page of topics for the named query, filtered by @GroupID, and
			// returns the total row and page counts through the out parameters.
			DataTable list = UtilPage.GetPage("GroupDiscuss_aspx", curpage, 25, out out_count, out out_pagecount, SqlCondition);
			if (list != null)
			{
				Rpt_DiscussList.DataSource = list;
				Rpt_DiscussList.DataBind();
				list.Clear();
				list.Dispose();
			}
			// The pager shows only when topics exceed one 25-row page: 30 topics shows it, exactly
			// 25 does not. Its links point at GroupDiscuss.aspx rather than this page.
			if (out_count>25)
			{
				DivPage.Visible = true;
				DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(curpage, out_pagecount, "GroupDiscuss.aspx?GroupID=" + getgroupid);
			}
			// The count shown is the total across all pages, not just the rows bound above.
			span_DiscussCount.InnerHtml = out_count.ToString();
			setGroupAlbum();
		}

		/// <summary>
		/// Any privacy value other than the three handled yields an empty string.
		/// </summary>
		protected string getGroupType(EnumGroupPrivacy enumprivacy)
		{
			string out_value = "";
			switch (enumprivacy)
			{
				case EnumGroupPrivacy.Public:
					out_value = "<strong>这是公开群</strong>：群组内容完全公开，随时可以加入。";
					break;
				case EnumGroupPrivacy.SemiPublic:
					out_value = "<strong>这是半公开群</strong>：非成员可以浏览群组资料，不能查看讨论区，需要邀请才能加入。";
					break;
				case EnumGroupPrivacy.Private:
					out_value = "<strong>私密群</strong>：只有成员才能看到群组，非成员需要接受成员的邀请后才能加入。";
					break;
			}
			return out_value;
		}

		/// <summary>
		/// The (int) cast unboxes, so userid must be a boxed int; a DBNull or a boxed long throws
		/// InvalidCastException.
		/// </summary>
		protected string getHead(object FilePath, object userid)
		{
			return GetSmallHeadPic(FilePath, 1, (int)userid);
		}

		/// <summary>
		/// Only grade value 0 gets the 群主 label; every other grade renders as an empty string.
		/// </summary>
		protected string getGradeName(object Type)
		{
			string out_value = "";
			if (Type.ToString() == "0")
				out_value = "群主";
			return out_value;
		}

		/// <summary>
		/// A DBNull ID renders as a non-breaking space; otherwise each call loads the user record
		/// and returns the encoded username linking to that user's space page.
		/// </summary>
		protected string getUserName(object UserID)
		{
			string out_value = "&nbsp;";

			if (UserID != DBNull.Value)
			{
				VelmeRia.BLL.User.User userdal = new VelmeRia.BLL.User.User();
				UserInfo userinfo = new UserInfo();
				userinfo = userdal.GetUserInfo(Convert.ToInt32(UserID));
				out_value = "<a href=\"/user/space/?r=" + UserID.ToString() + "\">" + Input.HtmlEncode(userinfo.Username) + "</a>";
			}
			return out_value;
		}

		/// <summary>
		/// Turns a post time into a relative-time link to the discussion with the given id; a
		/// DBNull time gives a non-breaking space.
		/// </summary>
		protected string getTime(object time, object id)
		{
			string out_value = "&nbsp;";
			if (time != DBNull.Value)
			{
				out_value = "<a href=\"GroupDiscussInfo.aspx?DisID=" + id.ToString() + "\">" + Public.getTimeSpan(Convert.ToDateTime(time)) + "</a>";
			}
			return out_value;
		}

		/// <summary>
		/// Only the value 1 marks a topic as pinned; getTopCss below uses the same test to add the
		/// top-topic class.
		/// </summary>
		protected string getIsTop(object topnum)
		{
			string out_value = "";
			if (topnum.ToString() == "1")
				out_value = "置顶：";
			return out_value;
		}

		protected string getTopCss(object topnum)
		{
			string out_value = "";
			if (topnum.ToString() == "1")
				out_value = " class=\"top-topic\"";
			return out_value;
		}


		/// <summary>
		/// Runs after Page_Load, so Hid_GroupID is already set; membership is checked again from
		/// that ID before anything is saved.
		/// </summary>
		protected void Button1_Click(object sender, EventArgs e)
		{
			bool flag = groupmember.IsGroupMember(UserID, Convert.ToInt32(Hid_GroupID.Value));
			if(!flag)
				PageError("您没有访问权限!不能发表主题!", "calrania.aspx");
            if (this.Page.IsValid)
            {
                // A title or content made only of whitespace counts as empty and shows the error
                // in div_Error without saving.
                if (Topic.Value.Trim() == "" || Content.Value.Trim() == "")
                {
                    ShowErr("标题和内容不能为空!", div_Error);
                }
                else
                {
                    // A non-empty result from CheckKey is treated as one keyword, and every
                    // occurrence of that exact string in the content is replaced with ***.
                    string findKeyWord = Public.CheckKey(Content.Value, true);
                    if (findKeyWord != "")
                    {
                        Content.Value = Content.Value.Replace(findKeyWord, "***");
                    }
                    VelmeRia.BLL.User.GroupDiscuss groupdiscuss = new VelmeRia.BLL.User.GroupDiscuss();
                    VelmeRia.Model.GroupDiscussInfo groupdiscussinfo = new VelmeRia.Model.GroupDiscussInfo();
                    groupdiscussinfo.ID = 0;
                    groupdiscussinfo.GroupID = Convert.ToInt32(Hid_GroupID.Value);
                    groupdiscussinfo.UserID = UserID;
                    groupdiscussinfo.Topic = Topic.Value;
                    // Content is HTML-encoded before storage; the new row starts as a top-level
                    // topic with zero replies, zero state and no pin.
                    groupdiscussinfo.Content = Input.HtmlEncode(Content.Value);
                    groupdiscussinfo.DiscussType = 0;
                    groupdiscussinfo.BelongTopic = 0;
                    groupdiscussinfo.PostTime = DateTime.Now;
                    groupdiscussinfo.PostIP = Public.GetClientIP();
                    groupdiscussinfo.LastPostTime = DateTime.Now;
                    groupdiscussinfo.LastPostIP = Public.GetClientIP();
                    groupdiscussinfo.LastPoster = 0;
                    groupdiscussinfo.Replys = 0;
                    groupdiscussinfo.State = 0;
                    groupdiscussinfo.LastModifyTime = DateTime.Now;
                    groupdiscussinfo.LastModifyIP = Public.GetClientIP();
                    groupdiscussinfo.ReplyID = 0;
                    groupdiscussinfo.ReplyTack = "";
                    groupdiscussinfo.SeriesNum = 0;
                    groupdiscussinfo.TopNum = 0;
                    // A result of 1 sets the AddGroupDisIsSuc cookie and redirects to the
                    // discussion list; any other value clears both inputs and shows a failure
                    // message.
                    if (groupdiscuss.Add(groupdiscussinfo) == 1)
                    {
                        Response.Cookies["AddGroupDisIsSuc"].Value = "true";
                        Response.Redirect("GroupDiscuss.aspx?GroupID=" + Hid_GroupID.Value);
                    }
                    else
                    {
                        Topic.Value = "";
                        Content.Value = "";
                        ShowErr("发表失败!", div_Error);
                    }
                }
            }
        }
		/// <summary>
		/// Reads the GroupID field, so it must run after CheckPublicity; photos are laid out in
		/// three columns, filled top to bottom.
		/// </summary>
		protected void setGroupAlbum()
		{
			VelmeRia.BLL.User.Photo ph = new VelmeRia.BLL.User.Photo();
			List<PhotoInfo> lp = ph.GroupInfoList(GroupID);
			groupalbum.DataSource = lp;
			groupalbum.RepeatDirection = RepeatDirection.Vertical;
			groupalbum.RepeatColumns = 3;
			groupalbum.DataBind();
		}
	}
}
