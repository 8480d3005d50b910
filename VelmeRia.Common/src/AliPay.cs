/*
 * Builds a signed payment redirect URL. CreatUrl collects the request fields into an ordinally
 * sorted map and skips the empty ones. In a single pass it writes two strings: a raw
 * "name=value&..." string for the signature, and the same pairs URL-encoded in the chosen charset
 * after the gateway. It then appends the key to the raw string, takes its MD5 hash, and adds the
 * hash and sign_type to the end of the URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace VelmeRia.Common
{
    /// <summary>
    /// 支付宝支付地址
    /// </summary>
    public class AliPay
    {
        /// <summary>
        /// 生成带签名的支付跳转地址: 网关 + 按参数名排序的 "名=值" 参数 + sign + sign_type.
        /// sign = MD5(排序后 "名=值&amp;..." 串 + key), 用 _input_charset 编码, 小写十六进制;
        /// 空值参数不参加. gateway, key, sign_type, method 不是签名参数
        /// </summary>
        public string CreatUrl(string gateway, string service, string partner, string sign_type, string out_trade_no,
            string subject, string body, string payment_type, string price, string show_url, string seller_email,
            string key, string return_url, string _input_charset, string notify_url, string method, string agent,
            string logistics_payment, string logistics_type, string logistics_fee, string logistics_payment_1, string quantity)
        {
            // Ordinal ordering compares by character code. "_input_charset" ('_' is 0x5F)
            // therefore sorts before every lowercase name, and "logistics_payment" sorts before
            // "logistics_payment_1".
            SortedDictionary<string, string> para = new SortedDictionary<string, string>(StringComparer.Ordinal);
            para["service"] = service;
            para["partner"] = partner;
            para["out_trade_no"] = out_trade_no;
            para["subject"] = subject;
            para["body"] = body;
            para["payment_type"] = payment_type;
            para["price"] = price;
            para["show_url"] = show_url;
            para["seller_email"] = seller_email;
            para["return_url"] = return_url;
            para["_input_charset"] = _input_charset;
            para["notify_url"] = notify_url;
            para["agent"] = agent;
            para["logistics_payment"] = logistics_payment;
            para["logistics_type"] = logistics_type;
            para["logistics_fee"] = logistics_fee;
            para["logistics_payment_1"] = logistics_payment_1;
            para["quantity"] = quantity;

            // A null or empty charset falls back to UTF-8. The same encoding is used for both the
            // URL values and the bytes that are hashed.
            Encoding enc = Encoding.GetEncoding(string.IsNullOrEmpty(_input_charset) ? "utf-8" : _input_charset);
            StringBuilder sign = new StringBuilder();
            StringBuilder url = new StringBuilder(gateway);
            foreach (KeyValuePair<string, string> p in para)
            {
                // An empty or null value is left out of both strings. The signature then covers
                // exactly the pairs that appear in the URL.
                if (string.IsNullOrEmpty(p.Value)) continue;
                if (sign.Length > 0) sign.Append('&');
                sign.Append(p.Key).Append('=').Append(p.Value);
                // The gateway is appended exactly as given, with no separator added. Each pair
                // ends with '&' so that "sign=" can follow directly.
                url.Append(p.Key).Append('=').Append(HttpUtility.UrlEncode(p.Value, enc)).Append('&');
            }
            // The key goes directly after the last pair, with no '&'. For example,
            // "partner=b&service=a" with key k is hashed as "partner=b&service=ak".
            sign.Append(key);

            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(enc.GetBytes(sign.ToString()));
            }
            StringBuilder hex = new StringBuilder(32);
            // "x2" gives two lowercase hex digits per byte, so the 16 MD5 bytes become 32
            // characters.
            foreach (byte b in hash) hex.Append(b.ToString("x2"));

            url.Append("sign=").Append(hex).Append("&sign_type=").Append(sign_type);
            return url.ToString();
        }
    }
}
