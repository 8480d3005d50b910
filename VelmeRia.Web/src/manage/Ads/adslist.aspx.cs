/*
 * Admin list of ads with search, paging and deletion. Every request runs Operate first, which
 * deletes an ad when the query string carries action=del and an id. LoadList then runs and fetches
 * twenty rows per page from a named paged query, filtered by the Key text box when it is not
 * blank. It binds the rows to the repeater and adds a pager when there is more than one page's
 * worth of records.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Ads
{
    public class adslist : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater Rpt_adslist;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        protected void Page_Load(object sender, EventArgs e)
        {
            Operate();
            LoadList();
        }

        #region 加载列表
        protected void LoadList()
        {
            int RecordCount, PageCount;
            int page = 0;

            // A missing Page value converts to 0; a non-numeric one throws a FormatException.
            page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            // A non-blank Key switches to the adslist_key_aspx query and passes the untrimmed text
            // as the @key parameter.
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo scond = new SqlConditionInfo("@key", Key.Text, TypeCode.String);
                scond.Blur = 3;
                dt = UtilPage.GetPage("adslist_key_aspx", page, 20, out RecordCount, out PageCount, new SqlConditionInfo[] { scond });
            }
            else
            {
                dt = UtilPage.GetPage("adslist_aspx", page, 20, out RecordCount, out PageCount, null);
            }
            if (dt != null)
            {
                Rpt_adslist.DataSource = dt;
                Rpt_adslist.DataBind();
            }

            // With 20 records everything fits on one page and no pager is shown; at 21 records the
            // pager appears.
            if (RecordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, "adslist.aspx");
            }
        }
        #endregion

        #region 操作处理
        protected void Operate()
        {
            string Type = Request.QueryString["action"];
            if (Type != null && Type != "")
            {
                string ID = Request.QueryString["id"];
                // Any action without an id is reported as a parameter error and sent back to
                // adslist.aspx.
                if (ID == null || ID == "")
                    PageError("参数传递错误!", "adslist.aspx");

                VelmeRia.BLL.User.Ads _ads = new VelmeRia.BLL.User.Ads();
                switch (Type)
                {
                    case "del":

                        _ads.Del(Convert.ToInt32(ID));
                        PageRight("删除广告成功!", "adslist.aspx");
                        break;
                }
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// Page_Load has already run LoadList with the posted Key before this handler is called,
        /// because the load stage comes before postback events.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
                LoadList();
        }
        #endregion
    }
}
