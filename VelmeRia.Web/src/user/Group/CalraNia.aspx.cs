/*
 * Lists the group discussion posts tied to the signed-in user in a repeater, twenty rows per page.
 * Page_Load resolves the user ID first, then runs DataBind and LoadList, so both page-level
 * bindings and the query condition see it. The repeater template calls the three get helpers to
 * format each row's author link, time link and pinned prefix.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Manage.User;
using VelmeRia.Manage.Log;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Group
{
    public partial class CalraNia : VelmeRia.Web.UI.Page.BasePage
    {

        protected int UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = GetUserID();
            this.DataBind();
            LoadList();
        }
        /// <summary>
        /// 加载教组回复
        /// </summary>
        protected void LoadList()
        {
            int RecordCount = 0;
            int PageCount;
            int TruePage = 0;
            // A missing Page value converts to 0, because Convert.ToInt32 on a null string returns
            // 0; a non-numeric value throws FormatException.
            TruePage = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo sc = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            // "CalraNia_aspx" selects the paged query and 20 is the page size; RecordCount and
            // PageCount are filled here but never read.
            DataTable dt = UtilPage.GetPage("CalraNia_aspx", TruePage, 20, out RecordCount, out PageCount, sc);
            if (dt != null)
            {
                Rpt_CalraNia.DataSource = dt;
                Rpt_CalraNia.DataBind();
                // The Repeater builds its items during DataBind, so the table can be cleared and
                // disposed right after.
                dt.Clear();
                dt.Dispose();

            }
        }

        /// <summary>
        /// 获取用户名
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        protected string getUserName(object UserID)
        {
            string Html = "&nbsp;";
            // A DBNull user ID yields a non-breaking space, so the cell still renders.
            if (UserID != DBNull.Value)
            {
                VelmeRia.BLL.User.User Ubll = new BLL.User.User();
                UserInfo model = new UserInfo();
                model = Ubll.GetUserInfo(Convert.ToInt32(UserID));
                // Only the username is HTML-encoded; the ID goes into the link as its ToString
                // value.
                Html = "<a href=\"/user/space/?r=" + UserID.ToString() + "\">" + HttpUtility.HtmlEncode(model.Username) + "</a>";
            }
            return Html;
        }

        protected string getTime(object time, object id)
        {
            string Html = "&nbsp;";
            if (time != DBNull.Value)
            {
                // The relative time text becomes a link to GroupDiscussInfo.aspx for the row's id.
                Html = "<a href=\"GroupDiscussInfo.aspx?DisID=" + id.ToString() + "\">" + VelmeRia.Common.Public.getTimeSpan(Convert.ToDateTime(time)) + "</a>";
            }
            return Html;
        }

        protected string getIsTop(object topnum)
        {
            string Html = "";
            // Compares by string, so an int 1 and the string "1" both match; DBNull.ToString gives
            // an empty string, so it produces no prefix.
            if (topnum.ToString() == "1") Html = "置顶：";
            return Html;
        }
    }
}
