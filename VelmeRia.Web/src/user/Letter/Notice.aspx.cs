/*
 * Lists the current user's notifications, 50 per page, and calls UpdateNoticeMode for that user on
 * the first GET. LoadList binds a page of rows to the Rpt_Notice repeater. getisNew, getContent
 * and getCss are helpers that take raw row values as object and return HTML fragments: a "new"
 * class attribute, the message sentence and an icon class.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Data.MySQL;
using VelmeRia.HttpKF;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Letter
{
    public partial class Notice : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // LoadList runs before UpdateNoticeMode, so on the first view the rows bound here
            // reflect the state from before that call.
            LoadList();
            if (!this.Page.IsPostBack)
            {
                VelmeRia.BLL.User.Letter user = new VelmeRia.BLL.User.Letter();
                user.UpdateNoticeMode(UserID);
            }
        }

        protected void LoadList()
        {
            // The pager starts hidden and is shown only when the total is more than one page.
            DivPage.Visible = false;
            int Count, TotalPage;

            int page = 0;
            // Convert.ToInt32 of a missing Page value gives 0, so the first request asks GetPage
            // for page 0, where the album page defaults to 1.
            page = Convert.ToInt32(Request.QueryString["Page"]);

            VelmeRia.Model.SqlConditionInfo[] whereINfo = new SqlConditionInfo[] { new SqlConditionInfo("@Receiver",UserID,System.TypeCode.Int32)};
            // Rows are filtered on @Receiver equal to the current user. Count and TotalPage come
            // back through out parameters even when no table is returned.
            DataTable dt = UtilPage.GetPage("Notice_aspx", page, 50, out Count, out TotalPage, whereINfo);

            if (dt != null)
            {
                Rpt_Notice.DataSource = dt;
                Rpt_Notice.DataBind();
                // The repeater creates its items during DataBind, so clearing and disposing the
                // table afterwards does not change the output.
                dt.Clear();
                dt.Dispose();
            }

            if (Count > 50)
            {
                DivPage.Visible = true;
                // With a Count of 120, for example, there is more than one page of 50, so the
                // pager is built from page, TotalPage and notice.aspx.
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, TotalPage, "notice.aspx");

            }
        }

        /// <summary>
        /// Returns a whole attribute, not just a class name: an unread row gets ' class="new"' and
        /// a read row gets an empty string.
        /// </summary>
        protected string getisNew(object isRead)
        {
            string str = "";

            if (!Convert.ToBoolean(isRead)) str = " class=\"new\"";

            return str;
        }

        /// <summary>
        /// Builds the HTML sentence for one notification. The type picks the text, and cId is the
        /// id of the related item: a blog, photo, mini-blog entry, group, discussion, vote or trade
        /// notice. userid and username identify the sender, who is linked at the front.
        /// </summary>
        protected string getContent(object nType, object cId, object userid, object username)
        {
            string str = "";

            string ccId = Convert.ToString(cId);

            // A type value outside the cases below leaves str empty, so the result is just the
            // sender link.
            VelmeRia.Model.EnumNotifyType type = (VelmeRia.Model.EnumNotifyType)Convert.ToInt32(nType);

            switch (type)
            {
                case VelmeRia.Model.EnumNotifyType.FriendConfirm:
                    str = "同意与您成为好友。";
                    break;
                case VelmeRia.Model.EnumNotifyType.NewTrack:
                    BLL.User.Blog Enblog = new VelmeRia.BLL.User.Blog();
                    // Titles fetched from the blog, group, discussion and vote records are
                    // HTML-encoded; the ids in the links are inserted as given.
                    BlogInfo Enb = Enblog.GetBlog(Convert.ToInt32(ccId), false);
                    str = "评论了你的日志 <a href=\"/user/blog/article.aspx?r=" + ccId.ToString() + "\">" + HttpUtility.HtmlEncode(Enb.Title) + "</a>。";
                    break;
                case VelmeRia.Model.EnumNotifyType.FriendDescConfirm:
                    str = "确认了你的好友描述。";
                    break;
                case VelmeRia.Model.EnumNotifyType.MarkInPhoto:
                    str = "在<a href=\"/User/Album/PhotoView.aspx?r[0]=" + ccId + "\"> 照片 </a>中圈了自已。";
                    break;
                case VelmeRia.Model.EnumNotifyType.MarkOutPhoto:
                    str = "在<a href=\"/User/Album/PhotoView.aspx?r[0]=" + ccId + "\"> 照片 </a>中把你圈了出来。";
                    break;
                case VelmeRia.Model.EnumNotifyType.PostInWall:
                    // Unlike the other cases, this link uses the viewer's own UserID, pointing to
                    // their message board, and ignores cId.
                    str = "在你的 <a href=\"/user/leaveword/board.aspx?r=" + UserID + "\"> 留言板 </a>留了言。";
                    break;
                case VelmeRia.Model.EnumNotifyType.PhotoMessage:
                    str = "在你的 <a href=\"/User/Album/PhotoView.aspx?r[0]=" + ccId + "\"> 相册 </a>发表了评论。";
                    break;
                case VelmeRia.Model.EnumNotifyType.GroupAdmin:
                    UserGroupInfo info = new UserGroupInfo();
                    BLL.User.UserGroup group = new BLL.User.UserGroup();
                    info = group.Info(Convert.ToInt32(cId));
                    str = "在群 <a href=\"/user/group/group.aspx?groupid=" + ccId + "\"> " + HttpUtility.HtmlEncode(info.GroupName) + " </a>中把你设置成了管理员。";
                    break;
                case VelmeRia.Model.EnumNotifyType.MiniBlog:
                    str = "在你的 <a href=\"/user/miniblog/Recentmini.aspx?mid=" + ccId + "#re_" + ccId + "\">心情日记</a> 发表了评论。";
                    break;
                case VelmeRia.Model.EnumNotifyType.GroupDiscuss:
                    BLL.User.GroupDiscuss gdc = new BLL.User.GroupDiscuss();
                    VelmeRia.Model.GroupDiscussInfo gcc = new GroupDiscussInfo();
                    gcc = gdc.Info(Convert.ToInt32(cId));
                    str = "回复了你发表的群组主题 <a href=\"/user/group/GroupDiscussInfo.aspx?DisID=" + ccId + "\">" + HttpUtility.HtmlEncode(gcc.Topic) + "</a>。";
                    break;
                case VelmeRia.Model.EnumNotifyType.GiveProps:
                    str = "赠送了道具给您，<a href=\"/user/Props/MyProps.aspx\">查看道具</a>。";
                    break;
                case VelmeRia.Model.EnumNotifyType.BuyFriend:
                    VelmeRia.BLL.User.SellFriend sell = new VelmeRia.BLL.User.SellFriend();
                    // (int)cId unboxes directly, so in this case cId must be a boxed int. The
                    // other cases go through Convert and also accept strings or other numeric
                    // types.
                    str = sell.GetNotice((int)cId, UserID);
                    break;
                case VelmeRia.Model.EnumNotifyType.ToVote:
                    VelmeRia.BLL.User.Vote vote = new BLL.User.Vote();
                    VelmeRia.Model.VoteInfo voi = new VelmeRia.Model.VoteInfo();
                    voi = vote.Info(Convert.ToInt32(ccId));
                    str = "参与了您的投票，<a href=\"/user/vote/vote.aspx?r=" + ccId + "\">" + HttpUtility.HtmlEncode(voi.Title) + "</a>。";
                    break;
            }

            // Trade notices come fully worded from GetNotice and get no sender prefix. Every other
            // type gets the sender link in front: FriendConfirm from user 5, for example, becomes
            // the link to /user/space/?r=5 followed by its text.
            if (type != VelmeRia.Model.EnumNotifyType.BuyFriend)  //交易通知用特定内容
            {
                str = "<a href=\"/user/space/?r=" + userid + "\">" + HttpUtility.HtmlEncode(Convert.ToString(username)) + "</a>" + str;	//添加链接
            }

            return str;
        }

        /// <summary>
        /// Maps a notification type to its icon class. Several types share a class: the two friend
        /// types, the three photo types, the two group types, and PostInWall with GiveProps. An
        /// unknown type gives an empty string.
        /// </summary>
        protected string getCss(object nType)
        {
            string str = "";
            switch ((VelmeRia.Model.EnumNotifyType)Convert.ToInt32(nType))
            {
                case VelmeRia.Model.EnumNotifyType.FriendConfirm:
                    str = "noti noti-friend";
                    break;
                case VelmeRia.Model.EnumNotifyType.NewTrack:
                    str = "noti noti-blog";
                    break;
                case VelmeRia.Model.EnumNotifyType.FriendDescConfirm:
                    str = "noti noti-friend";
                    break;
                case VelmeRia.Model.EnumNotifyType.MarkInPhoto:
                    str = "noti noti-phototag";
                    break;
                case VelmeRia.Model.EnumNotifyType.MarkOutPhoto:
                    str = "noti noti-phototag";
                    break;
                case VelmeRia.Model.EnumNotifyType.PostInWall:
                    str = "noti noti-wall";
                    break;
                case VelmeRia.Model.EnumNotifyType.PhotoMessage:
                    str = "noti noti-phototag";
                    break;
                case VelmeRia.Model.EnumNotifyType.GroupAdmin:
                    str = "noti noti-group";
                    break;
                case VelmeRia.Model.EnumNotifyType.MiniBlog:
                    str = "noti noti-miniblog";
                    break;
                case VelmeRia.Model.EnumNotifyType.GroupDiscuss:
                    str = "noti noti-group";
                    break;
                case VelmeRia.Model.EnumNotifyType.GiveProps:
                    str = "noti noti-wall";
                    break;
                case VelmeRia.Model.EnumNotifyType.BuyFriend:
                    str = "noti noti-buyfriend";
                    break;
                case VelmeRia.Model.EnumNotifyType.ToVote:
                    str = "noti noti-Vote";
                    break;
            }
            return str;
        }
    }
}
