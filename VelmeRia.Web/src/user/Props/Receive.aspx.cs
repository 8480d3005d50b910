/*
 * Handles the return from a payment platform. It rebuilds an MD5 signature from the order number,
 * status, amount and currency plus a shared key, and compares it with the signature sent along. A
 * matching signature with status 20 marks the order paid for the current user and redirects to the
 * Send page with Type=Ok; a mismatch redirects with Type=No.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Props
{
	public partial class Receive : UserPage
	{
		protected string v_oid;
        protected string v_pstatus;
        protected string v_pstring;
        protected string v_pmode;
        protected string v_amount;
        protected string v_moneytype;
        protected string remark1;
        protected string remark2;
        protected string v_md5str;

        protected string status_msg;

		protected void Page_Load(object sender, EventArgs e)
		{
            string Key = "YOUR_PAYMENT_KEY"; //实际应与支付平台商议

            v_oid = Request["v_oid"];//单号
            v_pstatus = Request["v_pstatus"];//支付状态码
            v_pstring = Request["v_pstring"];//状态字母
            v_pmode = Request["v_pmode"];//支付形式
            v_md5str = Request["v_md5str"];//连接字符
            v_amount = Request["v_amount"];//金额
            v_moneytype = Request["v_moneytype"];//币种
            remark1 = Request["remark1"];
            remark2 = Request["remark2"];

            string md5str;

            // Only these four values and the key, in this order, are signed; v_pstring, v_pmode
            // and the remarks are not covered. Order A1, status 20, amount 10.00 and currency CNY
            // give "A12010.00CNY" followed by the key.
            md5str = v_oid + v_pstatus + v_amount + v_moneytype + Key;
            //创建自己的md5
            md5str = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(md5str, "md5").ToString().ToUpper();

            // The comparison is case-sensitive, so the signature sent in must be upper-case hex to
            // match.
            if (md5str == v_md5str)
            {
                if (v_pstatus.Equals("20"))
                {    //完成后数据库和界面处理
                    VelmeRia.BLL.User.Props bll = new VelmeRia.BLL.User.Props();
                    if (bll.UpdateOrders(UserID, v_oid) == 1)
                    {
                        Response.Write("支付成功！");
                        Response.Redirect("/user/Props/Send.aspx?Type=Ok");
                        Response.End();
                    }
                }
            }
            else
            {
                Response.Write("校验失败,数据可疑！");
                Response.Redirect("/user/Props/Send.aspx?Type=No");
                Response.End();
            }
		}
	}
}
