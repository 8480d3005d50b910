/*
 * Signs in to MSN with the login and password posted to the page and lists the contacts it returns
 * as a checkbox table. Each contact is pre-checked for inviting. The result code from Connect
 * decides whether an error page or the table is shown. The table lands in the public result
 * string, and the contact count goes into the Cnt literal.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using System.Collections.Generic;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.friend
{
public class invitemsn : UserPage
{
    protected HtmlGenericControl pagetitle;
    protected Literal Cnt;
       public string result="";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The lookup runs only on the first request, using the credentials posted from the
        // previous page.
        if (!this.Page.IsPostBack)
        {
            FindData();
            this.DataBind();
        }
    }
    /// <summary>
    /// 查找MSN
    /// </summary>
    protected void FindData()
    {
        string msn = Request.Form["login"];
        string pwd = Request.Form["password"];
        // An empty or absent login is sent back to finder.aspx with an error message.
        if (msn == null || msn.ToString() == "")
            PageError("MSN帐号不能为空!", "finder.aspx");

        MSNConnection c = new MSNConnection();
        int r = c.Connect(msn, pwd);
        // Code 1 means bad credentials and 401 an unknown failure, and both go to
        // inviteforfind.aspx. Any other code besides 0 leaves result empty.
        switch (r)
        {
            case 1:
                PageError("MSN帐号或密码错误!请重新再试", "inviteforfind.aspx");
                break;
            case 401:
                PageError("未知错误!请重新再试", "inviteforfind.aspx");
                break;
            case 0:
                result = "<table>";
                // Each key is a contact address and each value a display name. Both are
                // HTML-encoded, and the key is also the value of the TxtEmails checkbox.
                Dictionary<string, string> lms = c.Linkmans;
                foreach (KeyValuePair<string, string> kp in lms)
                {
                    result += "<tr class=\"current\">";
                    result += "<td class=\"checkbox\">";
                    result += "<input type=\"checkbox\" name=\"TxtEmails\" value=\"" + HttpUtility.HtmlEncode(kp.Key) + "\" checked=\"checked\" /></td>";
  
  result += "<td class=\"contact\">"+HttpUtility.HtmlEncode(kp.Value)+"</td>";
result += "<td class=\"email\">"+HttpUtility.HtmlEncode(kp.Key)+"</td>";
                   
                    result += "</tr>";
                }
                result += "</table>";
                Cnt.Text = lms.Count.ToString();
                break;
        }

    }
}
}
