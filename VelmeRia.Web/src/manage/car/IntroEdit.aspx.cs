/*
 * Admin editor for one area introduction record. On the first request getInfo loads the record
 * named by the id query value into the form. It keeps the record's ID in a hidden field so the
 * postback updates the same row. On submit, Button1_Click rebuilds the record from the form, saves
 * it, and reports success, a duplicate name or failure, each leading back to IntroList.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Web.UI.Page;
using VelmeRia.Manage;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.car
{
    public class IntroEdit : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox AreaName;
        protected RequiredFieldValidator RequireAreaName;
        protected TextBox Intro;
        protected RequiredFieldValidator RequiredIntro;
        protected Button Button1;
        protected HiddenField Hid_ID;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Response.CacheControl = "no-cache";

            // Loading only on the first request keeps posted edits from being overwritten with
            // stored values before Button1_Click reads them.
            if (!Page.IsPostBack)
                getInfo();
        }

        protected void getInfo()
        {
            string ID = this.Request.QueryString["id"];
            if (ID == null || ID == "")
                PageError("参数传递错误!", "IntroList.aspx");

            CarClubAreaIntro intro = new CarClubAreaIntro();
            CarClubAreaIntroInfo _intro = new CarClubAreaIntroInfo();

            _intro = intro.Info(Convert.ToInt32(ID));
            Hid_ID.Value = _intro.ID.ToString();
            AreaName.Text = _intro.AreaName;
            // The edit box shows the Input.ToTxt form of the stored value, and Button1_Click saves
            // the Input.ToHtml form of whatever is posted back.
            Intro.Text = Input.ToTxt(_intro.Intro);
        }

        #region Button1_Click 提交修改
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Both required-field validators must pass, so neither the area name nor the intro can
            // be saved empty.
            if (Page.IsValid)
            {
                CarClubAreaIntro intro = new CarClubAreaIntro();
                CarClubAreaIntroInfo _intro = new CarClubAreaIntroInfo();

                // The ID comes from the hidden field filled by getInfo, not from the query string,
                // on postback.
                _intro.ID = Convert.ToInt32(Hid_ID.Value);
                _intro.AreaName = AreaName.Text;
                _intro.Intro = Input.ToHtml(Intro.Text);

                int Res = intro.Edit(_intro);

                if (Res == 1)   //修改景点信息成功
                    PageRight("修改景点信息成功", "IntroList.aspx");
                else if (Res == -1) //景点名称不能与其它的相重复
                    PageError("景点名称不能与其它的相重复", "IntroList.aspx");
                else
                    PageError("修改景点信息失败", "IntroList.aspx");
            }
        }
        #endregion
    }
}
