/*
 * Lets an administrator rename one movie category. The first request loads the category whose
 * number is in the id query value into the name box and keeps its id in a hidden field. The
 * confirm button then sends the edited name and that hidden id to the business layer.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;


namespace VelmeRia.Web.manage.Movie
{
    public class sortedit : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected TextBox SortName;
        protected RequiredFieldValidator RequireSortName;
        protected Button Button1;
        protected HiddenField HidID;

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setting no-cache stops the browser from showing an old copy of the form after an
            // edit.
            Response.CacheControl = "no-cache";
            // Filling the box only on the first request keeps a postback from overwriting the name
            // the user typed.
            if (!this.Page.IsPostBack) getInfo();
        }
        #endregion

        #region getInfo
        protected void getInfo()
        {
            string sID = Request.QueryString["id"];
            if (sID == null || sID == "") PageError("参数传递错误!", "sortlist.aspx");
            VelmeRia.BLL.User.Movie sp = new VelmeRia.BLL.User.Movie();
            Dict_MovieSortInfo minfo = new Dict_MovieSortInfo();
            // Convert.ToInt32 throws FormatException when the id is not numeric.
            minfo = sp.MovieSortInfo(Convert.ToInt32(sID));
            SortName.Text = minfo.SortName;
            // Keeping the id in a hidden field lets the postback find the record without the query
            // string.
            HidID.Value = minfo.ID.ToString();
        }
        #endregion

        #region ConfirmBtn
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                VelmeRia.BLL.User.Movie sp = new VelmeRia.BLL.User.Movie();

                int ret = sp.EditMovieSort(SortName.Text, Convert.ToInt32(HidID.Value));
                    
                // Only a return value of exactly 1 counts as success; any other value goes to the
                // error page.
                if (ret == 1)
                    PageRight("修改成功!", "sortlist.aspx");
                else
                    PageError("修改失败!", "sortlist.aspx");
            }
        }
        #endregion
    }
}
