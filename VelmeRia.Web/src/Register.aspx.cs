/*
 * Handles the member registration page. When the posted field Register equals "Submit", DoRegister
 * builds a UserInfo from the request and maps the EnumRegister result from the User business
 * object to either the succeed flag or an error text. Unless registration succeeded, the area
 * dictionary is then rendered into two protected strings, province options and a city array list,
 * for the markup to bind. The registration switch in UiConfig is checked before any of this.
 */
using System;
using System.Collections.Generic;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.API.Interface;
using VelmeRia.Common;

namespace VelmeRia.Web
{
    public partial class Register : VelmeRia.Web.UI.Page.BasePage
    {
        /// <summary>
        /// One option element per area whose ParentID is 0, concatenated in the order GetArea
        /// returns them.
        /// </summary>
        protected string province = string.Empty;
        /// <summary>
        /// Comma-separated JavaScript array constructors, one per non-province area; a city 12
        /// under province 3 named X adds new Array('3','12','X').
        /// </summary>
        protected string cityarray = string.Empty;
        protected bool succeed = false;
        protected string error = string.Empty;
        /// <summary>
        /// Holds the submitted email so the markup can echo it back after a failed or pending
        /// registration.
        /// </summary>
        protected string email = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否开启注册功能
            if (UiConfig.RegSwitch == "0")
            {
                PageError("现在暂未开放用户注册功能", "/user/index.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.Form["Register"] == "Submit")
                {
                    DoRegister();
                }
                //只有注册成功了不用绑定省市信息
                if (!succeed)
                {
                    Dict _dictbll = new Dict();
                    IList<VelmeRia.Model.DictAreaInfo> area = _dictbll.GetArea();
                    foreach (VelmeRia.Model.DictAreaInfo a in area)
                    {
                        //判断是否省份
                        if (a.ParentID.Equals(0))
                        {
                            province += "<option value=\"" + a.ID + "\">" + a.Name + "</option>";
                        }
                        else
                        {
                            // The comma is added only before the second and later items, so the
                            // list never starts with a comma and can sit inside an array literal.
                            if (!cityarray.Equals(string.Empty)) cityarray += ",";
                            cityarray += "new Array('" + a.ParentID + "','" + a.ID + "','" + a.Name + "')";
                        }
                    }
                }
                this.DataBind();
            }
        }
        /// <summary>
        /// Reads the form fields, calls User.Register once, and leaves its outcome in succeed or
        /// error; it never throws for a refused registration, only for bad input conversion.
        /// </summary>
        protected void DoRegister()
        {
            VelmeRia.Model.UserInfo ui = new VelmeRia.Model.UserInfo();
            ui.Email = email = Request["TxtEmail"];
            ui.Username = Request["TxtName"];
            ui.Password = Request["TxtPassword"];
            // Convert.ToInt32 turns a missing (null) field into 0 but throws FormatException on
            // empty or non-numeric text.
            ui.Province = Convert.ToInt32(Request["SlctProvince"]);
            ui.City = Convert.ToInt32(Request["SlctCity"]);
            VelmeRia.BLL.User.User _bll = new VelmeRia.BLL.User.User();
            VelmeRia.Model.EnumRegister n = _bll.Register(ui);
            if (n == VelmeRia.Model.EnumRegister.Success )
            {
                //说明通过注册了
                succeed = true;
            }
            else if (n == VelmeRia.Model.EnumRegister.PassedEmail)
            {
                error = "该Email地址已注册过帐户";
            }
            else if (n == VelmeRia.Model.EnumRegister.Emailcode)
            {
                // The nickname is the part before the first '@', e.g. "name@host" gives "name"; an
                // address without '@' yields the whole string.
                string nickname = ui.Email.Split('@')[0];
                PDOAction action = new PDOAction();
                // The extra registration and login through PDOAction happen only when it reports
                // itself enabled; the confirmation message below is set either way.
                if (action.Enabled())
                {
                    action.RegUser(nickname, ui.Password, 100, 100, "0", ui.Email, "", "111111", "111111", ui.Username, "", "", "",
                        Public.GetClientIP(), 1, true, "");
                    action.Login(ui.Email, ui.Password, 1);
                }
                error = "你已经成功注册,请你稍后检查邮箱,如果没有收到帐号确认邮件,请与客服联系";
            }
            else
            {
                error = "系统错误,请稍后再试";
            }
        }
    }
}
