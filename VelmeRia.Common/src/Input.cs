/*
 * Provides static text helpers for storage and display: SQL literal quoting, MD5 hex digests, URL
 * and HTML encoding, and regex-based HTML stripping. ToHtml and ToTxt convert plain text to stored
 * HTML and back. FilterLogHTML chains the script, iframe and style removers before keeping only
 * img tags. Every method turns a null input into an empty string rather than throwing.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace VelmeRia.Common
{
    /// <summary>
    /// 输入处理: SQL 过滤, 编码, HTML 清理, 校验
    /// </summary>
    public static class Input
    {
        /// <summary>
        /// Matches from '&lt;' to the next '&gt;'. A '&lt;' with no later '&gt;' is left unchanged.
        /// </summary>
        private static readonly Regex TagRegex = new Regex(@"<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex ImgRegex = new Regex(@"<img\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The negative lookahead keeps img tags and removes every other tag, including closing
        /// tags. Because of \b, a tag such as "&lt;imgx&gt;" is still removed.
        /// </summary>
        private static readonly Regex NotImgTagRegex = new Regex(@"<(?!img\b)[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The alternatives are tried in order: a whole element up to its first closing tag (lazy),
        /// then a lone opening or self-closing tag, then a stray closing tag.
        /// </summary>
        private static readonly Regex ScriptRegex = new Regex(@"<script\b[^>]*>.*?</script\s*>|<script\b[^>]*/?>|</script\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex IframeRegex = new Regex(@"<iframe\b[^>]*>.*?</iframe\s*>|<iframe\b[^>]*/?>|</iframe\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        /// <summary>
        /// Only complete style elements are removed. An unclosed "&lt;style&gt;" is left to the
        /// later tag stripping.
        /// </summary>
        private static readonly Regex StyleRegex = new Regex(@"<style\b[^>]*>.*?</style\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex BrRegex = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// SQL 字符串字面量过滤: 单引号写成两个 (调用者把结果放在引号内)
        /// </summary>
        public static string Filter(string str)
        {
            if (str == null) return "";
            // Example: O'Neil becomes O''Neil. This is only valid inside a single-quoted SQL
            // literal.
            return str.Replace("'", "''");
        }

        /// <summary>
        /// MD5 摘要, 小写 32 位十六进制 (UTF-8); half 为 true 时取中间 16 位
        /// </summary>
        public static string MD5(string str, bool half)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
            }
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            // With half set, this returns hex characters 8 through 23, which is the middle 8 bytes
            // of the 16-byte digest.
            return half ? sb.ToString(8, 16) : sb.ToString();
        }

        /// <summary>
        /// URL 编码 (UTF-8)
        /// </summary>
        public static string URLEncode(string str)
        {
            return str == null ? "" : HttpUtility.UrlEncode(str, Encoding.UTF8);
        }

        /// <summary>
        /// URL 解码 (UTF-8)
        /// </summary>
        public static string URLDecode(string str)
        {
            return str == null ? "" : HttpUtility.UrlDecode(str, Encoding.UTF8);
        }

        /// <summary>
        /// HTML 编码
        /// </summary>
        public static string HtmlEncode(string str)
        {
            return str == null ? "" : HttpUtility.HtmlEncode(str);
        }

        /// <summary>
        /// HTML 解码
        /// </summary>
        public static string HtmlDecode(string str)
        {
            return str == null ? "" : HttpUtility.HtmlDecode(str);
        }

        /// <summary>
        /// 去掉全部 HTML 标记, 剩下的尖括号与引号编码
        /// </summary>
        public static string FilterHTML(string str)
        {
            if (str == null) return "";
            str = LostHTML(str);
            // LostHTML runs first. The replacements then encode any leftover brackets, for example
            // "a<b" becomes "a&lt;b".
            return str.Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        /// <summary>
        /// 日志内容列表显示用: 去掉脚本, 框架和样式, 只保留图片标记
        /// </summary>
        public static string FilterLogHTML(string str)
        {
            if (str == null) return "";
            // Scripts and iframes are removed as whole elements before tags are stripped, so their
            // inner text does not survive as plain text.
            str = StyleRegex.Replace(loseIframe(loseScript(str)), "");
            return loseExceptImg(str);
        }

        /// <summary>
        /// 去掉除 &lt;img&gt; 以外的全部标记
        /// </summary>
        public static string loseExceptImg(string str)
        {
            if (str == null) return "";
            return NotImgTagRegex.Replace(str, "");
        }

        /// <summary>
        /// 去掉 &lt;iframe&gt;
        /// </summary>
        public static string loseIframe(string str)
        {
            if (str == null) return "";
            return IframeRegex.Replace(str, "");
        }

        /// <summary>
        /// 去掉 &lt;script&gt;
        /// </summary>
        public static string loseScript(string str)
        {
            if (str == null) return "";
            return ScriptRegex.Replace(str, "");
        }

        /// <summary>
        /// 去掉全部 HTML 标记, 得到文本
        /// </summary>
        public static string LostHTML(string str)
        {
            if (str == null) return "";
            return TagRegex.Replace(str, "");
        }

        /// <summary>
        /// 文本框内容转为存储用的 HTML: 编码, 换行转 &lt;br /&gt;, 空格转 &amp;nbsp;
        /// </summary>
        public static string ToHtml(string str)
        {
            if (str == null) return "";
            // Encoding comes first. The "&nbsp;" and "<br />" inserted afterwards therefore stay
            // as markup instead of being encoded again.
            str = HttpUtility.HtmlEncode(str).Replace(" ", "&nbsp;");
            // "\r\n" is replaced before "\n", so a Windows line ending becomes a single break
            // rather than a break followed by a stray '\r'.
            return str.Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        /// <summary>
        /// ToHtml 的反向: 存储的 HTML 转回文本框内容
        /// </summary>
        public static string ToTxt(string str)
        {
            if (str == null) return "";
            // Reverses ToHtml step by step: breaks become CRLF, "&nbsp;" becomes a space, then the
            // remaining entities are decoded.
            str = BrRegex.Replace(str, "\r\n").Replace("&nbsp;", " ");
            return HttpUtility.HtmlDecode(str);
        }

        /// <summary>
        /// 评论文本: 去掉首尾空白, 编码, 换行转 &lt;br /&gt;
        /// </summary>
        public static string ForTXT(string str)
        {
            if (str == null) return "";
            // Trimming before encoding drops leading and trailing newlines, so the result never
            // starts or ends with a break.
            str = HttpUtility.HtmlEncode(str.Trim());
            return str.Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        /// <summary>
        /// 讨论内容显示: 同 ToHtml
        /// </summary>
        public static string Htmls(string str)
        {
            return ToHtml(str);
        }

        /// <summary>
        /// 截取前 length 个字符
        /// </summary>
        public static string GetSubString(string str, int length)
        {
            if (str == null) return "";
            // A length of zero returns an empty string. A negative length with non-empty text
            // makes Substring throw.
            return str.Length > length ? str.Substring(0, length) : str;
        }

        /// <summary>
        /// 整理逗号分隔串: 全角逗号当逗号, 去掉空项和各项首尾空白
        /// </summary>
        public static string FixCommaStr(string str)
        {
            if (str == null) return "";
            // Full-width commas are treated as commas. Example: "a， ,b" splits into "a", " ", "b".
            string[] items = str.Replace('，', ',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            foreach (string item in items)
            {
                string s = item.Trim();
                // An item made only of spaces survives the split but is empty after Trim, so it is
                // skipped here.
                if (s == "") continue;
                if (sb.Length > 0) sb.Append(',');
                sb.Append(s);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 是否为 int 范围内的整数
        /// </summary>
        public static bool IsInteger(string str)
        {
            int i;
            // The regex rejects signs other than a leading '-', as well as spaces and decimals
            // that TryParse would accept. TryParse then rejects overflow such as "2147483648".
            return str != null && Regex.IsMatch(str, @"^-?\d+$") && int.TryParse(str, out i);
        }

        /// <summary>
        /// 是否为日期
        /// </summary>
        public static bool IsDate(string str)
        {
            DateTime d;
            return !string.IsNullOrEmpty(str) && DateTime.TryParse(str, out d);
        }

        /// <summary>
        /// 把内容分成图片标记 (全部 &lt;img&gt; 相连) 和去掉标记后的文本
        /// </summary>
        public static void splitImgAndText(string content, ref string img, ref string text)
        {
            if (content == null) content = "";
            StringBuilder sb = new StringBuilder();
            // All img tags are concatenated in order with no separator.
            foreach (Match m in ImgRegex.Matches(content)) sb.Append(m.Value);
            img = sb.ToString();
            // The text part comes from the whole content, so the img tags are removed from it as
            // well.
            text = LostHTML(content);
        }
    }
}
