/*
 * Serves Ajax requests for the short comments under one mini-blog entry, picked by the mid query
 * value. Page_Load reads action and does one of three things: writes the comment list with a reply
 * box, saves a comment, or deletes one. It then ends the response, so no page markup follows.
 * GetCommentList and IsOwnComment both read the comment reader for the same mid. Deletion needs
 * the uid value to equal the current user and IsOwnComment to confirm the stored commentator.
 */
using System;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class MiniComment : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string tmpmid = Request.QueryString["mid"];
            string action = Request.QueryString["action"];
            // A missing or empty mid stops here with an error text. A non-numeric mid passes this
            // check and makes the later Convert.ToInt32 calls throw.
            if (tmpmid == null || tmpmid == string.Empty)
            {
                Response.Write("参数错误，加载错误");
                Response.End();
                return;
            }

            // Action names are case-sensitive: only show, Save and Del do anything, and any other
            // value writes nothing before Response.End.
            switch (action)
            {
                case "show":
                    int showMid = Convert.ToInt32(tmpmid);
                    string resultStr1 = GetCommentList(showMid);
                    // The opening ul wraps both the list items and the reply box, and the closing
                    // tag is written at the end of the next string.
                    Response.Write("<ul>\r" + resultStr1 + "\r");
                    // Element ids end with mid, e.g. conent_42 and b_42, so boxes for several
                    // entries can share one page and each button's onclick passes its own mid.
                    Response.Write("<input type=\"text\"  class=\"f-text\" id=\"conent_" + showMid + "\"  size=\"30\" maxlength=\"100\" name=\"conent_"
                        + showMid + "\" /> <input type=\"button\" name=\"b_" + showMid + "\" id=\"b_" + showMid
                        + "\" onclick=\"saveMiniContent('" + showMid + "','1')\" value=\"回复\" class=\"f-button\" /></ul>\r");
                    break;
                case "Save":
                    string mcontect = Request.QueryString["content"];
                    MiniBlog mini = new MiniBlog();
                    mini.SaveMiniComment(Convert.ToInt32(tmpmid), mcontect, UserID, 0);
                    break;
                case "Del":
                    string uid = Request.QueryString["uid"];
                    // Deletion passes two checks: the uid sent by the client must equal the
                    // current user, and IsOwnComment must find comment bid under entry mid with
                    // the current user as commentator.
                    if (uid == UserID.ToString())
                    {
                        int bid = Convert.ToInt32(Request.QueryString["bid"]);
                        MiniBlog mini1 = new MiniBlog();
                        if (IsOwnComment(mini1, Convert.ToInt32(tmpmid), bid))
                        {
                            mini1.DelMiniComent(bid);
                        }
                    }
                    break;
            }
            Response.End();
        }

        protected string GetCommentList(int mID)
        {
            MiniBlog mini = new MiniBlog();
            string str = string.Empty;
            System.Data.IDataReader dr = mini.GetMiniComment(mID);
            while (dr.Read())
            {
                User user = new User();
                UserInfo userinfo = new UserInfo();
                // One user lookup runs per comment row to get the display name shown in the link.
                userinfo = user.GetUserInfo(Convert.ToInt32(dr["Commentator"].ToString()));
                string username = userinfo.Username;
                string strdelete = string.Empty;
                // The delete link is built only for the viewer's own comments; everyone else's
                // rows get an empty strdelete.
                if (UserID.ToString() == dr["Commentator"].ToString())
                {
                    strdelete = "<span class=\"delete\"><a href=\"javascript:void(0);\" onclick=\"delMiniComment('" + dr["Commentator"].ToString() + "','" + dr["ID"].ToString() + "','" + mID + "','1');\">x</a></span>";
                }
                str += "<li><a href=\"/user/Space/?r=" + HttpUtility.HtmlAttributeEncode(dr["Commentator"].ToString()) + "\">" + HttpUtility.HtmlEncode(username) + "</a> " + HttpUtility.HtmlEncode(dr["Content"].ToString()) + " &nbsp;" + strdelete + "</li>\r";
            }
            dr.Close();
            return str;
        }

        private bool IsOwnComment(MiniBlog mini, int mID, int commentID)
        {
            System.Data.IDataReader dr = mini.GetMiniComment(mID);
            try
            {
                while (dr.Read())
                {
                    // IDs are compared as strings, and the first row with a matching ID decides
                    // the result. The finally block closes the reader even on that early return,
                    // and no match gives false.
                    if (dr["ID"].ToString() == commentID.ToString())
                    {
                        return dr["Commentator"].ToString() == UserID.ToString();
                    }
                }
            }
            finally
            {
                dr.Close();
            }
            return false;
        }
    }
}
