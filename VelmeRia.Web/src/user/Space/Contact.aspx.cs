/*
 * Lets the signed-in user edit contact details and choose who may see each one. On a non-postback
 * load it fills the inputs and privacy labels from the first row of sp.getUserInfo, and sets
 * GetDivStr to a notice when the cr query value is present. On every request the posted field Type
 * routes to Submit ("Edit") or UpdatePrivacy ("Privacy"). Each writes a short confirmation and
 * ends the response only when its update returns 1; otherwise the page renders normally.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Space
{
    /// <summary>
    /// 编辑联系资料
    /// </summary>
    public partial class UserContact : UserPage
    {
        /// <summary>
        /// Being static, one value is held for every request to this class, and each non-postback
        /// load overwrites it.
        /// </summary>
        public static string GetDivStr = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"] != null)
                {
                    GetDivStr = "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                }
                else
                {
                    GetDivStr = string.Empty;
                }
                getLXInfo(this.UserID);
            }
            // The empty catch swallows errors from the updates, such as a non-numeric Privacy
            // value, so the page still renders. The ThreadAbortException from Response.End is
            // raised again by the runtime after the catch, so a confirmation still ends the
            // response.
            try
            {
                string StrType = Request.Form["Type"];

                if (StrType == "Edit")
                {
                    Submit();
                }
                else if (StrType == "Privacy")
                {
                    UpdatePrivacy();
                }
            }
            catch
            { }
        }

        private VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();

        /// <summary>
        /// 读取联系信息
        /// </summary>
        /// <param name="UserId">ID</param>
        public void getLXInfo(int UserId)
        {
            // A null table or no rows leaves every input at its markup default. Email is shown as
            // text only and is not part of Submit.
            System.Data.DataTable dt = sp.getUserInfo(UserId, 11);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    spanEmail.InnerHtml = dt.Rows[0]["Email"].ToString();
                    msn.Value = dt.Rows[0]["MSN"].ToString();
                    gtalk.Value = dt.Rows[0]["GTalk"].ToString();
                    qq.Value = dt.Rows[0]["QQ"].ToString();
                    skype.Value = dt.Rows[0]["Skype"].ToString();
                    mobile.Value = dt.Rows[0]["Mobile"].ToString();
                    landphone.Value = dt.Rows[0]["Tel"].ToString();
                    address.Value = dt.Rows[0]["Addr"].ToString();
                    website.Value = dt.Rows[0]["WebSite"].ToString();
                    spMsn.InnerHtml = getPrivacy(dt.Rows[0]["MSNPrivacy"].ToString());
                    spEmail.InnerHtml = getPrivacy(dt.Rows[0]["EmailPrivacy"].ToString());
                    spGtalk.InnerHtml = getPrivacy(dt.Rows[0]["GTalkPrivacy"].ToString());
                    spqq.InnerHtml = getPrivacy(dt.Rows[0]["QQPrivacy"].ToString());
                    spSkype.InnerHtml = getPrivacy(dt.Rows[0]["SkypePrivacy"].ToString());
                    spMobile.InnerHtml = getPrivacy(dt.Rows[0]["MobilePrivacy"].ToString());
                    spLandphone.InnerHtml = getPrivacy(dt.Rows[0]["TelPrivacy"].ToString());
                    spAddress.InnerHtml = getPrivacy(dt.Rows[0]["AddrPrivacy"].ToString());
                    spWebsite.InnerHtml = getPrivacy(dt.Rows[0]["WebSitePrivacy"].ToString());
                }
            }
        }
        public string getPrivacy(string k)
        {
            // int.Parse throws FormatException on empty text, which is what a DBNull column yields
            // through ToString; getLXInfo runs outside Page_Load's try, so that error is not
            // caught there. Codes 0 to 3 map to labels, so "2" gives the friends-only label and
            // any other code an empty string.
            int privacy = int.Parse(k);
            if (privacy == 0)
                return "全站用户可见";
            else if (privacy == 1)
                return "相同网络用户及好友可见";
            else if (privacy == 2)
                return "仅好友可见";
            else if (privacy == 3)
                return "仅自己可见";
            else
                return "";

        }
        public void Submit()
        {
            VelmeRia.Model.UserBasicInfo info = new VelmeRia.Model.UserBasicInfo();
            info.UserID = this.UserID;
            // Fields are read straight from the posted form by input name rather than from the
            // server controls' values.
            info.MSN = Request.Form["msn"];
            info.GTalk = Request.Form["gtalk"];
            info.QQ = Request.Form["qq"];
            info.Skype = Request.Form["skype"];
            info.Mobile = Request.Form["mobile"];
            info.Tel = Request.Form["landphone"];
            info.Addr = Request.Form["address"];
            info.WebSite = Request.Form["website"];
            if (sp.UpdateUserInfo(info, this.UserID, 1) == 1)
            {
                Response.Write("修改成功！");
                Response.End();
            }
        }
        public void UpdatePrivacy()
        {
            // strName names the field whose privacy changes and is passed as posted to
            // sp.UpdatePrivacy.
            int privacy = int.Parse(Request.Form["Privacy"]);
            string strName = Request.Form["strName"];
            if (sp.UpdatePrivacy(strName, privacy, this.UserID) == 1)
            {
                Response.Write("设置成功！");
                Response.End();
            }
        }
    }
}
