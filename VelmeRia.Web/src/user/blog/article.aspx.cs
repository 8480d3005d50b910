/*
 * Serves one blog article page and the form posts it receives. Page_Load first checks the Option
 * form field: DelComment or DelBlog deletes by the posted ID for the current user, writes 1 or 0
 * as the whole response and ends it. A Comment=Submit post stores a comment through Comment and
 * then redirects back to the same article. Any other request loads the article and its comments
 * with GetAllInfo, fills the labels and repeater, and data-binds the page. ShowDelComm builds a
 * delete link for each comment.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Collections.Generic;
using VelmeRia.Common;

namespace VelmeRia.Web.user.blog
{
    public partial class article : UserPage
    {
        /// <summary>
        /// blid comes from the r query value and stays 0 when r is absent; uid and unm are taken
        /// from the loaded article's author.
        /// </summary>
        protected int blid, uid;
        protected string unm;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["r"] != null)
                blid = int.Parse(Request.QueryString["r"]);

            VelmeRia.BLL.User.Blog bu = new VelmeRia.BLL.User.Blog();

            //控制删除评论
            if (Request.Form["Option"] == "DelComment")
            {
                // Any exception, from a non-numeric ID or from DelComment, gives 0 instead of 1.
                // Response.End sits outside the try, so the thread abort it raises is not caught
                // and no page markup follows.
                try
                {
                    int commid;
                    commid = int.Parse(Request.Form["ID"]);
                    bu.DelComment(UserID, commid);
                    Response.Write("1");
                }
                catch
                {
                    Response.Write("0");
                }
                Response.End();
            }
            else if (Request.Form["Option"] == "DelBlog")
            {
                try
                {
                    int bid;
                    bid = int.Parse(Request.Form["ID"]);
                    bu.DelBlog(UserID, bid);
                    Response.Write("1");
                }
                catch
                {
                    Response.Write("0");
                }
                Response.End();
            }


            // Response.Redirect ends the response, so a comment post never renders, and reloading
            // the target page does not post the comment again.
            if (Request.Form["Comment"] == "Submit")
            {
                Comment(blid);
                Response.Redirect("article.aspx?r=" + blid);
            }


            BlogInfo binfo = new BlogInfo();
            List<BlogCommentInfo> clist = new List<BlogCommentInfo>();
            bool IsRead = false;
            // There is one cookie per article and viewer: blog 15 read by user 7 gives
            // BlogReadA_15_7. The cookie is set for ten years, and IsRead passed as true, only
            // when it is missing or not 1, so repeat views from that browser pass false.
            string rcok = "BlogReadA_" + blid + "_" + UserID;
            if (Request.Cookies[rcok] == null || Request.Cookies[rcok].Value != "1")
            {
                HttpCookie cook = new HttpCookie(rcok);
                Response.Cookies[rcok].Value = "1";
                Response.Cookies[rcok].Expires = DateTime.Now.AddYears(10);
                IsRead = true;
            }
            // The out arguments replace the objects created above, and the returned number goes to
            // LtrNum.
            int const_pagesize = bu.GetAllInfo(UserID, blid, IsRead, out binfo, out clist);

            uid = binfo.UserID;
            unm = binfo.UserName;
            if (binfo.UserID == UserID)
            {
                unm = "我";
                HypList.Text = "返回我的日志列表";
                HypList.NavigateUrl = "myblog.aspx";
            }
            else
            {
                unm = binfo.UserName;
                // The author name is HTML-encoded here because HyperLink text is written out
                // unencoded.
                HypList.Text = "返回" + VelmeRia.Common.Input.HtmlEncode(binfo.UserName) + "的日志列表";
                HypList.NavigateUrl = "userblog.aspx?r=" + binfo.UserID;
            }
            ImgPortrait.Src = base.GetSmallHeadPic(binfo.UserPortrait, 1, binfo.UserID);
            ImgPortrait.Alt = binfo.UserName;
            LtrNum.Text = const_pagesize.ToString();
            if (binfo.Reads > 0)
                LtrReads.Text = binfo.Reads + " 次阅读";
            else
                LtrReads.Text = "没有阅读";

            if (binfo.Comments > 0)
                LtrComments.Text = binfo.Comments + " 个评论";
            else
                LtrComments.Text = "没有评论";

            if (binfo.Title.Trim() == string.Empty)
                LtrTitle.Text = "无标题";
            else
                LtrTitle.Text = VelmeRia.Common.Input.HtmlEncode(binfo.Title);

            // Content is written into the Literal as markup, with only CRLF pairs removed.
            LtrContent.Text = binfo.Content.Replace("\r\n", "");
            LtrTime.Text = Public.getTimeSpan(binfo.PostTime);

            RptComment.DataSource = clist;
            RptComment.DataBind();
            Page.DataBind();
        }

        /// <summary>
        /// 评论
        /// </summary>
        private void Comment(int blogid)
        {
            string content = Request.Form["TxtComment"];
            
            // 审核处理
            string key = Public.CheckKey(content, true);
            if (key != "")
            {
            	content = content.Replace(key, "***");
            }

            VelmeRia.BLL.User.Blog bu = new VelmeRia.BLL.User.Blog();
            bu.CommentsBlog(blogid, UserID, content);
        }

        /// <summary>
        /// 输出删除评论在链接
        /// </summary>
        /// <param name="commuserid">评论用户</param>
        /// <param name="bloguserid">日志用户</param> 
        protected string ShowDelComm(object commuserid, object bloguserid, object commid)
        {
            // Both ids are unboxed with an int cast, so each must be a boxed int. The link shows
            // for the article owner and for the comment's author.
            if (UserID == (int)bloguserid || UserID == (int)commuserid)
                return "<span class=\"delete\"><a href=\"javascript:DeleteComment(" + commid + ");\" class=\"thread-del\">删除</a></span>";
            else
                return string.Empty;
        }
    }
}
