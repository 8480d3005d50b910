/*
 * Finds which of a Gtalk user's contacts are members here and lists them with actions. On first
 * load it connects with the posted login, with @gmail.com appended, and the posted password. The
 * returned contacts are turned into a comma-separated list of quoted strings for
 * Friend.FindFriend, and the match count is shown. Each matching user is rendered as HTML, with
 * links that depend on the viewer's relation to that user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using VelmeRia.Web.UI;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Text;
using System.Data;

namespace VelmeRia.Web.user.friend
{
    public class findgtalk : VelmeRia.Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal GtalkCnt;
        protected System.Web.UI.HtmlControls.HtmlGenericControl GtalkResult;

        private Friend frd = new Friend();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                FindData();
            }
        }

        protected void FindData()
        {
            string loginid = Request.Form["login"];
            string password = Request.Form["password"];
            // An empty or missing login goes to PageError before any connection is tried.
            if (loginid == null || loginid.ToString() == "")
            {
                PageError("Gtalk帐号不能为空!", "finder.aspx");
            }
            VelmeRia.Common.Gtalk gtalk = new VelmeRia.Common.Gtalk();
            int Flag = gtalk.Connect(loginid + "@gmail.com", password);
            // A Connect result of 1 is treated as a failed login; any other value goes on to read
            // the contacts.
            if (Flag == 1)
            {
                PageError("帐号或密码错误，请重新再试!", "finder.aspx");
            }
            string str = "";
            List<string> linkmans = gtalk.Linkmans;
            foreach (string s in linkmans)
            {
                // Each contact is wrapped in single quotes with inner quotes doubled, and a null
                // becomes empty; for example, contacts a and o'b give 'a','o''b' once the trailing
                // comma is trimmed.
                str = str + "'" + (s == null ? "" : s.Replace("'", "''")) + "',";
            }
            str = str.TrimEnd(',');
            DataTable dt = frd.FindFriend(str);
            GtalkCnt.Text = dt.Rows.Count.ToString();
            BindList(dt);
        }
        protected void BindList(DataTable dt)
        {
            StringBuilder strb = new StringBuilder();
            int i;
            foreach (DataRow dr in dt.Rows)
            {
                // The UserID value is unboxed directly as int, so the column must hold an int.
                i = (int)dr["UserID"];
                string fp = GetSmallHeadPic(dr["FilePath"], 2, i);
                strb.Append("<li>\r\n<div class=\"people\">\r\n");
                strb.Append("<p class=\"image\"><a href=\"/user/space/?r=" + i + "\">");
                // User names are HTML-encoded in the markup, and where they go into JavaScript
                // calls they are passed through findmsn.JsStringContent.
                strb.Append("<img src=\"" + fp + "\" alt=\"" + HttpUtility.HtmlEncode(Convert.ToString(dr["UserName"])) + "\" /></a></p>\r\n");
                strb.Append("<table class=\"info\">\r\n<caption>\r\n");
                strb.Append("<a href=\"/user/space/?r=" + i + "\">" + HttpUtility.HtmlEncode(Convert.ToString(dr["UserName"])) + "</a> <span class=\"network\">(" + dr["name"] + ")</span></caption>\r\n");

                strb.Append("</table>\r\n");
                strb.Append("<ul class=\"actions\">");
                // The viewer's own entry gets only the friend-list link; the message, greeting and
                // relation actions are skipped.
                if (i != UserID)
                {
                    strb.Append("<li><a href=\"../letter/writeletter.aspx?userid=" + dr["UserID"] + "\">发送私信</a></li>\r\n");

                }
                if (i != UserID)
                {
                    strb.Append("<li><a href=\"javascript:Greet('" + i + "','" + findmsn.JsStringContent(dr["UserName"]) + "','" + fp + "');\" class=\"complexlink poke-send\">打招呼</a></li>\r\n");
                }
                strb.Append("<li><a href=\"list.aspx?r=" + i + "\">查看好友</a></li>\r\n");

                if (i != UserID)
                {
                    // GetRelation is called once for each listed user. 0 renders an add-friend
                    // link whose li id is passed to the script, 3 renders a waiting note, 4 links
                    // to the friend-request page, and any other value renders nothing.
                    int relation = frd.GetRelation(UserID, i);
                    if (relation == 0)
                    {
                        strb.Append("<li id=\"li_req_" + i + "\"><a href=\"javascript:AddFriend(" + i + ",'" + findmsn.JsStringContent(dr["UserName"]) + "','" + fp + "','li_req_" + i + "');\" class=\"complexlink friend-add\">加为好友</a></li>\r\n");

                    }
                    else if (relation == 3)
                    {
                        strb.Append("<li>等待好友验证</li>");
                    }
                    else if (relation == 4)
                    {
                        strb.Append("<li><a href=\"/user/friend/frdconfirm.aspx\" class=\"complexlink friend-add\">处理好友请求</a></li>");
                    }
                }
                strb.Append("</ul>\r\n</div>\r\n</li>\r\n");
            }
            // All entries are written in one assignment after the loop; an empty result table
            // leaves the area empty.
            GtalkResult.InnerHtml = strb.ToString();
        }

    }
}
