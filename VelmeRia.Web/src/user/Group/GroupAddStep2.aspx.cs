/*
 * Runs the second step of a group setup wizard, where the group's portrait is uploaded. On every
 * load it binds data, turns off caching and runs the ownership check. On the first load only, it
 * fills in the group name, the current portrait and the step links from the GroupID query value,
 * and shows a success notice that cookies carry. On submit, GroupHeadUpload saves the posted file
 * and UG.EditHead stores the saved file name. Hid_GroupID carries the group id from the first load
 * to that postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.BLL.User.PicService;

namespace VelmeRia.Web.user.Group
{
public partial class GroupAddStep2 : UserPage
{
    #region 页面载入判断
    protected void Page_Load(object sender, EventArgs e)
    {
        DataBind();

        Response.CacheControl = "no-cache";
        // Check runs before the IsPostBack test, so the ownership rule covers the upload postback
        // as well as the first load.
        Check();
        if (!Page.IsPostBack)
        {
            getInfo();

            IsSuc();
        }
    }
    #endregion

    #region 讨论组id检查
    /// <summary>
    /// The test runs only when GroupID is present and non-empty. PageError is called only when the
    /// user is neither the group's owner (IsMyGroup) nor one of its admins (IsGroupAdmin).
    /// </summary>
    protected void Check()
    {
        string GroupID = Request.QueryString["GroupID"];
        if (GroupID != null && GroupID != "")
        {
            UserGroup UG = new UserGroup();
            VelmeRia.BLL.User.GroupMember GM = new VelmeRia.BLL.User.GroupMember();
            bool t = false;

            bool IsMyGroup = false;
            if (UG.IsMyGroup(Convert.ToInt32(GroupID),UserID))
                IsMyGroup = true;
            if (GM.IsGroupAdmin(UserID, Convert.ToInt32(GroupID)))
                t = true;
            if (!t && !IsMyGroup)
            {
                PageError("参数错误!", "step1.aspx");
            }
        }
    }
    #endregion

    #region 读取Issuc
    /// <summary>
    /// A missing cookie makes .Value throw. The empty catch absorbs that, so an absent cookie just
    /// means no message.
    /// </summary>
    protected void IsSuc()
    {
        try
        {
            if (Request.Cookies["AddGroupIsScu"].Value == "true")
                ShowSuc("添加成功!", div_Suc);
            // Blanking the cookie value means the notice does not appear again on later loads.
            Response.Cookies["AddGroupIsScu"].Value = "";
        }
        catch (Exception Ex)
        {
        }
        try
        {
            if (Request.Cookies["EditGroupIsScu"].Value == "true")
                ShowSuc("修改成功!", div_Suc);
            Response.Cookies["EditGroupIsScu"].Value = "";
        }
        catch (Exception Ex)
        {
        }
    }
    #endregion

    /// <summary>
    /// The result panel and the finish item start hidden. The step-three and finish links appear
    /// only when a is "1", so step2.aspx?GroupID=5&amp;a=1 shows all four steps. Without a GroupID,
    /// only the default head from GetGroupHead("") is shown.
    /// </summary>
    protected void getInfo()
    {
        Div_Result.Visible = false;
        Li_Step4.Visible = false;//完成按钮不可见

        string GroupID = Request.QueryString["GroupID"];
        string a = Request.QueryString["a"];
        if (GroupID != null && GroupID != "")
        {
            UserGroup UG = new UserGroup();
            UserGroupInfo GIF = new UserGroupInfo();
            GIF = UG.Info(Convert.ToInt32(GroupID));
            Em_GroupName.InnerHtml = GIF.GroupName;
            IMG.Src = GetGroupHead(GIF.Portrait);

            // submit1_ServerClick reads the group id from this hidden field, not from the query
            // string.
            Hid_GroupID.Value = GroupID;
            Li_Step1.InnerHtml = "<a href=\"step1.aspx?GroupID=" + GroupID + "&a=1" + "\">第一步：群组信息</a>";
            Li_Step2.InnerHtml = "<a href=\"step2.aspx?GroupID=" + GroupID + "&a=1" + "\">第二步：群组头像</a>";
            if (a != null && a == "1")
            {
                Li_Step3.InnerHtml = "<a href=\"step3.aspx?GroupID=" + GroupID + "&a=1" + "\">第三步：群组成员</a>";
                Li_Step4.InnerHtml = "<a href=\"group.aspx?GroupID=" + GroupID + "\">完成</a>";
                Li_Step4.Visible = true;//完成按钮可见
            }
        }
        else
        {
            IMG.Src = GetGroupHead("");
        }
    }


    /// <summary>
    /// The file is saved before EditHead is called. The record passed to EditHead holds real values
    /// only in GroupID, UserID, Portrait and PostTime, and the other fields are blank or zero.
    /// </summary>
    protected void submit1_ServerClick(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            bool t = true;
            div_Suc.Visible = false;
            Div_Result.Visible = false;
            if (picture.Value == null || picture.Value == "")
            {
                t = false;
                ShowErr("图片目的文件错误", div_Error);
            }
            else if (t)
            {
                PicUpload MyPicUpload = new GroupHeadUpload(picture.PostedFile, UserID);

                string fileName = MyPicUpload.SaveFile();
                UserGroup UG = new UserGroup();
                UserGroupInfo GIF = new UserGroupInfo();

                // If the page was opened without a GroupID, this field is empty and
                // Convert.ToInt32 throws a FormatException.
                GIF.GroupID = Convert.ToInt32(Hid_GroupID.Value);
                GIF.GroupName = "";
                GIF.UserID = UserID;
                GIF.Members = 0;
                GIF.Bulletin = "";
                GIF.NetWork = 0;
                GIF.Publicity = 0;
                GIF.Portrait = fileName;
                GIF.State = 0;
                GIF.PostTime = DateTime.Now;
                GIF.PostIP = "";
                // Only a return value of exactly 1 counts as success. Any other value leaves the
                // form unchanged and shows no message.
                if (UG.EditHead(GIF) == 1)
                {
                    Div_UpPic.Visible = false;
                    Div_Result.Visible = true;
                    ShowSuc("上传成功!", div_Suc);
                    IMG.Src = fileName;

                    // Both links carry a=1, so the next page shows the full list of step links.
                    Div_Result.InnerHtml = "<p style=\"font-size:18px;margin:3em 0 2em;text-align:center;\"><strong><a href=\"step3.aspx?GroupID=" + Hid_GroupID.Value + "&a=1\">&raquo; 下一步</a></strong></p><p>对刚刚上传的头像不太满意？可以<a href=\"step2.aspx?GroupID=" + Hid_GroupID.Value + "&a=1\">重新上传头像</a>。</p>";
                }
            }

        }
    }
}
}
