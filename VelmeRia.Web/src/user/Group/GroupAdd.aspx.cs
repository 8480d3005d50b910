/*
 * Lets a signed-in user create a group or, when a GroupID is in the query string, edit one.
 * Page_Load runs Check on every request, so the permission test also runs on the postback that
 * saves. getInfo fills the option lists and, in edit mode, the form fields, but only on the first
 * request. Submit1_ServerClick validates and filters the input, builds a UserGroupInfo, and then
 * adds or edits the group depending on whether getInfo stored an id in Hid_GroupID. Both paths
 * then redirect to step two.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.BLL;

namespace VelmeRia.Web.user.Group
{
    public class GroupAdd : Web.UI.Page.UserPage
    {
        protected HtmlGenericControl Title;
        protected HtmlForm form1;
        protected HtmlGenericControl div_Error;
        protected HtmlGenericControl div1;
        protected HtmlGenericControl Li_Step1;
        protected HtmlGenericControl Li_Step2;
        protected HtmlGenericControl Li_Step3;
        protected HtmlGenericControl Li_Step4;
        protected HtmlInputText Txt_GroupName;
        protected DropDownList GroupType;
        protected HtmlTextArea Txt_Bulletin;
        protected HtmlSelect Sel_NetWork;
        protected RadioButtonList Rad_Publicity;
        protected HtmlInputSubmit Submit1;
        protected HiddenField Hid_GroupID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Mono 的 HtmlSelect 在 DataBind 时总是清空选项: 回发时不再绑定, 以保留 Sel_NetWork 的选项与所选值
            if (!Page.IsPostBack) this.DataBind();

            Response.CacheControl = "no-cache";

            // Runs before getInfo and on postbacks as well, so the permission test is repeated
            // when the form is saved.
            Check();

            if (Page.IsPostBack == false)
                getInfo();
        }

        /// <summary>
        /// 判断
        /// </summary>
        protected void Check()
        {
            // Only edit requests are checked here; without a GroupID the page is in create mode
            // and this method does nothing.
            string GroupID = Request.QueryString["GroupID"];
            if (GroupID != null && GroupID != "")
            {
                VelmeRia.BLL.User.UserGroup g = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.BLL.User.GroupMember m = new VelmeRia.BLL.User.GroupMember();

                bool IsAdmin = false;
                bool IsCreate = false;
                // Convert.ToInt32 throws FormatException for a non-numeric GroupID, so a malformed
                // id fails the request before either lookup.
                if (g.IsMyGroup(Convert.ToInt32(GroupID), UserID)) IsCreate = true;
                if (m.IsGroupAdmin(UserID, Convert.ToInt32(GroupID))) IsAdmin = true;

                if (IsAdmin | IsCreate)
                {
                    // A group admin, even one who is also the creator, gets the name, bulletin,
                    // network and submit controls disabled, and only the publicity list stays
                    // enabled.
                    if (IsAdmin)
                    {
                        Txt_GroupName.Disabled = true;
                        Txt_Bulletin.Disabled = true;
                        Sel_NetWork.Disabled = true;
                        Rad_Publicity.Enabled = true;
                        Submit1.Disabled = true;
                    }
                }
                else
                {
                    // Reached when the user is neither creator nor admin; PageError gets
                    // step1.aspx as its target.
                    PageError("你不是管理员，不能设置群组信息!", "step1.aspx");
                }
            }
        }

        /// <summary>
        /// 编辑时取得群组信息
        /// </summary>
        protected void getInfo()
        {
            // Hidden by default; only the edit branch below shows the finish link again.
            Li_Step4.Visible = false;
            VelmeRia.BLL.User.User userbll = new VelmeRia.BLL.User.User();
            UserInfo userinfo = new UserInfo();
            VelmeRia.BLL.User.Dict dict = new VelmeRia.BLL.User.Dict();
            DictAreaInfo areainfo = new DictAreaInfo(0, 0, "");

            userinfo = userbll.GetUserInfo(UserID);
            areainfo = dict.Info(userinfo.Province);

            // The network list gets exactly one option per call: the current user's province,
            // labelled with the area name from the dictionary lookup.
            ListItem li = new ListItem();
            li.Text = areainfo.Name;
            li.Value = userinfo.Province.ToString();
            Sel_NetWork.Items.Add(li);

            //群组类型
            Dictionary<int, string> GroupType_dic = GroupConfig.GroupType;
            // Each GroupConfig.GroupType entry becomes an option whose value is the numeric key,
            // which Submit1_ServerClick later parses back with int.TryParse.
            foreach (KeyValuePair<int, string> kvp in GroupType_dic)
            {
                int i = kvp.Key;
                string str = kvp.Value;
                ListItem GroupType_li = new ListItem(str.ToString(), i.ToString());
                GroupType.Items.Add(GroupType_li);
            }

            //从query取sid
            string GroupID = Request.QueryString["GroupID"];
            if (GroupID != null && GroupID != "")
            {
                Title.InnerText = "修改群组";
                Submit1.Value = "保存配置";

                VelmeRia.BLL.User.UserGroup bll = new VelmeRia.BLL.User.UserGroup();
                VelmeRia.BLL.User.GroupMember memberbll = new VelmeRia.BLL.User.GroupMember();
                VelmeRia.Model.UserGroupInfo mod = new VelmeRia.Model.UserGroupInfo();
                mod = bll.Info(Convert.ToInt32(GroupID));

                Txt_GroupName.Value = mod.GroupName;
                Txt_Bulletin.Value = mod.Bulletin;
                Sel_NetWork.Value = mod.NetWork.ToString();
                // The enum is cast to int and written as text, so the radio item whose value is
                // that number becomes selected; Submit1_ServerClick reverses this with
                // Convert.ToInt32 and a cast to EnumGroupPrivacy.
                Rad_Publicity.Text = Convert.ToInt32(mod.Publicity).ToString();
                // Storing the id here is what makes the later submit an edit rather than an add.
                Hid_GroupID.Value = GroupID;

                // The step links carry the GroupID so the wizard stays on this group; a=1 on steps
                // two and three marks the edit flow, matching the redirect after saving.
                Li_Step1.InnerHtml = "<a href=\"step1.aspx?GroupID=" + GroupID + "\">第一步：群组信息</a>";
                Li_Step2.InnerHtml = "<a href=\"step2.aspx?GroupID=" + GroupID + "&a=1\">第二步：群组头像</a>";
                Li_Step3.InnerHtml = "<a href=\"step3.aspx?GroupID=" + GroupID + "&a=1\">第三步：群组成员</a>";
                Li_Step4.Visible = true;
                Li_Step4.InnerHtml = "<a href=\"group.aspx?GroupID=" + GroupID + "\">完成</a>";

                // Must come after the GroupType loop above, because selecting by value needs the
                // options to exist already.
                GroupType.SelectedValue = mod.Type.ToString();

            }
        }

        protected void Submit1_ServerClick(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                bool Flag = true;
                bool IsModify = false;
                // Only the group name is required; a blank or whitespace-only name shows the error
                // in div_Error and stops the save.
                if (Txt_GroupName.Value.Trim() == "")
                {
                    Flag = false;
                    ShowErr("群组名称不能为空", div_Error);
                }
                else
                {
                    // CheckKey returns a matched string or ""; every occurrence of the returned
                    // string in the bulletin becomes ***, and the cleaned text is written back
                    // into the control and saved from there.
                    string key = VelmeRia.Common.Public.CheckKey(Txt_Bulletin.Value.Trim(), true);
                    if (key != "")
                    {
                        Txt_Bulletin.Value = Txt_Bulletin.Value.Replace(key, "***");
                    }
                }
                if (Flag)
                {
                    VelmeRia.BLL.User.UserGroup bll = new VelmeRia.BLL.User.UserGroup();
                    VelmeRia.Model.UserGroupInfo mod = new VelmeRia.Model.UserGroupInfo();
                    // Edit versus create is decided only by Hid_GroupID, not by the query string.
                    if (Hid_GroupID.Value != null && Hid_GroupID.Value != "") IsModify = true;

                    if (IsModify) mod.GroupID = Convert.ToInt32(Hid_GroupID.Value); else mod.GroupID = 0;

					int iGroupType = 0;
					// If the selected value is missing or not a number, iGroupType stays 0.
					int.TryParse(GroupType.SelectedValue, out iGroupType);
                    mod.GroupName = Txt_GroupName.Value;
                    mod.UserID = UserID;
                    // Every save writes a member count of 1, the default portrait path and state
                    // 0, and stamps the current time and client IP, in edit mode as well as create
                    // mode.
                    mod.Members = 1;
                    mod.Bulletin = Txt_Bulletin.Value;
                    mod.NetWork = Convert.ToInt32(Sel_NetWork.Value);
                    mod.Publicity = (EnumGroupPrivacy)Convert.ToInt32(Rad_Publicity.Text);
                    mod.Portrait = "/images/grouppic.jpg";
                    mod.State = 0;
                    mod.PostTime = System.DateTime.Now;
                    mod.PostIP = VelmeRia.Common.Public.GetClientIP();

                    if (!IsModify)
                    {
                        int groupid = bll.Add(mod);
                        // Add counts as successful only when it returns a positive id; only then
                        // are the type and the AddGroupIsScu cookie set.
                        if (groupid > 0)
                        {
                            bll.SetGroupType(groupid, iGroupType);
                            Response.Cookies["AddGroupIsScu"].Value = "true";
                        }
                        // The redirect happens whether or not Add succeeded and carries whatever
                        // id it returned; a=0 marks the create flow.
                        Response.Redirect("step2.aspx?a=0&GroupID=" + groupid);
                    }
                    else
                    {
                        // EditInfo must return exactly 1 for the type update and the
                        // EditGroupIsScu cookie to happen; any other value still redirects with
                        // a=1.
                        if (bll.EditInfo(mod) == 1)
                        {
                            bll.SetGroupType(mod.GroupID, iGroupType);
                            Response.Cookies["EditGroupIsScu"].Value = "true";
                        }
                        Response.Redirect("step2.aspx?a=1&GroupID=" + Hid_GroupID.Value);
                    }
                }
            }
        }

    }
}
