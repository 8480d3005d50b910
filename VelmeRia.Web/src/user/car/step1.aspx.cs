/*
 * First step of creating or editing a car club. An id query value switches the page to edit mode,
 * which requires the user to be the club's admin and disables the name box. On first load the
 * province list is built from top-level areas, the club's stored values are filled in when
 * editing, and the city list follows the selected province. The submit handler checks admin rights
 * again from the hidden club ID and screens the announcement and the description for keywords. It
 * then adds or edits the club and redirects to step two; if it does not redirect, it rebuilds both
 * area lists from the posted values.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI;


namespace VelmeRia.Web.user.car
{
    /// <summary>
    /// 车友会：创建首页
    /// </summary>
    public class step1 : VelmeRia.Web.UI.Page.UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl Title;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected System.Web.UI.HtmlControls.HtmlGenericControl H_title;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Li_Step1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Li_Step2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Li_Step3;
        protected System.Web.UI.HtmlControls.HtmlInputText clubName;
        protected System.Web.UI.HtmlControls.HtmlTextArea clubAnnounce;
        protected System.Web.UI.HtmlControls.HtmlSelect privacyFlag;
        protected System.Web.UI.WebControls.DropDownList Province;
        protected System.Web.UI.WebControls.DropDownList City;
        protected System.Web.UI.HtmlControls.HtmlTextArea clubDesc;
        protected System.Web.UI.HtmlControls.HtmlInputSubmit Submit1;
        protected System.Web.UI.WebControls.HiddenField Hid_ClubID;

        /// <summary>
        /// clubinfo carries the loaded record within getInfo; on submit its fields are overwritten
        /// one by one before it is saved.
        /// </summary>
        private CarClub club = new CarClub();
        private CarClubInfo clubinfo = new CarClubInfo();
        string clubid = "";
        /// <summary>
        /// Check sets this from the query string on every request, and the submit handler sets it
        /// again from Hid_ClubID.
        /// </summary>
        bool isedit = false;//默认是创建页，如果是true则为编辑页面
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache"; 
            Check();
            // 页面没有绑定表达式; Mono 的 HtmlSelect 在 DataBind 时会清空页面里写好的选项 (privacyFlag), 故不再调用 this.DataBind()
            if (!this.Page.IsPostBack)
                getInfo();
        }

        //检查权限
        protected void Check()
        {
            clubid = Request.QueryString["id"];//如果有clubid则为修改车友会信息
            if (clubid != null && clubid != "")
            {
                isedit = true;
                CarClubUser clubuser = new CarClubUser();
                // A non-numeric id makes Convert.ToInt32 throw before any admin result is known.
                bool ischeck = clubuser.isAdmin(UserID, Convert.ToInt32(clubid));
                if (!ischeck)
                {
                    PageError("你不是管理员，不能设置车友会信息!", "atclist.aspx");
                }
                else 
                {
                    // The name stays fixed while editing; on submit the empty-name check is
                    // applied only when no club ID is present.
                    clubName.Disabled = true;                
                }
            }
        }

        //初始化页面参数
        protected void getInfo()
        {
            // The finish link is hidden for a new club and shown again only in edit mode.
            Li_Step3.Visible = false;
            Dict dict = new Dict();
            IList<DictAreaInfo> list = dict.GetArea();
            foreach (DictAreaInfo dai in list)
            {
                // Only areas with ParentID 0 become provinces.
                if (dai.ParentID == 0)
                {
                    ListItem item = new ListItem();
                    item.Value = dai.ID.ToString();
                    item.Text = dai.Name;
                    Province.Items.Add(item);
                }
            }
            if (isedit)//如果是修改
            {
                Hid_ClubID.Value = clubid;
                clubinfo = club.Info(Convert.ToInt32(clubid));
                #region 预先设置参数
                // A locked club cannot be edited and goes to PageError.
                if (clubinfo.isLock == EnumIsLock.是) PageError("此车友会已被锁定!", "clublist.aspx");
                clubName.Value = clubinfo.clubName;
                clubAnnounce.Value = clubinfo.clubAnnounce;
                // The enum's integer value selects the matching option.
                privacyFlag.Value = ((int)clubinfo.privacyFlag).ToString();
                // Setting Text on a DropDownList selects the item with that value, and the city
                // list below is loaded for it.
                Province.Text = clubinfo.Province.ToString();
                // The stored description is converted with Input.ToTxt for the text area, and the
                // submit handler converts it back with Input.ToHtml.
                clubDesc.Value = Input.ToTxt(clubinfo.clubDesc);
                H_title.InnerHtml = "修改车友会";
                Title.InnerText = "修改车友会";
                Submit1.Value = "修改车友会";
                #endregion
            }
            // For a new club no province has been chosen, so the DropDownList's first item is
            // selected and the cities of the first province are listed.
            IList<DictAreaInfo> list1 = dict.CityList(Convert.ToInt32(Province.Text));
            foreach (DictAreaInfo dai in list1)
            {
                ListItem item = new ListItem();
                item.Value = dai.ID.ToString();
                item.Text = dai.Name;
                City.Items.Add(item);
            }
            if (isedit)
            {
                City.Text = clubinfo.City.ToString();

                // In edit mode each step link carries the club id, so the user can move between
                // the steps of the same club.
                Li_Step1.InnerHtml = "<a href=\"step1.aspx?id=" + clubid + "\">第一步：车友会信息</a>";
                Li_Step2.InnerHtml = "<a href=\"step2.aspx?id=" + clubid + "\">第二步：车友会成员 </a>";
                Li_Step3.Visible = true;
                Li_Step3.InnerHtml = "<a href=\"clubinfo.aspx?id=" + clubid + "\">完成</a>";
            }
        }
        /// <summary>
        /// The mode and the admin rights are decided again from Hid_ClubID, the value that was
        /// written on first load.
        /// </summary>
        protected void Submit1_ServerClick(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                bool flag = true;
                if (Hid_ClubID.Value != null && Hid_ClubID.Value != "")
                {
                    isedit = true;
                    if (!new CarClubUser().isAdmin(UserID, Convert.ToInt32(Hid_ClubID.Value)))
                    {
                        flag = false;
                        PageError("你不是管理员，不能设置车友会信息!", "atclist.aspx");
                    }
                }
                else
                {
                    if (clubName.Value.Trim() == "")
                    {
                        flag = false;
                        ShowErr("车友会名称不能为空", div_Error);
                    }
                }

                if (flag)
                {
                    string sKeyWords;
                    // A non-empty result names the keyword in the error. The announcement is
                    // checked first, and the description only when the announcement passes, so at
                    // most one message shows.
                    sKeyWords = VelmeRia.Common.Public.CheckKey(clubAnnounce.Value.Trim(), true);
                    if (sKeyWords != "")
                    {
                        ShowErr("车友会公告不能含 '" + sKeyWords + "' 关键字！", div_Error);
                    }
                    else
                    {
                        sKeyWords = VelmeRia.Common.Public.CheckKey(clubDesc.Value.Trim(), true);
                        if (sKeyWords != "")
                        {
                            ShowErr("车友会介绍不能含 '" + sKeyWords + "' 关键字！", div_Error);
                        }
                        else
                        {
                            // Editing keeps the club ID from the hidden field; 0 marks a new club
                            // for Add.
                            if (isedit) clubinfo.id = Convert.ToInt32(Hid_ClubID.Value); else clubinfo.id = 0;
                            clubinfo.UserID = UserID;
                            clubinfo.clubName = clubName.Value;
                            clubinfo.clubDesc = Input.ToHtml(clubDesc.Value);
                            clubinfo.clubAnnounce = clubAnnounce.Value;
                            clubinfo.ischeck = EnumIsLock.否;
                            clubinfo.GroupID = 0;
                            clubinfo.privacyFlag = (EnumCarClubPrivacy)Convert.ToInt32(privacyFlag.Value);
                            // Province and City are read from the posted form values, not from the
                            // controls.
                            clubinfo.Province = Convert.ToInt32(Request.Form["Province"]);
                            clubinfo.City = Convert.ToInt32(Request.Form["City"]);
                            clubinfo.CreatTime = DateTime.Now;
                            clubinfo.isLock = EnumIsLock.否;
                            clubinfo.isRec = 0;
                            if (!isedit)
                            {
                                // Add's return value is used as the step-two id; only a positive
                                // value sets the AddClubIsScu cookie, but the redirect happens
                                // either way.
                                int stepnum = club.Add(clubinfo);
                                if (stepnum > 0) Response.Cookies["AddClubIsScu"].Value = "true";
                                Response.Redirect("step2.aspx?id=" + stepnum);
                            }
                            else
                            {
                                // Only an Edit result of exactly 1 sets the EditClubIsScu cookie;
                                // the redirect to step two uses the hidden club ID either way.
                                if (club.Edit(clubinfo) == 1) Response.Cookies["EditClubIsScu"].Value = "true";
                                Response.Redirect("step2.aspx?id=" + Hid_ClubID.Value);
                            }
                        }
                    }
                }
                // Reached when an error message was shown instead of a redirect; the lists are
                // filled from the area data and reselected from the posted values so the form
                // shows the user's choices again.
                Dict dict = new Dict();
                IList<DictAreaInfo> list = dict.GetArea();
                foreach (DictAreaInfo dai in list)
                {
                    if (dai.ParentID == 0)
                    {
                        ListItem item = new ListItem();
                        item.Value = dai.ID.ToString();
                        item.Text = dai.Name;
                        Province.Items.Add(item);
                    }
                }
                Province.Text = Request.Form["Province"];
                IList<DictAreaInfo> list1 = dict.CityList(Convert.ToInt32(Province.Text));
                foreach (DictAreaInfo dai in list1)
                {
                    ListItem item = new ListItem();
                    item.Value = dai.ID.ToString();
                    item.Text = dai.Name;
                    City.Items.Add(item);
                }
                City.Text = Request.Form["City"];
            }
        }
    }
}
