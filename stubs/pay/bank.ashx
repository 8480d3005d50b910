<%@ WebHandler Language="C#" Class="PayStub.Bank" %>
// Stand-in for the online-bank gateway (v_* protocol; an outside billing service, not part of VelmeRia). It holds
// no key, so the v_md5str it returns is empty. Every payment is unpaid (v_pstatus 30) unless a caller marks it paid:
//   POST v_mid, v_oid, v_amount, v_moneytype, v_url, ...  the buyer's visit: a page saying the order is unpaid with
//                                                         a form back to v_url carrying the result
//   ?mark=v_oid                                           marks that order paid (v_pstatus 20 on the way back)
using System;
using System.Collections.Generic;
using System.Web;

namespace PayStub
{
    public class Bank : IHttpHandler
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest q = context.Request;
            HttpResponse r = context.Response;
            if (q.QueryString["mark"] != null)
            {
                lock (paid) paid.Add(q.QueryString["mark"]);
                r.ContentType = "text/plain";
                r.Write("ok");
                return;
            }
            string oid = q["v_oid"] ?? "";
            bool ok;
            lock (paid) ok = paid.Contains(oid);
            r.ContentType = "text/html";
            r.Write("<html><head><meta charset=\"utf-8\" /><title>网上银行 (stand-in)</title></head><body>"
                + "<p>订单 <span id=\"v_oid\">" + HttpUtility.HtmlEncode(oid) + "</span> 金额 " + HttpUtility.HtmlEncode(q["v_amount"])
                + "：<b>" + (ok ? "已支付" : "未支付") + "</b></p>"
                + "<form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(q["v_url"] ?? "") + "\">"
                + Field("v_oid", oid) + Field("v_pstatus", ok ? "20" : "30") + Field("v_pstring", ok ? "支付完成" : "未支付")
                + Field("v_pmode", "stand-in") + Field("v_amount", q["v_amount"]) + Field("v_moneytype", q["v_moneytype"])
                + Field("remark1", q["remark1"]) + Field("remark2", q["remark2"]) + Field("v_md5str", "")
                + "<input type=\"submit\" value=\"返回商户\" /></form></body></html>");
        }

        static string Field(string name, string value)
        {
            return "<input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value ?? "") + "\" />";
        }
    }
}
