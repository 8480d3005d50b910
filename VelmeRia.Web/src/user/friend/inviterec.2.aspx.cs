/*
 * Fills the invitation-record repeater with one page of 20 rows for the current user, filtered by
 * a status from the "a" query value ("pending" when absent). Each row's FilePath is rewritten into
 * a small avatar path before binding. Pager HTML is produced only when more than 20 records exist.
 * getAcceptTime and getACC are string helpers for rows: the first formats a date as "yyyy-MM-dd
 * HH:mm" or returns empty, and the second builds a sentence linking to the site domain with the
 * friend's name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;

using VelmeRia.Manage;
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.BLL;
using VelmeRia.Model;

namespace VelmeRia.Web.user.friend
{
	public partial class inviterec : Web.UI.Page.UserPage
	{
        // 本文件与 inviterec.aspx.cs 是同一分部类: Page_Load 只在 inviterec.aspx.cs 中生成一次,
        // 这里原有的 Page_Load (非回发时调用 getFriendList()) 不再重复定义。
        // ConInvite/DivPager 无设计器声明, 按设计器写法在此声明
        protected global::System.Web.UI.WebControls.Repeater ConInvite;
        /// <summary>
        /// Both controls are filled by getFriendList: ConInvite gets the page's rows and DivPager
        /// gets the pager markup.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPager;

        /// <summary>
        /// 循环输出显示
        /// </summary>
        protected void getFriendList()
        {
            VelmeRia.BLL.User.Friend bll = new VelmeRia.BLL.User.Friend();
            //返回记录
            StringBuilder builder = new StringBuilder();
            // This local string shadows the DivPager control field, so the control is written
            // through this.DivPager at the end; the string stays empty unless a pager is built.
            string DivPager = string.Empty;
            //生成页面
            int recordCount = 0;
            int pageCount = 0;
            int pg = 0;
            //设置当前页数
            pg = Convert.ToInt32(Request.QueryString[VelmeRia.Common.NavigatorParamName.Page]);
            string a = Request.QueryString["a"];
            if (a == null) a = "pending";
            //设置查询条件（根据不同页面而定）
            SqlConditionInfo info = new SqlConditionInfo("@UserID", UserID, TypeCode.Int32);
            SqlConditionInfo info1 = new SqlConditionInfo("@Status", a, TypeCode.String);
            // The named query key selects the stored paging query, and its parameters are the user
            // id and the status string; 20 is the page size, and the total record and page counts
            // come back through the out arguments.
            DataTable dt = BLL.User.UtilPage.GetPage("friend_inviterec_aspx", pg, 20, out recordCount, out pageCount, info, info1);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //根据文件路径生成小头像图片
                dt.Rows[i]["FilePath"] = GetSmallHeadPic(dt.Rows[i]["FilePath"]);
            }
            ConInvite.DataSource = dt;
            ConInvite.DataBind();
            // With 20 records no pager is built, and DivPager is set to an empty string; with 21
            // records and 2 pages, Pagination links carry the same "a" status.
            if (recordCount > 20)
            {
                DivPager = VelmeRia.Web.UI.Control.PageNavigator.Pagination(pg, pageCount, "inviterec.aspx?a=" + a);
            }
            this.DivPager.InnerHtml = DivPager;
        }

        public string getAcceptTime(object TargetTime)
        {
            string time=string.Empty;
            // The value is converted only when this check passes; otherwise the empty string is
            // returned.
            if (Public.IsDateOrNull(TargetTime.ToString()))
            {
                time = Convert.ToDateTime(TargetTime).ToString("yyyy-MM-dd HH:mm");
            }
            return time;
        }

        public string getACC(object UserName)
        {
            return "已经与<a href=\"http://" + SiteConfig.SiteDomain + "\" target=\"_blank\">" + UiConfig.SiteName + "</a> 网络上的好友 " + UserName + " 成为网上<br />朋友，这样你们在网上玩起来就更有意思了。";
        }

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so any designer wiring is in place before
		/// the base page's Init handling runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}
