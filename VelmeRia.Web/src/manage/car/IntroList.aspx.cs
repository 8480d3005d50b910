/*
 * Admin list of scenic spot intro entries, with a delete command. Every request, postbacks
 * included, first runs Operate for any "action" query command and then LoadList. LoadList lists 20
 * rows a page, either filtered by the Key box text or unfiltered.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.car
{
    public class IntroList : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater Rpt_IntroList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Operate comes first so that a delete takes effect before the list is read.
            Operate();
            LoadList();
        }

        protected void LoadList()
        {
            int TotalCount, TotalPage;
            int CurPageIndex = 0;
            CurPageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;

            // The filter comes only from the current box text; nothing stores it between requests.
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo name = new SqlConditionInfo("@key", Key.Text, TypeCode.String);
                name.Blur = 3;
                dt = UtilPage.GetPage("IntroList_key_aspx", CurPageIndex, 20, out TotalCount, out TotalPage,name);
            }
            else
            {
                dt = UtilPage.GetPage("IntroList_aspx", CurPageIndex, 20, out TotalCount, out TotalPage);
            }
            if (dt != null)
            {
                Rpt_IntroList.DataSource = dt;
                Rpt_IntroList.DataBind();
            }
            // Page links are set only when there are more than 20 rows. Otherwise DivPage keeps
            // whatever content it already has.
            if (TotalCount > 20)
            {
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurPageIndex, TotalPage, "IntroList.aspx");
            }
        }

        #region 执行操作
        /// <summary>
        /// Runs the command named by the "action" query value against the intro with the given
        /// "id".
        /// </summary>
        protected void Operate()
        {
            string setAction = Request.QueryString["action"];
            if (setAction != string.Empty && setAction != null)
            {
                string id = Request.QueryString["id"];
                // A missing or empty id sends the admin to the error page that leads back to the
                // list.
                if (id == null || id == "") PageError("参数传递错误!", "IntroList.aspx");

                CarClubAreaIntro bus = new CarClubAreaIntro();
                // Only "del" is handled. Any other action does nothing, and the list still loads.
                switch (setAction)
                {
                    case "del":
                        // Del is given the converted id, and only a return of 1 counts as a
                        // successful delete.
                        if (bus.Del(Convert.ToInt32(id)) == 1)
                            PageRight("删除景点信息成功!", "IntroList.aspx");
                        else
                            PageError("删除景点信息失败!", "IntroList.aspx");
                        break;
                }
            }
        }
        #endregion

    
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) LoadList();
        }


    }
}
