/*
 * Handles signup for a car-club activity. Page_Load loads the activity from the id query parameter
 * on every request. It sends non-members of that activity's club to the club page, and it shows
 * the activity name as a link. The submit handler refuses a second signup by the same user.
 * Otherwise it stores the posted contact and car details as a pending member and redirects to
 * atc.aspx with a message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Common;
using VelmeRia.Model;
using System.Drawing.Imaging;
using VelmeRia.Config;

namespace VelmeRia.Web.user.car
{
    public partial class signup : VelmeRia.Web.UI.Page.UserPage
    {
        private string hid = string.Empty;
        /// <summary>
        /// Page_Load fills this field before the click event runs, so Submit1_ServerClick can rely
        /// on CAI.HID.
        /// </summary>
        private CarATCInfo CAI = new CarATCInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            hid = Request.QueryString["id"];
            if (string.IsNullOrEmpty(hid)) PageError("", Request.RawUrl);
            CarATC ca = new CarATC();
            CAI = ca.GetInfo(int.Parse(hid));
            CarClubUser ccu = new CarClubUser();
            bool isU = ccu.isClubUser(UserID, CAI.CID);
            if (!isU)
            {
                // Shows an alert, then replaces the location with the club page so the signup page
                // is not kept in history.
                Response.Write("<script type=\"text/javascript\">alert(\"您不是本车友会会员\\n请先加入会员\");location.replace(\"clubinfo.aspx?id=" + CAI.CID + "\");</script>");
                Response.End();
            }
            // The activity name is HTML-encoded. Only the numeric HID is placed in the href.
            hname.InnerHtml = "<a href=\"atc.aspx?id=" + CAI.HID + "\">" + HttpUtility.HtmlEncode(CAI.HName) + "</a>";

        }

        protected void Submit1_ServerClick(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                CarATCMember b = new CarATCMember();
                CarATCMemberInfo info = new CarATCMemberInfo();
                // Response.Redirect(string) ends the response, so a repeat signup never reaches
                // Add.
                if (b.IsMember(UserID, CAI.HID))
                {
                    Response.Redirect("atc.aspx?id=" + CAI.HID + "&errmsg=" + Server.UrlEncode("报名失败，您已经报过名了"));
                }
                info.HID = CAI.HID;
                // 报名待审核: atc.aspx 把 Islock 1 显示为"未审核"并给管理员"审核"链接 (caratcoperator VerifiedMember 改为 0); 原写 UnLock (0), 报名即为已审核
                info.Islock = EnumIsLock.未审核;
                // The fields are read raw from the posted form by the input names declared in the
                // designer.
                info.LinkMEN = Request.Form["Linkmen"];
                info.Mobile = Request.Form["mobile"];
                info.PNum = Request.Form["pnum"];
                info.CarType = Request.Form["cartype"];
                info.TEL = Request.Form["tel"];
                info.UserID = UserID;
                info.HDesc = Request.Form["desc"];
                info.CarPro = Request.Form["CarPro"];
                b.Add(info);
                Response.Redirect("atc.aspx?id=" + CAI.HID + "&sucmsg=" + Server.UrlEncode("报名成功"));
            }
        }
    }
}
