/*
 * Lists car club activities 20 per page, choosing one of four stored page queries from the id and
 * rec query values, and shows an optional success message passed in the query string.
 */
using System;
using System.Data;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.user.car
{
    public partial class atclist : UserPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            this.DataBind();
            LoadList();
            // The message is hidden unless sucmsg is present; InnerText encodes it, so it shows as
            // plain text.
            sucmsg.Visible = false;
            string sucessMsg = Request.QueryString["sucmsg"];
            if (!String.IsNullOrEmpty(sucessMsg))
            {
                sucmsg.InnerText = sucessMsg;
                sucmsg.Visible = true;
            }
        }
        /// <summary>
        /// 加载列表
        /// </summary>
        protected void LoadList()
        {
           
            DivPage.Visible = false;
            bool isquery = false;
            int cnt, pagecnt;
            int PageIndex = 0;
            // A missing Page value converts to 0, which is passed to GetPage as is.
            PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            string pageid = "atclist_aspx";
            string ClubID = Request.QueryString["id"];
            string rec = Request.QueryString["rec"];
             
            DataTable dt;
            // Both id and rec: one club's recommended activities; id only: that club's latest; rec
            // only: all recommended; neither: the default atclist_aspx list, which never gets a
            // pager because isquery stays false.
            if (!String.IsNullOrEmpty(rec) && !String.IsNullOrEmpty(ClubID))
            {
                CarClub cc = new CarClub();
                CarClubInfo cci = new CarClubInfo();
                cci = cc.Info(Convert.ToInt32(ClubID));
                // A locked club calls PageError with clublist.aspx; a non-numeric id makes the
                // conversions throw.
                if (cci.isLock == EnumIsLock.Yes)
                    PageError("此车友会已被锁定!", "clublist.aspx");

                // The rec branches give the second tab the curent1 class and the first lastlist.
                atc1.Attributes["class"] = "lastlist";
                atc2.Attributes["class"] = "curent1";
                atc1.InnerHtml = "<a href=\"atclist.aspx?id=" + ClubID + "\">车友会最新活动</a>";
                atc2.InnerHtml = "<a href=\"atclist.aspx?id=" + ClubID + "&rec=1\">被推荐的活动</a>";
                pageid = "atclist_rec_param_aspx";
                SqlConditionInfo sci = new SqlConditionInfo("@ClubID", int.Parse(ClubID), TypeCode.Int32);
                dt = UtilPage.GetPage(pageid, PageIndex, 20, out cnt, out pagecnt, sci);
                isquery = true;
            }
            else if (!String.IsNullOrEmpty(ClubID))
            {
                CarClub cc = new CarClub();
                CarClubInfo cci = new CarClubInfo();
                cci = cc.Info(Convert.ToInt32(ClubID));
                if (cci.isLock == EnumIsLock.Yes)
                    PageError("此车友会已被锁定!", "clublist.aspx");

                pageid = "atclist_param_aspx";
                atc1.InnerHtml = "<a href=\"atclist.aspx?id=" + ClubID + "\">车友会最新活动</a>";
                atc2.InnerHtml = "<a href=\"atclist.aspx?id=" + ClubID + "&rec=1\">被推荐的活动</a>";
                SqlConditionInfo sci = new SqlConditionInfo("@ClubID", int.Parse(ClubID), TypeCode.Int32);
                dt = UtilPage.GetPage(pageid, PageIndex, 20, out cnt, out pagecnt, sci);
                isquery = true;
            }
            else if (!String.IsNullOrEmpty(rec))
            {
                pageid = "atclist_rec_aspx";
                atc1.Attributes["class"] = "lastlist";
                atc2.Attributes["class"] = "curent1";
                dt = UtilPage.GetPage(pageid, PageIndex, 20, out cnt, out pagecnt, null);
                isquery = true;
            }
            else
            {
                dt = UtilPage.GetPage(pageid, PageIndex, 20, out cnt, out pagecnt, null);
            }

            if (dt != null)
            {
                this.Rpt_AtcList.DataSource = dt;
                Rpt_AtcList.DataBind();
                // The table is cleared only after DataBind, once the repeater has built its items
                // from it.
                dt.Clear();
                dt.Dispose();
            }
            if (isquery)
            {

                // The pager link keeps id and rec, either possibly empty, so each page repeats the
                // same branch.
                if (cnt > 20)
                {
                    DivPage.Visible = true;
                    DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(PageIndex, pagecnt, "atclist.aspx?id=" + ClubID + "&rec=" + rec);

                }
            }
        }

    }
}
