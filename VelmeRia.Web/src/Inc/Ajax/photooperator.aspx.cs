/*
 * Serves the photo album's Ajax calls: Page_Load lowercases the "action" query value and runs one
 * handler, and an unknown action writes nothing. The handlers delete photos, tag people on a photo
 * region, and post, reply to, list and delete comments, mostly answering with JavaScript snippets
 * or HTML fragments. quanquanBox renders a form whose hidden fields carry the region back to the
 * "quan" action handled by Quanren. CommentList nests a script tag per comment that calls itself
 * again, so reply threads load level by level.
 */
using System;
using System.Text;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Linq;
using System.Collections.Generic;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class PhotoOperator : UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            // Lowercasing makes the match case-insensitive, e.g. "CommentAdd" and "commentadd"
            // both reach CommentAdd.
            switch (action.ToLower())
            {
                case "del":
                    Delete();
                    break;
                case "quan":
                    Quanren();
                    break;
                case "quanquanbox":
                    quanquanBox();
                    break;
                case "plsodel":
                    plsoDel();
                    break;
                case "commentadd":
                    CommentAdd();
                    break;
                case "recomment":
                    ReComment();
                    break;
                case "delcomment":
                    DelComment();
                    break;
                case "commentlist":
                    CommentList();
                    break;
            }

        }

        /// <summary>
        /// Deletes the photo named by query "r"; admins delete by id alone, others also pass their
        /// own UserID. Output is written only on failure, so success returns an empty body.
        /// </summary>
        protected void Delete()
        {
            string PhotoID = Input.Filter(Request.QueryString["r"]);
            Photo bll = new Photo();
            // The admin branch uses the id read back from this record rather than the raw query
            // value.
            PhotoInfo photoInfo = bll.Info(Convert.ToInt32(PhotoID));
            int Result = 0;

            if (IsAdmin())
            {
                Result = bll.Del(photoInfo.PhotoID);
            }
            else
            {
                Result = bll.Del(Convert.ToInt32(PhotoID), UserID);
            }
            
             

            // Any result other than exactly 1 is treated as failure and answered with an alert
            // script.
            if (Result != 1)
            {
                Response.Write("alert('删除失败');");
                return;
            }
        }

        /// <summary>
        /// Saves one person tag on a photo rectangle from the query values the quanquanBox form
        /// sends, then writes either an error message or the value returned by Add, as text.
        /// </summary>
        protected void Quanren()
        {
            string PhotoID = Input.Filter(Request.QueryString["r"]);
            string PosX = Input.Filter(Request.QueryString["x"]);
            string PosY = Input.Filter(Request.QueryString["y"]);
            string PosW = Input.Filter(Request.QueryString["w"]);
            string PosH = Input.Filter(Request.QueryString["h"]);
            string UserID = Input.Filter(Request.QueryString["u"]);
            string FriendID = Input.Filter(Request.QueryString["n"]);
            // "1" acts as the all-clear marker; any other value skips the insert and is written
            // back as the response.
            string strResult = "1";


            if (string.IsNullOrEmpty(PhotoID))
            {
                strResult = "提交的参数不正确";
            }

            // The local UserID shadows the page property; it is defaulted here, but the stored
            // model takes this.UserID, the signed-in user.
            if (string.IsNullOrEmpty(UserID))
            {
                UserID = this.UserID + "";
            }

            // An empty "n" means tagging oneself: FriendID falls back to the signed-in user's id.
            if (string.IsNullOrEmpty(FriendID))
            {
                FriendID = this.UserID + "";
            }


            if (strResult == "1")
            {
                PhotoLassoInfo model = new PhotoLassoInfo();
                model.Description = "";
                model.FriendID = Convert.ToInt32(FriendID);
                model.IsLock = EnumIsLock.Normal;
                model.PhotoID = Convert.ToInt32(PhotoID);
                model.PostIP = Public.GetClientIP();
                model.PostTime = DateTime.Now;
                // Convert.ToInt32 gives 0 for a missing value and throws FormatException on
                // non-numeric text, so absent coordinates are stored as 0.
                model.PosX = Convert.ToInt32(PosX);
                model.PosY = Convert.ToInt32(PosY);
                model.PosW = Convert.ToInt32(PosW);
                model.PosH = Convert.ToInt32(PosH);
                model.UserID = this.UserID;
                PhotoLasso bll = new PhotoLasso();
                strResult = bll.Add(model) + "";
            }
            Response.Write(strResult);
        }

        /// <summary>
        /// Appends one selectable row: a checkbox whose key attribute holds the user id and whose
        /// value and label hold the name, all HTML-encoded, with inline hover colouring.
        /// </summary>
        protected void sdiv(ref StringBuilder sb, string kkey, string kvalue)
        {
            string star = "<div style=\"text-align:left;height:20px;background-color:#ffffff;\" onmouseover=\"this.style.backgroundColor='#dddddd';\" onmouseout=\"this.style.backgroundColor='#ffffff';\">";
            string end = "</div>";
            sb.Append(star + "<input type=\"checkbox\" name=\"quanren_friend\" onclick=\"Album.Photo.quanrenformSelect();\" key=\"" + HttpUtility.HtmlAttributeEncode(kkey) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(kvalue) + "\">" + HttpUtility.HtmlEncode(kvalue) + end);
        }


        /// <summary>
        /// Builds the person picker for a selected region: a search box, the signed-in user first,
        /// then each friend, then hidden fields echoing r, x, y, w, h and u so the submit reaches
        /// action=quan with the same region.
        /// </summary>
        protected void quanquanBox()
        {
            string PhotoID = Input.Filter(Request.QueryString["r"]);
            string PosX = Input.Filter(Request.QueryString["x"]);
            string PosY = Input.Filter(Request.QueryString["y"]);
            
            string UserID = Input.Filter(Request.QueryString["u"]);
            string PosW = Input.Filter(Request.QueryString["w"]);
            string PosH = Input.Filter(Request.QueryString["h"]); 

            Friend friend = new Friend();
            Dictionary<int, string> dict = friend.GetFriends(this.UserID, "");

            StringBuilder sb = new StringBuilder();
            sb.Append("<form action=\"/Inc/Ajax/photooperator.aspx?action=quan\" method=\"get\" name=\"quanren\">");
            sb.Append("<div style=\"text-align:left\">输入名字查找:</div>");
            sb.Append("<input type=\"text\" style=\"width:100%\" name=\"name\" oninput=\"Album.Photo.quanrenformSearch();\" onpropertychange=\"Album.Photo.quanrenformSearch();\" value=\"\"></input>");
            sdiv(ref sb, this.UserID.ToString(), this.UserName);

            sb.Append("<div style=\"text-align:left\">或者选择:</div>");
            sb.Append("<hr style=\"color:#dddddd;height:1px;\" />");
            foreach (var fID in dict)
            {
                sdiv(ref sb, fID.Key.ToString(), fID.Value);
            }
            sb.Append("<input type=\"hidden\" name=\"r\" value=\"" + HttpUtility.HtmlAttributeEncode(PhotoID) + "\" />");
            sb.Append("<input type=\"hidden\" name=\"x\" value=\"" + HttpUtility.HtmlAttributeEncode(PosX) + "\" />");
            sb.Append("<input type=\"hidden\" name=\"y\" value=\"" + HttpUtility.HtmlAttributeEncode(PosY) + "\" />");
            sb.Append("<input type=\"hidden\" name=\"w\" value=\"" + HttpUtility.HtmlAttributeEncode(PosW) + "\" />");
            sb.Append("<input type=\"hidden\" name=\"h\" value=\"" + HttpUtility.HtmlAttributeEncode(PosH) + "\" />");
            sb.Append("<input type=\"hidden\" name=\"u\" value=\"" + HttpUtility.HtmlAttributeEncode(UserID) + "\" />");
            // "n" is emitted empty; if it is submitted empty, Quanren tags the signed-in user.
            sb.Append("<input type=\"hidden\" name=\"n\" value=\"\" />");
            sb.Append("<input type=\"button\" name=\"submitbutton\" class=\"f-button\" style=\"width:50px\"  onclick=\"Album.Photo.quanrenformSubmit();\" value=\"确定\" />");
            sb.Append("&nbsp;&nbsp;");
            sb.Append("<input type=\"button\" name=\"canclebutton\" class=\"f-button f-alt\" style=\"width:50px\" onclick=\"Album.Photo.quanrenformCancle();\" value=\"取消\" />");
            sb.Append("</form>");
            Response.Write(sb.ToString());
        }

        /// <summary>
        /// Removes a tag by lasso id "r". The record is read first to get its FriendID; admins pass
        /// the tag's own UserID, others pass their own, and a result of 1 means success.
        /// </summary>
        protected void plsoDel()
        {
            string LassoID = Input.Filter(Request.QueryString["r"]);
            PhotoLasso bll = new PhotoLasso(); int i = 0;
            PhotoLassoInfo info = bll.Info(Convert.ToInt32(LassoID));
            if (IsAdmin())
            {
                i = bll.Del(Convert.ToInt32(LassoID), info.UserID, info.FriendID);
            }
            else
            {
                i = bll.Del(Convert.ToInt32(LassoID), UserID, info.FriendID);
            }
            
            if (i == 1)
            {
                Response.Write("setConfirmMSG(\"删除成功\");");
            }
            else
            {
                Response.Write("setConfirmMSG(\"删除失败\");setTimeout('closeConfirm()',500);return;");
            }
        }



        /// <summary>
        /// Adds a top-level comment from posted Content and PhotoID. Each Response.End ends the
        /// request at once, so the empty checks act as guards.
        /// </summary>
        protected void CommentAdd()
        {
            string Content = Request.Form["Content"];
            // The emptiness check runs after this stripping, so it sees the cleaned text.
            Content = Input.loseScript(Content);
            Content = Input.loseIframe(Content);
            string PhotoID = Input.Filter(Request.Form["PhotoID"]);
            if (string.IsNullOrEmpty(PhotoID)) { Response.Write("setFloatBox(\"照片参数不正确评论失败\");setTimeout(\"closeFloatBox();\",500)"); Response.End(); }
            if (string.IsNullOrEmpty(Content))
            {
                Response.Write("setFloatBox(\"评论内容为空失败\");setTimeout(\"closeFloatBox();\",500)"); Response.End();
            }
            // When CheckKey returns a non-empty string, every occurrence of that string in the
            // content is replaced by "***".
            string strKey = Public.CheckKey(Content, true);
            if (strKey != "")
            {
                Content = Content.Replace(strKey, "***");
            }
            PhotoCommentInfo model = new PhotoCommentInfo();
            model.Content = Content;
            model.UserID = UserID;
            model.PhotoID = Convert.ToInt32(PhotoID);
            model.PostIP = Public.GetClientIP();
            model.PostTime = DateTime.Now;
            model.IsLock = EnumIsLock.Normal;
            // CommentID 0 with a real PhotoID marks a top-level comment; ReComment uses the
            // reverse pairing for replies.
            model.CommentID = 0;
            PhotoComment bll = new PhotoComment();
            bll.Add(model, UserID);
            // After 1000 ms the page is replaced with the photo view, passing the id as r[0].
            Response.Write("setFloatBox(\"评论成功\");setTimeout(\"closeFloatBox();location.replace('/user/Album/PhotoView.aspx?r[0]=" + PhotoID + "')\",1000)"); Response.End();
        }

        /// <summary>
        /// Posts a reply to comment CommentID, with the same stripping, guards and masking as
        /// CommentAdd.
        /// </summary>
        protected void ReComment()
        {
            string Content = Request.Form["Content"];
            Content = Input.loseScript(Content);
            Content = Input.loseIframe(Content);
            string CommentID = Input.Filter(Request.Form["CommentID"]);
            if (string.IsNullOrEmpty(CommentID)) { Response.Write("setFloatBox(\"回复参数不正确评论失败\");setTimeout(\"closeFloatBox();\",500)"); Response.End(); }
            if (string.IsNullOrEmpty(Content))
            {
                Response.Write("setFloatBox(\"回复内容为空失败\");setTimeout(\"closeFloatBox();\",500)"); Response.End();
            }
            string strKey = Public.CheckKey(Content, true);
            if (strKey != "")
            {
                Content = Content.Replace(strKey, "***");
            }
            PhotoComment cbll = new PhotoComment();
            PhotoCommentInfo cinfo = cbll.Info(Convert.ToInt32(CommentID));
            // The parent comment is loaded to refuse replies to one's own comment; e.g. user 5
            // replying to a comment by user 5 gets an error and the request ends.
            if (cinfo.UserID == UserID)
            {
                Response.Write("setFloatBox(\"不能回复自己的评论\");setTimeout(\"closeFloatBox();\",500)"); Response.End();
            }
            PhotoCommentInfo model = new PhotoCommentInfo();
            model.Content = Content;
            model.UserID = UserID;
            // PhotoID 0 with the parent's CommentID marks this record as a reply rather than a
            // photo comment.
            model.PhotoID = 0;
            model.PostIP = Public.GetClientIP();
            model.PostTime = DateTime.Now;
            model.IsLock = EnumIsLock.Normal;
            model.CommentID = Convert.ToInt32(CommentID);
            cbll.Add(model, UserID);
            Response.Write("setFloatBox(\"评论成功\");setTimeout(\"closeFloatBox();location.reload()\",500)"); Response.End();
        }
        
        /// <summary>
        /// Writes a document.write script that renders the replies under comment CommentID: avatar,
        /// name, province, age, a reply link, and a delete link only for the reply's author or an
        /// admin.
        /// </summary>
        protected void CommentList()
        {
            // The key here is "CommentID" while generated URLs use "commentid"; ASP.NET query
            // string lookup ignores case, so both match. An empty id ends the request with no
            // body.
            string kk = Input.Filter(Request.QueryString["CommentID"]);
            if (string.IsNullOrEmpty(kk)) { Response.End(); }
            PhotoComment bll = new PhotoComment();

            List<PhotoCommentInfo> list = bll.CommentList(Convert.ToInt32(kk));
            StringBuilder sb = new StringBuilder();
            BLL.User.Dict dict = new Dict();
            User us = new User();
            for (int i = 0; i < list.Count; i++)
            {
                UserInfo cUserInfo = us.GetUserInfo(list[i].UserID);

                string proName = dict.GetAreaName(cUserInfo.Province);

                sb.Append("<div id=\"comment-" + list[i].ID + "\">");
                sb.Append("<div class=\"post parent-post\">");
                sb.Append("<p class=\"image\">");
                sb.Append("<a href=\"/user/Space/?r=" + list[i].UserID + "\">");
                sb.Append(("<img src=\"" + this.GetHeadImage(list[i].UserID)) + "\" /></a></p>");
                sb.Append("<div class=\"info\">");
                sb.Append("<span class=\"author\"><a href=\"/user?r=" + list[i].UserID + "\">" + HttpUtility.HtmlEncode(cUserInfo.Username) + "</a> (" + proName + ")</span>");
                sb.Append("<span class=\"time\">" + Public.getTimeSpan(list[i].PostTime) + "</span>");
                sb.Append("<span class=\"actions\"><a href=\"javascript:void(0)\" rev=\"ReComment\" rel=\"/Inc/Ajax/photooperator.aspx?action=recomment&commentid=" + list[i].ID + "\" class=\"thread-reply\">回复</a></span>");

                if (this.UserID == list[i].UserID || IsAdmin())
                {
                    sb.Append("<span class=\"actions\"><a href=\"javascript:void(0)\" rev=\"DelComment\" rel=\"/Inc/Ajax/photooperator.aspx?action=delcomment&commentid=" + list[i].ID + "\" class=\"thread-reply\">删除</a></span>");
                }
                sb.Append("</div>");
                sb.Append("<div class=\"content\">");
                sb.Append(HttpUtility.HtmlEncode(list[i].Content));
                // This script tag calls commentlist again with this reply's id, so the browser
                // loads the next nesting level, until a comment with no replies yields an empty
                // document.write.
                sb.Append("<script src=\"/Inc/Ajax/photooperator.aspx?action=commentlist&commentid=" + list[i].ID + "\" type=\"text/javascript\"></script>");
                sb.Append("</div>");
                sb.Append("</div>");
                sb.Append("</div>");
            }
            // JavaScriptStringEncode escapes quotes and line breaks so the HTML fits inside the
            // single-quoted literal.
            Response.Write("document.write('" + HttpUtility.JavaScriptStringEncode(sb.ToString()) + "');");
        }


        /// <summary>
        /// Deletes comment CommentID: admins by id alone, others with their own UserID too.
        /// int.Parse throws on non-numeric ids. A result of 1 reloads the page after 500 ms;
        /// anything else just closes the confirm box.
        /// </summary>
        protected void DelComment()
        {
            string CommentID = Input.Filter(Request.QueryString["CommentID"]);
            if (string.IsNullOrEmpty(CommentID)) { Response.End(); }
            PhotoComment bll = new PhotoComment();
            int i = 0;
            if (IsAdmin())
            {
                i=bll.Del(int.Parse(CommentID));
            }
            else
            {
                i = bll.Del(int.Parse(CommentID), UserID);
            }
            if (i == 1)
            {
                Response.Write("setFloatBox(\"删除评论成功\");setTimeout(\"closeConfirm();location.reload();\",500)"); Response.End();
            }
            else
            {
                Response.Write("setFloatBox(\"删除失败\");setTimeout(\"closeConfirm();\",500)"); Response.End();
            }
        }


    }
}
