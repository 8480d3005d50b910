/*
 * Lists car clubs 20 per page: a name search when clubname is given, the recommended clubs when
 * type is rec, otherwise all clubs. Per-row helpers called from the repeater template add each
 * club's member and activity counts, area name and a settings link for club admins, reusing the
 * three business objects held in fields.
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
    public partial class clublist : UserPage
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
            
            DivPage.Visible = false;


            // isCarLock records that a search or recommended query already ran, so the full list
            // loads only when neither did.
            bool isKeySearch = false;
            bool isCarLock = false;
            int cnt = 0, pagecnt = 0;

            int PageIndex = 0;
            PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            string Key = Request.QueryString["clubname"];
            string querytype = Request.QueryString["type"];
            DataTable dt = null;
            if (Key != null && Key.Trim() != "")
            {
                // this.Key is the search box, refilled with the term; the bare Key is the query
                // string value.
                this.Key.Value = Key;
                SqlConditionInfo sci = new SqlConditionInfo("@Key", Key, TypeCode.String);
                sci.Blur = 3;
                dt = UtilPage.GetPage("clublist_Key_aspx", PageIndex, 20, out cnt, out pagecnt, sci);
                isKeySearch = true;
                isCarLock = true;
            }
            // When both clubname and type=rec are present, this query runs second and its table
            // and counts replace the search results.
            if (querytype == "rec")
            {
                Lit_intro.Text = "被推荐的车友会";
                li_rec.Attributes.Add("class", "curent1");
                li_list.Attributes.Add("class", "lastlist");
                dt = UtilPage.GetPage("clublist_rec_aspx", PageIndex, 20, out cnt, out pagecnt, null);
                isCarLock = true;
            }

            if (!isCarLock)
            {
                dt = UtilPage.GetPage("clublist_aspx", PageIndex, 20, out cnt, out pagecnt, null);
            }


            if (dt != null)
            {
                this.Rpt_clublist.DataSource = dt;
                Rpt_clublist.DataBind();
                dt.Clear();
                dt.Dispose();
            }

            if (cnt > 20)
            {
                DivPage.Visible = true;
                // Both query values are URL-encoded so the pager keeps the current search or tab.
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(PageIndex, pagecnt, "clublist.aspx?type=" + Server.UrlEncode(querytype) + "&clubname=" + Server.UrlEncode(Key));

            }
            if (isKeySearch)
            {
                P_Result.InnerHtml = cnt + " 个含有<b> " + Input.HtmlEncode(Key) + " </b>的车友会" + "  |  <a href=\"clublist.aspx\">返回车友会列表</a>";
            }

            // The no-result message appears only for a name search with a count of 0; the term is
            // HTML-encoded in both messages.
            if (cnt == 0 && isKeySearch)
            {
                DivResult.Visible = true;
                DivResult.InnerHtml = "<p>没有找到含有“ <strong>" + Input.HtmlEncode(Key) + "</strong> ”的车友会</p>";

            }

        }


        /// <summary>
        /// Runs an admin lookup for each row, so each club shows the settings link only to its
        /// admins.
        /// </summary>
        protected string getOp(object ClubID)
        {
            
            string res = "";
            if (clubuser.isAdmin(UserID, Convert.ToInt32(ClubID)))
            {
                res = "<ul class=\"actions\"><li><a href=\"step1.aspx?id=" + ClubID.ToString() + "\">设置车友会</a></li></ul>";
            }

            return res;
        }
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
            return dict.GetAreaName(Convert.ToInt32(id)); ;
        }



    }
}
