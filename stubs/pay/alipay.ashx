<%@ WebHandler Language="C#" Class="PayStub.Alipay" %>
// Stand-in for the Alipay gateway (an outside billing service, not part of VelmeRia). It holds no key and signs
// nothing. Every payment is unpaid unless a caller marks it paid:
//   ?service=create_direct_pay_by_user&...  the buyer's visit: a page saying the order is unpaid, with a notify_id
//                                           and a link to the shop's return_url (no sign: the stand-in has no key)
//   ?service=notify_verify&notify_id=X      "true" if X was marked paid, else "false"
//   ?mark=X                                 marks notify_id X paid (a test's own call)
using System;
using System.Collections.Generic;
using System.Web;

namespace PayStub
{
    public class Alipay : IHttpHandler
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest q = context.Request;
            HttpResponse r = context.Response;
            r.ContentType = "text/plain";
            if (q["mark"] != null)
            {
                lock (paid) paid.Add(q["mark"]);
                r.Write("ok");
            }
            else if (q["service"] == "notify_verify")
            {
                bool ok;
                lock (paid) ok = paid.Contains(q["notify_id"] ?? "");
                r.Write(ok ? "true" : "false");
            }
            else
            {
                string id = Guid.NewGuid().ToString("N");
                string back = (q["return_url"] ?? "") + "?out_trade_no=" + HttpUtility.UrlEncode(q["out_trade_no"] ?? "")
                    + "&notify_id=" + id + "&trade_status=WAIT_BUYER_PAY";
                r.ContentType = "text/html";
                r.Write("<html><head><meta charset=\"utf-8\" /><title>支付宝 (stand-in)</title></head><body>"
                    + "<p>订单 <span id=\"out_trade_no\">" + HttpUtility.HtmlEncode(q["out_trade_no"]) + "</span> 金额 "
                    + HttpUtility.HtmlEncode(q["price"]) + "：<b>未支付</b></p>"
                    + "<p>notify_id: <span id=\"notify_id\">" + id + "</span></p>"
                    + "<p><a href=\"" + HttpUtility.HtmlAttributeEncode(back) + "\">返回商户</a></p></body></html>");
            }
        }
    }
}
