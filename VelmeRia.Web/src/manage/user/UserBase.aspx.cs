/*
 * Admin form for a member's basic profile. On the first GET, Page_Load takes the member ID from
 * the r query value and fills the zodiac, vocation and province lists from Space lookups.
 * getLXInfo then copies the member's UserBasicInfo into the fields and binds the city list for the
 * saved province. A POST with Type=City returns the city list for the posted province as plain
 * text and ends the response. Button1_Click rebuilds UserBasicInfo from the posted form and saves
 * it with User.UpdateUserBase.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.user
{
    public class UserBase : ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected HtmlSelect gender;
        protected HtmlInputText txtBrith;
        protected HtmlSelect birthPrivacy;
        protected HtmlSelect selVocation;
        protected HtmlSelect homeprovince;
        protected HtmlInputHidden hidProvince;
        protected HtmlSelect SelCity;
        protected HtmlSelect zodiac;
        protected HtmlInputText txtMSN;
        protected HtmlInputText txtGTalk;
        protected HtmlInputText txtQQ;
        protected HtmlInputText txtSkype;
        protected HtmlInputText txtMobile;
        protected HtmlInputText txtTel;
        protected HtmlInputText txtAddress;
        protected HtmlInputText txtHttp;
        protected Button Button1;

        /// <summary>
        /// One Space and one User instance per page object, shared by all the load and save
        /// methods.
        /// </summary>
        Space sp = new Space();
        User us = new User();

        /// <summary>
        /// Fills the zodiac list from getConstellation(0) and selects the first item; the list
        /// stays empty if the lookup returns null or no rows.
        /// </summary>
        public void LoadInfo()
        {
            //ZODIAC
            DataTable dt1 = sp.getConstellation(0);
            if (dt1 != null)
            {
                if (dt1.Rows.Count > 0)
                {
                    zodiac.DataSource = dt1;
                    zodiac.DataTextField = "Name";
                    zodiac.DataValueField = "ID";
                    zodiac.DataBind();
                    zodiac.SelectedIndex = 0;
                }
            }
        }

        public void getLXInfo(int UserId)
        {
            UserBasicInfo S = us.GetUserBasic(UserId);
            gender.Value = S.Sex.ToString();
            // ToShortDateString follows the current culture, so this test matches an unset
            // DateTime.MinValue only where the short date format renders it as 0001-1-1. In that
            // case the field shows 2008-1-1.
            if(S.Birthday.ToShortDateString()=="0001-1-1") 
            {
                txtBrith.Value ="2008-1-1";
            }
            else
            {
                txtBrith.Value = S.Birthday.ToShortDateString();
            }
            txtMSN.Value = S.MSN;
            txtGTalk.Value = S.GTalk;
            txtQQ.Value = S.QQ;
            txtSkype.Value = S.Skype;
            txtMobile.Value = S.Mobile;
            txtTel.Value = S.Tel;
            txtAddress.Value = S.Addr;
            txtHttp.Value = S.WebSite;
            birthPrivacy.Value = S.BirthidayDisplay.ToString();
            selVocation.Value = S.Vocation.ToString();
            // These values are set after the lists were bound in Page_Load, so they select among
            // items that are already there.
            zodiac.Value = S.Constellation.ToString();
            homeprovince.Value = S.HomeProv.ToString();
            // homeprovince.Value must be set first: on this GET there is no posted id, so
            // LoadInfo's city branch falls back to this province to choose the cities. The saved
            // city is selected afterwards.
            LoadInfo(SelCity, 2, false);//city  LoadCityList
            SelCity.Value = S.HomeCity.ToString();

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            UserBasicInfo i = new UserBasicInfo();
            // Every int.Parse and Convert.ToDateTime here throws on a missing or malformed field,
            // so nothing is saved then. This handler sits outside Page_Load's catch.
            i.UserID = int.Parse(Request.Form["txtUserID"]);//用户ID
            i.Sex = int.Parse(Request.Form["gender"]);//性别
            i.Birthday = Convert.ToDateTime(Request.Form["txtBrith"]);//生日
            i.Constellation = int.Parse(Request.Form["zodiac"]);//星座
            i.MSN = txtMSN.Value;//MSN
            i.QQ = txtQQ.Value;//QQ
            i.Skype = txtSkype.Value;//SKYPE
            i.Tel = txtTel.Value;//电话
            i.WebSite = txtHttp.Value;//个人主页
            i.Mobile = txtMobile.Value;//手机号码
            i.GTalk = txtGTalk.Value;//GTALK
            i.Addr = txtAddress.Value;//地址
        
            i.BirthidayDisplay = int.Parse(Request.Form["birthPrivacy"]);//隐私设置中生日的意义在于展示否
            i.Vocation = int.Parse(Request.Form["selVocation"]);//职业ID
            i.HomeProv = int.Parse(Request.Form["homeprovince"]);//省份ID
            i.HomeCity = int.Parse(Request.Form["SelCity"]);//城市ID
            // Success counts only when UpdateUserBase returns exactly 1; both outcomes point to
            // UserList.aspx.
            if(us.UpdateUserBase(i)==1)
                PageRight("修改会员信息成功!", "UserList.aspx");
            else
                PageError("修改会员信息失败!", "UserList.aspx");
            
        }

        /// <summary>
        /// i chooses the data source: 0 is getConstellation(2), which callers use for vocations; 1
        /// is getConstellation(1), used for provinces; 2 is getUserInfo for the cities of one
        /// province; any other value binds nothing. bl true writes text instead of binding.
        /// </summary>
        public void LoadInfo(HtmlSelect select, int i, bool bl)
        {
            DataTable dt1 = null;
            if (i == 0)
            {
                dt1 = sp.getConstellation(2);
            }
            else if (i == 1)
            {

                dt1 = sp.getConstellation(1);
            }
            else if (i == 2)
            {
                int cid;
                // The posted id is used when it parses; otherwise Parse throws and the province
                // dropdown's current value is used instead.
                try { cid = int.Parse(Request.Form["id"]); }
                catch { cid = int.Parse(homeprovince.Value); }
                dt1 = sp.getUserInfo(cid, 14);
            }
            if (dt1 != null)
            {
                if (dt1.Rows.Count > 0)
                {
                    string str = "";
                    // Example: rows (1,A) and (2,B) are written as "1,A|2,B|" and the response
                    // ends. If there are no rows, nothing is written and the response is not ended
                    // here.
                    if (bl)
                    {
                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            str += dt1.Rows[j]["ID"].ToString() + "," + dt1.Rows[j]["Name"].ToString() + "|";
                        }
                        Response.Write(str);
                        Response.End();
                        return;
                    }

                    select.DataSource = dt1;
                    select.DataTextField = "Name";
                    select.DataValueField = "ID";
                    select.DataBind();
                    // The first item is selected by default; getLXInfo overrides this afterwards
                    // with the saved value.
                    select.SelectedIndex = 0;

                }
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {


            // Any exception while loading is caught and discarded, for example a non-numeric r;
            // the form then shows whatever was filled in before the error.
            try
            {
                string Type = Request.Form["Type"]; //实现Ajax效果

                if (Type == "City")  //获取城市
                {
                    // For the city request the member ID comes from the posted r value, not the
                    // query string.
                    txtUserID.Value = Request.Form["r"];
                    LoadInfo(SelCity, 2, true);
                }
                else
                {
                    // On postbacks the lists and fields are not reloaded, so the posted values
                    // stay in place for Button1_Click.
                    if (!IsPostBack)
                    {
                        txtUserID.Value = Request.QueryString["r"];
                        LoadInfo();
                        LoadInfo(selVocation, 0, false);//selVocation  LoadJobList
                        LoadInfo(homeprovince, 1, false);//province  LoadProvinceList
                        getLXInfo(int.Parse(txtUserID.Value));//取信息
                    }
                }
            }
            catch { }
        }
    }
}
