/*
 * Invites the current user's friends into a group for which IsMyGroup or IsGroupAdmin holds.
 * Page_Load first runs Check, which sends anyone passing neither test to step1.aspx. It then runs
 * getInfo, which shows the group name, keeps the group ID in Hid_GroupID, lists friends as
 * checkboxes and builds the step links. On submit, Button1_ServerClick reads a '|'-separated list
 * of friend IDs from the posted Hid_FriendID field, checks rights again against Hid_GroupID and
 * adds one GroupInvite record per ID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Group
{
    public partial class GroupAddStep3 : VelmeRia.Web.UI.Page.UserPage
    {
        #region Load Method...
        protected void Page_Load(object sender, EventArgs e)
        {
            this.DataBind();
            Response.CacheControl = "no-cache";
            Check();
            getInfo();
        }

        /// <summary>
        /// When GroupID is absent no check is made, and getInfo likewise leaves the group-specific
        /// parts unfilled.
        /// </summary>
        protected void Check()
        {
            string GroupID = Request.QueryString["GroupID"];
            if (GroupID != null && GroupID != "")
            {
                //判断是群员
                VelmeRia.BLL.User.UserGroup UGB = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.BLL.User.GroupMember GMB = new VelmeRia.BLL.User.GroupMember();
                bool IsIn = false;
                bool IsLeader = false;
                if (UGB.IsMyGroup(Convert.ToInt32(GroupID), UserID))
                    IsLeader = true;
                // IsGroupAdmin takes the user ID first, the reverse of IsMyGroup's argument order.
                if (GMB.IsGroupAdmin(UserID, Convert.ToInt32(GroupID)))
                    IsIn = true;
                if (IsIn == false && IsLeader == false)
                {
                    PageError("参数错误!", "step1.aspx");
                }
            }
        }

        protected void getInfo()
        {
                // Both message panels start hidden on every call, including the call made after
                // invitations are sent.
                div_Error.Style.Value = "display:none;";
                div_Suc.Style.Value = "display:none;";

                string gid = Request.QueryString["GroupID"];
                string a = Request.QueryString["a"];

                if (gid != null && gid != "")
                {
                    VelmeRia.BLL.User.UserGroup GB = new VelmeRia.BLL.User.UserGroup();
                    VelmeRia.Model.UserGroupInfo gi = new VelmeRia.Model.UserGroupInfo();
                    gi = GB.Info(Convert.ToInt32(gid));
                    H2_GroupName.InnerHtml = gi.GroupName;
                    Hid_GroupID.Value = gid;

                    VelmeRia.BLL.User.Friend FB = new VelmeRia.BLL.User.Friend();
                    System.Collections.Generic.Dictionary<int, string> fList = FB.GetFriendsForGroup(UserID, Convert.ToInt32(gid),"");

                    string li = "";
                    foreach (KeyValuePair<int, string> p in fList)
                    {
                        // Each friend becomes a div whose id is 'l' plus the friend ID, holding a
                        // checkbox whose value is that ID; for example, friend 42 gives id "l42"
                        // and value "42". Inside the onclick argument the name is
                        // JavaScript-encoded and then HTML-encoded, while the visible text is only
                        // HTML-encoded.
                        li += "<div id=\"l" + p.Key.ToString()
                            + "\"><input type=\"checkbox\" value=\""
                            + p.Key.ToString() + "\" onclick=\"GroupAddMber('"
                            + p.Key.ToString() + "','"
                            + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(p.Value.ToString())) + "');\" />"
                            + HttpUtility.HtmlEncode(p.Value.ToString())
                          + "</div>";
                    }
                    FriendList.InnerHtml = li;



                    // Every step link carries the group ID and a=1, and the last one points to
                    // group.aspx.
                    Li_Step1.InnerHtml = "<a href=\"step1.aspx?GroupID=" + gid + "&a=1\">第一步：群组信息</a>";
                    Li_Step2.InnerHtml = "<a href=\"step2.aspx?GroupID=" + gid + "&a=1\">第二步：群组头像</a>";
                    Li_Step3.InnerHtml = "<a href=\"step3.aspx?GroupID=" + gid + "&a=1\">第三步：群组成员</a>";
                    Li_Step4.InnerHtml = "<a href=\"group.aspx?GroupID=" + gid + "\">完成</a>";
                    Li_Step4.Visible = true;
                    

                }

        }

        #endregion

        #region Events...

        protected void Button1_ServerClick(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string f=Request.Form["Hid_FriendID"];
                if (f != null && f != "")
                {
                    int groupID = Convert.ToInt32(Hid_GroupID.Value);
                    VelmeRia.BLL.User.UserGroup UGB = new VelmeRia.BLL.User.UserGroup();
                    VelmeRia.BLL.User.GroupMember GMB = new VelmeRia.BLL.User.GroupMember();
                    // Rights are checked again here because the target group now comes from the
                    // posted Hid_GroupID, not from the query string that Check looked at.
                    if (!UGB.IsMyGroup(groupID, UserID) && !GMB.IsGroupAdmin(UserID, groupID))
                    {
                        PageError("参数错误!", "step1.aspx");
                        return;
                    }
                    // Dropping the trailing '|' first means '12|34|' splits into "12" and "34"
                    // with no empty last item, which Convert.ToInt32 would reject with
                    // FormatException.
                    f = f.TrimEnd('|');
                    string[] fs = f.Split('|');
                    for (int i = 0; i < fs.Length; i++)
                    {
                        VelmeRia.BLL.User.GroupInvite GI = new VelmeRia.BLL.User.GroupInvite();
                        VelmeRia.Model.GroupInviteInfo GII = new VelmeRia.Model.GroupInviteInfo();
                        GII.ID = 0;
                        GII.GroupID = Convert.ToInt32(Hid_GroupID.Value);
                        GII.JoinUserID = Convert.ToInt32(fs[i].ToString());
                        GII.UserID = UserID;
                        GII.Postscript = msg.Value;
                        GII.PostTime = DateTime.Now;
                        GII.PostIP = VelmeRia.Common.Public.GetClientIP();
                        GII.Response = 0;
                        GII.RespTime = DateTime.Now;
                        GII.RespIP = "";
                        GII.InviteFlag = true;
                        GI.Add(GII);
                    }
                    // getInfo hides div_Suc, so it runs before ShowSuc. The hidden list is then
                    // cleared so the next postback does not carry these IDs again.
                    getInfo();
                    msg.Value = "";
                    ShowSuc("操作成功!", div_Suc);
                    Hid_FriendID.Value = "";
                }
                else
                {
                    ShowErr("请选择要邀请加入的好友！", div_Error);
                }
            }
        }
        #endregion
    }
}
