/*
 * Code-behind for a member's share list. When the request has an action parameter it deletes one
 * share of the signed-in member and replies with plain text. Otherwise it decides whose shares to
 * list, loads one page of 20 through a paged query and binds it to the repeater. Page_Load sets
 * myid and the two tab CSS strings before it calls BindData. The protected Get* helpers take row
 * values as objects and return HTML fragments for a row's description, picture, author, time,
 * type, comment count and share or delete link. They fetch extra data through the Share and User
 * business classes on each call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Common;

namespace VelmeRia.Web.user.share
{
    /// <summary>
    /// Page class deriving from UserPage; the UserID it inherits is used for deletion, as the
    /// default list owner and for the owner test in GetOperType.
    /// </summary>
    public class index : UserPage
    {
        /// <summary>
        /// Attribute fragments for the two tabs: with an id in r, CurrentCSS is curent1 and
        /// CurrentCSS1 is lastlist; for the member's own list the pair is swapped; on the delete
        /// path both stay empty.
        /// </summary>
        protected string CurrentCSS = string.Empty;
        protected string CurrentCSS1 = string.Empty;

        protected HtmlGenericControl pagetitle;
        protected Literal LtrCount;
        protected HtmlForm Form1;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;
        /// <summary>
        /// Id of the member whose shares are listed; BindData treats 0 as its own case and uses the
        /// all-shares query keyed on the signed-in id.
        /// </summary>
        protected int myid;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any non-empty action value selects the delete path; the value itself is never
            // inspected, so action=x deletes as well.
            string action = Request.QueryString["action"];
            if (action != string.Empty && action != null)
            {
                // Convert.ToInt32 turns a missing Id into 0 and throws FormatException on
                // non-numeric text.
                int id = Convert.ToInt32(Request.QueryString["Id"]);
                int uid = UserID;
                Share sharebll = new Share();

                // Del gets the signed-in id along with the share id; only a positive result writes
                // the success text, and otherwise the page renders with neither BindData nor
                // DataBind having run.
                if (sharebll.Del(id, uid) > 0)
                {
                    Response.Write("成功！");
                    // Response.End stops processing here, so the reply is the success text alone,
                    // without the page markup.
                    Response.End();

                }
            }
            else
            {
                string userid = Request.QueryString["r"];
                if (userid != null && userid != string.Empty)
                {
                    // int.Parse throws on a non-numeric r, so such a request fails rather than
                    // showing the member's own list.
                    myid = int.Parse(userid.ToString());
                    CurrentCSS = " class=\"curent1\"";
                    CurrentCSS1 = " class=\"lastlist\"";
                }
                else
                {
                    myid = UserID;
                    CurrentCSS = " class=\"lastlist\"";
                    CurrentCSS1 = " class=\"curent1\"";

                }
                // BindData must come after myid is set because it picks the query from it;
                // this.DataBind then binds the whole control tree, which binds RptData again from
                // the same DataSource.
                BindData();


                this.DataBind();
            }
        }


        /// <summary>
        /// Fetches one page of 20 rows through UtilPage.GetPage, fills the repeater and the total
        /// count, and draws a pager only when the rows need more than one page.
        /// </summary>
        protected void BindData()
        {
            int totalcount, totalpage;
            //--------------------页参数----------------- --//
            int crtPage = 1;
            // The page stays 1 unless Page passes Input.IsInteger, so Page=abc or a missing Page
            // shows the first page.
            if (Input.IsInteger(Request.QueryString["Page"]))
            {
                crtPage = Convert.ToInt32(Request.QueryString["Page"]);
            }

            DataTable dt = new DataTable();
            //获得列表


            VelmeRia.Model.SqlConditionInfo[] pms = null;

            // myid 0 runs User_share_index_all with the signed-in id; any other id runs
            // User_share_index_my with myid. Both pass a single @UserID parameter.
            if (myid == 0)
            {
                pms = new SqlConditionInfo[] { 
                new  SqlConditionInfo("@UserID", UserID, TypeCode.Int32)
            };
                dt = UtilPage.GetPage("User_share_index_all", crtPage, 20, out totalcount, out totalpage, pms);

            }
            else
            {
                pms = new SqlConditionInfo[] { 
                new  SqlConditionInfo("@UserID", myid, TypeCode.Int32)
            };
                dt = UtilPage.GetPage("User_share_index_my", crtPage, 20, out totalcount, out totalpage, pms);

            }
            RptData.DataSource = dt;
            RptData.DataBind();

            // totalcount is the number of matching rows across all pages, not the rows shown on
            // this one.
            LtrCount.Text = totalcount.ToString();

            // The pager appears from 21 rows on; exactly 20 fit on one page and get no links.
            // Links carry r as received, so an empty r yields index.aspx?r= and the next page
            // lists the member's own shares.
            if (totalcount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(crtPage, totalpage, "index.aspx?r=" + Request.QueryString["r"] + "");
            }



        }




        protected string GetURL(object ID, object ShareID, object UserID, object ShareType)
        {
            string s =string.Empty;
            return s;
        }

        /// <summary>
        /// The description is HTML-encoded first, and each share type then wraps the encoded text
        /// in its own markup.
        /// </summary>
        protected string GetShareDesc(object shareid, object sharetype, object sharedesc, object shareurl)
        {

            Share s = new Share();
            sharedesc = HttpUtility.HtmlEncode(Convert.ToString(sharedesc));
            string desc = sharedesc.ToString();
            switch (sharetype.ToString())
            {
                // Type 1 puts the encoded url above the description in small grey text.
                case "1":
                    desc = "<span style=\"color:#999999;font-size:11.5px;\">" + HttpUtility.HtmlEncode(Convert.ToString(shareurl)) + "</span><br />" + sharedesc.ToString();
                    break;
                case "2":
                    desc = sharedesc.ToString();
                    break;
                case "3":

                    // Type 3 starts with AlbumCount for this share id and the words for a number
                    // of photos; int.Parse throws when shareid is not numeric.
                    desc = s.AlbumCount(int.Parse(shareid.ToString())) + "张照片<br />" + sharedesc.ToString();


                    break;
                case "4":
                    desc = sharedesc.ToString();
                    // Type 4 adds a read-more link to LinkTo.aspx carrying the type and the share
                    // id.
                    desc = desc + "<br /><a href=\"LinkTo.aspx?type=" + sharetype.ToString() + "&id=" + shareid.ToString() + "\">阅读全文</a>";
                    break;

                case "5":
                    desc = sharedesc.ToString();
                    break;
                case "6":
                    desc = sharedesc.ToString();
                    break;
                // Types 2, 5 and 6, and any unknown value, give the encoded description unchanged.
                default:
                    desc = sharedesc.ToString();
                    break;
            }
            return desc;

        }

        /// <summary>
        /// Builds the thumbnail link for album (3), video (5) and photo (2) shares, and an empty
        /// string for any other type. The lookups use caseid, not shareid.
        /// </summary>
        protected string GetSharePicStyle(object shareid, object sharetype, object userid, object caseid)
        {
            string pformat = string.Empty;
            Share s = new Share();

            switch (sharetype.ToString())
            {
                case "3":

                    string img = s.AlbumIndexPic(Convert.ToInt32(caseid.ToString()));
                    // An AlbumIndexPic result of #0 selects the fixed none.jpg image at its own
                    // size; any other value becomes a site-relative path with a leading slash,
                    // shown 130px wide.
                    if (img != "#0")
                    {
                        pformat = "<a title=\"相册\" href=\"LinkTo.aspx?Id=" + caseid.ToString() + "&type=" + sharetype.ToString() + "&userid=" + userid.ToString() + "\" class=\"share-content-photo\"><img src=\"/" + img + "\" style=\"width:130px;\"/></a>";
 
                    }
                    else
                    {
                       
                        pformat = "<a title=\"相册\" href=\"LinkTo.aspx?Id=" + caseid.ToString() + "&type=" + sharetype.ToString() + "&userid=" + userid.ToString() + "\" class=\"share-content-photo\"><img src=\"/PhotoImage/none.jpg\" /></a>";

                    }

                   

                    break;
                case "5":
                    pformat = "<a title=\"视频\" href=\"javascript:void(0);\" class=\"share-content-vthumb\"><img src=\"/PhotoImage/vd.gif\" class=\"vthumb\"/></a>";
                    
                    break;
                case "2":
                    string piamg = s.PhotoURL(Convert.ToInt32(caseid.ToString()));
                    pformat = "<a title=\"照片\" href=\"LinkTo.aspx?Id=" + caseid.ToString() + "&type=" + sharetype.ToString() + "&userid=" + userid.ToString() + "\" class=\"share-content-photo\"><img src=\"" + GetSmallPic(piamg, 1) + "\" style=\"width:130px;\"/></a>";


                    break;





            }
            return pformat;

        }


        /// <summary>
        /// Each call runs its own user lookup by id and returns that record's Username.
        /// </summary>
        protected string GetUserName(object userid)
        {
            VelmeRia.BLL.User.User userbll = new VelmeRia.BLL.User.User();
            VelmeRia.Model.UserInfo userinfo = new VelmeRia.Model.UserInfo();
            userinfo = userbll.GetUserInfo(Convert.ToInt32(userid));
            string str = userinfo.Username;
            return str;
        }

        protected string GetUserHeadPic(object userid)
        {

            

            return "<img src=\"" + GetHeadImage(Convert.ToInt32(userid.ToString())) + "\" style=\"width:48px;height:48px;\" /></a>";
        }



        protected string GetSharePostTime(object PostTime)
        {

            // Text that Input.IsDate rejects gives an empty string instead of an exception;
            // accepted text is parsed under the current culture and passed to Public.getTimeSpan.
            if (Input.IsDate(PostTime.ToString()))
            {

                return Public.getTimeSpan(DateTime.Parse(PostTime.ToString()));
            }
            else
            { return string.Empty; }

        }

        /// <summary>
        /// Maps share types 1 to 7 to their display words (web page, photo, album, journal, video,
        /// friend, resource); any other value gives an empty string.
        /// </summary>
        protected string GetUserShareSingleType(object sharetype)
        {
            string type = string.Empty;
            switch (sharetype.ToString())
            {
                case "1":
                    type = "网页";
                    break;
                case "2":
                    type = "照片";
                    break;
                case "3":
                    type = "相册";
                    break;
                case "4":
                    type = "日志";
                    break;
                case "5":
                    type = "视频";
                    break;
                case "6":
                    type = "朋友";
                    break;
                case "7":
                    type = "资源";
                    break;

            }
            return type;
        }

     

        protected string GetShareCommentCount(object userid,object shareid)
        {
            // This default, meaning no comments, is returned when CommentsCount is 0 or less.
            string str = "没有评论";

            Share s = new Share();

            int count = s.CommentsCount(int.Parse(shareid.ToString()));

            // The if covers only the assignment below: with 3 comments, for example, the text
            // becomes a link showing 3 in red that calls showCommentContent with the share id.
            if (count > 0)

              
                str = "<a href=\"javascript:void(0);\" onclick=\"showCommentContent('" + shareid.ToString() + "');\"><span style=\"color:Red;\">" + count + "</span>个评论</a>";

      
          


             return str;

        }

        /// <summary>
        /// Prepares a value for a single-quoted JavaScript string inside a double-quoted HTML
        /// attribute. Backslash is escaped first so the later escapes are not doubled. Quotes and
        /// line breaks get backslash escapes and angle brackets become \x3c and \x3e. The result is
        /// then HTML-encoded; O'Neil becomes O\'Neil before that encoding, which the browser undoes
        /// when it reads the attribute.
        /// </summary>
        private static string JsAttr(object value)
        {
            string s = Convert.ToString(value);
            s = s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
            return HttpUtility.HtmlEncode(s);
        }

        /// <summary>
        /// Another member's row gets a share link passing the share's type, id, title, url,
        /// description and owner to ShowShareDiv; the signed-in member's own row gets a delete link
        /// calling DelShareID. Ownership is decided by comparing the ids as strings.
        /// </summary>
        protected string GetOperType(object id, object userid)
        {
            Share s = new Share();
            ShareInfo info = new ShareInfo();

            // The share is loaded before the owner test, so the lookup runs on both branches
            // though only the share link uses it.
            info = s.Info(Convert.ToInt32(id.ToString()));


            if (UserID.ToString() != userid.ToString())
            {
                return "<a href=\"javascript://\" onclick=\"javascript:ShowShareDiv('" + (int)info.ShareType + "','" + info.ID + "','" + JsAttr(info.Title) + "','" + JsAttr(info.Url) + "','" + JsAttr(info.Description) +"','"+info.UserID+ "');\" class=\"share\">分享</a>";
            }

            else

                return "<a href=\"javascript://\" onclick=\"DelShareID('" + id.ToString() + "','" + userid.ToString() + "')\" class=\"delete\"><span  class=\"delete\">删除</span></a>";



        }
    }
}
