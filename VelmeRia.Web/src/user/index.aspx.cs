/*
 * Home-page code-behind with four jobs. It shows a notice chosen by the "g" query value. On first
 * load it builds a province option list and a string of JavaScript array literals for cities, then
 * data-binds. On every request it fills the recommended-user list. Finally it reads the
 * SnsUserToken cookie, DES-decrypts it, and splits it into user id, key and IP. When the IP
 * matches the client, CheckLogin runs, and a ManagerLogin result redirects to default.aspx.
 * miniblogList returns HTML items for the rows from GetMiniBlog(6).
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Manage.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Manage.Log;

namespace VelmeRia.Web.user
{
    public partial class index : VelmeRia.Web.UI.Page.BasePage
    {
        public string SiteNames=string.Empty;
        protected string province=string.Empty;
        protected string cityarray = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            string gwhere = Request.QueryString["g"];
            // Values other than the four cases leave t1 unchanged.
            if (gwhere != string.Empty && gwhere != null)
            {
                switch (gwhere)
                {
                    case "car":
                        this.t1.InnerHtml = "<span style=\"padding:20px;color:Red;\">车友会即将推出！尽请期待</span>";
                        break;
                    case "book":
                        this.t1.InnerHtml =  "<span style=\"padding:20px;color:Red;\">看书频道即将推出！尽请期待</span>";
                        break;
                    case "taobao":
                        this.t1.InnerHtml = "<span style=\"padding:20px;color:Red;\">淘宝频道即将推出！尽请期待</span>";
                        break;

                    case "timeout":
                        this.t1.InnerHtml = "<span style=\"margin-top:50px;padding:5px;color:Red;font-size:14px;background-color:#FF6600;color:#fff;margin-left:5px;margin-bottom:8px;font-weight:bold;\">"
                        + "需要会员才能查看！请在左边登录。</span>";
                        break;
                }
            }
            if (!IsPostBack)
            {
                VelmeRia.BLL.User.Dict globalArea = new VelmeRia.BLL.User.Dict();
                IList<VelmeRia.Model.DictAreaInfo> result = globalArea.GetArea();
                foreach (VelmeRia.Model.DictAreaInfo model in result)
                {
                    // ParentID 0 marks a top-level area, which becomes a province option; every
                    // other area is emitted as a city entry keyed by its parent.
                    if (model.ParentID.Equals(0))
                    {
                        province += "<option value=\""+model.ID+"\">"+model.Name+"</option>";
                    }
                    else
                    {
                        // The comma goes before every entry except the first, so two cities give
                        // "new Array('1','10','X'),new Array('1','11','Y')" with no leading or
                        // trailing comma.
                        if (!cityarray.Equals(string.Empty))
                            cityarray += ",";
                        cityarray += "new Array('"+model.ParentID+"','"+model.ID+"','"+model.Name+"')";
                    }
                }
                this.DataBind();
            }
            // Runs on postbacks as well as on first load.
            this.RecUser.InnerHtml = RecUserList();
          
           
           
            SiteNames = VelmeRia.Config.UiConfig.SiteName;
            HttpCookie SnsUserToken = this.Context.Request.Cookies["SnsUserToken"];

            // The token path runs only when the cookie exists and its "token" value is non-empty.
            if (SnsUserToken != null && SnsUserToken["token"] != null && SnsUserToken["token"] != "")
            {
                string token = SnsUserToken["token"];

                string dev_str = VelmeRia.Common.DES.Decrypt(token, VelmeRia.Config.SecretConfig.UserKey, VelmeRia.Config.SecretConfig.UserIV);
                string[] strs = dev_str.Split(VelmeRia.Config.SecretConfig.UserSeparator);

                // Only a three-part token is used, in the order user id, key, IP; any other part
                // count skips the login check silently.
                if (strs.Length == 3)
                {
                    // int.Parse throws if the first part is not numeric.
                    UserID = int.Parse(strs[0]);
                    string key = strs[1];
                    string ip = strs[2];
                    // When the stored IP differs from the current client IP, Page_Load returns
                    // without calling CheckLogin.
                    if (ip != VelmeRia.Common.Public.GetClientIP())
                    {
                        return;
                    }
                    else
                    {
                        VelmeRia.BLL.User.User bllUser = new VelmeRia.BLL.User.User();
                        VelmeRia.Model.EnumLoginState state = bllUser.CheckLogin(UserID, key);
                        if (state == VelmeRia.Model.EnumLoginState.ManagerLogin)
                        {
                            // Response.Redirect with one argument ends the current response, so
                            // nothing after it runs.
                            Response.Redirect("default.aspx");
                        }

                    }
                }

            }
        }
        protected string miniblogList()
        {

            string mlist = "<ul style=\"float:left;\">";

            BLL.User.User bllUser = new BLL.User.User();

            IDataReader reader = bllUser.GetMiniBlog(6);
            while (reader.Read())
            {
                mlist += "<li style=\"float:left;\">";
                mlist += "<div class=\"mmleft\">";
                string tstr = string.Empty;
                if (reader["mType"].ToString() != string.Empty && reader["mType"].ToString() != null)
                {
                    tstr = "<span class=\"minitype\">[" + HttpUtility.HtmlEncode(reader["mType"].ToString()) + "]</span> ";
                }
                string timestr = string.Empty;
                // Only values that pass IsDate are shown, formatted as a short date in the
                // server's current culture; otherwise the time span stays empty.
                if (VelmeRia.Common.Input.IsDate(reader["postTime"].ToString()))
                {
                    timestr = DateTime.Parse(reader["postTime"].ToString()).ToShortDateString();
                }

                // Each item links the avatar from GetHeadImage(userId, 1) to that user's space
                // page and displays it at 48 by 48 pixels.
                mlist += "<a href=\"/user/space/DefaultSpace.aspx?r=" + reader["UserID"] + "\"><img src=\"" + GetHeadImage(Convert.ToInt32(reader["UserID"].ToString()), 1) + "\" style=\"width:48px;height:48px;\" /></a>";
                mlist += "</div>";

                mlist += "<div class=\"mmright\">";
                // The reply link passes the entry ID both as mid and as the "re_" fragment, so the
                // target page can scroll to that entry.
                mlist += tstr + reader["Content"].ToString() + "<a href=\"/user/miniblog/recentmini.aspx?mid=" + reader["ID"] + "#re_" + reader["ID"] + "\"> (回复)</a> <span class=\"time\">" + timestr + "</span>";
                mlist += "</div>";
                mlist += "</li>";
            }
            reader.Close();
            return mlist + "</ul>";

        }
        protected string RecUserList()
        {
            VelmeRia.BLL.User.User bllUser = new VelmeRia.BLL.User.User();
            string ulli = string.Empty;
            IDataReader reader = bllUser.GetRecUser(2);
            while (reader.Read())
            {
                // Usernames are HTML-encoded for the title and label; province and city are
                // appended directly, and each item ends with CRLF.
                ulli += "<li><a href=\"/user/space/DefaultSpace.aspx?r=" + reader["UserID"] + "\"><img title=\"" + HttpUtility.HtmlEncode(reader["UserName"].ToString()) + "\" src=\"" + GetHeadImage(Convert.ToInt32(reader["UserID"].ToString()), 1) + "\" /><span>" + HttpUtility.HtmlEncode(reader["UserName"].ToString()) + "</span></a><span>" + reader["Province1"] + reader["City1"] + " </span></li>\r\n";
            }
            reader.Close();

            return ulli;
        }
    }
}
