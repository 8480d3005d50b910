/*
 * Lists games 18 per page, filtered by a category from "q" and a name from "s". Either filter
 * falls back to "#0" when missing or empty. It always writes pager links that carry both raw query
 * values. GetParentSort turns the top-level game classes from GetGameClass(0) into links that call
 * the client-side showchild function with each class ID.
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
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
namespace VelmeRia.Web.user.game
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetGame();
            gameDiv.InnerHtml = GetParentSort();
        }

        /// <summary>
        /// 获取父级分类
        /// </summary>
        /// <returns></returns>
        protected string GetParentSort()
        {
            string html=string.Empty;
            VelmeRia.BLL.User.User gameclass_bll = new User();
            // The reader is walked once and closed after the loop; each class becomes one anchor
            // followed by a non-breaking space separator.
            IDataReader dr_gameclass = gameclass_bll.GetGameClass(0);
            while (dr_gameclass.Read())
            {
               html += "<a href=\"javascript://\" onclick=\"showchild('" + dr_gameclass["ID"].ToString() + "')\">" + dr_gameclass["Name"].ToString() + "</a> &nbsp; ";
            }
            dr_gameclass.Close();
            return html;
        }

        /// <summary>
        /// 获取游戏
        /// </summary>
        protected void GetGame()
        {
            int recordCnt = 0, pageCnt = 0, pageNo = 0;
            int PageSize = 18;
            // A missing Page value converts to 0, and that 0 is passed to GetGamePage and
            // Pagination.
            pageNo = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            
            //分类
            string Sort = "#0";
            // Both null and empty values leave the "#0" placeholder that GetGamePage receives.
            if(Request.QueryString["q"] != string.Empty && Request.QueryString["q"]!=null)
            {
                Sort = Request.QueryString["q"];
            }
            //游戏名
            string GameName = "#0";
            if(Request.QueryString["s"] !=string.Empty && Request.QueryString["s"]!=null)
            {
                GameName = Request.QueryString["s"];
            }

            //接受参数显示
            dt = UtilPage.GetGamePage(Sort, GameName, pageNo, PageSize, out recordCnt, out pageCnt);
            // The repeater is bound only when rows exist; with a null or empty table it is left
            // without a data source.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.RptData.DataSource = dt;
                this.RptData.DataBind();

            }

            //搜索连接
            DivPage.InnerHtml = PageNavigator.Pagination(pageNo, pageCnt, "index.aspx?s=" + Request.QueryString["s"] + "&q=" + Request.QueryString["q"] + "");
        }
    }
}
