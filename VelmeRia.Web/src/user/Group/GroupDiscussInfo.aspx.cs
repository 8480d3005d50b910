/*
 * Shows one group discussion topic with its paged replies and lets group members post a reply.
 * Page_Load resolves the user, turns off caching, and runs CheckPublicity and then StartLoad.
 * CheckPublicity checks DisID and group access, updates the visit and hot counters, fills the
 * header and admin controls, and may clear isre. StartLoad binds the replies, and the template
 * formats each row through getContent, which reads isre and UserID, so CheckPublicity must run
 * first. Button1_Click stores a reply and runs StartLoad again. The DisID and GroupID hidden
 * fields carry the IDs across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Manage.User;
using VelmeRia.Manage.Log;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Group
{
    public partial class GroupDiscussInfo : BasePage
    {
        /// <summary>
        /// Zero is treated as a visitor who is not signed in, as the checks in CheckPublicity show.
        /// </summary>
        protected int UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            // Asks clients not to cache the response, so the reply list is fetched again on each
            // visit.
            Response.CacheControl = "no-cache";
            CheckPublicity();
            StartLoad();

        }
        /// <summary>
        /// 圈子整体权限控制
        /// </summary>
        protected void CheckPublicity()
        {
            bool flag = false;
            bool TopFlag = false;
            string TrueDisID = Request.QueryString["DisID"];
            if (TrueDisID == null || TrueDisID == "") PageError("参数传递错误!", "calrania.aspx");
            // Kept in a hidden field because StartLoad and Button1_Click read the topic ID from
            // DisID.Value, not from the query string.
            DisID.Value = TrueDisID;

            Div_JoinGroup.Visible = false;

            BLL.User.GroupDiscuss dis = new BLL.User.GroupDiscuss();
            VelmeRia.Model.GroupDiscussInfo diModel = new VelmeRia.Model.GroupDiscussInfo();
            // Convert.ToInt32 throws FormatException if DisID is not numeric.
            diModel = dis.Info(Convert.ToInt32(TrueDisID));


            UserGroup GroupBll = new UserGroup();
            UserGroupInfo ModelI = GroupBll.Info(diModel.GroupID);
            GroupID.Value = diModel.GroupID.ToString();
            //看访问权限          
            flag = GroupBll.CheckPublicity(diModel.GroupID, UserID, true);
            if (!flag) PageError("您没有访问权限!", "calrania.aspx");
            // The visit and hot counters are updated after the access check.
            GroupBll.AddVisit(diModel.GroupID, UserID);
            GroupBll.AddHot(diModel.GroupID);
            Span_GroupName.InnerHtml = ModelI.GroupName;

            //返回我的小组 (群组主页是 group.aspx, 站内没有 quanzi/quanzi.aspx)
            A_Return.HRef = "group.aspx?GroupID=" + diModel.GroupID;
            A_A_Return1.HRef = "group.aspx?GroupID=" + diModel.GroupID;
            A_ReturnTop.HRef = "group.aspx?GroupID=" + diModel.GroupID;
            A_ReturnTop1.HRef = "group.aspx?GroupID=" + diModel.GroupID;


            Img_GroupIMG.Src = GetGroupHead(ModelI.Portrait);
            Img_GroupIMG.Alt = ModelI.GroupName;
            // Shows the reply count stored on the topic record.
            P_Count.InnerHtml = diModel.Replys.ToString();

            

            if (UserID != 0)
            {
                Div_NewTopic.Visible = true;
            }
            else {
                Div_NewTopic.Visible =true;
                Div_NewTopic.InnerHtml = "<span class=\"reshow\">登录后可回复！</span>";
            }
            VelmeRia.BLL.User.GroupMember ExitFlag = new BLL.User.GroupMember();

            // A non-member, which includes a visitor with UserID 0, sees the join box instead of
            // the reply form. Clearing isre makes getContent leave out the reply link on every
            // row.
            if (!ExitFlag.IsGroupMember(UserID, diModel.GroupID))
            {
                Div_NewTopic.Visible = false;
                Div_JoinGroup.Visible = true;
                isre = false;
                if (UserID != 0)
                {
                    // A signed-in non-member's button goes to the group's join action; a visitor
                    // gets an alert and is sent to the login page.
                    but_Join.Attributes.Add("onclick", "self.location='group.aspx?Action=Join&GroupID=" + GroupID.Value + "'");
                }
                else {
                    but_Join.Attributes.Add("onclick", "alert('您还没有登陆！');location.href='/user/index.aspx'");
                }
            }
            // TopNum 1 marks a pinned topic. TopFlag then decides which admin actions are rendered
            // below.
            if (diModel.TopNum == 1)
            {
                H_TopicName.InnerHtml = "置顶：" + diModel.Topic;
                TopFlag = true;
            }
            else
                H_TopicName.InnerHtml = diModel.Topic;
            // Group admins and the group's owner (ModelI.UserID) get topic actions. A pinned topic
            // offers only unpinning; an unpinned one offers pinning and deletion. The rev,
            // deltype, userid and tempid attributes carry the action and IDs for client-side
            // script.
            if (ExitFlag.IsGroupAdmin(UserID, ModelI.GroupID) || ModelI.UserID == UserID)
            {
                string OpItems = "";
                if (TopFlag)
                {
                    OpItems = "<li><a href=\"javascript:void(0);\" rev=\"ShowMsg\" deltype=\"UnTopTopic\" userid=\"" + UserID + "\" tempid=\"" + TrueDisID + "\" rel=\"untop\">取消置顶</a></li>";
                }
                else
                {
                    OpItems = "<li><a href=\"javascript:void(0);\" rev=\"ShowMsg\" deltype=\"TopTopic\" userid=\"" + UserID + "\" tempid=\"" + TrueDisID + "\" rel=\"top\">置顶主题</a><a href=\"javascript:void(0);\" rev=\"ShowMsg\" deltype=\"DelTopTopic\" userid=\"" + UserID + "\" tempid=\"" + TrueDisID + "\" rel=\"del\">删除主题</a></li>";
                }
                Div_OpTopic.InnerHtml = OpItems;
            }
        }
        /// <summary>
        /// 指开始加载讨论帖内容
        /// </summary>
        protected void StartLoad()
        {

            // The pager is hidden unless more than one page of replies exists.
            DivPage.Visible = false;
            int RecordCount = 0;
            int PageCount;
            int TruePage = 0;
            TruePage = Convert.ToInt32(Request.QueryString["Page"]);
            // The ID is passed as the hidden field's string value, tagged TypeCode.Int32.
            SqlConditionInfo sc = new SqlConditionInfo("@ID", DisID.Value, TypeCode.Int32);
            DataTable dt = UtilPage.GetPage("GroupDiscussInfo_aspx", TruePage, 20, out RecordCount, out PageCount, sc);
            if (dt != null)
            {
                Rpt_ReList.DataSource = dt;
                Rpt_ReList.DataBind();
                dt.Clear();
                dt.Dispose();

            }
            // 20 matches the page size passed above. For example, 21 replies give two pages and
            // show the pager, while exactly 20 do not.
            if (RecordCount > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(TruePage, PageCount, "GroupDiscussInfo.aspx?DisID=" + DisID.Value);
            }
        }

        /// <summary>
        /// 获取头像
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        protected string getHead(object FilePath, object userid)
        {
            // The (int) cast unboxes userid, so the bound column must hold an Int32; any other
            // boxed type throws InvalidCastException.
            return GetSmallHeadPic(FilePath, 1,(int)userid);
        }
        /// <summary>
        /// 获取发言时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        protected string getTime(object time)
        {
            string ReTime = "";
            if (time != DBNull.Value)
                ReTime = VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(time));
            return ReTime;
        }
        /// <summary>
        /// 帖子回复序号
        /// </summary>
        /// <param name="SeriesNum"></param>
        /// <returns></returns>
        protected string getSeriesNum(object SeriesNum)
        {
            // Stored numbers start at 0 for the topic itself. Replies are saved with Replys + 1,
            // so the first reply has SeriesNum 1 and shows as floor 2.
            return (Convert.ToInt32(SeriesNum) + 1).ToString();
        }
        /// <summary>
        /// 获取最后编辑
        /// </summary>
        /// <param name="edittime"></param>
        /// <returns></returns>
        protected string getLastEditTime(object edittime)
        {
            string LastTime = string.Empty;
            if (edittime != DBNull.Value)
                LastTime = "<p class=\"post-mtime\">最后编辑于 <span class=\"time\">" + VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(edittime)) + "</span></p>";
            return LastTime;
        }
        /// <summary>
        /// 获取回复对象
        /// </summary>
        /// <param name="ReplyTack"></param>
        /// <returns></returns>
        protected string getReplay(object ReplyTack)
        {
            string Re = string.Empty;
            if (ReplyTack != DBNull.Value)
                Re = "<p class=\"tip\">" + ReplyTack.ToString() + "</p>";
            return Re;
        }
        /// <summary>
        /// 是否显示修改
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        protected string getEdit(object UID, object ID)
        {
            string ModeNav = string.Empty;
            // The edit link appears only on rows written by the current user.
            if (UserID == Convert.ToInt32(UID))
                ModeNav = "<span class=\"pipe\">|</span> <a href=\"javascript:void(0);\" rev=\"EditDis\" tempid=\"" + ID.ToString() + "\" class=\"b-edit\" rel=\"edit\" >编辑</a></span>";
            return ModeNav;
        }
        /// <summary>
        /// 是否显示删除
        /// </summary>
        /// <param name="SeriesNum"></param>
        /// <param name="ID"></param>
        /// <param name="UID"></param>
        /// <returns></returns>
        protected string getDel(object SeriesNum, object ID, object UID)
        {
            string nav = string.Empty;
            // SeriesNum > 0 leaves out the opening post (floor 1), so only replies show a delete
            // link, and only to their author.
            if (Convert.ToInt32(SeriesNum) > 0 && Convert.ToInt32(UID) == UserID)
                nav = "<span class=\"delete\"><a href=\"javascript:void(0);\" rev=\"ShowMsg\" deltype=\"DelReplys\" tempid=\"" + ID.ToString() + "\"  userid=\"" + UserID + "\"  rel=\"del\"  class=\"brdpst-del\">删除</a></span>";
            return nav;
        }
        /// <summary>
        /// 获取内容
        /// </summary>
        /// <param name="PostTime"></param>
        /// <returns></returns>
        protected string getContent(object ID, object GroupID, object UID, object Content, 
            object PostTime, object LastModifyTime, object ReplyTack, object SeriesNum, 
            object State, object UserName,object FilePath,object Name)
        {
            string nav = "";
            // State 3 rows show only a placeholder naming the floor, in place of the post.
            if (Convert.ToInt32(State) != 3)
            {
                string replyNav = "";
                if (isre)
                    replyNav = "<a href=\"#board-post\" onclick=\"javascript:ReplyDis(" + ID.ToString() + ",'" + HttpUtility.HtmlEncode(UserName.ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")) + "'," + getSeriesNum(SeriesNum) + ");\" class=\"b-reply\">回复</a>";
                // Content is stored HTML-encoded by Button1_Click, so here it is decoded and then
                // passed through Input.Htmls before output.
                nav = "<li><div class=\"post\" id=\"Div_" + ID.ToString() + "\"><p class=\"image\"><a href=\"/user/space/?r=" + UID.ToString() + "\"><img src=\"" + getHead(FilePath, UID) + "\" alt=\"" + HttpUtility.HtmlEncode(UserName.ToString()) + "\"/></a></p><div class=\"info\"><span class=\"author\"><a href=\"/user/space/?r=" + UID.ToString() + "\">" + HttpUtility.HtmlEncode(UserName.ToString()) + "</a>(" + Name.ToString() + ")</span> <span class=\"time\">" + getTime(PostTime) + "</span> <span class=\"floor\">" + getSeriesNum(SeriesNum) + " 楼</span><input id=\"HidID" + ID.ToString() + "\" type=\"hidden\" /><span class=\"actions\">" + replyNav + "" + getEdit(UID, ID) + "" + getDel(SeriesNum, ID, UID) + "</span></div><div class=\"content\">" + getReplay(ReplyTack) + "<div class=\"orig-content\" id=\"Div_Content" + ID.ToString() + "\"><div>" + Input.Htmls(Input.HtmlDecode(Content.ToString())) + "</div>" + getLastEditTime(LastModifyTime) + "</div></div></div> </li>";
            }
            else
            {
                nav = "<li class=\"dummy\"><div>" + getSeriesNum(SeriesNum) + " 楼的回复已被删除</div></li>";
            }
            return nav;
        }
        /// <summary>
        /// 回复事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            VelmeRia.BLL.User.GroupMember ExitFlag = new BLL.User.GroupMember();

            // Membership is checked against the GroupID value posted back in the hidden field.
            bool flag = ExitFlag.IsGroupMember(UserID, Convert.ToInt32(GroupID.Value));
            if (!flag) PageError("您没有访问权限!不能回复主题!", "calrania.aspx");
            if (Page.IsValid)
            {
                if (Content.Value.Trim() == "")
                {
                    ShowErr("内容不能为空", div_Error);
                }
                else
                {
                    // CheckKey returns a matched string or an empty string. Each occurrence of
                    // that one returned string is replaced with ***.
                    string SiteStr = VelmeRia.Common.Public.CheckKey(Content.Value, true);
                    if (SiteStr != "")
                    {
                        Content.Value = Content.Value.Replace(SiteStr, "***");
                    }
                    BLL.User.GroupDiscuss dis = new BLL.User.GroupDiscuss();
                    VelmeRia.Model.GroupDiscussInfo diModel = new VelmeRia.Model.GroupDiscussInfo();
                    VelmeRia.Model.GroupDiscussInfo diModelOld = new VelmeRia.Model.GroupDiscussInfo();
                    // The topic is reloaded to read its current Replys count, which sets the new
                    // reply's SeriesNum.
                    diModelOld = dis.Info(Convert.ToInt32(DisID.Value));

                    diModel.ID = 0;
                    diModel.GroupID = Convert.ToInt32(GroupID.Value);
                    diModel.UserID = UserID;
                    diModel.Topic = "";
                    diModel.Content = Input.HtmlEncode(Content.Value);
                    // DiscussType 1 together with BelongTopic links this record to the topic as a
                    // reply.
                    diModel.DiscussType = 1;
                    diModel.BelongTopic = Convert.ToInt32(DisID.Value);
                    diModel.PostTime = DateTime.Now;
                    diModel.PostIP = VelmeRia.Common.Public.GetClientIP();
                    diModel.LastPostTime = DateTime.Now;
                    diModel.LastPostIP = VelmeRia.Common.Public.GetClientIP();
                    diModel.LastPoster = 0;
                    diModel.Replys = 0;
                    diModel.State = 0;
                    diModel.LastModifyTime = DateTime.Now;
                    diModel.LastModifyIP = VelmeRia.Common.Public.GetClientIP();
                    diModel.ReplyID = 0;
                    // "0" means a plain reply. Any other value, including null when the field is
                    // missing, produces a reply tag with that floor number HTML-encoded, because
                    // getReplay writes ReplyTack out as is.
                    string ISReplyID = Request.Form["IsReply"];
                    if (ISReplyID != "0")
                        diModel.ReplyTack = "回复 " + HttpUtility.HtmlEncode(ISReplyID) + " 楼";
                    else
                        diModel.ReplyTack = "";
                    // For example, a topic with 4 replies gives the new reply SeriesNum 5, which
                    // getSeriesNum shows as floor 6.
                    diModel.SeriesNum = diModelOld.Replys + 1;
                    diModel.TopNum = 0;
                    // A return value of 1 from Replay is treated as success.
                    if (dis.Replay(diModel) == 1)
                    {
                        div_Error.Visible = false;
                        ShowSuc("回复成功!", div_Suc);
                        // Page_Load has already bound the list before this handler runs, so it is
                        // bound again to include the new reply.
                        StartLoad();
                        Content.Value = "";
                    }
                    else
                    {
                        Content.Value = "";
                        ShowErr("回复失败!", div_Error);
                    }
                }
            }
        }
        /// <summary>
        /// Set to true again on each request, since each request gets a new page instance. Only
        /// CheckPublicity clears it, for non-members.
        /// </summary>
        bool isre = true;
    }
}
