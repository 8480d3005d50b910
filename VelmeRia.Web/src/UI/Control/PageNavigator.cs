/*
 * Builds a list page's pager as one HTML string: first and previous links, a window of up to ten
 * page numbers with the current page as a plain span, next and last links, and a total page count.
 */
namespace VelmeRia.Web.UI.Control
{
    using System.Text;
    using System.Web;
    using VelmeRia.Common;

    /// <summary>
    /// 分页导航
    /// </summary>
    public static class PageNavigator
    {
        /// <summary>
        /// 生成分页 HTML: 首页 上一页 页码 下一页 尾页; 只有一页时为空串
        /// </summary>
        /// <param name="currentPage">当前页 (小于 1 按第 1 页)</param>
        /// <param name="pageCount">总页数</param>
        /// <param name="baseUrl">页面地址, 可带查询串; 页码以 NavigatorParamName.Page 参数附加在后</param>
        public static string Pagination(int currentPage, int pageCount, string baseUrl)
        {
            if (pageCount <= 1)
                return string.Empty;
            if (currentPage < 1)
                currentPage = 1;
            if (currentPage > pageCount)
                currentPage = pageCount;
            // The page parameter is joined with "&" when baseUrl already carries a query string,
            // and with "?" otherwise.
            string url = baseUrl + (baseUrl.IndexOf('?') >= 0 ? "&" : "?") + NavigatorParamName.Page + "=";
            // The window starts four pages before the current page and spans at most ten. With
            // page 7 of 20 it shows 3 to 12. With page 2 it shows 1 to 10. With page 19 of 20 it
            // shows 15 to 20, so only six numbers appear near the end.
            int first = currentPage - 4 < 1 ? 1 : currentPage - 4;
            int last = first + 9 > pageCount ? pageCount : first + 9;

            StringBuilder sb = new StringBuilder("<div class=\"pagination\">");
            if (currentPage > 1)
            {
                Link(sb, url, 1, "首页");
                Link(sb, url, currentPage - 1, "上一页");
            }
            for (int i = first; i <= last; i++)
            {
                if (i == currentPage)
                    sb.Append("<span class=\"current\">" + i + "</span> ");
                else
                    Link(sb, url, i, i.ToString());
            }
            if (currentPage < pageCount)
            {
                Link(sb, url, currentPage + 1, "下一页");
                Link(sb, url, pageCount, "尾页");
            }
            sb.Append("<span class=\"count\">共" + pageCount + "页</span></div>");
            return sb.ToString();
        }

        private static void Link(StringBuilder sb, string url, int page, string text)
        {
            // The href is attribute-encoded, but the link text is inserted as given. Callers pass
            // only numbers and fixed labels.
            sb.Append("<a href=\"" + HttpUtility.HtmlAttributeEncode(url + page) + "\">" + text + "</a> ");
        }
    }
}
