/*
 * Handles the logged-in user's account settings page and its form posts. On the first load getInfo
 * renders the user's email addresses as radio buttons. Each request then reads the "flag" query
 * value and handles the posted Type: Name renames the user, Email binds or changes an address, Pwd
 * changes the password, and Del removes an address. Every handled action writes a short plain-text
 * reply and ends the response, which the page script reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Account
{
    public partial class AccountSet : UserPage
    {
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        VelmeRia.BLL.User.Account ac = new VelmeRia.BLL.User.Account();
        /// <summary>
        /// HTML for the email list that getInfo builds; it starts empty and is filled only on the
        /// first, non-postback load.
        /// </summary>
        public string StrEmail = "";
        /// <summary>
        /// 引用外部文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Suc;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Error;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtRadioCount;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtOldEmail;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtFlag;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                getInfo();

            //当Flag=1，则进行了邮箱绑定，需要去做验证
            try
            {
                // A missing "flag" parameter makes ToString throw on null, and the catch turns
                // that into "0".
                txtFlag.Value = Request.QueryString["flag"].ToString();
            }
            catch
            {
                txtFlag.Value = "0";
            }
            // Response.End inside these branches raises ThreadAbortException; ASP.NET raises it
            // again after the empty catch, so the response still ends there.
            try
            {
                string Type = Request.Form["Type"];
                if (Type == "Name")
                {
                    Submit();
                }
                else if (Type == "Email")
                {
                    UpdateEmail();
                }
                else if (Type == "Pwd")
                {
                    // Both passwords are hashed with Input.MD5 before the call, so stored and
                    // compared values are hashes; a return of 1 means the old hash matched and the
                    // new one was stored.
                    if (ac.ChanagePwd(Input.MD5(Request.Form["oldPwd"], false), Input.MD5(Request.Form["newPwd"], false), UserID) == 1)
                    {
                        try
                        {
                            //修改成功设置cookie
                            SetCookie(UserID, UserName, Input.MD5(Request.Form["newPwd"], false), UserPortrait, false);
                        }
                        catch { }

                        Response.Write("修改密码成功！");
                        Response.End();
                    }
                    else
                    {
                        Response.Write("旧密码错误！");
                        Response.End();
                    }
                }
                else if (Type == "Del")
                {
                    // Deletion goes ahead only when the address appears among the current user's
                    // own emails, so a posted address owned by another account is not removed.
                    if (IsOwnEmail(Request.Form["Email"]) && ac.DelInfo(Request.Form["Email"]) == 1)
                    {
                        Response.Write("修改邮箱成功！");
                        Response.End();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 判断邮箱是否属于当前用户
        /// </summary>
        private bool IsOwnEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;
            DataTable dt = ac.getEmail(UserID, 0);
            if (dt == null)
                return false;
            foreach (DataRow row in dt.Rows)
            {
                if (string.Equals(row["Email"].ToString(), email, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 更改姓名
        /// </summary>
        public void Submit()
        {
            // A name equal to the current one gets the "same name" reply; when the update does not
            // return 1, nothing is written.
            if (UserName != Request.Form["newName"])
            {
                if (ac.UpdateUserName(UserName, Request.Form["newName"], UserID) == 1)
                {
                    //修改用户名
                    try
                    {
                        cookieToken = Context.Request.Cookies["SnsUserToken"];
                        
                        // The new name is URL-encoded before going into the SnsUserToken cookie,
                        // and the cookie is sent back so the change shows without logging in
                        // again.
                        cookieToken["username"] = Input.URLEncode(Request.Form["newName"]);
                        Context.Response.Cookies.Set(cookieToken);
                    }
                    catch { }

                    Response.Write("修改姓名成功!");
                    Response.End();
                }
            }
            else
            {
                Response.Write("修改姓名失败，与你现在使用的姓名相同，请重新输入!");
                Response.End();
            }
        }
        /// <summary>
        /// 更改邮箱
        /// </summary>
        public void UpdateEmail()
        {
            // Replies are numeric codes for the page script: "1" wrong password, "2" address
            // already registered when binding, "3" address updated; nothing is written if the
            // update does not return 1.
            if (ac.getPwd(UserID, Input.MD5(Request.Form["Pwd"], false)))
            {
                int i = 0;
                //flag=0为绑定邮箱，flag=1为更换邮箱地址
                if (Request.Form["flag"] == "0")
                {
                    //如果该邮箱已经存在
                    if (!ac.CheckEmail(Request.Form["newEmail"]))
                    {
                        // The final true/false argument tells UpdateEmail whether this is a new
                        // binding (form flag "0") or a replacement of the old address.
                        i = ac.UpdateEmail(Request.Form["newEmail"], Request.Form["oldEmail"], UserID, Public.GetClientIP(), true);
                    }
                    else
                    {
                        Response.Write("2");
                        Response.End();
                    }
                }
                else
                {
                    i = ac.UpdateEmail(Request.Form["newEmail"], Request.Form["oldEmail"], UserID, Public.GetClientIP(), false);
                }
                if (i == 1)
                {
                    Response.Write("3");
                    Response.End();
                }
            }
            else
            {
                Response.Write("1");
                Response.End();
            }
        }
        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void getInfo()
        {
            DataTable dt = ac.getEmail(UserID, 0);
            int count = 0;
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The row with flag "0" is the address that starts checked, and it is also
                        // kept in txtOldEmail; every other row gets a delete link.
                        if (dt.Rows[i]["flag"].ToString() == "0")
                        {
                            StrEmail = StrEmail + "<li><label class=\"f-check\"><input type=\"radio\" name=\"email\" checked=\"checked\" value=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["Email"].ToString()) + "\" id=\"rad" + count + "\"/>" + HttpUtility.HtmlEncode(dt.Rows[i]["Email"].ToString()) + "</label></li>";
                            txtOldEmail.Value = dt.Rows[i]["Email"].ToString();
                        }
                        else
                        {
                            StrEmail = StrEmail + "<li><label class=\"f-check\"><input type=\"radio\" name=\"email\" value=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["Email"].ToString()) + "\" id=\"rad" + count + "\"/>" + HttpUtility.HtmlEncode(dt.Rows[i]["Email"].ToString()) + "";
                            StrEmail = StrEmail + "(<a href=\"javascript:DelEmail('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["Email"].ToString()).Replace("%", "\\u0025")) + "')\" class=\"mail-del\">删除</a>)</label></li>";
                        }
                        count++;
                    }
                }
            }
            // A final radio paired with a text box lets the user type a new address; with two
            // stored emails the ids are rad0, rad1 and rad2, and txtRadioCount becomes 3.
            StrEmail = "<ul id=\"email-switcher\" class=\"emailli\">" + StrEmail + "<li><label><input type=\"radio\"  name=\"email\" id=\"rad" + count + "\" /> <input type=\"text\" class=\"f-text\" onfocus=\"setChecked('rad" + count + "');\"  id=\"newemail\" size=\"30\" /></label></li></ul>"; ;
            count++;
            txtRadioCount.Value = count.ToString();
        }

    }
}
