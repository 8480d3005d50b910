/*
 * Reports the result of setting a space template, using query values. Any r other than "e",
 * including a missing r, shows success with a link to preview the space.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.BLL;
using VelmeRia.MySQL;

namespace VelmeRia.Web.user.Space.profileedit
{
    public partial class setSpacebg : UserPage
    {
        public string infoMessage = "成功";
	    protected void Page_Load(object sender, EventArgs e)
        {
            string result = Request.QueryString["r"];
            string params1 = Request.QueryString["type"];
            if (result != "e")
            {
                showMessageDiv.InnerHtml = "设置个人空间模板成功！<a href=\"/user/space/?\">预览我的空间</a>";
            }
            else
            {
                // On failure, type picks the reason: "ipoint" means too few points, and "gpoint"
                // means too little of the unit named by UiConfig.gName. Any other type leaves
                // showMessageDiv untouched, but infoMessage still reads failure.
                infoMessage = "失败";
                if (params1 == "ipoint")
                {
                    showMessageDiv.InnerHtml = "您的积分点数不够，不能更换此模板！";
                }
                else if (params1 == "gpoint")
                {
                    showMessageDiv.InnerHtml = "您的" + UiConfig.gName + "不够，不能更换此模板！";
                }
            }
        }
    }
}
