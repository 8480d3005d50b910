/*
 * Shows a group's discussion topics 25 per page and lets members post a new topic. Page_Load
 * resolves the user, then calls CheckPublicity, which validates GroupID, checks viewing rights,
 * and records a visit and a hotness bump. It also fills the group header and stores the id in
 * Hid_GroupID. StartLoad reads that hidden field, so it must run after CheckPublicity. Non-members
 * and anonymous visitors get the join prompt instead of the post form. Button1_Click rechecks
 * membership, masks a filtered keyword, saves the topic and reloads the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
namespace VelmeRia.Web.user.Group
{
    public partial class GroupDiscuss : VelmeRia.Web.UI.Page.BasePage
    {
        /// <summary>
        /// Set from GetUserID at the start of each request; 0 is treated as not logged in.
        /// </summary>
        protected int UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            // Runs on postbacks too, so every topic post also counts as a visit and adds hotness.
            CheckPublicity();
            CheckIsSuc();
            StartLoad();//获得信息
        }

        protected void CheckIsSuc()
        {
            try
            {
                // A missing cookie throws NullReferenceException, which is ignored. Otherwise the
                // value is cleared after reading, so the success message shows only once.
                if (Request.Cookies["AddGroupDisIsSuc"].Value == "true")
                    ShowSuc("发表成功!", div_Suc);
                Response.Cookies["AddGroupDisIsSuc"].Value = "";
            }
            catch (Exception)
            {

            }
        }

        protected void CheckPublicity()
        {
            bool isCanView = false;
            Div_JoinGroup.Visible = false;
            //获得小组ID
            string gid = Request.QueryString["GroupID"];
            // A missing or empty GroupID is reported through PageError.
            if (gid == null || gid == "")
                PageError("参数传递错误!", "calrania.aspx");
            // A non-numeric GroupID throws FormatException here.
            int g_id = Convert.ToInt32(gid);
            // StartLoad and Button1_Click take the group id from this hidden field rather than
            // from the query string.
            Hid_GroupID.Value = gid;
            //根据不同的属性来判断
            UserGroup group = new UserGroup();
            UserGroupInfo info = group.Info(g_id);
            isCanView = group.CheckPublicity(g_id, UserID, true);
            //权限不够
            if (!isCanView) PageError("您没有访问权限!", "calrania.aspx");
            //加入访问量，加小组评分
            group.AddVisit(g_id, UserID);
            // Visit and hotness are recorded on every load that passes the access check.
            group.AddHot(g_id);
            //绑定内容
            Span_GroupName.InnerHtml = info.GroupName;
            A_Return.HRef = "group.aspx?GroupID=" + gid;
            A_A_Return1.HRef = "group.aspx?GroupID=" + gid;
            Img_GroupIMG.Src = GetGroupHead(info.Portrait);
            Img_GroupIMG.Alt = info.GroupName;
            //权限处理
            VelmeRia.BLL.User.GroupMember gmber = new VelmeRia.BLL.User.GroupMember();
            // For non-members the post form is hidden and the join box is shown. Logged-in users
            // get a join link; anonymous users get an alert and are sent to the login page.
            if (gmber.IsGroupMember(UserID, g_id) == false)
            {
                Div_NewTopic.Visible = false;
                Div_JoinGroup.Visible = true;
                if (UserID != 0)
                {
                    but_Join.Attributes.Add("onclick", "self.location='group.aspx?Action=Join&GroupID=" + g_id.ToString() + "'");
                }
                else
                {
                    but_Join.Attributes.Add("onclick", "alert('您还没有登陆');self.location='/user/index.aspx'");
                }
            }
            //没有登陆
            if (UserID == 0)
            {
                // Anonymous users never see the post form, even when the membership check above
                // returns true for UserID 0.
                Div_NewTopic.Visible = false;
            }
        }

        protected void StartLoad()
        {
            DivPage.Visible = false;
            int pages, recordCount;
            int pageNo = 0;
            // A missing Page value converts to 0; a non-numeric one throws.
            pageNo = Convert.ToInt32(Request.QueryString["Page"]);
            //分页存储过程获得分页信息
            SqlConditionInfo sci = new SqlConditionInfo("@GroupID", Convert.ToInt32(Hid_GroupID.Value), TypeCode.Int32);
            // Page size is 25, and the paging query is filtered by @GroupID.
            DataTable dt = UtilPage.GetPage("GroupDiscuss_aspx", pageNo, 25, out recordCount, out pages, sci);
            //绑定内容
            if (dt != null)
            {
                Rpt_DiscussList.DataSource = dt;
                Rpt_DiscussList.DataBind();
                // The repeater has already built its items during DataBind, so the table can be
                // released.
                dt.Clear(); dt.Dispose();
            }
            //显示分页
            if (recordCount > 25)
            {
                DivPage.Visible = true;
                // The navigator links keep GroupID so later pages stay in the same group.
                DivPage.InnerHtml = PageNavigator.Pagination(pageNo, pages, "GroupDiscuss.aspx?GroupID=" + Hid_GroupID.Value);
            }
            //讨论总数
            P_Count.InnerHtml = recordCount.ToString();
        }

        /// <summary>
        /// 获得用户名
        /// </summary>
        protected string getUserName(object UserID)
        {
            // A DBNull id returns a non-breaking space so the table cell keeps its layout.
            // Otherwise it links to the user's space, with the name HTML-encoded.
            string html = "&nbsp;";
            if (UserID != DBNull.Value)
            {
                User user = new User();
                UserInfo info = new UserInfo();
                info = user.GetUserInfo(Convert.ToInt32(UserID));
                html = "<a href=\"/user/space/?r=" + UserID.ToString() + "\">" + HttpUtility.HtmlEncode(info.Username) + "</a>";
            }
            return html;
        }

        /// <summary>
        /// 获得最后访问时间
        /// </summary>
        protected string getTime(object time,object id)
        {
            // A DBNull time returns a non-breaking space. Otherwise the relative time from
            // Public.getTimeSpan links to the topic's detail page.
            string html = "&nbsp;";
            if (time != DBNull.Value)
            {
                html = "<a href=\"GroupDiscussInfo.aspx?DisID=" + id.ToString() + "\">" + Public.getTimeSpan(Convert.ToDateTime(time)) + "</a>";
            }
            return html;
        }

        protected string getIsTop(object topnum)
        {
            string html="";
            // Only a value that stringifies to exactly "1" gets the pinned prefix.
            if(topnum.ToString()=="1")
                html = "置顶：";
            return html;
        }

        protected string getTopCss(object topnum)
        {
            string html = "";
            // Returns the attribute with a leading space so it can be written straight into the
            // row's tag.
            if (topnum.ToString() == "1")
                html = " class=\"top-topic\"";
            return html;
        }

        /// <summary>
        /// 发表小组讨论
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Membership is checked again on the server because hiding Div_NewTopic only affects
            // what is rendered.
            bool isMember = new VelmeRia.BLL.User.GroupMember().IsGroupMember(UserID, Convert.ToInt32(Hid_GroupID.Value));
            if (isMember == false) PageError("您没有访问权限!不能发表主题!", "calrania.aspx");
            //判断验证是否成功
            if(this.Page.IsValid)
            {
                //验证内容是否为空
                if(Topic.Value.Trim()==""||Content.Value.Trim()=="")
                {
                    ShowErr("标题和内容不能为空!", div_Error);
                }else
                {
                    //替换关键词
                    String r = Public.CheckKey(Content.Value.Trim(),true);
                    // CheckKey returns a matched keyword or an empty string. Only that returned
                    // string is replaced with "***", and only in the content, not in the topic.
                    if (r != "")
                    {
                        Content.Value = Content.Value.Replace(r, "***");
                    }
                    //发表讨论
                    VelmeRia.BLL.User.GroupDiscuss dis = new VelmeRia.BLL.User.GroupDiscuss();
                    VelmeRia.Model.GroupDiscussInfo info = new VelmeRia.Model.GroupDiscussInfo();
                    info.ID = 0;//自动生成 ID
                    info.GroupID = Convert.ToInt32(Hid_GroupID.Value);
                    info.UserID = UserID;
                    info.Topic = Topic.Value;
                    // Content is stored HTML-encoded through Input.HtmlEncode.
                    info.Content = Input.HtmlEncode(Content.Value);
                    info.DiscussType = 0;
                    info.BelongTopic = 0;
                    info.PostTime = DateTime.Now;
                    info.PostIP = Public.GetClientIP();
                    info.LastPostTime = DateTime.Now;
                    info.LastPostIP = Public.GetClientIP();
                    info.LastPoster = 0;
                    info.Replys = 0;
                    info.State = 0;
                    info.LastModifyTime = DateTime.Now;
                    info.LastModifyIP = Public.GetClientIP();
                    info.ReplyID = 0;
                    info.ReplyTack = "";
                    info.SeriesNum = 0;
                    info.TopNum = 0;
                    //重新加载内容
                    if (dis.Add(info) == 1)
                    {
                        // On success the error box is hidden, the list is reloaded so the new
                        // topic appears, and the inputs are cleared. On failure the inputs are
                        // cleared as well.
                        div_Error.Visible = false;
                        ShowSuc("发表成功!", div_Suc);
                        StartLoad();
                        Topic.Value = "";
                        Content.Value = "";
                    }
                    else
                    {
                        Topic.Value = "";
                        Content.Value = "";
                        ShowErr("发表失败!",div_Error);
                    }
                }
            }
        }
    }
}
