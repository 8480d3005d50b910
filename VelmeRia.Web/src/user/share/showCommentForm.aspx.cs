/*
 * Answers AJAX requests about share comments by writing raw HTML or text and ending the response.
 * A non-empty sh returns the comment table for Id. Otherwise action Post saves a comment and
 * returns the refreshed table, action Del deletes one, and no action returns the textarea and
 * buttons of an empty comment form. showCommentList builds the table row by row through
 * GetUserName and GetUserArea, each of which loads the poster's user record again for every
 * comment.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Manage;

namespace VelmeRia.Web.user.share
{
    public class showCommentForm : Web.UI.Page.UserPage
    {
        protected HtmlTitle pagetitle;

        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            string ID = Request.QueryString["Id"];
            string InnId = Request.QueryString["InnId"];
            string sh = Request.QueryString["sh"];

            if (sh != null && sh != string.Empty)
            {
                // Convert.ToInt32 turns a missing Id into 0, while int.Parse in the Post and Del
                // branches throws on it.
                showCommentList(Convert.ToInt32(ID));
            }
            else
            {
                if (action != null && action != string.Empty)
                {

                    VelmeRia.BLL.User.Share share = new VelmeRia.BLL.User.Share();

                    if (action == "Post")
                    {
                        string ContentDesc = (string)Request.QueryString["ContentDesc"];
                        string key = VelmeRia.Common.Public.CheckKey(ContentDesc, true);
                        if (key != "")
                        {
                            // Because the text itself is the search string, a match makes the
                            // whole comment ***.
                            ContentDesc = ContentDesc.Replace(ContentDesc, "***");
                        }


                        share.PostComment(int.Parse(ID), UserID, ContentDesc, 0);

                        showCommentList(Convert.ToInt32(ID));
                    }
                    else if (action == "Del")
                    {
                        VelmeRia.BLL.User.Share share1 = new VelmeRia.BLL.User.Share();
                        // The viewer's UserID is passed along with the comment id; the
                        // confirmation text is written whatever DelComment does.
                        share1.DelComment(int.Parse(ID), UserID);
                        Response.Write("删除成功");
                        Response.End();
                    }
                }
                else
                {

                    string temp = string.Empty;
                    // Encoded for a JavaScript string first and for HTML second, because the id
                    // ends up as a quoted script argument inside an onclick attribute as well as
                    // in name and id attributes.
                    ID = HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(ID));
      temp = temp + "<textarea name=\"showContent" + ID + "\" id=\"showContent" + ID + "\" style=\"width:90%;\" rows=\"5\" class=\"f-text\"></textarea>" + "\r";
      temp = temp + "<br /><input  class=\"f-button\" type=\"button\" onclick=\"javascript:postComment('" + ID + "');\" name=\"Button_" + ID + "\" id=\"Button_" + ID + "\" value=\"提交\" />" + " <input  class=\"f-button\" type=\"button\" onclick=\"javascript:closeComment('" + ID + "');\" name=\"close_" + ID + "\" id=\"close_" + ID + "\" value=\"关闭\" />\r";
      Response.Write(temp);
      Response.End();
                }
            }
        }


        protected void showCommentList(int ID)
        {

            string showli = string.Empty;
            VelmeRia.BLL.User.Share BLL = new VelmeRia.BLL.User.Share();
            IDataReader dr = BLL.ShareCommentList(ID);

            while (dr.Read())
            {
                showli += "<tr><td style=\"width:56px;\" valign=\"top\"><a href=\"/user/Space/?r=" + dr["UserID"].ToString() + "\"><img src=\"" + GetHeadImage(Convert.ToInt32(dr["UserID"].ToString())) + "\" style=\"width:48px;height:48px;\" /></a></td>" + "\r";
                showli = showli + "<td valign=\"top\">" + "\r";
                string dels = string.Empty;
                // Only the comment's own author gets a delete link, which passes the comment id
                // and the share id to DelShareCommtent.
                if (UserID == int.Parse(dr["UserID"].ToString()))
                {
                    dels = "<div style=\"text-align:right;\"><span class=\"delete\"><a href=\"javascript:void(0);\" onclick=\"DelShareCommtent('" + dr["ID"].ToString() + "','" + ID + "');\" class=\"brdpst-del\">删除</a></span></div>";
                }
                string dates = string.Empty;
                // The relative time is shown only when PostTime parses as a date; otherwise that
                // span stays empty.
                if (Input.IsDate(dr["PostTime"].ToString()))
                {
                    DateTime d = DateTime.Parse(dr["PostTime"].ToString());
                    dates = VelmeRia.Common.Public.getTimeSpan(d);
                }
                showli = showli + "<div style=\"padding:4px;background-color:#eeeeee;border-top:1px solid #0099CC;border-bottom:1px solid #E4E4E4;\"><table width=\"100%\"><tr><td width=\"85%\"><a href=\"/user/Space/?r=" + dr["UserID"].ToString() + "\">" + GetUserName(dr["UserID"].ToString()) + "</a> <span style=\"color:#272727;\">(" + GetUserArea(dr["UserID"].ToString()) + ")</span> <span style=\"color:#999999;\">" + dates + "</span></td><td width=\"15%\">" + dels + "</td></tr></table></div>" + "\r";
                // Comment content is HTML-encoded; the user name and area are inserted as
                // returned.
                showli = showli + "<div style=\"padding:5px 0px 12px 3px;\">" + HttpUtility.HtmlEncode(dr["Content"].ToString()) + "</div>" + "\r";
                showli = showli + "</td>" + "\r";
                showli = showli + "</tr>" + "\r";
            }
            dr.Close();
            // Every "??" in the assembled HTML becomes the full-width "？？" before the table is
            // written out.
            Response.Write("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style=\"width:99%;\">" + showli.Replace("??", "？？") + "</table>");
            Response.End();
        }



        protected string GetUserName(string userid)
        {
            VelmeRia.BLL.User.User BLL = new VelmeRia.BLL.User.User();
            UserInfo mod = new UserInfo();
            mod = BLL.GetUserInfo(Convert.ToInt32(userid));
            string name = mod.Username;
            return name;
        }

        protected string GetUserArea(string userid)
        {
            VelmeRia.BLL.User.User BLL = new VelmeRia.BLL.User.User();
            UserInfo mod = new UserInfo();
            mod = BLL.GetUserInfo(Convert.ToInt32(userid));
            int p = mod.Province;
            VelmeRia.BLL.User.Dict dict = new VelmeRia.BLL.User.Dict();
            return dict.GetAreaName(p);
        }

        protected string GetUserHeadPic(string userid)
        {
            VelmeRia.BLL.User.User BLL = new VelmeRia.BLL.User.User();
            UserInfo mod = new UserInfo();
            mod = BLL.GetUserInfo(Convert.ToInt32(userid));
            // Returns an img tag for the portrait path with a leading slash, followed by a closing
            // </a>, so it must be placed after an opening anchor.
            return "<img src=\"/" + mod.PortraitDir + "\" alt=\"" + mod.Username + "\" style=\"width:48px;height:48px;\" /></a>";
        }
    }
}
