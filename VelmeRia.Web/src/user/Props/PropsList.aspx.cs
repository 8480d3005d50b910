/*
 * Lists purchasable props 20 at a time and also answers buy requests posted to the same URL. On
 * the first request Page_Load copies the currency and site names from UiConfig and binds the list.
 * getProps then runs on every request and, when the form field Type is "buy", writes a short text
 * result and ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.IO;

using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.BLL;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Props
{
    public class PropsList : Web.UI.Page.UserPage
    {

        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater RptData;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPage;

        public string gName = string.Empty;
        public string SiteName = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // gName is the currency label used in the insufficient-funds message of getProps.
                gName = UiConfig.gName;
                SiteName = UiConfig.SiteName;

                BindData();
            }
            getProps();
        }


        #region 数据绑定方法

        /// <summary>
        /// 数据绑定方法
        /// </summary>
        protected void BindData()
        {
            int RecordCount = 0;
            int PageCount = 0;
            int pg = 0;
            //设置当前页数
            pg = Convert.ToInt32(Request.QueryString["Page"]);
            // The page number comes from the Page query value, where a missing value gives 0; no
            // filter condition is passed.
            DataTable dt = VelmeRia.BLL.User.UtilPage.GetPage("PropsList_aspx", pg, 20, out RecordCount, out PageCount, null);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows with an empty Path get daoju.jpeg as their image name before binding.
                if (dt.Rows[i]["Path"].ToString() == string.Empty || dt.Rows[i]["Path"].ToString() == null)
                {
                    dt.Rows[i]["Path"] = "daoju.jpeg";
                }
            }
            RptData.DataSource = dt;
            RptData.DataBind();

            // The pager is shown only with more than 20 records, the page size used above.
            if (RecordCount > 20)
            {
                this.DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(pg, PageCount, "PropsList.aspx");
            }
        }

        #endregion

        #region 购买道具
        /// <summary>
        /// 购买道具
        /// </summary>
        public void getProps()
        {
            try
            {
                string Type = Request.Form["Type"];
                if (Type == "buy")
                {
                    VelmeRia.BLL.User.Props bll = new VelmeRia.BLL.User.Props();
                    // The buyer is the page's UserID; points, prop id and quantity are parsed from
                    // the form. The boolean flag picks the message below: true reports missing
                    // points, false missing gName currency.
                    int flag = bll.getBuyProps(UserID,
                        int.Parse(Request.Form["integral"]),
                        int.Parse(Request.Form["PropsID"]),
                        int.Parse(Request.Form["num"]),
                        Convert.ToBoolean(Request.Form["flag"]));

                    // Code 1 writes "1" for the client script; 2 reports insufficient points or
                    // currency, 3 insufficient stock, and anything else a general failure.
                    if (flag == 1)
                    {
                        Response.Write("1");
                    }
                    else if (flag == 2)
                    {
                        if (Convert.ToBoolean(Request.Form["flag"]))
                        {
                            Response.Write("对不起，你的积分不够！");
                        }
                        else
                        {
                            Response.Write("对不起，你的" + gName + "不够！");
                        }

                    }
                    else if (flag == 3)
                    {
                        Response.Write("对不起，库存里此道具数量不够！");
                    }
                    else
                    {
                        Response.Write("购买失败！");
                    }

                    // Ends the page so the result text is the whole response.
                    Response.End();
                }
            }
            catch { }
        }
        #endregion
    }
}
