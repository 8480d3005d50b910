/*
 * Admin group list. Page_Load first builds GroupTypeStr, a JavaScript array literal of the
 * configured group types for the markup. It then runs Operate for the del and updatetype actions
 * and loads the list. LoadList reads named queries 20 rows per page and uses the keyword as a
 * condition when Key has text. updatetype is a script-style call: it writes SetGroupType's integer
 * result as the entire response and stops.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using System.Text;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.Config;
namespace VelmeRia.Web.manage.group
{
    public class list : ManagePage
    {
        protected string GroupTypeStr;
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected Repeater Rpt_GroupList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;
        protected void Page_Load(object sender, EventArgs e)
        {
            SetGroupType();
            Operate();

            LoadList();
        }
        protected void LoadList()
        {
            int RowCount, PageCount;
            int page = 0;

            // A missing Page value converts to 0, and that 0 is passed on unchanged.
            page = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable dt = null;
            // On a first GET the text box is empty, so the unfiltered query runs.
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo sci = new SqlConditionInfo("@Key", this.Key.Text, TypeCode.String);
                sci.Blur = 3;
                dt = UtilPage.GetPage("managegrouplist_Key_aspx", page, 20, out RowCount, out PageCount, sci);
            }
            else
            {
                dt = UtilPage.GetPage("managegrouplist_aspx", page, 20, out RowCount, out PageCount);
            }
            if (dt != null)
            {
                Rpt_GroupList.DataSource = dt;
                Rpt_GroupList.DataBind();
            }
            if (RowCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(page, PageCount, "list.aspx");
            }
        }
        protected void Operate()
        {
            string Type = Request.QueryString["action"];
            #region 删除
            if (Type == "del")
            {
                string ID = Request.QueryString["id"];
                if (ID == null || ID == "")
                {
                    PageError("参数传递错误!", "list.aspx");
                }
                VelmeRia.BLL.User.UserGroup us = new VelmeRia.BLL.User.UserGroup();
                // Deletion counts as successful only when Del returns exactly 1.
                if (us.Del(Convert.ToInt32(ID)) == 1)
                    PageRight("删除群组成功!", "list.aspx");
                else
                    PageError("删除群组失败!", "list.aspx");

            }
            else if (Type == "updatetype")
            {
                VelmeRia.BLL.User.UserGroup us = new VelmeRia.BLL.User.UserGroup();
                int GroupID = 0;
                int type = 0;
                // TryParse leaves 0 for a missing or non-numeric GroupID or type, and those zeros
                // are passed through to SetGroupType.
                int.TryParse(Request.QueryString["GroupID"], out GroupID);
                int.TryParse(Request.QueryString["type"], out type);
                int i = us.SetGroupType(GroupID, type);
                // Only the number is written; Response.End stops the page, so no list HTML follows
                // it.
                Response.Write(i);
                Response.End();
            }
            #endregion
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
                LoadList();
        }
        protected string getGroupType(object groupid)
        {
            UserGroup us = new UserGroup();
            // This makes one BLL call for each bound row; element 1 of the returned array is cast
            // to string and shown as the type label.
            object[] i = us.GetGroupType((int)groupid);
            return (string)i[1];
        }
        protected void SetGroupType()
        {
            // Example: entries {1:"A", 2:"B"} give [[1,'A'],[2,'B']]. An empty dictionary gives []
            // because the trailing-comma trim runs only when something was appended.
            StringBuilder sb = new StringBuilder();
            Dictionary<int, string> GroupType = GroupConfig.GroupType;
            int key;
            string val;
            foreach (KeyValuePair<int, string> kv in GroupType)
            {
                key = kv.Key;
                val = kv.Value;
                sb.Append("[");
                sb.Append(key.ToString());
                sb.Append(",'");
                sb.Append(val);
                sb.Append("']");
                sb.Append(",");
            }
            string outstr = sb.ToString();
            if (!string.IsNullOrEmpty(outstr))
            {
                outstr = outstr.Substring(0, outstr.Length - 1);
            }
            outstr = "[" + outstr + "]";
            GroupTypeStr = outstr;
            
        }
    }
}
