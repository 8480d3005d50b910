/*
 * Starts an Alipay payment and shows its outcome. For Type PayZ, Page_Load builds an order number
 * from the current time and the user id, takes the amount from Value, records the order through
 * addOrder and redirects to the gateway URL that Pay builds. Ok and No only set a result message
 * in spanStr. addOrder has to run before Pay because it fills subject and body, which Pay sends to
 * the gateway. Any exception is swallowed, so the page then renders with no message.
 */
using System;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.Web.user.Props
{
    public partial class Send : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// These fields are shared between Page_Load, addOrder and Pay within one request.
        /// </summary>
        protected string gName = string.Empty;
        protected string SiteName = string.Empty;
        protected string out_trade_no = string.Empty;
        protected string Name = string.Empty;
        protected string price = string.Empty;
        protected string body = string.Empty;
        protected string subject = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            gName = UiConfig.gName;
            SiteName = UiConfig.SiteName;

            try
            {
                string sType = Request.QueryString["Type"];
                // 只有去付款 (PayZ) 时才带金额、下订单; 原先任何 Type 都下单, Ok/No 时 Value 为空, 解析出错, 结果提示不显示
                if (sType == "PayZ")
                {
                    DateTime now;
                    now = default(System.DateTime);
                    now = DateTime.Now;

                    // The invariant culture fixes the pattern. After the three Replace calls the
                    // text is 17 time digits (yyyyMMddHHmmssfff) with the user id appended.
                    out_trade_no = now.ToString("yyyy-MM-dd HH:mm:ss fff", System.Globalization.CultureInfo.InvariantCulture) + UserID;
                    out_trade_no = out_trade_no.Replace("-", "");
                    out_trade_no = out_trade_no.Replace(":", "");
                    out_trade_no = out_trade_no.Replace(" ", "");

                    Name = UiConfig.gName;
                    // addOrder parses this with Int32.Parse. A missing or non-integer Value throws
                    // there, the catch ends processing, and Pay is never reached.
                    price = Request.QueryString["Value"];

                    addOrder();
                }

                // This second check runs only after addOrder has returned without throwing.
                if (sType == "PayZ")
                {
                    Pay();
                }
                else if (sType == "Ok")
                {
                    spanStr.InnerHtml = "<font color='red'><B>购买成功！</B></font>";
                }
                else if (sType == "No")
                {
                    spanStr.InnerHtml = "<font color='red'><B>购买失败！</B></font>";
                }
            }
            catch
            {

            }
        }


        public void Pay()
        {
            DateTime now;
            now = default(System.DateTime);
            now = DateTime.Now;

            // The fixed gateway address is used when the AlipayGateway app setting is absent.
            string demo_url = System.Web.Configuration.WebConfigurationManager.AppSettings["AlipayGateway"] ?? "https://www.alipay.com/cooperate/gateway.do?";
            string service = "create_direct_pay_by_user";
            string WIDpartner = "YOUR_PARTNER_ID";
            string WIDsign_type = "MD5";
            string WIDpaymethod = "1";
            string show_url = "1";
            string www = "www.alipay.com";
            string WIDseller_email = "seller@shop.example";
            string key = "YOUR_ALIPAY_KEY";
            string notify_url = System.Web.Configuration.WebConfigurationManager.AppSettings["AlipayReturn"];
            // The configured AlipayReturn address serves as both notify_url and return_url.
            string return_url = notify_url;
            string WIDcharset = "utf-8";
            string method = "POST";
            string agent = "0";

            string logistics_payment = "BUYER_PAY";

            string logistics_type = "EXPRESS";

            string logistics_fee = "0";

            string logistics_payment2 = "BUYER_PAY";


            AliPay alisp = new AliPay();
            string PayUrl = alisp.CreatUrl(demo_url, service, WIDpartner, WIDsign_type, out_trade_no, subject, body, WIDpaymethod, price, www, WIDseller_email, key, notify_url, WIDcharset, return_url, method, agent, logistics_payment, logistics_type, logistics_fee, logistics_payment2, show_url);

            // Passing false lets the request finish normally instead of ending it with a
            // ThreadAbortException.
            Response.Redirect(PayUrl, false);
        }

        public void addOrder()
        {
            VelmeRia.BLL.User.Props propsModel = new VelmeRia.BLL.User.Props();
            // subject and body are set here as fields, and Pay reads them afterwards.
            body = UiConfig.gName + "可以用来购买道具";
            subject = UiConfig.gName;
            int PayResults = propsModel.AddOrders(UserID, subject, body, Int32.Parse(price), out_trade_no);

        }

    }
}
