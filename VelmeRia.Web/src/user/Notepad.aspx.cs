/*
 * Lets the signed-in user view and save a single note. The note loads into the text area only on
 * the first request, so a postback keeps what was typed. Button1_Click saves it through SaveNote
 * and shows a message only when SaveNote returns 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Manage;

namespace VelmeRia.Web.user
{
    public class Notepad : Web.UI.Page.UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlTextArea Content;
        protected Button Button1;
        protected HtmlGenericControl span_Result;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Caching is disabled so the note is fetched again on each request, and the result
            // message is cleared until a save sets it.
            Response.CacheControl = "no-cache";
            span_Result.InnerHtml = "";
            if (!Page.IsPostBack)
                getInfo();
        }
        /// <summary>
        /// 查询
        /// </summary>
        protected void getInfo()
        {
            VelmeRia.BLL.User.Notepad bll = new VelmeRia.BLL.User.Notepad();
            Content.Value = bll.GetContent(UserID);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                VelmeRia.BLL.User.Notepad bll = new VelmeRia.BLL.User.Notepad();

                // Any return value other than 1 leaves span_Result empty, so no feedback is shown.
                if (bll.SaveNote(UserID, Content.Value) == 1)
                    span_Result.InnerHtml = "<font color=\"red\">保存成功</font>";
            }
        }
    }
}
