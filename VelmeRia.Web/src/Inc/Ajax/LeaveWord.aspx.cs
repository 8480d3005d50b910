/*
 * Serves AJAX posts for a user's message board. A post either deletes one of the logged-in user's
 * own messages or leaves a new message for the board owner, and on success returns the board's
 * HTML fragment rebuilt by getLeaveWord. The board owner comes from the posted "r" field, falling
 * back to the logged-in user, and is stored in myid before either action runs. getLeaveWord reads
 * the owner's inbox rows and renders at most three of them in one of two layouts chosen by a flag.
 * It adds owner-only delete and reply links, plus an input box for other logged-in visitors.
 */
using System;
using System.Data;
using System.Web;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Model;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace VelmeRia.Web.Inc.Ajax
{
    public class LeaveWord : UserPage
    {
        private VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        private VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        /// <summary>
        /// Board owner whose messages are rendered; set on each non-postback load from "r" or from
        /// the current user.
        /// </summary>
        public  int myid = 0;
        private VelmeRia.BLL.User.Album ab = new VelmeRia.BLL.User.Album();
        private VelmeRia.BLL.User.UserIndex uIndex = new VelmeRia.BLL.User.UserIndex();
        private User us = new User();
        private Friend frd = new Friend();
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A non-numeric "r" makes int.Parse throw here, before the try below, so the empty
                // catch does not cover it.
                if (Request.Form["r"] != null && Request.Form["r"].Trim() != string.Empty)
                    myid = int.Parse(Request.Form["r"]);
                else
                    myid = this.UserID;

                // Any exception inside either action, such as a missing or non-numeric ID or
                // IsFriend, is swallowed by the empty catch, and no board HTML is written.
                try
                {
                    string type = Request.Form["Type"];
                    // 删除信息
                    if (type == "DelMsg")
                    {
                        int delId = int.Parse(Request.Form["ID"]);
                        DataTable ownMsgs = sp.getUserInfo(this.UserID, 12);
                        // The delete runs only when the ID is among the rows of the logged-in
                        // user's own inbox (UserID, not myid). DelInfo must also report 1;
                        // otherwise nothing is written.
                        if (ownMsgs != null && ownMsgs.Select("ID = " + delId).Length > 0 && sp.DelInfo(delId, 2) == 1)
                        {
                            // The refreshed board is rendered for myid with the IsFriend and flag
                            // values sent in the same post, so the reply uses the layout the
                            // caller asked for.
                            Response.Write(getLeaveWord(myid, UserID, int.Parse(Request.Form["IsFriend"]), Convert.ToBoolean(Request.Form["flag"])));
                            Response.End();
                        }
                    }
                    // 发送留言并返回留言信息
                    else if (type == "Msg")
                    {
                        // Only IsFriend "2" may post a message; any other value gets the plain
                        // reply "1" instead of board HTML.
                        if (Request.Form["IsFriend"] == "2")
                        {
                            string content = Request.Form["Content"];
                            // A non-empty result from CheckKey is replaced by three asterisks
                            // wherever it occurs in the content. For example, a result "abc" turns
                            // "abc xabc" into "*** x***".
                            string ctw = VelmeRia.Common.Public.CheckKey(content, true);
                            if (ctw != "")
                            {
                                content = content.Replace(ctw, "***");
                            }
                            // LeaveWords stores the message from the logged-in user to myid
                            // together with the client IP; only a result of 1 sends back the
                            // rebuilt board.
                            if (sp.LeaveWords(this.UserID, myid, content, VelmeRia.Common.Public.GetClientIP()) == 1)
                            {
                                Response.Write(getLeaveWord(myid, UserID, int.Parse(Request.Form["IsFriend"]), Convert.ToBoolean(Request.Form["flag"])));
                                Response.End();
                            }
                        }
                        else
                        {
                            Response.Write("1");
                            Response.End();
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 获取留言信息
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="loginUser"></param>
        /// <param name="IsFriend"></param>
        /// <param name="bl"></param>
        /// <returns></returns>
        public string getLeaveWord(int userid, int loginUser, int IsFriend, bool bl)
        {
            // str collects the message list, str2 the header used by the wall layout, and str3 the
            // count shown in that header. str3 keeps its default text when the inbox is null or
            // empty.
            string str = "";
            string str2 = "";
            string str3 = "没有留言";
            DataTable dtable = sp.getUserInfo(userid, 12);//收件箱
            string outputName = string.Empty;//页面名
            // An anonymous viewer (loginUser 0) gets links to DefaultSpace.aspx; for a logged-in
            // viewer outputName stays empty, so links point at /user/space/?r=<sender>.
            if (loginUser == 0)
            {
                outputName = "DefaultSpace.aspx";

            }

            if (dtable != null)
            {
                if (dtable.Rows.Count > 0)
                {
                    str3 = dtable.Rows.Count.ToString();
                    int num = dtable.Rows.Count;
                    // Only the first three rows are rendered while str3 keeps the full count. For
                    // example, 7 rows give str3 "7" and three list items.
                    if (num > 3)
                    {
                        num = 3;
                    }
                    // bl true builds the compact ul layout, with the input box appended after it;
                    // false builds the ol wall layout wrapped in a header and section.
                    if (bl)
                    {
                        str = "<ul class=\"leave_content\">";
                        for (int i = 0; i < num; i++)
                        {
                            // 头像、用户名
                            str = str + "<li><div class=\"leaveimg\"><a href=\"/user/space/"+ outputName +"?r=" + dtable.Rows[i]["Sender"].ToString() + "\"><img src=\"" + base.GetHeadImage(int.Parse(dtable.Rows[i]["Sender"].ToString())) + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(dtable.Rows[i]["UserName"].ToString()) + "\" width=\"48px;\" heigth=\"48px;\" ></a></div>";//获取头像
                            // 删除、留言时间
                            str = str + "<div class=\"leaveword\"><p class=\"leaver\">";
                            // Delete and reply links appear only when the viewer owns the board.
                            // The delete call hands the message ID, the viewer and IsFriend to the
                            // client-side DelMsg.
                            if (userid == loginUser)
                            {
                                str = str + "<a class=\"closer\" href=\"javascript:DelMsg(" + dtable.Rows[i]["ID"].ToString() + "," + loginUser + "," + IsFriend + ");\"><img src=\"/logs/space/template/images/closer.gif\" /></a>";
                            }
                            str = str + "<a href=\"/user/space/" + outputName + "?r=" + dtable.Rows[i]["Sender"].ToString() + "\">" + HttpUtility.HtmlEncode(dtable.Rows[i]["UserName"].ToString()) + "</a> (" + HttpUtility.HtmlEncode(dtable.Rows[i]["Province"].ToString()) + ")<span class=\"time\"> " + VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(dtable.Rows[i]["PostTime"].ToString())) + "</span>";
                            // 回复、对话录
                            if (userid == loginUser)
                            {
                                str = str + " <a href=\"/user/leaveword/dialog.aspx?r1=" + userid + "&r2=" + dtable.Rows[i]["Sender"].ToString() + "\">回复</a><span>-</span>";
                            }
                            str = str + " <a href=\"/user/leaveword/dialog.aspx?r1=" + userid + "&r2=" + dtable.Rows[i]["Sender"].ToString() + "\">对话录</a></p>";
                            //留名内容
                            if (dtable.Rows[i]["Content"].ToString().Length > 20)
                            {
                                // Content longer than 20 characters is cut to its first 20 by
                                // overwriting the row's value, which is then HTML-encoded for
                                // output.
                                dtable.Rows[i]["Content"] = dtable.Rows[i]["Content"].ToString().Substring(0, 20);
                            }
                            str = str + "<p class=\"leavetext\">" + HttpUtility.HtmlEncode(dtable.Rows[i]["Content"].ToString()) + "</p></div><div class=\"myclear\"></div></li>";
                        }
                        str = str + "</ul>";
                    }
                    else
                    {
                        str = "<ol id=\"wall-list\">";
                        for (int i = 0; i < num; i++)
                        {
                            // 头像、用户名
                            str = str + "<li><div class=\"post\"><p class=\"image\"><a href=\"/user/space/" + outputName + "?r=" + dtable.Rows[i]["Sender"].ToString() + "\"><img src=\"" + base.GetHeadImage(int.Parse(dtable.Rows[i]["Sender"].ToString())) + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(dtable.Rows[i]["UserName"].ToString()) + "\" height=\"50px;\" width=\"50px;\" /></a></p>";//获取头像
                            str = str + "<div class=\"info\"><span class=\"author\"><a href=\"/user/space/" + outputName + "?r=" + dtable.Rows[i]["Sender"].ToString() + "\">" + HttpUtility.HtmlEncode(dtable.Rows[i]["UserName"].ToString()) + "</a> (" + HttpUtility.HtmlEncode(dtable.Rows[i]["Province"].ToString()) + ")</span>";
                            // 删除、留言时间
                            str = str + "<span class=\"time\"> " + VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(dtable.Rows[i]["PostTime"].ToString())) + "</span>";
                            // 回复、对话录
                            str = str + "<span class=\"actions\">";
                            if (userid == loginUser)
                            {
                                str = str + "<a href=\"/user/leaveword/dialog.aspx?r1=" + userid + "&r2=" + dtable.Rows[i]["Sender"].ToString() + "\">回复</a><span class=\"pipe\">-</span>";
                            }
                            str = str + "<a href=\"/user/leaveword/dialog.aspx?r1=" + userid + "&r2=" + dtable.Rows[i]["Sender"].ToString() + "\">对话录</a></span>";
                            if (userid == loginUser)
                            {
                                str = str + "<span class=\"delete\"><a class=\"delete w-del\" href=\"javascript:DelMsg(" + dtable.Rows[i]["ID"].ToString() + "," + loginUser + "," + IsFriend + ");\">删除</a></span>";
                            }

                            //留名内容
                            if (dtable.Rows[i]["Content"].ToString().Length > 20)
                            {
                                dtable.Rows[i]["Content"] = dtable.Rows[i]["Content"].ToString().Substring(0, 20);
                            }
                            str = str + "</div><div class=\"content\">" + HttpUtility.HtmlEncode(dtable.Rows[i]["Content"].ToString()) + "</div></div></li>";
                        }
                        str = str + "</ol>";
                    }
                }
            }
            if (!bl)
            {
                str2 = "<h3>留言板</h3><div class=\"sect-brief\"><p>" + str3 + "条留言</p><p class=\"see_all\"><a href=\"/user/leaveword/board.aspx?r=" + userid + "\">所有留言</a></p></div>";
                str2 = str2 + "<div class=\"sect-content\">";
                // The post form is shown only to a logged-in visitor on someone else's board; the
                // owner and anonymous viewers get none.
                if (userid != loginUser && loginUser != 0)
                {
                    str2 += "<div class=\"pf-wall-post\"><form action=\"/wall?a=create&r=187803\" method=\"post\" id=\"wall-form\">";
                    str2 += "<textarea name=\"txtContent\" rows=\"5\" cols=\"60\" maxlength=\"200\" id=\"txtContent\" class=\"f-text\"></textarea>";
                    str2 += "<div class=\"pf-wall-act\"><input type=\"button\" class=\"f-button\" value=\"留言\"  onclick=\"AddMsg();\"/></div></form></div>";
                }
                // The header goes before the list, and the section div opened in str2 is closed
                // after it.
                str = str2 + str + "</div>";
            }
            else
            {
                // 留言输入框
                if (userid != loginUser && loginUser != 0)
                {
                    // Same visitor-only condition as the wall layout; AddMsg receives the board
                    // owner and IsFriend.
                    str = str + "<p><textarea name=\"textarea\" cols=\"\" rows=\"\" id=\"txtContent\" class=\"leavebox\"></textarea></p>";
                    str = str + "<p class=\"send bottom_p\"><input name=\"\" type=\"button\" class=\"btn\" value=\"留言\" onclick=\"javascript:AddMsg(" + userid + "," + IsFriend + ");\" /> (每条最多<span> 200 </span>字)</p>";
                }
                
            }
            return str;
        }
    }
}
