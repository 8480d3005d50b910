/*
 * Admin form that adds an area introduction. When the button is clicked and all validators pass,
 * the area name and the HTML-converted intro text are saved with ID 0. The result code then picks
 * the message shown before returning to IntroList.aspx.
 */
namespace VelmeRia.Web.manage.car
{
    using global::System;
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// IntroAdd 的摘要说明
    /// </summary>
    public class IntroAdd : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox AreaName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireAreaName;
        protected global::System.Web.UI.WebControls.TextBox Intro;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredIntro;
        protected global::System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Marks the response no-cache so the form is fetched fresh each time.
            Response.CacheControl = "no-cache";
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                CarClubAreaIntro intro = new CarClubAreaIntro();
                CarClubAreaIntroInfo introM = new CarClubAreaIntroInfo();
                introM.ID = 0;
                introM.AreaName = AreaName.Text;
                introM.Intro = Input.ToHtml(Intro.Text);

                // Add returns 1 on success and -1 for a duplicate name; any other value gets the
                // generic failure message.
                int result = intro.Add(introM);
                if (result == 1)
                    PageRight("添加景点信息成功","IntroList.aspx");
                else if (result == -1)
                    PageError("景点名称不能与其它的相重复", "IntroList.aspx");
                else
                    PageError("添加景点信息失败", "IntroList.aspx");
            }
        }
    }
}
