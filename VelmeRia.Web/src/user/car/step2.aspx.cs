/*
 * Second step of managing a car club: lists the club's members in pages of 20 with admin actions.
 * Page_Load runs Check, IsSuc and getInfo in that order. Check takes the club id from the id query
 * value, rejects users who are not admins of that club, and copies the id into Hid_ClubID, which
 * later builds the paging and action links. getInfo loads the club into clubinfo and one page of
 * members for the chosen list type. getOp reads clubinfo to mark the club creator, so it gives
 * that label only after getInfo has loaded the club.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Manage;
using System.Xml.Serialization;

namespace VelmeRia.Web.user.car
{
    public class step2 : VelmeRia.Web.UI.Page.UserPage
    {
        #region 声明

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl H_clubName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li_Step3;

        protected global::System.Web.UI.WebControls.DropDownList State;

        protected global::System.Web.UI.WebControls.HiddenField Hid_ClubID;

        protected global::System.Web.UI.WebControls.Repeater Rpt_clubuserlist;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        #endregion

        CarClub club = new CarClub();
        /// <summary>
        /// Replaced by the loaded club in getInfo; getOp compares each member against its UserID.
        /// </summary>
        CarClubInfo clubinfo = new CarClubInfo();

        private string clubid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page binds before Check and getInfo run, so page-level binding expressions see
            // the field values from before the club is loaded.
            this.DataBind();

            Response.CacheControl = "no-cache";

            Check();

            IsSuc();

            getInfo();
        }

        /// <summary>

        /// 判断

        /// </summary>

        protected void Check()
        {
            clubid = Request.QueryString["id"];

            // With no id the admin check is skipped. getInfo then asks for club 0, because
            // Convert.ToInt32 turns null into 0, while an empty string would make it throw
            // FormatException.
            if (clubid != null && clubid != "")
            {
                CarClubUser cu = new CarClubUser();

                if (!cu.isAdmin(Convert.ToInt32(UserID), Convert.ToInt32(clubid)))
                {
                    PageError("你不是管理员，不能设置车友会信息!", "atclist.aspx");
                }
            }

            Hid_ClubID.Value = clubid;
        }

        /// <summary>

        /// 是否创建new创建成功

        /// </summary>

        protected void IsSuc()
        {
            try
            {
                // These cookies are one-time flags. Each is read and then overwritten with an
                // empty value, so its message shows once. A missing cookie throws
                // NullReferenceException, which the empty catch absorbs.
                if (Request.Cookies["AddClubIsScu"].Value == "true")
                {
                    ShowSuc("添加成功!", div_Suc);
                }

                Response.Cookies["AddClubIsScu"].Value = "";
            }
            catch { }
            try
            {
                if (Request.Cookies["EditClubIsScu"].Value == "true")
                {
                    ShowSuc("修改成功!", div_Suc);
                }

                Response.Cookies["EditClubIsScu"].Value = "";
            }
            catch { }
        }

        /// <summary>

        /// 获取基本信息

        /// </summary>

        protected void getInfo()
        {
            #region 车友会信息

            // The club is loaded here, before the member list is bound, so getOp has the creator's
            // UserID when it runs.
            clubinfo = club.Info(Convert.ToInt32(clubid));

            // A locked club goes to the error page with the club list as its target.
            if (clubinfo.isLock == EnumIsLock.Lock)
            {
                PageError("此车友会已被锁定!", "clublist.aspx");
            }

            H_clubName.InnerHtml = HttpUtility.HtmlEncode(clubinfo.clubName);

            Li_Step1.InnerHtml = "<a href=\"step1.aspx?id=" + clubid + "\">第一步：车友会信息</a>";
            Li_Step2.InnerHtml = "<a href=\"step2.aspx?id=" + clubid + "&a=1\">第二步：车友会成员 </a>";
            Li_Step3.InnerHtml = "<a href=\"clubinfo.aspx?id=" + clubid + "\">完成</a>";

            #endregion

            #region 加载成员列表

            DivPage.Visible = false;
            int totalRecords, totalPages;

            int p = 0;

            // A missing Page value becomes 0 through Convert.ToInt32.
            p = Convert.ToInt32(Request.QueryString["Page"]);

            SqlConditionInfo Param = new SqlConditionInfo("@ClubID", Convert.ToInt32(clubid), TypeCode.Int32);

            DataTable Dt = null;

            string Type = Request.QueryString["type"];

            // A missing, empty or "0" type selects the first list and is normalised to "0". Type
            // "1" selects the second list, and any other value selects the third. The normalised
            // value is written to State and to the paging links.
            if (Type == null || Type == "" || Type == "0")
            {
                Type = "0";

                // Asks UtilPage for page p of the named list, 20 rows per page, filtered by the
                // club id. It also returns the total record and page counts.
                Dt = UtilPage.GetPage("clubuserlist_aspx", p, 20, out totalRecords, out totalPages, Param);
            }
            else if (Type == "1")
            {
                Dt = UtilPage.GetPage("clubuserlist_1_aspx", p, 20, out totalRecords, out totalPages, Param);
            }
            else
            {
                Dt = UtilPage.GetPage("clubuserlist_2_aspx", p, 20, out totalRecords, out totalPages, Param);
            }

            // Setting Text selects the drop-down entry whose value equals the list type.
            State.Text = Type;

            if (Dt != null)
            {
                Rpt_clubuserlist.DataSource = Dt;
                Rpt_clubuserlist.DataBind();

                // The Repeater creates its items during DataBind, so the table can be cleared and
                // disposed straight afterwards.
                Dt.Clear();
                Dt.Dispose();
            }

            // The pager appears only when the list spans more than one page, for example 45
            // records at 20 per page. Its links keep the club id and the normalised list type.
            if (totalRecords > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(p, totalPages, "step2.aspx?id=" + Hid_ClubID.Value + "&type=" + State.Text);
            }
            #endregion
        }

        /// <summary>

        /// 操作

        /// </summary>

        /// <returns></returns>

        protected string getOp(object uid, object username, object isadmin, object state)
        {
            // Checks run in order: the club creator is labelled first, even when the creator is
            // the viewer; then the viewer's own row; then other members. For other members, state
            // "0" means approved and anything else means pending, and isadmin "1" marks an
            // existing admin.
            string op = "";

            if (clubinfo.UserID == Convert.ToInt32(uid))
            {
                op = "创建者";
            }
            else if (Convert.ToInt32(uid) == UserID)
            {
                op = "管理员";
            }
            else
            {
                #region 非创建者

                //0为审核通过 1为未审核

                if (state.ToString() == "0")
                {
                    //自己的管理员

                    if (isadmin.ToString() == "1")
                    {
                        // The user name is encoded three times: as HTML for the message Confirm
                        // shows, for the single-quoted JavaScript string, and for the onclick
                        // attribute. Each link passes an action name with the club id and member
                        // id to CarStartOp.
                        op = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要删除 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 吗？</li></ul>','确定',function(){CarStartOp('DelCarMem'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">删除</a> " +
                             "| <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>取消 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 的管理员身份吗？</li></ul>','确定',function(){CarStartOp('DelCarAdmin'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">删除管理员</a>";
                    }
                    else
                    {
                        // An approved member who is not an admin gets the remove action plus
                        // SetCarAdmin to promote them.
                        op = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要删除 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 吗？</li></ul>','确定',function(){CarStartOp('DelCarMem'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">删除</a> " +
                             "| <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>升级 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 为管理员吗？</li></ul>','确定',function(){CarStartOp('SetCarAdmin'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">设为管理员</a>";
                    }
                }
                else
                {
                    // A pending request can be ignored, which uses the same DelCarMem action as
                    // removal, or approved with AdoptMem.
                    op = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要忽略 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 加入的请求吗？</li></ul>','确定',function(){CarStartOp('DelCarMem'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">忽略</a> " +
                         "| <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要通过 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(username.ToString()))) + " 加入的请求吗？</li></ul>','确定',function(){CarStartOp('AdoptMem'," + Hid_ClubID.Value + "," + uid.ToString() + ")})\">允许加入</a>";
                }
                #endregion
            }

            return op;
        }
    }
}
