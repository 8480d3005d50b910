/*
 * Runs one group action per request, chosen by the "Type" query parameter, and replies with plain
 * text. The "groupid" and "userid" parameters are converted to integers and handed to the
 * business-layer objects for membership, admin roles, discussions and invitations. The acting user
 * is always UserID from the UserPage base. Each case decides what the reply holds: a numeric
 * return code, a topic title, a URL or an HTML snippet. The response is then ended, so the page
 * renders nothing else.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Model;

namespace VelmeRia.Web.Inc.Ajax
{
    public class DelGroupMemAjax : VelmeRia.Web.UI.Page.UserPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            StartDel();
        }
        protected void StartDel()
        {
            // Type picks the action. For membership and invite cases, groupid is a group ID. For
            // the four topic cases it carries a discussion entry ID instead.
            string Type = this.Request.QueryString["Type"];
            string IDs = this.Request.QueryString["groupid"];
            string UIDs = this.Request.QueryString["userid"];
            string completeMessage = "";

            // Convert.ToInt32 returns 0 for a null string and throws on non-numeric text. A
            // missing parameter therefore becomes ID 0, while a malformed one stops the request
            // before any action runs.
            int GroupID = Convert.ToInt32(IDs); //获取要操作的目标群组ID
            int MemberID = Convert.ToInt32(UIDs);//获取要操作的目标用户ID

            // All business objects and info holders are created up front even though each case
            // uses only a few; most cases then overwrite the info objects with lookups.
            GroupMember gm = new GroupMember();
            GroupMemberInfo gmi = new GroupMemberInfo();

            GroupDiscuss gd = new GroupDiscuss();
            GroupDiscussInfo gdi = new GroupDiscussInfo();

            UserGroup ug = new UserGroup();
            UserGroupInfo ugi = new UserGroupInfo();

            GroupInvite gi = new GroupInvite();
            GroupInviteInfo gii = new GroupInviteInfo();

            // A missing or unknown Type matches no case, so completeMessage stays empty and an
            // empty body is written.
            switch (Type)
            {
                case "SetGroupAdmin":
                    // No check is made on this page before the call; the acting UserID is passed
                    // along and the integer result is echoed to the client as text.
                    int ret = gm.SetAdmin(MemberID, GroupID, UserID);
                    completeMessage = ret.ToString();
                    break;
                case "DelGroupAdmin":
                    ret = gm.DelAdmin(MemberID, GroupID, UserID);
                    completeMessage = ret.ToString();
                    break;
                case "DelGroupMem":
                    // Only a group admin or the group's owner (the group record's UserID) may
                    // remove a member; otherwise nothing happens and the reply stays empty.
                    ugi = ug.Info(GroupID);
                    if (gm.IsGroupAdmin(UserID, GroupID) || ugi.UserID == UserID)
                    {
                        ret = gm.Out(MemberID, GroupID);
                        completeMessage = ret.ToString();
                    }
                    break;
                case "QuitGroup":
                    // QuitGroup acts on the current user, not on the userid parameter, and the
                    // reply is always empty.
                    gm.QuitGroup(UserID, GroupID);
                    break;
                case "TopTopic":
                    // The discussion record supplies its owning group, and the admin-or-owner test
                    // runs against that group. For example, groupid=12 loads discussion 12, and
                    // its GroupID decides who may pin it.
                    gdi = gd.Info(GroupID);
                    ugi = ug.Info(gdi.GroupID);
                    if (gm.IsGroupAdmin(UserID, gdi.GroupID) || ugi.UserID == UserID)
                    {
                        gd.Top(GroupID);
                        completeMessage = "置顶：" + gdi.Topic;
                    }
                    break;
                case "UnTopTopic":
                    gdi = gd.Info(GroupID);
                    ugi = ug.Info(gdi.GroupID);
                    if (gm.IsGroupAdmin(UserID, gdi.GroupID) || ugi.UserID == UserID)
                    {
                        gd.UnTop(GroupID);
                        completeMessage = gdi.Topic;
                    }
                    break;
                case "DelTopTopic":
                    gdi = gd.Info(GroupID);
                    ugi = ug.Info(gdi.GroupID);
                    if (gm.IsGroupAdmin(UserID, gdi.GroupID) || ugi.UserID == UserID)
                    {
                        // The discussion's own author is passed to Del. On success the reply is
                        // the group's discussion list URL for the client to navigate to.
                        gd.Del(GroupID, gdi.UserID);
                        completeMessage = "GroupDiscuss.aspx?GroupID=" + gdi.GroupID;
                    }
                    break;
                case "DelReplys":
                    gdi = gd.Info(GroupID);
                    ugi = ug.Info(gdi.GroupID);
                    // An admin or owner deletes the reply by ID alone. Anyone else goes through
                    // the overload that also takes their own UserID.
                    if (gm.IsGroupAdmin(UserID, gdi.GroupID) || ugi.UserID == UserID)
                        gd.Del(GroupID);
                    else
                        gd.Del(GroupID, UserID);
                    // This message is written whichever branch ran. SeriesNum is shown plus one,
                    // so SeriesNum 4 reports "5 楼".
                    completeMessage = (gdi.SeriesNum + 1) + " 楼的回复已被删除";
                    break;
                case "AcceptGroup":
                    // Response 1 records acceptance of the invitation; the response time and
                    // client IP come from this request, while ID, inviter and post fields are left
                    // at 0 or empty.
                    gii.ID = 0;
                    gii.Response = 1;
                    gii.RespTime = DateTime.Now;
                    gii.RespIP = Common.Public.GetClientIP();
                    gii.GroupID = GroupID;
                    gii.JoinUserID = UserID;
                    gii.UserID = 0;
                    gii.PostTime = DateTime.Now;
                    gii.Postscript = "";
                    gii.PostIP = "";
                    gii.InviteFlag = false;

                    // The new membership row uses the current user and the Normal grade.
                    gmi.ID = 0;
                    gmi.GroupID = GroupID;
                    gmi.JoinTime = DateTime.Now;
                    gmi.UserID = UserID;
                    gmi.Grade = EnumGroupGrade.Normal;

                    
                    // The invitation response is logged before the membership is added.
                    gi.Reponse(gii);    //操作加入群组日志
                    gm.Join(gmi);

                    // The group name is looked up after joining, to build the link back to the
                    // group page in the reply.
                    ugi = ug.Info(GroupID);
                    completeMessage = "<div style=\"background:#f5f5f5\">加入群组 <a href=\"/user/group/group.aspx?groupID=" + GroupID + "\">" + ugi.GroupName + "</a> 成功!</div>";
                    break;
                case "IgnoreGroup":
                    gii.ID = 0;
                    // The same log record as acceptance, but Response 2 marks it ignored, and no
                    // membership is created.
                    gii.Response = 2;
                    gii.RespTime = DateTime.Now;
                    gii.RespIP = Common.Public.GetClientIP();
                    gii.GroupID = GroupID;
                    gii.JoinUserID = UserID;
                    gii.UserID = 0;
                    gii.PostTime = DateTime.Now;
                    gii.Postscript = "";
                    gii.PostIP = "";
                    gii.InviteFlag = false;
                    gi.Reponse(gii);
                    ugi = ug.Info(GroupID);
                    completeMessage = "<div style=\"background:#f5f5f5\">你忽略了群组 <a href=\"/user/group/group.aspx?groupID=" + GroupID + "\">" + ugi.GroupName + "</a> 的邀请</div>";
                    break;
            }
            // Response.End stops page processing right after the message, so no page markup
            // follows the reply.
            Response.Write(completeMessage);
            Response.End();
        }
    }
}
