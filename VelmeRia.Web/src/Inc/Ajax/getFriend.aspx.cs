/*
 * Returns an HTML fragment of the current user's friends as clickable entries for choosing a
 * message receiver, written straight to the response. Page_Load turns off caching and calls
 * getFriendList. That method only answers when Action is "Start", and it passes the Name query
 * value to Friend.GetFriends together with UserID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.Inc.Ajax
{
    /// <summary>
    /// 获取好友列表文件
    /// </summary>
    public partial class getFriend : UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            
            getFriendList();
        }
        protected void getFriendList()
        {
            StringBuilder GridRows = new StringBuilder();
            string ActionType = Request.QueryString["Action"];
            string SendType = Request.QueryString["Type"];
            string SelName = Request.QueryString["Name"];

            // For any other Action this method writes nothing and does not call Response.End.
            if (ActionType == "Start")
            {
                Friend bll = new Friend();
                Dictionary<int, string> Lists = bll.GetFriends(this.UserID, SelName);
                int i = 0; string I_Style;
                foreach (KeyValuePair<int, string> list in Lists)
                {
                    I_Style = "";
                    i++;
                    // Every third entry gets the "</ br>" string after its span; for example,
                    // entries 3, 6 and 9 do.
                    if (i % 3 == 0) { I_Style = "</ br>"; }
                    if (SendType != null)
                    {
                        // Only Type "radio" produces entries, so any other or missing Type leaves
                        // the body empty. Clicking an entry copies its name into Txt_Receiver and
                        // its key into Hid_UserID, then closes movie_idwindow. The name is escaped
                        // for backslash and quote inside the script string and then HTML-encoded
                        // for the attribute.
                        if (SendType == "radio")//单选类型-单人发送
                        {
                            GridRows.Append("<span style=\"width:70px;\"><input type=\"checkbox\" value=\"" + list.Key.ToString() + "\" onclick=\"javascript:document.getElementById('Txt_Receiver').value='" + Server.HtmlEncode((list.Value ?? "").Replace("\\", "\\\\").Replace("'", "\\'")) + "';document.getElementById('Hid_UserID').value='" + list.Key.ToString() + "';closediv($('movie_idwindow'));\" />" + Server.HtmlEncode(list.Value) + "</span>" + I_Style);
                        }
                    }
                }
                Response.Write(GridRows.ToString());
                Response.End();
            }
        }
    }
}
