/*
 * Friend finder that signs in with a posted login and password through MSNConnection, matches the
 * returned contacts against site users with Friend.FindFriend, and lists each match with links.
 * FindData runs only on a non-postback request. It turns the contact keys into a quoted,
 * comma-separated list, shows the match count in MsnCnt and hands the table to BindList, which
 * builds the HTML into MsnResult. JsStringContent escapes the values placed inside the list's
 * javascript: links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using System.Collections.Generic;
using System.Text;

namespace VelmeRia.Web.user.friend
{
    public partial class findmsn : VelmeRia.Web.UI.Page.UserPage
    {
        Friend frd = new Friend();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack) FindData();
        }

        protected void FindData()
        {
            string login = Request.Form["login"];
            string pass = Request.Form["password"];
            if (login == null || login.ToString() == "") PageError("MSN帐号不能为空!", "finder.aspx");

            MSNConnection msn = new MSNConnection();
            // Connect returns 1 for bad credentials, 401 for an unknown error and 0 for success;
            // any other code leaves the page without results.
            switch (msn.Connect(login,pass))
            {
                case 1: PageError("MSN帐号或密码错误!请重新再试", "finder.aspx");break;
                case 401: PageError("未知错误!请重新再试", "finder.aspx"); break;
                case 0:
                    string msns = "";
                    Dictionary<string, string> linkers = msn.Linkmans;

                    foreach (KeyValuePair<string, string> linker in linkers)
                    {
                        // Each key is wrapped in single quotes with inner quotes doubled, so keys
                        // ab and o'c become 'ab','o''c' once the trailing comma is trimmed; no
                        // contacts give an empty string.
                        msns += "'" + linker.Key.ToString().Replace("'", "''") + "',";
                    }
                    msns = msns.TrimEnd(',');

                    DataTable dt = frd.FindFriend(msns);
                 
                    MsnCnt.Text = dt.Rows.Count.ToString();
                    BindList(dt);
                    break;
            }
        }

        protected void BindList(DataTable dt)
        {
            string showresult = "";
            foreach (DataRow row in dt.Rows)
            {
                // The cast requires an int UserID column; any other type throws.
                int uid = (int)row["UserID"];
                string filepath = GetSmallHeadPic(row["FilePath"],2, uid);
                string userNameHtml = HttpUtility.HtmlEncode(Convert.ToString(row["UserName"]));
                string userNameJs = JsStringContent(row["UserName"]);
                string filepathJs = JsStringContent(filepath);
                showresult += "<li>" +
                "\r\n<div class=\"people\">" +
                "\r\n<p class=\"image\"><a href=\"/user/space/?r=" + uid + "\">" +
                "<img src=\"" + filepath + "\" alt=\"" + userNameHtml + "\" /></a></p>" +
                "\r\n";
                showresult += "<table class=\"info\">" +
                "\r\n<caption>" +
                "\r\n<a href=\"/user/space/?r=" + uid + "\">" + userNameHtml + "</a> <span class=\"network\">(" + HttpUtility.HtmlEncode(Convert.ToString(row["name"])) + ")</span></caption>" +
                "\r\n";

                showresult += "</table>" +
                "\r\n";

                // Letter, greeting and add-friend items are offered only for other users, while
                // the friends-list link is always shown.
                showresult += "<ul class=\"actions\">";

                //发送私信
                if (uid != UserID)
                    showresult += "<li><a href=\"../letter/writeletter.aspx?userid=" + row["UserID"] + "\">发送私信</a></li>" +
                    "\r\n";

                //打招呼
                if (uid != UserID)
                    showresult += "<li><a href=\"javascript:Greet('" + uid + "','" + userNameJs + "','" + filepathJs + "');\" class=\"complexlink poke-send\">打招呼</a></li>" +
                    "\r\n";

                //查看他（她）的好友
                showresult += "<li><a href=\"list.aspx?r=" + uid + "\">查看好友</a></li>" +
                "\r\n";

                //加为好友
                if (uid != UserID)
                {
                    //0 为加
                    //1 为好友
                    //3 等待验证
                    //4 需要处理
                    int relation = frd.GetRelation(UserID, uid);
                    // GetRelation is called once per listed user, and relation 1 or any value
                    // other than 0, 3 or 4 adds no item.
                    if (relation == 0)
                    {
                        showresult += "<li id=\"li_req_" + uid + "\"><a href=\"javascript:AddFriend(" + uid + ",'" + userNameJs + "','" + filepathJs + "','li_req_" + uid + "');\" class=\"complexlink friend-add\">加为好友</a></li>" +
                        "\r\n";
                    }
                    else if (relation == 3)
                    {
                        showresult += "<li>等待好友验证</li>";
                    }
                    else if (relation == 4)
                    {
                        showresult += "<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>";
                    }
                }

                showresult += "</ul>" +
"\r\n</div>" +
"\r\n</li>" +
"\r\n";
            }
            MsnResult.InnerHtml = showresult;
        }

        internal static string JsStringContent(object value)
        {
            string s = Convert.ToString(value);
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }
    }
}
