/*
 * On first load, reads the posted Gtalk login and password and connects with "@gmail.com" appended
 * to the login. It then builds an HTML table in result with one pre-checked TxtEmails checkbox per
 * contact, and writes the contact count to Cnt.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using System.Collections.Generic;

namespace VelmeRia.Web.user.friend
{
    public partial class invitegtalk : VelmeRia.Web.UI.Page.UserPage
    {

        /// <summary>
        /// Holds the contact table HTML built by FindData.
        /// </summary>
        public string result = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                FindData();
                // Data binding runs after FindData, so bindings see the finished result.
                DataBind();
            }
        }

        protected void FindData()
        {
            string _login = Request.Form["login"];
            string _password = Request.Form["password"];

            if (_login == null || _login.ToString() == "") PageError("Gtalk帐号不能为空!", "finder.aspx");
            Gtalk theGtalk = new Gtalk();
            // A return of 1 is treated as bad credentials. Any other value goes on to list the
            // contacts.
            int _result = theGtalk.Connect(_login + "@gmail.com", _password);
            if (_result == 1) PageError("帐号或密码错误，请重新再试!", "finder.aspx");
            result = "<table>";
            List<string> contacts = theGtalk.Linkmans;
            foreach (string item in contacts)
            {
                result += "<tr class=\"current\">";
                result += "<td class=\"checkbox\">";
                // The contact is attribute-encoded inside value and HTML-encoded in the visible
                // cell.
                result += "<input type=\"checkbox\" name=\"TxtEmails\" value=\"" + HttpUtility.HtmlAttributeEncode(item) + "\" checked=\"checked\" /></td>" ;
                result += "<td class=\"contact\">" + HttpUtility.HtmlEncode(item) + "</td>";
                result += "<td class=\"email\">&nbsp;</td>";
                result += "</tr>";
            }
            result += "</table>";
            Cnt.Text = contacts.Count.ToString();
            
        }
    }
}
