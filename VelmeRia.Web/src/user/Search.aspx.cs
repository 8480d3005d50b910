/*
 * Runs a member search from query-string filters: province, city, age range, sex and the "TX"
 * flag. On the first load Page_Load reads the filters, turns empty ones into defaults, and renders
 * the province options and a client-side city array. On every request it copies the filters into
 * hidden inputs and calls getUser. getUser pages through UtilPage.GetUserPage at 30 rows a page
 * and rewrites each row's photo, age text and hobby text before binding. It also builds a pager
 * link that repeats every filter, so later pages keep the same search.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.user
{
    public partial class Search : VelmeRia.Web.UI.Page.BasePage
    {
        /// <summary>
        /// 页面类变量定义
        /// </summary>
        protected string province = string.Empty;
        /// <summary>
        /// cityarray collects every non-top-level area as a JavaScript array literal, joined with
        /// commas, e.g. "new Array('1','5','Name'),new Array(...)". Each literal carries its parent
        /// ID, so a script can filter cities by province.
        /// </summary>
        protected string cityarray = string.Empty;
        protected string title = "";
        public int gUser = 0;//取得当前浏览空间的用户

        /// <summary>
        /// getUser parses each of these filters with int.Parse, so each must stay an integer
        /// string. They are read from the query string only on the first load, so a postback runs
        /// getUser with these initial values.
        /// </summary>
        protected string Pr = "0";
        protected string City = "0";
        protected string beginYear = "0";
        protected string YearEnd = "0";
        protected string Sex = "2";
        protected string IsTx = "0";

        public string space = string.Empty;//跳转到哪个空间
        protected void Page_Load(object sender, EventArgs e)
        {
            gUser = this.UserID;
            try
            {
                if (Request.QueryString["Us"] != null && Request.QueryString["Us"]!=string.Empty)
                {
                    txtUs.Value = Request.QueryString["Us"];
                    space = "DefaultSpace.aspx";
                }
            }
            catch
            { }
            // QueryString yields null for an absent key, and the checks below turn null or empty
            // into the same defaults as the field initialisers.
            if (!IsPostBack)
            {//搜索参数
                try
                {
                    Pr = Request.QueryString["pr"];
                    City = Request.QueryString["City"];
                    beginYear = Request.QueryString["Begin"];
                    YearEnd = Request.QueryString["End"];
                    Sex = Request.QueryString["Sex"];
                    IsTx = Request.QueryString["TX"];
                }
                catch
                {
                    Pr = "0";
                    City = "0";
                    beginYear = "0";
                    YearEnd = "0";
                    Sex = "2";
                    IsTx = "0";
                }
                if (Pr == string.Empty || Pr == null)
                {
                    Pr = "0";
                }
                if (City == string.Empty || City == null)
                {
                    City = "0";
                }
                if (beginYear == string.Empty || beginYear == null)
                {
                    beginYear = "0";
                }
                if (YearEnd == string.Empty || YearEnd == null)
                {
                    YearEnd = "0";
                }
                if (Sex == string.Empty || Sex == null)
                {
                    Sex = "2";
                }
                if (IsTx == string.Empty || IsTx == null)
                {
                    IsTx = "0";
                }
            }

            if (!IsPostBack)
            {
                Dict db = new Dict();
                IList<DictAreaInfo> provincelist = db.GetArea();
                //地区select
                foreach (DictAreaInfo d in provincelist)
                {
                    // Only areas with ParentID 0 become options. The one whose ID equals Pr is
                    // marked selected, so a pager link reopens with the same province.
                    if (d.ParentID.Equals(0))
                    {
                        if (int.Parse(Pr) == d.ID)
                        {
                            province += "<option value=\"" + d.ID + "\" selected=\"selected\">" + d.Name + "</option>";
                        }
                        else
                        {
                            province += "<option value=\"" + d.ID + "\">" + d.Name + "</option>";
                        }
                    }
                    else
                    {
                        if (!cityarray.Equals(string.Empty))
                            cityarray += ",";
                        cityarray += "new Array('" + d.ParentID + "','" + d.ID + "','" + d.Name + "')";
                    }
                }
                DataBind();//绑定地区
            }
            txtCity.Value = City;
            txtBegin.Value = beginYear;
            txtEnd.Value = YearEnd;
            txtSex.Value = Sex;
            if (IsTx == "1")
            {
                CheTX.Checked = true;
            }
            getUser();//依次条件搜索

        }
        public void getUser()
        {

            // The range check applies only when the upper age is above 0. For example, Begin 30
            // with End 20 sets title and returns before any query, so the repeater and DivPage are
            // left untouched. Begin 30 with End 0 passes.
            if (int.Parse(YearEnd) > 0)
            {
                if (int.Parse(beginYear) > int.Parse(YearEnd))
                {
                    title = "年龄范围无效,请重新选择！";
                    return;
                }
            }
            int totalrecord = 0;//记录数
            int pr = 0;//总页数
            int currentpage = 0;//当前页
            int pagerecord = 30;//每页记录数
            // A missing Page value converts to 0, and that is what GetUserPage receives for the
            // first page.
            currentpage = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;
            dt = UtilPage.GetUserPage(int.Parse(Pr),
                int.Parse(City),
                int.Parse(beginYear),
                int.Parse(YearEnd),
                int.Parse(Sex),
                int.Parse(IsTx), currentpage,
                pagerecord,
                out totalrecord, out pr);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    BasePage xp = new BasePage();
                    // "brith" is an extra column for the age text. Rows that fail the checks below
                    // leave it empty.
                    dt.Columns.Add("brith", typeof(string));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int age = 0;
                        dt.Rows[i]["Photo"] = xp.GetSmallHeadPic(dt.Rows[i]["Photo"].ToString(), 1, Convert.ToInt32(dt.Rows[i]["UserID"]));
                        // Age is shown only when all of these hold: BirthidayDisplay is "0" or
                        // "2", the birthday splits on '-' into exactly three parts, and the year
                        // part is not 1900 to 1903. The age is the current year minus the year
                        // part, ignoring month and day.
                        if (dt.Rows[i]["Birthday"].ToString() != null && dt.Rows[i]["Birthday"].ToString() != string.Empty
                            && dt.Rows[i]["BirthidayDisplay"].ToString() != "3")
                        {
                            string[] Benefits = dt.Rows[i]["Birthday"].ToString().Split('-');
                            if (Benefits.Length == 3)
                            {
                                string Year = Benefits[0].ToString();
                                if (Year != "1900" && Year != "1901" && Year != "1902" && Year != "1903")
                                {
                                    if (dt.Rows[i]["BirthidayDisplay"].ToString() == "0" || dt.Rows[i]["BirthidayDisplay"].ToString() == "2")
                                    {

                                        age = int.Parse(System.DateTime.Now.Year.ToString()) - int.Parse(Year);
                                        try
                                        {
                                            dt.Rows[i]["brith"] = age.ToString() + " 岁";
                                        }
                                        catch
                                        { }
                                    }
                                }
                            }
                        }

                        string FavouriteSufx = "";
                        // Hobbies are split on commas and blank entries are dropped. Each kept
                        // entry gets two trailing spaces, and the text is cut to 15 characters
                        // before "爱好:" is prefixed. For "a,,b" the result is "爱好:a  b  ".
                        if (dt.Rows[i]["Favourite"].ToString() != null && dt.Rows[i]["Favourite"].ToString() != string.Empty)
                        {
                            string[] Favourite = dt.Rows[i]["Favourite"].ToString().Split(',');
                            for (int m = 0; m < Favourite.Length; m++)
                            {
                                if (Favourite[m].ToString().Trim() != "")
                                {
                                    FavouriteSufx = FavouriteSufx + Favourite[m].ToString() + "  ";
                                }
                            }
                            if (FavouriteSufx.Length > 15)
                            {
                                FavouriteSufx = FavouriteSufx.Substring(0, 15);
                            }
                            dt.Rows[i]["Favourite"] = "爱好:" + FavouriteSufx;
                        }
                    }
                    RptData.DataSource = dt;
                    RptData.DataBind();
                }
                else
                {
                    title = "没有您要找的朋友！";
                }
            }
            else
            {
                title = "没有您要找的朋友！";
            }

            // The pager appears only when the total exceeds one page of 30. The link writes "Pr"
            // while the first load reads "pr"; the two match because QueryString lookups ignore
            // case.
            if (totalrecord > pagerecord)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(currentpage, pr, "Search.aspx?Pr=" + Pr + "&City=" + City + "&Begin=" + beginYear + "&End=" + YearEnd + "&Sex=" + Sex + "&TX=" + IsTx + "&Us=" + HttpUtility.UrlEncode(txtUs.Value));

            }
            else
            {
                DivPage.InnerHtml = "";
            }
        }

    }
}
