/*
 * Lists one user's clubs, 20 per page, with per-row helpers adding member and activity counts,
 * area names and a settings link where the row's isAdmin column is 1.
 */
using System;
using System.Linq;
using System.Data;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.user.car
{
    public partial class myclub : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.DataBind();
            LoadList();
        }

        CarClubUser clubuser = new CarClubUser();
        CarATC atc = new CarATC();
        Dict dict = new Dict();
        protected void LoadList()
        {
            string u = Request.QueryString["u"];
            int userid = UserID;
            // The u query value selects whose clubs are shown; without it the viewer's own are
            // listed, and a non-numeric value makes the conversion throw.
            if (u != null && u != "")
                userid = Convert.ToInt32(u);
            DivPage.Visible = false;


            int cnt, pagecnt;
            int PageIndex = 0;
            PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            SqlConditionInfo sci = new SqlConditionInfo("@UserID", userid, TypeCode.Int32);
            DataTable dt = UtilPage.GetPage("myclub_aspx", PageIndex, 20, out cnt, out pagecnt, sci);




            if (dt != null)
            {
                this.Rpt_myclub.DataSource = dt;
                Rpt_myclub.DataBind();
                dt.Clear();
                dt.Dispose();
            }

            if (cnt > 20)
            {
                DivPage.Visible = true;
                // The pager keeps u only when it was given, so later pages of another user's list
                // stay on that user.
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(PageIndex, pagecnt, (u != null && u != "") ? "myclub.aspx?u=" + userid : "myclub.aspx");
            }
            // The total shown comes from its own UserClubCount call, not from the paged query's
            // count.
            Lit_clubcnt.Text = clubuser.UserClubCount(userid).ToString();
        }


        /// <summary>
        /// Reads the row's isAdmin value instead of querying per club.
        /// </summary>
        protected string getOp(object isAdmin, object ClubID)
        {

            string res = "";
            if (isAdmin.ToString() == "1")
            {
                res = "<ul class=\"actions\"><li><a href=\"step1.aspx?id=" + ClubID.ToString() + "\">设置车友会</a></li></ul>";
            }

            return res;
        }
        /// <summary>
        /// Empty announcements give an empty string; others are HTML-encoded after the label.
        /// </summary>
        protected string getclubAnnounce(object clubAnnounce)
        {
            string res = "";
            if (clubAnnounce != null && clubAnnounce.ToString() != "")
                res = "<span class=\"notice-title\">公告：</span>" + Input.HtmlEncode(clubAnnounce.ToString());
            return res;
        }
        protected string getMemberCnt(object ClubID)
        {
            return clubuser.Count(Convert.ToInt32(ClubID)).ToString();
        }
        protected string getAtcCnt(object ClubID)
        {
            return atc.Count(Convert.ToInt32(ClubID)).ToString();
        }
        protected string getAera(object id)
        {
            return dict.GetAreaName(Convert.ToInt32(id));
        }



    }
}
