/*
 * Handles the browser's return from an Alipay payment. Page_Load asks the gateway to confirm the
 * notify_id, then rebuilds the signing string from the query parameters sorted by BubbleSort. It
 * hashes that string with the key through GetMD5 and compares the result with the sign parameter.
 * Only when both checks pass is the order updated and the user sent to the success page. Get_Http
 * performs the verification request and turns any failure into an error string rather than an
 * exception.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Net;

using VelmeRia.Config;
using VelmeRia.BLL;
namespace VelmeRia.Web.user.Props
{
    public class Alipay_Return : Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlTitle pagetitle;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// Encodes s with the named charset, hashes it with MD5 and writes each of the 16 bytes as
        /// two lowercase hex digits, so the result is always 32 characters; byte 0x0a, for example,
        /// gives "a", which is padded to "0a".
        /// </summary>
        public static string GetMD5(string s, string _input_charset)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < t.Length; i++)
            {
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }
        //简单的交换排序
        public static string[] BubbleSort(string[] r)
        { //r 为数组，先传递进来，再经过冒泡排序法，最用将排序后的数组返回。
            // Sorts the array in place by ordinal comparison and returns the same array. Each pass
            // moves the smallest remaining element down to index i, and a pass with no swap ends
            // the sort early. Example ["c","a","b"]: pass 0 gives ["a","c","b"], pass 1 gives
            // ["a","b","c"], and pass 2 makes no swap and stops.
            for (int i = 0; i < r.Length; i++)//沉淀 r.Length 次

            { //此轮冒泡是否发生交换的标志
                bool flag = false;

                for (int j = r.Length - 2; j >= i; j--)
                {
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                    {
                        string temp = r[j + 1];
                        r[j + 1] = r[j];
                        r[j] = temp;
                        flag = true;
                    }
                }
                if (!flag)
                    break;
            }
            //返回
            return r;
        }
        //获取URL
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                // The timeout is in milliseconds; Page_Load passes 120000, which is two minutes.
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
                // Lines are joined without separators, so a one-line "true" reply comes back as
                // exactly "true".
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }

                strResult = strBuilder.ToString();
                sr.Close();
                HttpWResp.Close();
            }
            catch (Exception exp)
            {
                // Any failure returns this prefixed message, which never equals "true", so the
                // verification in Page_Load fails.
                strResult = "错误：" + exp.Message;
            }
            return strResult;
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            string gateway = System.Web.Configuration.WebConfigurationManager.AppSettings["AlipayGateway"] ?? "https://www.alipay.com/cooperate/gateway.do?";
            string key = "YOUR_ALIPAY_KEY";
            string _input_charset = "utf-8";
            string partner = "YOUR_ALIPAY_PARTNER_ID";

            #region 支付宝异步跳转
            string strUrl = gateway + "service=notify_verify&partner=" + partner + "&notify_id=" + Request.QueryString["notify_id"];
            string verifyResult = Get_Http(strUrl, 120000);
            NameValueCollection coll;
            string[] Requestarr, sortedStr;
            //载入Request

            coll = Request.QueryString;
            Requestarr = coll.AllKeys;
            sortedStr = BubbleSort(Requestarr);
            StringBuilder prestr = new StringBuilder();
            for (int i = 0; i < sortedStr.Length; i++)
            {
                // Empty values and the sign and sign_type parameters are left out; the rest are
                // joined as name=value pairs in sorted order, separated by &, with no separator
                // after the last array element.
                if (Request.QueryString[sortedStr[i]] != "" && sortedStr[i] != "sign" && sortedStr[i] != "sign_type")
                {
                    if (i == sortedStr.Length - 1)
                    {
                        prestr.Append(sortedStr[i] + "=" + Request.QueryString[sortedStr[i]]);
                    }
                    else
                    {
                        prestr.Append(sortedStr[i] + "=" + Request.QueryString[sortedStr[i]] + "&");
                    }
                }
            }
            // The key is appended directly after the pairs, with no separator, before hashing.
            prestr.Append(key);
            string mysign = GetMD5(prestr.ToString(), _input_charset);
            string sign = Request.QueryString["sign"];

            // Both the locally computed signature and the gateway's "true" reply are required, and
            // both comparisons are case-sensitive.
            if (mysign == sign && verifyResult == "true")
            {
                VelmeRia.BLL.User.Props propsBLL = new VelmeRia.BLL.User.Props();
                // Only an UpdateOrders result of 1 redirects to the Ok page; any other result
                // falls through and the page renders normally.
                if (propsBLL.UpdateOrders(UserID, Request.QueryString["out_trade_no"]) == 1)
                {
                    Response.Redirect("/user/Props/Send.aspx?Type=Ok");
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("/user/Props/Send.aspx?Type=No");
                Response.End();
            }
            #endregion

        }
    }
}
