/*
 * Builds an HTML fragment about the signed-in member's points and writes it straight to the
 * response. Page_Load opens a point reader for the user and then branches on the "type" query
 * value. With "type", it discards the reader and builds one 16-row page of history, with a pager
 * from ShowPage. Without "type", it builds the balance block and a link that opens the history.
 * sTime and eTime go through JsArg wherever they enter an inline showPointHistory call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.Inc.Ajax
{
    /// <summary>
    /// AJAX fragment showing the member's point balances. When a "type" query value is present, it
    /// shows a paged point history filtered by sTime and eTime instead.
    /// </summary>
    public class showPoint : UserPage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected int UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();

            VelmeRia.BLL.User.User _user = new VelmeRia.BLL.User.User();

            // The reader is opened before the branch, so each branch must close it itself.
            IDataReader _point = _user.GetUserPoint(UserID);//获得积分资料


            string results = string.Empty;


            string sTime = this.Request.QueryString["sTime"];
            string eTime = this.Request.QueryString["eTime"];


            // Only the presence of "type" matters; its value is never read. The null test also
            // lets a missing key through to the else branch.
            if (this.Request.QueryString["type"] != string.Empty && Request.QueryString["type"] != null)
            {
                // Closed at once because this branch never reads the balance row.
                _point.Close();
                string PageIndexValue = this.Request.QueryString["page"];
                int PageIndex = 0;
                // A missing or unparsable page value falls back to page 1.
                if (PageIndexValue == "" || PageIndexValue == null || PageIndexValue == string.Empty)
                {
                    PageIndex = 1;
                }
                else
                {
                    try
                    {
                        // int.Parse throws on text and on values beyond int range, and the catch
                        // maps both to page 1. Zero or negative numbers pass through unchanged;
                        // for example, "0" requests page 0.
                        PageIndex = int.Parse(PageIndexValue);
                    }
                    catch
                    {
                        PageIndex = 1;
                    }
                }

                int Cnt = 0; int pageCount = 0;
                // 16 rows per page. Cnt and pageCount receive the total record and page counts.
                DataTable dtData = _user.SearchPointHistoryPage(UserID, sTime, eTime, PageIndex, 16, out Cnt, out pageCount);//搜索积分信息


                if (dtData != null && dtData.Rows.Count > 0)
                {
                    results += "<ul>";

                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {

                        #region Log

                        string Title = string.Empty;
                        // A UTF value of "0" marks a gain, and any other value marks a deduction.
                        if (dtData.Rows[i]["UTF"].ToString() == "0")
                        {
                            Title = "<span style=\"color:Green;font-size:12px;\">增加</span>";
                        }
                        else
                        {
                            Title = "<span style=\"color:Red;font-size:12px;\">减少</span>";
                        }
                        string Flag = string.Empty;
                        // A DBNull content value is not null, but its ToString is empty, so the
                        // empty-string test is what skips it. The lookup uses "content" while the
                        // read uses "Content"; DataRow column lookup ignores case here.
                        if (dtData.Rows[i]["content"] != null && dtData.Rows[i]["content"].ToString() != string.Empty)
                        {
                            Flag = "【" + dtData.Rows[i]["Content"].ToString() + "】";
                        }
                        // Each row becomes one list item: the gain or loss label, the bracketed
                        // content if any, then Point, GPoint and CreatTime as their ToString text.
                        results += "<li>&bull; " + Title + " " + Flag + "积分:" + dtData.Rows[i]["Point"].ToString() + " | " + VelmeRia.Config.UiConfig.gName + ":" + dtData.Rows[i]["GPoint"].ToString() + " <span>(" + dtData.Rows[i]["CreatTime"].ToString() + ")</span></li>";

                        #endregion 
                    }
                    dtData.Clear();
                    dtData.Dispose();
                }
                else
                {
                    results += "没有记录";
                }
                results += "</ul>";

                // The pager is added even when no rows came back. It uses the totals that the
                // search returned through its out parameters.
                results += "<div>" + ShowPage(PageIndex, Cnt, pageCount, sTime, eTime) + "</div>";
            }
            else
            {
                results = "<div class=\"pointd\">";
                // Balances are shown only if the reader returns a row. The reader is closed in
                // both cases.
                if (_point.Read())
                {
                    results += "<div class=\"pointtitle\">我的" + VelmeRia.Config.UiConfig.SiteName + "账户:</div>";
                    results += "<div class=\"pointitem\">&bull; 积分：<span>" + _point["integral"].ToString() + "</span>  &nbsp;  &nbsp; &bull; " + VelmeRia.Config.UiConfig.gName + "：<span>" + _point["inteyb"].ToString() + "</span></div>";
                    // The history link starts at page 1 and carries the current sTime and eTime.
                    // They pass through JsArg because they sit in a quoted JS string inside an
                    // HTML attribute.
                    results += "<div class=\"pointitem\"><a href=\"javascript://\" onclick=\"javascript:showPointHistory('1','" + JsArg(sTime) + "','" + JsArg(eTime) + "');\">查看记录</a> &nbsp;&nbsp;  <a href=\"/help/?a=point\" target=\"_blank\"><span style=\"color:Red;\">如何获得积分和" + VelmeRia.Config.UiConfig.gName + "</span></a> &nbsp;  &nbsp; <a href=\"/user/Props/Send.aspx\"><span style=\"color:Red;\">充值" + VelmeRia.Config.UiConfig.gName + "</span></a></div>";
                }
                _point.Close();

                results += "</div>";

                //点击查看记录显示记录时所用
                results += "<div></div>";
                //点击提交信息时所用
                results += "<div class=\"pointhisty\" id=\"div_pointhisty\" style=\"display:none\">loading...</div>";
                results += "<div style=\"width:96%;text-align:right;\"><a href=\"javascript:closediv($('point_idwindow'));\">关闭窗口</a></div>";
            }
            // Response.End stops the request here, so no page markup follows the fragment.
            Response.Write(results);
            Response.End();
        }


        private static string JsArg(string value)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value ?? string.Empty).Replace("%", "\\u0025"));
        }

        protected string ShowPage(int page, int Cnt, int pageCount, string sTime, string eTime)
        {
            // Both values are encoded once here and reused by every link below.
            sTime = JsArg(sTime);
            eTime = JsArg(eTime);
            string fenyeStr = "<div style=\"height:10px;clear:both;border-bottom:1px dotted #333333;margin-bottom:5px;\"></div>共" + Cnt.ToString() + "条记录,共" + pageCount.ToString() + "页,当前第" + page.ToString() + "页 <br />";

            fenyeStr += "<a href=\"javascript:showPointHistory('1','" + sTime + "','" + eTime + "');\" title=\"首页\" >首页</a> ";
            // Page 1 or lower shows "previous" as plain text, with no link.
            if (page - 1 < 1)
            {
                fenyeStr = fenyeStr + " 上一页 ";
            }
            else
            {
                fenyeStr += " <a href=\"javascript:showPointHistory('" + (page - 1) + "','" + sTime + "','" + eTime + "');\" title=\"上一页\" >上一页</a> ";
            }

            // Up to 10 page links are shown, starting at the current page. For example, page 3 of
            // 5 gives links 3, 4 and 5.
            for (int i = page; i < page + 10; i++)
            {
                // If page is already past pageCount, the loop adds no numbered links.
                if (i > pageCount)
                {
                    break;
                }
                fenyeStr += "&nbsp;&nbsp;<a href=\"javascript:showPointHistory('" + i + "','" + sTime + "','" + eTime + "');\" title=\"上一页\" >" + i + "</a>&nbsp;";
            }


            // "Next" is plain text only when the current page equals pageCount.
            if (page == pageCount)
            {
                fenyeStr = fenyeStr + " 下一页 ";
            }
            else
            {
                // Any page that is not exactly pageCount still gets a next link. For example, page
                // 7 of 5 links to page 8, and page 1 with pageCount 0 links to page 2.
                fenyeStr += " <a href=\"javascript:showPointHistory('" + (page + 1) + "','" + sTime + "','" + eTime + "');\" title=\"下一页\" >下一页</a> ";
            }
            // The last-page link targets pageCount as given, which is page 0 when there are no
            // records.
            fenyeStr += " <a href=\"javascript:showPointHistory('" + pageCount + "','" + sTime + "','" + eTime + "');\" title=\"尾页\">尾页</a> ";
            return fenyeStr;
        }
    }
}
