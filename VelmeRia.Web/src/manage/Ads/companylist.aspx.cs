/*
 * Admin list of company records, 20 rows per page through UtilPage.GetPage, with a keyword search
 * and a delete action. Page_Load runs Operate before LoadList, so a delete requested by
 * ?action=del&id=N is carried out and reported before the list is queried. A filled Key box runs
 * companylist_key_aspx with @key matched on both sides (SqlBlur.Both); an empty box runs
 * companylist_aspx unfiltered.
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
    public partial class companylist : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Operate();
            LoadList();
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        protected void LoadList()
        {
            int rowsCount, pageCount;
            int Page = 0;
            // Convert.ToInt32 turns a missing Page value into 0; a non-numeric value throws.
            Page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dtb = null;
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo skill = new SqlConditionInfo("@key", Key.Text, TypeCode.String)
                                             {
                                                 Blur = (int) SqlBlur.Both
                                             };
                dtb = UtilPage.GetPage("companylist_key_aspx", Page, 20, out rowsCount, out pageCount, skill);
            }
            else
            {
                dtb = UtilPage.GetPage("companylist_aspx", Page, 20, out rowsCount, out pageCount, null);
            }

            if (dtb != null)
            {
                Rpt_companyList.DataSource = dtb;
                Rpt_companyList.DataBind();
            }

            // The pager only appears when the rows don't fit on one page: 45 rows gives links,
            // exactly 20 gives none.
            if (rowsCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(Page, pageCount, "companylist.aspx");
            }
        }

        /// <summary>
        /// 商家相关操作
        /// </summary>
        protected void Operate()
        {
            string Action = Request.QueryString["action"];
            if (Action != null && Action != "")
            {
                string UserID = Request.QueryString["id"];

                if (UserID == null || UserID == "") PageError("参数传递错误!", "companylist.aspx");

                Company cp = new Company();
                // Only "del" is handled; any other action does nothing here and the list still
                // loads.
                switch (Action)
                {
                    case "del":
                        cp.Del(Convert.ToInt32(UserID));
                        PageRight("删除商家成功!", "companylist.aspx");
                        break;
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) LoadList();
        }
    }
}
