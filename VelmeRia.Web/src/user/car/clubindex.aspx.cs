/*
 * Lists car clubs filtered by the province and city query parameters, with paging, and prepares
 * data for a province/city selector. On first load it walks all areas from Dict. Top-level areas
 * (ParentID 0) become option tags in province, and all others become JavaScript Array literals in
 * cityarray. Page.DataBind then evaluates the page's binding expressions. On every request,
 * databind resolves the area names, fetches a page of clubs through UtilPage.GetAreaClubPage, and
 * binds the repeater. The per-row helpers return admin links, the encoded announcement and member
 * and activity counts.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using System.Collections.Generic; 
namespace VelmeRia.Web.user.car
{
    public class areaclub : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl P_Result;
        protected HtmlGenericControl cname;
        protected Repeater Rpt_clublist;
        protected HtmlGenericControl DivResult;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// Holds concatenated option tags, one per top-level area.
        /// </summary>
        protected string province = string.Empty;
        /// <summary>
        /// Comma-separated entries; for example, a city 12 under province 3 named X adds new
        /// Array('3','12','X').
        /// </summary>
        protected string cityarray = string.Empty;
        /// <summary>
        /// clubuser, atc and dict are shared by the per-row helper methods.
        /// </summary>
        private CarClubUser clubuser = new CarClubUser();
        private CarATC atc = new CarATC();
        private Dict dict = new Dict();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //初始化省份下拉列表
                VelmeRia.BLL.User.Dict cityBLL = new VelmeRia.BLL.User.Dict();
                IList<VelmeRia.Model.DictAreaInfo> lst_area = cityBLL.GetArea();
                foreach (VelmeRia.Model.DictAreaInfo info in lst_area)
                {
                    if (info.ParentID.Equals(0))
                    {
                        province += "<option value=\"" + info.ID + "\">" + info.Name + "</option>";
                    }
                    else
                    {
                        // The comma is added only before the second and later entries, so the list
                        // has no leading comma.
                        if (!cityarray.Equals(string.Empty))
                            cityarray += ",";
                        cityarray += "new Array('" + info.ParentID + "','" + info.ID + "','" + info.Name + "')";
                    }
                }
                // This runs only on the first load, so on a postback province and cityarray stay
                // empty when bound.
                this.DataBind();
            }
            // Runs on every request, postbacks included, so the club list is always rebuilt from
            // the query string.
            databind();
        }

        protected void databind()
        {
            string pid = Request.QueryString["province"];
            string cid = Request.QueryString["city"];
            int provid = 0;
            int cityid = 0;
            string pname = string.Empty;
            // This local cname hides the control field of the same name inside this method.
            string cname = string.Empty;
            if (!string.IsNullOrEmpty(pid))
            {
                // int.Parse throws on non-numeric input. An absent parameter leaves the id at 0.
                provid = int.Parse(pid);
                pname = getAera(provid);
            }
            if (!string.IsNullOrEmpty(cid))
            {
                cityid = int.Parse(cid);
                cname = getAera(cityid);
            }
            int PageSize = 30;
            int PageIndex = 1; //当前页数
            int recordCount = 0; //总计记录行数
            int PageCount = 0; //总计页数
            try
            {
                // Convert.ToInt32 of a missing parameter returns 0, so PageIndex becomes 0 rather
                // than 1. A non-numeric value throws, and the catch leaves PageIndex at 1.
                PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            }
            catch { }
            // Pager links carry the raw province and city values so later pages keep the same
            // filter.
            string lURL = "areaclub.aspx?province=" + pid + "&city=" + cid;
            bool IsPost = false;
            DataTable dtPage = UtilPage.GetAreaClubPage(provid, cityid,
                PageIndex, PageSize, out recordCount, out PageCount);

            if (dtPage != null)
            {
                Rpt_clublist.DataSource = dtPage;
                Rpt_clublist.DataBind();
                dtPage.Clear();
                dtPage.Dispose();
            }
            // The pager appears only when the total exceeds one page of 30; for example, 31
            // records show it and 30 do not.
            if (recordCount > PageSize)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = PageNavigator.Pagination(PageIndex, PageCount, lURL);
            }
            if (IsPost)
            {
                if (pname == string.Empty && cname == string.Empty)
                {

                    P_Result.InnerHtml = recordCount + " 个车友会  |  <a href=\"clublist.aspx\">返回所有车友会列表</a>";
                }
                else
                {

                    P_Result.InnerHtml = recordCount + " 个" + pname + "" + cname + "的车友会  |  <a href=\"clublist.aspx\">返回所有车友会列表</a>";
                }
            }
            if (recordCount == 0 && IsPost)
            {
                DivResult.Visible = true;
                if (pname == string.Empty && cname == string.Empty)
                {

                    DivResult.InnerHtml = "<p>没有找到车友会</p>";
                }
                else
                {
                    DivResult.InnerHtml = "<p>没有找到" + pname + "" + cname + "的车友会</p>";
                }
            }
        }
        #region 辅助方法
        /// <summary>
        /// 创始人操作div
        /// </summary>
        protected string getOp(object ClubID)
        {
            String ops = "";
            if (clubuser.isAdmin(UserID, Convert.ToInt32(ClubID)))
            {
                ops = "<ul class=\"actions\"><li><a href=\"step1.aspx?id=" + ClubID.ToString() + "\">设置车友会</a></li></ul>";
            }
            return ops;
        }
        protected string getclubAnnounce(object clubAnnounce)
        {
            // Null or empty announcements give an empty string. Others get a label and are
            // HTML-encoded.
            String announce = "";
            if (clubAnnounce != null && clubAnnounce.ToString() != "")
                announce = "<span class=\"notice-title\">公告：</span>"+Input.HtmlEncode(clubAnnounce.ToString());
            return announce;
        }
        protected string getMemberCnt(object ClubID)
        {
           
            // Each call asks CarClubUser for a count, so every bound row makes its own query.
            return clubuser.Count(Convert.ToInt32(ClubID)).ToString();
        }
        protected string getAtcCnt(object ClubID)
        {
            // Each call asks CarATC for the club's activity count, one query per row.
            return atc.Count(Convert.ToInt32(ClubID)).ToString();
        }
        protected string getAera(object id)
        {


            // Used by databind to turn the province and city ids into display names.
            return dict.GetAreaName(Convert.ToInt32(id));
        }
        #endregion
    }
}
