/*
 * Serves a user's message board. A POST with Option=Delete removes one message and answers "1" or
 * "0", a POST with Action=LeaveWord saves a message, and every request that reaches the end
 * renders a page of messages. The board shown belongs to r when r differs from the viewer,
 * otherwise to the viewer. Page_Load sets uid, uname, portrait and ShowRe before DataBind, so
 * markup expressions and ShowDel can read them.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.leaveword
{
    public class board : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlImage ImgPortrait;
        protected Literal LtrNum;
        protected HtmlGenericControl DivPost;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;
        protected int uid;//当前的用户ID
        protected string portrait;
        protected string uname = "我";
        protected string ShowRe = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            LeaveWord word = new LeaveWord();
            #region 删除留言板留言
            // Handled first and ends the response, so a delete request never renders the board; a
            // non-numeric ID is caught and answered with "0".
            if (Request.Form["Option"] == "Delete" && Request.Form["ID"] != null)
            {
                try
                {
                    int id = int.Parse(Request.Form["ID"]);
                    int flag = word.Delete(UserID, id);
                    if (flag > 0)
                        Response.Write("1");
                    else
                        Response.Write("0");
                }
                catch
                {
                    Response.Write("0");
                }
                Response.End();
            }
            #endregion

            #region 保存留言
            // r is read through Request, which also searches the query string and form; a
            // non-numeric r throws here, outside any try.
            if (Request.Form["Action"] == "LeaveWord" && Request.Form["TxtBody"] != null && Request.Form["r"] != null)
            {
                string content = Request.Form["TxtBody"];
                int ownerId = int.Parse(Request["r"]);
                if (ownerId == UserID)
                {
                    // The reply link is set only when the viewer posts to their own board.
                    ShowRe = "&nbsp;<a href=\"/user/leaveword/board.aspx?r=" + ownerId + "\">回复</a>&nbsp;";
                }
                // Posting to another user's board needs CheckAuthority; without it the message is
                // dropped and no error is shown.
                if (ownerId == UserID || word.CheckAuthority(UserID, ownerId))
                    SaveWord(ownerId, content);
            }
            #endregion

            //判断显示留言板的id
            uid = UserID;
            if (Request["r"] != null && int.Parse(Request["r"]) != UserID)
            {
                uid = int.Parse(Request["r"]);
                // Checks the viewer's permission on the board being shown before that user's name
                // and portrait are loaded.
                if (!word.CheckAuthority(UserID, uid))
                    PageError("对不起,您没有查看该用户留言板的权限", string.Empty);
                VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
                VelmeRia.Model.UserInfo userinfo = user.GetUserInfo(uid);

                uname = userinfo.Username;
                portrait = userinfo.PortraitDir;
                ImgPortrait.Alt = uname;
                ImgPortrait.Src = this.GetSmallHeadPic(portrait, 1, userinfo.UserID);
            }
            else
            {
                ImgPortrait.Alt = UserName;
                // Viewing one's own board hides the posting area.
                DivPost.Visible = false;
                ImgPortrait.Src = this.GetSmallHeadPic(UserPortrait, 1, UserID);
            }
            BindData();

            DataBind();
        }

        protected void BindData()
        {
            int recordCount, pageCount;

            //获取当前页码
            int currPage = 1;
            // A missing Page means page 1; a non-numeric Page makes Convert.ToInt32 throw.
            if (Request.QueryString["Page"] != null)
                currPage = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable dt = UtilPage.GetPage("leaveword_aspx", currPage, 20, out recordCount, out pageCount, new VelmeRia.Model.SqlConditionInfo[] { new VelmeRia.Model.SqlConditionInfo("@Receiver", uid, TypeCode.Int32) });
            RptData.DataSource = dt;
            RptData.DataBind();

            LtrNum.Text = recordCount.ToString();
            // Twenty rows per page, so navigation appears only from 21 records upward; the link
            // keeps r when the board belongs to someone else.
            if (recordCount > 20)
            {
                string url = "board.aspx";
                if (uid != UserID) url += "?r=" + uid;
                DivPage.InnerHtml = PageNavigator.Pagination(currPage, pageCount, url);
            }
            else
            {
                DivPage.Visible = false;
            }

        }


        protected string ShowDel(object nid, object ownerid)
        {
            // The delete link shows when the row's ownerid is the viewer or the board is the
            // viewer's own; ownerid must be a boxed int or the cast throws.
            if ((int)ownerid == UserID || uid == UserID)
                return "<a class=\"delete w-del\" href=\"javascript:del(" + nid + ");\">删除</a>";
            else
                return String.Empty;
        }

        protected void SaveWord(int ownerId, string content)
        {
            // Only the one keyword returned by CheckKey is masked, with every occurrence of it
            // replaced by "***".
            string strKeyword = Public.CheckKey(content, true);
            if (strKeyword != "")
            {
                content = content.Replace(strKeyword, "***"); ;  //屏蔽关键词
            }
            LeaveWord word = new LeaveWord();
            word.Edit(0, UserID, ownerId, content);
        }
    }
}
