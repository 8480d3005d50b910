/*
 * Admin list of prop orders, 20 rows per page, with a search by order ID and deletion through
 * ?Type=del&id=N. LoadList stores the searched term in KeyValue and reuses it when the box is
 * empty, so the filter follows the page links; a non-empty f query value clears it first. The list
 * is loaded on the first request and from Button1_Click, and every exception in Page_Load is
 * swallowed.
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
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Props
{
    public partial class OrderList : ManagePage
    {
        VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();
        public string gName = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string Action = Request.QueryString["Type"];
                if (Request.QueryString["f"] != null && Request.QueryString["f"] != string.Empty)
                {
                    KeyValue = "";
                }

                if (Action == "del")
                {
                    // int.Parse throws on a missing or non-numeric id, which the catch below
                    // swallows; success is reported only when delOrder returns exactly 1.
                    if (pr.delOrder(int.Parse(Request.QueryString["id"])) == 1)
                    {
                        PageRight("删除订单成功!", "OrderList.aspx");
                    }
                    else
                    {
                        PageError("删除订单失败!", "OrderList.aspx");
                    }
                }
                else
                {
                    if (!IsPostBack)
                    {
                        // gName is read from UiConfig for the page markup only on the first load.
                        gName = UiConfig.gName;

                        LoadList();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 加载订单列表
        /// </summary>
        protected void LoadList()
        {
            int rowsCount, pageCount;
            int Page = 0;
            Page = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dtb = null;
            // E.g. searching "123" runs OrderList_OrderID_aspx with @OrderID matched on both sides
            // and stores "123" in KeyValue; a blank box with a blank KeyValue lists every order
            // and clears KeyValue.
            if (Key.Text.Trim() != "" || KeyValue != "")
            {
                if (Key.Text.Trim() == "")
                {
                    // The stored term is put back into the box so the same filter runs again and
                    // stays visible.
                    Key.Text = KeyValue;
                }
                SqlConditionInfo skill = new SqlConditionInfo("@OrderID", Key.Text, TypeCode.String)
                                             {
                                                 Blur = (int) SqlBlur.Both
                                             };
                dtb = UtilPage.GetPage("OrderList_OrderID_aspx", Page, 20, out rowsCount, out pageCount, skill);
                KeyValue = Key.Text;
            }
            else
            {
                dtb = UtilPage.GetPage("OrderList_aspx", Page, 20, out rowsCount, out pageCount, null);
                KeyValue = "";
            }

            if (dtb != null)
            {
                Rpt_UserList.DataSource = dtb;
                Rpt_UserList.DataBind();
            }

            if (rowsCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(Page, pageCount, "OrderList.aspx");
            }
            else
            {
                // With 20 rows or fewer the pager is emptied, so a single page shows no links.
                DivPage.InnerHtml = "";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid) LoadList();
        }
    }
}
