/*
 * Prepares a bank payment request and records a matching order. Page_Load calls webPay, which
 * fills the protected v_ fields for the page markup: the amount from query key "Value", the order
 * id, the signature, and buyer and receiver details. It then calls addOrder, which stores the
 * order through Props.AddOrders. addOrder must follow webPay because it reads v_amount and v_oid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Config;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.Props
{
    public partial class SendWeb : VelmeRia.Web.UI.Page.UserPage
    {
        protected string v_amount;
        protected string v_moneytype;
        protected string v_md5info;
        protected string v_mid;
        protected string v_url;
        protected string v_oid;

        
        protected string v_rcvname;
        protected string v_rcvaddr;
        protected string v_rcvtel;
        protected string v_rcvpost;
        protected string v_rcvemail;
        protected string v_rcvmobile;

        protected string v_ordername;
        protected string v_orderaddr;
        protected string v_ordertel;
        protected string v_orderpost;
        protected string v_orderemail;
        protected string v_ordermobile;

        protected string remark1;
        protected string remark2;

        protected string gName = string.Empty;
        protected string SiteName = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            gName = UiConfig.gName;
            SiteName = UiConfig.SiteName;
            // Any exception, such as one caused by a missing Value, is swallowed, and fields
            // already set by then stay set.
            try
            {
                webPay();
                addOrder();
            }
            catch 
            {
 
            }
          }

        public void webPay()
        {
            #region  订单处理
            v_mid = "YOUR_MERCHANT_ID";						//商家号

            v_url = System.Web.Configuration.WebConfigurationManager.AppSettings["BankReturn"];	//支付成功后返回商户的连接地址,该地址用于将交易结果是否成功通知商户
            string key = "YOUR_MERCHANT_KEY";	//key需要通过安全通道给商户

            v_amount = Request.QueryString["Value"]; //订单金额
            v_moneytype = "CNY";	                 //币种
            DateTime dttime = DateTime.Now;
            string v_date = dttime.ToString("yyyyMMdd");//订单日期
            string v_time = dttime.ToString("HHmmss"); ;//订单时间
            // The order id is the eight-digit date, then the merchant number, then the six-digit
            // time.
            v_oid = v_date + v_mid + v_time;			//订单序列号

            string signStr;
            // The digest covers amount, currency, order id, merchant number, return URL and key,
            // in that order, so changing any value or the order changes v_md5info. key is a local
            // variable, so unlike the v_ fields it cannot be reached from the markup.
            signStr = v_amount + v_moneytype + v_oid + v_mid + v_url + key ;
            v_md5info = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(signStr, "md5").ToUpper();
            v_rcvname = UserName;
            v_rcvaddr = "0";
            v_rcvtel = "0";		
            v_rcvpost = "0";		
            v_rcvemail = "member@mail.example";		
            v_rcvmobile = "0";	

            v_ordername = UserName;
            v_orderaddr ="0";	
            v_ordertel ="0";
            v_orderpost = "0";		
            v_orderemail ="member@mail.example";		
            v_ordermobile ="0";	

            remark1="0";
            remark2="0";
            #endregion
        }

        //增加订单数据
        public void addOrder()
        {
            VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();
            string remark = UiConfig.gName + "可以用来购买道具";
            string paymode = UiConfig.gName;
            // int.Parse requires a whole-number amount. "10.5" throws, and Page_Load swallows the
            // exception, so no order is stored even though the v_ fields are already filled.
            int num = pr.AddOrders(UserID, paymode,
            remark, int.Parse(v_amount), v_oid);
        }
       


    }
}
