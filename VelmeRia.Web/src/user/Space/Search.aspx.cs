/*
 * Lists members who match one profile field, given as "r[0]" (the field) and "r[1]" (the value),
 * 20 per page. LoadList turns the field into SQL parameters and picks a named paging query. It
 * then enriches each row with company, education, the latest mood entry and a block of action
 * links that depends on the friend relation. AddFriend stores that relation in IsFriend, and the
 * row loop reads it right after the call, so the call must stay ahead of the link building. Count
 * holds a header naming the matched company, school or value.
 */
using System;
using System.Data;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;


namespace VelmeRia.Web.user.Space
{
    public partial class Search : UserPage
    {
        /// <summary>
        /// strF selects both the parameter shape and the paging query in LoadList. A value not
        /// handled by the switch leaves the table null.
        /// </summary>
        private string strF = "";
        /// <summary>
        /// strValue holds the URL-decoded search value. For AcademyID it has the form
        /// "school|academy".
        /// </summary>
        public string strValue = "";
        public string Count = "";

        /// <summary>
        /// AddFriend sets IsFriend for each row. The link code checks it for 0, 3 and 4; any other
        /// value adds no relation entry.
        /// </summary>
        public int IsFriend = 0;
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        Friend frd = new Friend();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Any exception raised while reading parameters or listing is swallowed here, and the
            // page renders without a list. This covers a failed int.Parse and an unmatched strF,
            // whose null table throws at the first Columns.Add.
            try
            {
                strF = Request.QueryString["r[0]"];
                strValue = Request.QueryString["r[1]"];
                strValue = Input.URLDecode(strValue);
                LoadList();
            }
            catch
            {
            }
        }
        protected void LoadList()
        {
            int xrecord = 0;
            int pagesize = 0;
            int cpage = 0;
            cpage = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            SqlConditionInfo[] con = null;
            string[] s;
            // SchoolID passes an integer @where. AcademyID splits "12|3" into @SchoolID 12 and
            // @AcademyID 3. Every other field passes a string pattern, so "rock" becomes "%rock%".
            if (strF == "SchoolID")
            {
                con = new[] { new SqlConditionInfo("@where", int.Parse(strValue), TypeCode.Int32) };
            }
            else if (strF == "AcademyID")
            {
                s = strValue.Split('|');
                con = new[] { new SqlConditionInfo("@SchoolID", int.Parse(s[0].ToString()), TypeCode.Int32), new SqlConditionInfo("@AcademyID", int.Parse(s[1].ToString()), TypeCode.Int32) };
            }
            else
            {
                con = new[] { new SqlConditionInfo("@where", "%" + strValue + "%", TypeCode.String) };
            }
            // Each case names a paging query with a page size of 20. xrecord receives the total
            // count and pagesize the page count.
            switch (strF)
            {
                case "Favourite":
                    dt = UtilPage.GetPage("Search_Favourite_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavMusics":
                    dt = UtilPage.GetPage("Search_FavMusics_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavMovies":
                    dt = UtilPage.GetPage("Search_FavMovies_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavCartoons":
                    dt = UtilPage.GetPage("Search_FavCartoons_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavGames":
                    dt = UtilPage.GetPage("Search_FavGames_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavSports":
                    dt = UtilPage.GetPage("Search_FavSports_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "FavBooks":
                    dt = UtilPage.GetPage("Search_FavBooks_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "AppreciateMen":
                    dt = UtilPage.GetPage("Search_AppreciateMen_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "Company":
                    dt = UtilPage.GetPage("Search_Company_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "SchoolID":
                    dt = UtilPage.GetPage("Search_SchoolID_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
                case "AcademyID":
                    dt = UtilPage.GetPage("Search_AcademyID_aspx", cpage, 20, out xrecord, out pagesize, con);
                    break;
            }

            // A Company search result already carries a Company column (it is read from the row
            // below), so adding it again would throw a duplicate-name error.
            if (strF != "Company")
            {
                dt.Columns.Add("Company", typeof(string));
            }
            dt.Columns.Add("Career", typeof(string));
            dt.Columns.Add("Time", typeof(string));
            dt.Columns.Add("ShoolName", typeof(string));
            dt.Columns.Add("JuniorHigh", typeof(string));
            dt.Columns.Add("miniTime", typeof(string));
            dt.Columns.Add("minTitle", typeof(string));
            dt.Columns.Add("minContent", typeof(string));
            dt.Columns.Add("rightTitle", typeof(string));
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataTable dtCompany = null;
                    DataTable dtSchool = null;
                    DataTable dtEducation = null;
                    string strCompany = "";
                    string strAcademy = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Photo is rewritten before the links below embed it, so those links get
                        // the rewritten value.
                        dt.Rows[i]["Photo"] = GetSmallHeadPic(dt.Rows[i]["Photo"].ToString(), 2, Convert.ToInt32(dt.Rows[i]["UserID"]));
                        //公司信息
                        if (strF != "Company")
                        {
                            // For a Company search the row itself is copied into a one-row table
                            // and read as company data. That query's rows must therefore include
                            // JoinYear, JoinMonth, LeaveYear, LeaveMonth and Company.
                            dtCompany = sp.getUserInfo(int.Parse(dt.Rows[i]["UserID"].ToString()), 9);
                        }
                        else
                        {
                            dtCompany = dt.Clone();
                            dtCompany.ImportRow(dt.Rows[i]);
                        }
                        if (dtCompany != null && dtCompany.Rows.Count > 0)
                        {
                            dt.Rows[i]["Career"] = "公司:";
                            // Time stays empty when the join year or month is blank or "0". With a
                            // join date but no usable leave date it reads "(Y-M  -  现在)";
                            // otherwise it reads "(Y-M  -  Y2-M2)".
                            if (dtCompany.Rows[0]["JoinYear"].ToString() == "" || dtCompany.Rows[0]["JoinMonth"].ToString() == "" || dtCompany.Rows[0]["JoinYear"].ToString() == "0" || dtCompany.Rows[0]["JoinMonth"].ToString() == "0")
                            {
                                dt.Rows[i]["Time"] = "";
                            }
                            else
                            {
                                if (dtCompany.Rows[0]["LeaveYear"].ToString() == "" || dtCompany.Rows[0]["LeaveMonth"].ToString() == "" || dtCompany.Rows[0]["LeaveYear"].ToString() == "0" || dtCompany.Rows[0]["LeaveMonth"].ToString() == "0")
                                    dt.Rows[i]["Time"] = "(" + dtCompany.Rows[0]["JoinYear"].ToString() + "-" + dtCompany.Rows[0]["JoinMonth"].ToString() + "  -  现在)";
                                else
                                    dt.Rows[i]["Time"] = "(" + dtCompany.Rows[0]["JoinYear"].ToString() + "-" + dtCompany.Rows[0]["JoinMonth"].ToString() + "  -  " + dtCompany.Rows[0]["LeaveYear"].ToString() + "-" + dtCompany.Rows[0]["LeaveMonth"].ToString() + ")";
                            }
                            dt.Rows[i]["Company"] = dtCompany.Rows[0]["Company"].ToString();
                            // strCompany keeps the last company seen on the page, and the Count
                            // header uses it for Company searches.
                            strCompany = dtCompany.Rows[0]["Company"].ToString();
                        }

                        //学校信息
                        dtEducation = sp.getUserInfo(int.Parse(dt.Rows[i]["UserID"].ToString()), 10);
                        if (dtEducation != null && dtEducation.Rows.Count > 0)
                        {
                            // Only the first education row is displayed. DegreeID 1 to 5 picks a
                            // JuniorHigh label, and any other value leaves it empty. A
                            // MatriculationYear of "0" omits the year span.
                            int degreeID = int.Parse(dtEducation.Rows[0]["DegreeID"].ToString());
                            string strYear = "";
                            if (dtEducation.Rows[0]["MatriculationYear"].ToString() != "0")
                            {
                                strYear = "<span class=\"time\">(" + dtEducation.Rows[0]["MatriculationYear"].ToString() + " 年入学)</span>";
                            }
                            switch (degreeID)
                            {
                                case 1:
                                    dt.Rows[i]["JuniorHigh"] = "初中：";
                                    break;
                                case 2:
                                    dt.Rows[i]["JuniorHigh"] = "高中：";
                                    break;
                                case 3:
                                    dt.Rows[i]["JuniorHigh"] = "大学：";
                                    break;
                                case 4:
                                    dt.Rows[i]["JuniorHigh"] = "研究生：";
                                    break;
                                case 5:
                                    dt.Rows[i]["JuniorHigh"] = "博士：";
                                    break;
                            }
                            dt.Rows[i]["ShoolName"] = dtEducation.Rows[0]["SchoolName"].ToString() + " - " + dtEducation.Rows[0]["Name"].ToString() + strYear + "<br/>";
                            // 学校、院系搜索的标题: 所搜的学校和院系名称
                            foreach (DataRow er in dtEducation.Rows)
                            {
                                // All education rows are scanned for the searched school, or for
                                // the "school|academy" pair, so the header can name it even when
                                // it is not the first row. strCompany is reused here for the
                                // school name, and the last match on the page wins.
                                if ((strF == "SchoolID" && er["SchoolID"].ToString() == strValue) || (strF == "AcademyID" && er["SchoolID"] + "|" + er["AcademyID"] == strValue))
                                {
                                    strCompany = er["SchoolName"].ToString();
                                    strAcademy = er["Name"].ToString();
                                }
                            }
                        }

                        //最近心情咯！
                        dtSchool = sp.getUserInfo(int.Parse(dt.Rows[i]["UserID"].ToString()), 2);
                        if (dtSchool != null && dtSchool.Rows.Count > 0)
                        {
                            dt.Rows[i]["minTitle"] = "心情日志：";
                            // Only the first mood row is used. PostTime must convert to a
                            // DateTime, and Public.getTimeSpan turns it into relative text.
                            dt.Rows[i]["miniTime"] = Public.getTimeSpan(Convert.ToDateTime(dtSchool.Rows[0]["PostTime"].ToString()));
                            dt.Rows[i]["minContent"] = dtSchool.Rows[0]["Content"].ToString();
                        }

                        //添加好友
                        AddFriend(int.Parse(dt.Rows[i]["UserID"].ToString()));
                        // The viewer's own row gets only the friends link. AddFriend leaves
                        // IsFriend unchanged for that row, but this branch does not read it.
                        if (int.Parse(dt.Rows[i]["UserID"].ToString()) == UserID)
                        {
                            dt.Rows[i]["rightTitle"] = "<li><a href=\"/user/friend/list.aspx?r=" + dt.Rows[i]["UserID"].ToString() + "\">查看好友</a></li>";
                        }
                        else
                        {
                            dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li><a href=\"/user/letter/writeletter.aspx?userid=" + dt.Rows[i]["UserID"].ToString() + "\">发送私信</a></li>";
                            dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li><a href=\"javascript:Greet(" + dt.Rows[i]["UserID"].ToString() + ",'" + dt.Rows[i]["UserName"].ToString() + "','" + dt.Rows[i]["Photo"].ToString() + "');\" class=\"complexlink poke-send\">打招呼</a></li>";
                            dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li><a href=\"/user/friend/list.aspx?r=" + dt.Rows[i]["UserID"].ToString() + "\">查看好友</a></li>";

                            if (IsFriend == 0)//非好友
                            {
                                dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li><a href=\"javascript:AddFrd(" + dt.Rows[i]["UserID"].ToString() + ",'" + dt.Rows[i]["UserName"].ToString() + "','" + dt.Rows[i]["Photo"].ToString() + "','addok(" + dt.Rows[i]["UserID"].ToString() + ")');\" class=\"complexlink poke-send\">加为好友</a></li>";
                            }
                            else if (IsFriend == 3)//等待好友验证
                            {
                                dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li>等待好友验证</li>";
                            }
                            else if (IsFriend == 4)//待自己验证
                            {
                                dt.Rows[i]["rightTitle"] = dt.Rows[i]["rightTitle"] + "<li><a href=\"/user/friend/frdconfirm.aspx\">处理好友请求</a></li>";
                            }
                        }
                    }

                    // 群组搜索有公司搜索额外多出信息
                    if (strF == "Company" || strF == "SchoolID")
                    {
                        // The number in the header is the count of rows on the current page, not
                        // the total in xrecord.
                        Count = "找到 " + dt.Rows.Count + " 个人在 <strong>" + strCompany + "</strong>";
                    }
                    else if (strF == "AcademyID")
                    {
                        Count = "找到 " + dt.Rows.Count + " 个人在 <strong>" + strCompany + " " + strAcademy + "</strong>";
                    }
                    else
                    {
                        Count = dt.Rows.Count + " 个人喜欢 <strong>" + HttpUtility.HtmlEncode(strValue) + "</strong>";
                    }

                    RptData.DataSource = dt;
                    RptData.DataBind();
                }
            }
            // The pager appears only past 20 total records, and its link re-encodes strF and
            // strValue. With 20 or fewer records DivPage is not assigned.
            if (xrecord > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(cpage, pagesize, "Search.aspx?r[0]=" + HttpUtility.UrlEncode(strF) + "&r[1]=" + HttpUtility.UrlEncode(strValue) + "");
            }
        }
        #region 判断是否为好友
        protected void AddFriend(int myid)
        {
            if (UserID == myid)
            {
                return;
            }
            else
            {
                // GetRelation is asked for the relation between the viewer (UserID) and the listed
                // user. For the viewer's own ID the method returns before this call.
                IsFriend = frd.GetRelation(UserID, myid);
            }
        }
        #endregion
    }
}
