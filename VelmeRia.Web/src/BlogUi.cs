/*
 * Static helpers that turn raw list values, which may be null or DBNull, into display text:
 * encoded titles, a shortened content preview, and comment and read counts that become links to
 * article.aspx when positive.
 */
using System;
using VelmeRia.Common;

namespace VelmeRia.Web
{
    public class BlogUi
    {
        public static string GetContent(object input)
        {
            if (input == null || input == DBNull.Value)
                return string.Empty;
            string content = Input.HtmlEncode(input.ToString());
            // Truncation counts characters after encoding, so a 100-character encoded result
            // becomes its first 60 characters plus "...", 63 in all.
            if (content.Length > 60)
                return content.Substring(0, 60) + "...";
            return content;
        }

        public static string GetTitle(object input)
        {
            if (input == null || input == DBNull.Value)
                return "无标题";
            return Input.HtmlEncode(input.ToString());
        }

        public static string GetComments(object blogid, object input)
        {
            int count = Convert.ToInt32(input);
            if (count < 1)
                return "没有评论";
            return "<a href=\"article.aspx?r=" + blogid + "#blog-cmtlist\">" + count + " 条评论</a>";
        }

        public static string GetReads(object blogid, object input)
        {
            int count = Convert.ToInt32(input);
            if (count < 1)
                return "没有阅读";
            return "<a href=\"article.aspx?r=" + blogid + "\">" + count + " 次阅读</a>";
        }
    }
}
