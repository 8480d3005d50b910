/*
 * Drives the mini-blog page. It builds a type drop-down from config and answers posted delete
 * requests with "1" or "0". It validates and saves new posts, masking one matched keyword. After a
 * successful post it redirects, and a short-lived cookie makes the success message appear once.
 * The "r" query parameter picks whose posts are listed, with an authority check for other users.
 * BindData then fills a 20-per-page repeater and pager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using static VelmeRia.BLL.User.UtilPage;
using VelmeRia.Config;

namespace VelmeRia.Web.user.blog
{
    public class mymini : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Holds the select element's markup; it is rebuilt on every load for the page markup to
        /// output.
        /// </summary>
        public string sList = string.Empty;
        protected int myid;  //当前浏览的友邻ID
        protected string myname; //当前浏览的友邻名称
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Image ImgHead;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivMsg;
        protected System.Web.UI.WebControls.Literal LtrNum;
        protected System.Web.UI.WebControls.Repeater RptData;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected void Page_Load(object sender, EventArgs e)
        {
            MiniBlog mini = new MiniBlog();
            sList = "<select name=\"mType\" id=\"mType\">";
            string sMiniType = UiConfig.MiniType;
            string selected = string.Empty;
            sList += "<option value=\"\">选择类型</option>";
            // Options are only added when MiniType contains a comma. A single value without a
            // comma yields just the placeholder option, while "a,b" yields options a and b.
            if (sMiniType.IndexOf(",") > -1)
            {
                string[] sTypes = sMiniType.Split(',');
                for (int i = 0; i < sTypes.Length; i++)
                {
                    sList += "<option value=\"" + sTypes[i] + "\">" + sTypes[i] + "</option>";
                }
            }
            sList += "</select>";

            //删除操作
            if (Request.Form["Option"] == "Delete")
            {
                try
                {
                    // A missing or non-numeric ID throws inside the try, as does any failure in
                    // DeleteMini, and the client gets "0". Response.End then stops the page either
                    // way.
                    int MID = int.Parse(Request.Form["ID"]);
                    mini.DeleteMini(UserID, MID);
                    Response.Write("1");
                }
                catch
                {
                    Response.Write("0");
                }
                Response.End();
            }
            //刷新后不出现提示                  
            DivMsg.Visible = false;
            if (Request.Form["Action"] == "Submit")
            {
                // A successful post redirects to the page itself, so a browser refresh does not
                // repost the form. The cookie carries the success flag across that redirect.
                if (AddNewMini() == 1)
                {
                    HttpCookie cookie = new HttpCookie("miniblog");
                    cookie["mymini"] = "true";
                    Response.AppendCookie(cookie);

                    Response.Redirect("mymini.aspx");
                    return;
                }
            }
            //刷新后不出现提示              
            HttpCookie mycookie = Request.Cookies["miniblog"];
            if (mycookie != null && mycookie["mymini"] == "true")
            {
                DivMsg.Visible = true;
                //删除COOKIE
                mycookie.Expires = System.DateTime.Now.AddMilliseconds(0.1);
                Response.AppendCookie(mycookie);
            }

            //查看某个用户的动态
            if (Request.QueryString["r"] == null || Request.QueryString["r"].Trim() == string.Empty)
            {
                myid = UserID;
            }
            else
            {
                myid = int.Parse(Request.QueryString["r"]);
            }
            if (myid != UserID)
            {
                if (myid != UserID)
                {
                    // CheckAuthority is given the viewed user first and the viewer second; on
                    // failure PageError is called with the refusal text.
                    if (!mini.CheckAuthority(myid, UserID))
                        PageError("对不起,您没有查看该用户迷你博客的权限", string.Empty);
                }
                User user = new User();
                UserInfo currentUserInfo = user.GetUserInfo(myid);
                myname = currentUserInfo.Username;
                this.ImgHead.AlternateText = currentUserInfo.Username;
                this.ImgHead.ImageUrl = base.GetSmallHeadPic(currentUserInfo.PortraitDir, 1, currentUserInfo.UserID);
            }
            else
            {
                // Viewing one's own page shows the label "我" and the viewer's own name and
                // portrait from the base page.
                myname = "我";
                this.ImgHead.AlternateText = UserName;
                this.ImgHead.ImageUrl = base.GetSmallHeadPic(UserPortrait, 1, UserID);
            }
            BindData();
            this.DataBind();
        }
     
        protected void BindData()
        {

            int totalRecord, TotalPage;
            // The page index defaults to 1, and Convert.ToInt32 throws on non-numeric text. The
            // page size 20 here must match the 20 in the pager test below.
            int pageIndex = 1;
            if (Request.QueryString["Page"] != null)
                pageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = UtilPage.GetPage("miniblog_mine", pageIndex, 20, out totalRecord, out TotalPage, new SqlConditionInfo("@UserID", myid, TypeCode.Int32));

            RptData.DataSource = dt;
            RptData.DataBind();

            LtrNum.Text = totalRecord.ToString();

            // The pager appears only when records exceed one page: 45 records show it, while 20
            // hide it. When viewing another user, r is carried into the pager URL.
            if (totalRecord > 20)
            {
                string returnurl = "mymini.aspx";
                if (myid != UserID)
                    returnurl += "?r=" + myid;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(pageIndex, TotalPage, returnurl);
            }
            else
            {
                DivPage.Visible = false;
            }

        }

        protected int AddNewMini()
        {
            // Content, from loseExceptImg, is what gets stored. ContentT, from FilterHTML, is used
            // only for the keyword check.
            string Content = Common.Input.loseExceptImg(Request.Form["TxtContent"]);

            string ContentT = Common.Input.FilterHTML(Request.Form["TxtContent"]);
            // Both limits test the raw form text before any filtering. A return of 0 keeps the
            // user on the page with the message shown.
            if (Request.Form["TxtContent"] == null || Request.Form["TxtContent"] == string.Empty)
            {
                this.DivMsg.Visible = true;
                this.DivMsg.InnerHtml = "心情日记必须填写";
                return 0;
            }
            else if (Request.Form["TxtContent"].Length > 250)
            {
                this.DivMsg.Visible = true;
                this.DivMsg.InnerHtml = "字数不能超过250个字符";
                return 0;
            }
            else
            {
                // CheckKey returns the matched text or "". Every occurrence of that one match in
                // Content is replaced with "***".
                string ID = Common.Public.CheckKey(ContentT, true);
                if (ID != "")
                {
                    Content = Content.Replace(ID, "***");
                }
                string MType = string.Empty;
                // An absent or empty type is saved as an empty string.
                if (Request.Form["mType"] != null && Request.Form["mType"] != string.Empty)
                {
                    MType = Request.Form["mType"];
                }
                MiniBlog mb = new MiniBlog();
                // SaveMini's result goes back to Page_Load, which treats only 1 as success.
                return mb.SaveMini(UserID, Content, MType);
            }

        }
        /// <summary>
        /// Returns an HTML-encoded bracketed label, or "" for a null or empty type; "a" becomes
        /// &lt;span class="minitype"&gt;[a]&lt;/span&gt; followed by a space.
        /// </summary>
        protected string ShowType(object MType)
        {
            string ShowType = string.Empty;
            if (MType != null)
            {
                if (MType.ToString() != string.Empty && MType.ToString() != null)
                {
                    ShowType = "<span class=\"minitype\">[" + HttpUtility.HtmlEncode(MType.ToString()) + "]</span> ";
                }
            }
            return ShowType;
        }
    }
}
