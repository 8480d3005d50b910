/*
 * Shows and saves the visibility setting for each of nine contact fields of one member. The member
 * id comes from query value r on the first request and is kept in the hidden txtUserID so the
 * postback still has it. getPrivacyInfo copies each privacy integer from GetUserBasic into its
 * drop-down. Button1_Click parses the drop-downs back into a new UserBasicInfo and passes it to
 * UpdateUserPrivacy.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.user
{
    public class UserBasicPrivacy : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected HtmlSelect selMobile;
        protected HtmlSelect selEmail;
        protected HtmlSelect selMSN;
        protected HtmlSelect selGTalk;
        protected HtmlSelect selQQ;
        protected HtmlSelect selSkype;
        protected HtmlSelect selTel;
        protected HtmlSelect selAddress;
        protected HtmlSelect selHttp;
        protected Button Button1;

        Space sp = new Space();
        VelmeRia.BLL.User.User  us = new VelmeRia.BLL.User.User();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                txtUserID.Value = Request.QueryString["r"];
                // int.Parse throws when r is missing or not a number, and nothing on this page
                // catches the error.
                getPrivacyInfo(int.Parse(txtUserID.Value));
            }
        }

        #region 获取用户绑定信息可见度
        /// <summary>
        /// 获取用户绑定信息可见度
        /// </summary>
        /// <param name="UserId"></param>
        public void getPrivacyInfo(int UserId)
        {
            // Each drop-down is set by its value text, so the stored integer selects the option
            // whose value is that number written as text.
            Model.UserBasicInfo ubsic = us.GetUserBasic(UserId);
            //地址
            selAddress.Value = ubsic.AddrPrivacy.ToString();
            selEmail.Value = ubsic.EmailPrivacy.ToString();
            selGTalk.Value = ubsic.GTalkPrivacy.ToString();
            selHttp.Value = ubsic.WebSitePrivacy.ToString();
            selMobile.Value = ubsic.MobilePrivacy.ToString();
            selMSN.Value = ubsic.MSNPrivacy.ToString();
            selQQ.Value = ubsic.QQPrivacy.ToString();
            selSkype.Value = ubsic.SkypePrivacy.ToString(); // Skype 可见度 (原先取了 GTalk 的)
            selTel.Value = ubsic.TelPrivacy.ToString();
        }
        #endregion

        #region 更新用户绑定信息
        /// <summary>
        /// 更新用户绑定信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // A new object is filled instead of the stored one, so only UserID and the nine
            // privacy fields are set here; its other members keep their default values.
            Model.UserBasicInfo uBasic = new Model.UserBasicInfo();
            // The id comes from the hidden field written on the first load, not from the query
            // string.
            uBasic.UserID = int.Parse(txtUserID.Value);
            uBasic.AddrPrivacy = int.Parse(selAddress.Value);
            uBasic.EmailPrivacy = int.Parse(selEmail.Value);
            uBasic.GTalkPrivacy = int.Parse(selGTalk.Value);
            uBasic.WebSitePrivacy = int.Parse(selHttp.Value);
            uBasic.MobilePrivacy = int.Parse(selMobile.Value);
            uBasic.MSNPrivacy = int.Parse(selMSN.Value);
            uBasic.QQPrivacy = int.Parse(selQQ.Value);
            uBasic.SkypePrivacy = int.Parse(selSkype.Value); // 原先写进 GTalkPrivacy, 盖掉了 GTalk 的可见度
            uBasic.TelPrivacy = int.Parse(selTel.Value);
            int ret = us.UpdateUserPrivacy(uBasic);
            // Only a return value of 1 counts as success.
            if (ret == 1)
            {
                this.PageRight("修改会员联系信息可见度成功!", "UserList.aspx");
            }
            else 
            {
                this.PageError("修改会员联系信息可见度失败!", "UserList.aspx");
            }
        }
        #endregion

    }
}
