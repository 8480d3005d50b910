/*
 * Handles AJAX requests for comments. When an action parameter is present, it either deletes a
 * comment or adds one and writes "Success" or "Error". Without an action and with type "mini", it
 * returns an HTML fragment: the existing comment list followed by a reply text box and button.
 * showMiniList reads the comments through the shared Comment object, looks up each commentator's
 * user name, and adds a delete link only to the current user's own comments. JsAttr encodes values
 * that end up inside JavaScript strings in HTML attributes, and each branch that writes output
 * ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
namespace VelmeRia.Web.Inc.Ajax
{
    public class CommentIndex : UserPage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;

        /// <summary>
        /// Shared by Page_Load and showMiniList for all comment reads and writes.
        /// </summary>
        Comment Commd = new Comment();
        public CommentIndex()
        {
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Request.QueryString["type"];
            string ID = Request.QueryString["id"];
            string cID = Request.QueryString["cid"];
            string ac = Request.QueryString["action"];
            string Str = string.Empty;
            // Any non-empty action selects the write path, but only "del" and "add" do anything;
            // any other action writes nothing here.
            if (ac != string.Empty && ac != null)
            {
                if (ac == "del")
                {
                    // The current user's id goes along with the comment id and type. The result is
                    // not checked, and nothing is written back.
                    Commd.DelComment(this.UserID, Convert.ToInt32(ID), Type);
                }
                else if (ac == "add")
                {
                    int UserID = this.UserID;
                    int articleid = Convert.ToInt32(ID);
                    // Both content and commentid must be present, because ToString is called on
                    // them directly. The content is run through Input.ForTXT before it is stored,
                    // and commentid is the id of the comment being replied to.
                    string content = Input.ForTXT(Request.QueryString["content"].ToString());
                    int reID = Convert.ToInt32(Request.QueryString["commentid"].ToString());
                    // A return above zero counts as success. Zero or a negative value writes
                    // "Error".
                    if (Commd.AddComment(UserID, Type, articleid, content, reID) > 0)
                    {
                        Response.Write("Success");
                        // Ending the response here means the client receives only the single word,
                        // not the page markup.
                        Response.End();
                    }
                    else
                    {
                        Response.Write("Error");
                        Response.End();
                    }
                }
            }
            else
            {
                if (Type == "mini")
                {
                    Str += showMiniList(Convert.ToInt32(ID), Type, cID);
                    // The same ID is encoded two ways: HtmlAttributeEncode for plain attribute
                    // values, and JsAttr where it sits inside the quoted arguments of the onclick
                    // script.
                    string attrID = HttpUtility.HtmlAttributeEncode(ID);
                    string jsID = JsAttr(ID);
                    string jsCID = JsAttr(cID);
                    // The text box id "submitMiniBlogSend_" + ID is passed to saveDataComment
                    // again so the client script can find the box. The user id is an int and is
                    // inserted without encoding.
                    Str = Str + "<input type=\"text\" name=\"submitMiniBlogSend_" + attrID + "\"  class=\"f-text\"" +
                        "maxlength=\"100\"   size=\"35\"   id=\"submitMiniBlogSend_" + attrID + "\"  /> " +
                        "<input onclick=\"saveDataComment('" + this.UserID + "','mini','" + jsID + "','submitMiniBlogSend_" + jsID + "','0','1','mini_" + jsCID + "')\"" +
                        " type=\"button\"  class=\"f-button\" name=\"rebutton\" id=\"rebutton\" value=\"回复\" />";
                }
                Response.Write(Str);
                Response.End();
            }
        }

        /// <summary>
        /// The value is JavaScript-escaped first and HTML-attribute-encoded second. The browser
        /// undoes the attribute encoding before running the script, so the string stays intact.
        /// Example: a"b becomes a\"b, then a\&amp;quot;b in the markup, is read back as a\"b, and
        /// the script sees a"b.
        /// </summary>
        private static string JsAttr(string value)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
        }

        /// <summary>
        /// Concatenates one line of HTML per row returned by GetCommentList. Cid only names the
        /// container passed to the delete script, and an empty result gives an empty string.
        /// </summary>
        public string showMiniList(int Id, string GType, string Cid)
        {
            string Str = string.Empty;
            string jsCid = JsAttr(Cid);
            System.Data.IDataReader reader = Commd.GetCommentList(Id, GType);
            while (reader.Read())
            {
                VelmeRia.BLL.User.User buser = new VelmeRia.BLL.User.User();
                VelmeRia.Model.UserInfo user = new VelmeRia.Model.UserInfo();
                // Each comment row triggers its own user lookup to get the display name.
                user = buser.GetUserInfo(Convert.ToInt32(reader["Commentator"].ToString()));
                string cName = user.Username;
                string deString = string.Empty;
                // The commentator and the current user are compared as strings, so the delete link
                // appears only on the viewer's own comments.
                if (reader["Commentator"].ToString() == this.UserID.ToString())
                {
                    // deleteComment receives the commentator, "mini", the comment id, the
                    // container id "mini_" + cid, the MiniBlogID and the cid, in that order.
                    deString = "<span class=\"delete\"><a href=\"javascript:void(0);\" class=\"m-del\" title=\"删除\" onclick=\""
                        + "deleteComment('" + reader["Commentator"].ToString() + "','mini','" + reader["ID"].ToString() + "','mini_" + jsCid + "','" + reader["MiniBlogID"].ToString() + "','" + jsCid + "');\">x</a>";
                }
                // Each line shows an icon, a link to the commentator's space, the content, the
                // optional delete link, and the post time formatted by getTimeSpan.
                Str = Str + " <img src=\"/images/comments.gif\" /> <a href=\"/user/Space/?r=" + reader["Commentator"].ToString() + "\">"
                    + cName + "</a> <span style=\"color:#666666;\">" + reader["Content"].ToString() + " " + deString + " &nbsp; "
                    + Common.Public.getTimeSpan(Convert.ToDateTime(reader["PostTime"].ToString())) + "</span><br />";
            }
            // The reader is closed once all rows are consumed and before the HTML is returned.
            reader.Close();
            return Str;
        }
    }
}
