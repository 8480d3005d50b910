/*
 * Loads and saves a member's basic profile: sex, birthday and its display setting, zodiac, home
 * province and city, and vocation. On the first load the page fills the select lists through
 * LoadInfo and picks the current values with getSelect. A posted "Type" turns the page into a
 * small endpoint. "City" writes a province's cities as plain text and ends the response. "Edit"
 * saves through Submit, which may answer "1" or "2". The birthday boxes are rebuilt from a
 * formatted date string; its year and hour digit decide which of year, month and day are shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace VelmeRia.Web.user.Space
{
    public partial class UserBase : UserPage
    {
        BLL.User.Space sp = new BLL.User.Space();

        protected void Page_Load(object sender, EventArgs e)
        {
            // GetDivStr is static, so its text is shared by every instance of the page. It is set
            // only on a load that is not a postback.
            if (!IsPostBack)
            {
                getUserInfo();
                if (Request.QueryString["cr"] != string.Empty &&
                    Request.QueryString["cr"] != null)
                {
                    GetDivStr =
                        "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                }
                else
                {
                    GetDivStr = string.Empty;
                }
            }
            try
            {
                // The Type branches run on any request. Parse or lookup exceptions are swallowed.
                // A Response.End inside LoadInfo or Submit stops the page before it renders.
                string type = Request.Form["Type"];
                string id = Request.Form["id"];
                if (type == "City")
                {
                    LoadInfo(SelCity, 3, true);
                }
                else if (type == "Edit")
                {
                    Submit();
                }
            }
            catch
            {
            }
        }
        public static string GetDivStr = string.Empty;//获取提示信息

        public void getUserInfo()
        {
            // A null or empty result leaves every control at its markup default.
            DataTable dt = sp.getUserInfo(UserID,0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {                    
                    if (dt.Rows[0]["Birthday"].ToString() != "")
                    {
                        // 按 年-月-日 时:分:秒 取出 (zh-CN 的默认短日期是 yyyy/M/d, 下面按 '-' 拆分)
                        string strbirth = Convert.ToDateTime(dt.Rows[0]["Birthday"]).ToString("yyyy-M-d H:mm:ss");
                        // The format splits into year, month and "day hour:mm:ss", so a converted
                        // date takes the three-part branch.
                        string[] s1 = strbirth.Split('-');
                        if (s1.Length == 1)
                        {
                            txtYear.Value = s1[0].ToString();
                            getSelect(birthMonth, "0", true);
                            txtDay.Value = "0";
                        }
                        else if (s1.Length == 2)
                        {
                            txtYear.Value = s1[0].ToString();
                            getSelect(birthMonth, s1[1].ToString(), true);
                            txtDay.Value = "0";
                        }
                        else if (s1.Length == 3)
                        {
                            string s2 = s1[0].ToString();
                            string s3 = s1[1].ToString();
                            // s4[0] is "day hour". For example, "Y-7-15 2:00:00" gives "15 2"
                            // (length 4), so s5 is "15" and s6 is "2". A one-digit day gives
                            // length 3, so "5 1" yields "5" and "1". Any other length keeps s6 at
                            // "3".
                            string[] s4 = s1[2].Split(':');
                            string s5 = "0";
                            string s6 = "3";
                            if (s4[0].Length == 3)
                            {
                                s5 = s4[0].Substring(0, 1);
                                s6 = s4[0].Substring(2, 1);
                            }
                            else if (s4[0].Length == 4)
                            {
                                s5 = s4[0].Substring(0, 2);
                                s6 = s4[0].Substring(3, 1);
                            }                         
                            // Years 1900 to 1903 clear the year box: 1900 keeps month and day,
                            // 1901 the day only, 1902 the month only, and 1903 neither. For other
                            // years s6 decides: "1" shows the year only, "2" year and month, "3"
                            // year and day, and anything else all three.
                            if (s2 == "1900")
                            {
                                txtYear.Value = "0";
                                getSelect(birthMonth, s3, true);
                                txtDay.Value = s5;
                            }
                            else if (s2 == "1901")
                            {
                                txtYear.Value = "0";
                                getSelect(birthMonth, "0", true);
                                txtDay.Value = s5;
                            }
                            else if (s2 == "1902")
                            {
                                txtYear.Value = "0";
                                getSelect(birthMonth, s3, true);
                                txtDay.Value = "0";
                            }
                            else if (s2 == "1903")
                            {
                                txtYear.Value = "0";
                                getSelect(birthMonth, "0", true);
                                txtDay.Value = "0";
                            }
                            else
                            {
                                if (s6 == "1")
                                {
                                    txtYear.Value = s2;
                                    getSelect(birthMonth, "0", true);
                                    txtDay.Value = "0";
                                }
                                else if (s6 == "2")
                                {
                                    txtYear.Value = s2;
                                    getSelect(birthMonth, s3, true);
                                    txtDay.Value = "0";
                                }
                                else if (s6 == "3")
                                {
                                    txtYear.Value = s2;
                                    getSelect(birthMonth, "0", true);
                                    txtDay.Value = s5;
                                }
                                else
                                {
                                    txtYear.Value = s2;
                                    getSelect(birthMonth, s3, true);
                                    txtDay.Value =  s5;
                                }
                            }
                        }
                    }
                    else
                    {
                        txtYear.Value = "0";
                        getSelect(birthMonth, "0", true);
                        txtDay.Value = "0";
                    }
                    // Sex, zodiac, province, city and vocation are matched by option text; the
                    // privacy setting is matched by value. Each list must be loaded before its
                    // getSelect call. The province must be selected before LoadInfo(SelCity…),
                    // because the city list falls back to homeprovince.Value.
                    getSelect(gender, dt.Rows[0]["Sex"].ToString(), true);
                    getSelect(birthPrivacy, dt.Rows[0]["BirthidayDisplay"].ToString(), false);
                    LoadInfo(zodiac, 2, false);
                    getSelect(zodiac, dt.Rows[0]["Constellation"].ToString(), true);
                    LoadInfo(homeprovince, 1, false);
                    getSelect(homeprovince, dt.Rows[0]["HomeProv"].ToString(), true);
                    LoadInfo(SelCity, 3, false);
                    getSelect(SelCity, dt.Rows[0]["HomeCity"].ToString(), true);
                    LoadInfo(vocation, 0, false);
                    getSelect(vocation, dt.Rows[0]["VocName"].ToString(), true);
                }
            }
        }
        /// <summary>
        /// Selects the first option whose text (bl true) or value (bl false) equals str. With no
        /// match the current selection is kept.
        /// </summary>
        public void getSelect(HtmlSelect select, string str, bool bl)
        {
            for (int i = 0; i < select.Items.Count; i++)
            {
                if (bl == true)
                {
                    if (str == select.Items[i].Text)
                    {
                        select.Value = select.Items[i].Value;
                        break;
                    }
                }
                else
                {
                    if (str == select.Items[i].Value)
                    {
                        select.Value = select.Items[i].Value;
                        break;
                    }
                }
            }
        }
        public void LoadInfo(HtmlSelect select, int i, bool bl)
        {
            DataTable dt = null;
            // Selectors 0, 1 and 2 pass 2, 1 and 0 to getConstellation. Selector 3 loads cities
            // through getUserInfo with 14. It takes the province ID from the posted "id", or from
            // homeprovince.Value when that cannot be parsed.
            if (i == 0)
            {
                dt = sp.getConstellation(2);
            }
            else if (i == 1)
            {
                dt = sp.getConstellation(1);
            }
            else if (i == 2)
            {
                dt = sp.getConstellation(0);
            }
            else if (i == 3)
            {
                int id;
                try
                {
                    id = int.Parse(Request.Form["id"]);
                }
                catch
                {
                    id = int.Parse(homeprovince.Value);
                }
                dt = sp.getUserInfo(id, 14);
            }
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string msg = "";
                    // With bl true the rows are written as pairs, e.g. "3,A|4,B|", and the
                    // response ends. With bl false the list is bound and its first option
                    // selected. A null or empty table writes nothing, so a "City" request goes on
                    // to render the page.
                    if (bl)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            msg += dt.Rows[j]["ID"].ToString() + "," + dt.Rows[j]["Name"].ToString() + "|";
                        }
                        Response.Write(msg);
                        Response.End();
                    }
                    else
                    {
                        select.DataSource = dt;
                        select.DataTextField = "Name";
                        select.DataValueField = "ID";
                        select.DataBind();
                        select.SelectedIndex = 0;
                    }
                }
            }
        }
        public void Submit()
        {
            UserBasicInfo ubi = new UserBasicInfo();
            ubi.UserID = UserID;
            // A missing or non-numeric posted field throws here. Page_Load swallows the exception,
            // so no answer text is written.
            ubi.Sex = int.Parse(Request.Form["sex"]);
            ubi.Birthday = Convert.ToDateTime(Request.Form["birth"]);
            ubi.BirthidayDisplay = int.Parse(Request.Form["birthPrivacy"]);
            ubi.Constellation = int.Parse(Request.Form["zodiac"]);
            ubi.HomeProv = int.Parse(Request.Form["homeprovince"]);
            ubi.HomeCity = int.Parse(Request.Form["SelCity"]);
            ubi.Vocation = int.Parse(Request.Form["vocation"]);

            // An update result of 1 answers "1" when the user has a head image path and "2" when
            // the path is null or empty. Any other result writes nothing.
            if (sp.UpdateUserInfo(ubi, UserID, 0) == 1)
            {
                if (GetHeadPath(UserID) != null && GetHeadPath(UserID) != "")
                {
                    Response.Write("1");
                    Response.End();
                }
                else
                {
                    Response.Write("2");
                    Response.End();
                }
            }
        }
}
}
