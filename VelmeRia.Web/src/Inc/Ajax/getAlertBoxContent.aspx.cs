/*
 * Answers an Ajax request with an uncached confirmation-box text picked by the "type" query value;
 * only "DelUser" has content, so any other type gets an empty body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class getAlertBoxContent : UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";

            getBoxContent();
        }

        protected void getBoxContent()
        {
            string Content = "";
            string type = Request.QueryString["type"];
            string id = Request.QueryString["id"];
            int uID = Convert.ToInt32(id);
            switch (type)
            {
                case "DelUser":
                    // The parts are separated by "||": title, message, then the button markup,
                    // whose cancel button calls HideAlertBox.
                    Content = "你确认删除此好友吗？||";//标题
                    Content += "此操作将删除与此好友所有相关的信息。||";
                    Content += "<input type=\"button\" value=\"确定\" class=\"keybutn6\" />　<input type=\"button\" value=\"取消\" class=\"keybutn2\" onclick=\"HideAlertBox();\" />";
                    break;
            }
            Response.Write(Content);
            Response.End();
        }
    }
}
