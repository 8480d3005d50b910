/*
 * Shows and updates one work-history entry of a member for an administrator. On the first request
 * the member ID "r" and the entry ID "ID" from the query string are kept in hidden fields. A
 * request with Type=Edit builds a UserCareerInfo entirely from query-string values and saves it
 * through SaveCareer. Any other request loads the entry with the ID in the hidden field into the
 * form controls. Any exception in either path is swallowed, so a missing or non-numeric ID leaves
 * the form empty instead of showing an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.user
{
    public partial class CareerEdit : ManagePage
    {
        /// <summary>
        /// Business object that reads the entry in LoadCareerInfo and writes it in UpdateCareer.
        /// </summary>
        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        /// <summary>
        /// 引用外部文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUserId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputText companyName_0;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea company_desc_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Check_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect company_from_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect company_from_month_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect company_to_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect company_to_month_0;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The IDs are copied only on the first request; later postbacks keep what the
                    // hidden inputs post back.
                    txtUserId.Value = Request.QueryString["r"];
                    txtID.Value = Request.QueryString["ID"];
                }
                string Type = Request.QueryString["Type"];
                // The Edit branch reads only the query string, so the client sends every field as
                // a URL parameter rather than posting the form.
                if (Type == "Edit")
                {
                    UpdateCareer();
                }
                else
                {
                    LoadCareerInfo();
                }
            }
            catch { }
        }

        /// <summary>
        /// 加载会员工作信息
        /// </summary>
        public void LoadCareerInfo()
        {
            // The ID comes from the hidden field set in Page_Load, so that field must be filled
            // before this is called; int.Parse throws on an empty value, and the caller's catch
            // absorbs it.
            DataTable dt = us.getCareerByID(int.Parse(txtID.Value));
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string a =dt.Rows[0]["IsStill"].ToString();
                    // A boolean column converts to the string "True" or "False", so only a true
                    // IsStill value ticks the "still working here" box.
                    if (a == "True")
                    {
                        Check_0.Checked = true;
                    }
                    else
                    {
                        Check_0.Checked = false;
                    }
                    companyName_0.Value = dt.Rows[0]["Company"].ToString();
                    company_desc_0.Value = dt.Rows[0]["Description"].ToString();
                    // Year and month values are assigned to the select controls as strings; they
                    // only show as selected when a matching option value exists.
                    company_from_0.Value = dt.Rows[0]["JoinYear"].ToString();
                    company_from_month_0.Value = dt.Rows[0]["JoinMonth"].ToString();
                    company_to_0.Value = dt.Rows[0]["LeaveYear"].ToString();
                    company_to_month_0.Value = dt.Rows[0]["LeaveMonth"].ToString();
                    txtID_0.Value = dt.Rows[0]["ID"].ToString();
                    if (dt.Rows[0]["IsStill"].ToString() == "True")
                    {
                        Check_0.Checked = true;
                    }
                    else
                    {
                        Check_0.Checked = false;
                    }
                }
            }
        }
        /// <summary>
        /// 更新会员工作信息
        /// </summary>
        public void UpdateCareer()
        {
            UserCareerInfo info = new UserCareerInfo();
            info.Company = Request.QueryString["companyName"];
            // Each int.Parse throws when its parameter is missing or not a number, and the empty
            // catch in Page_Load then ends the request with no message.
            info.UserID = int.Parse(Request.QueryString["r"]);
            info.ID = int.Parse(Request.QueryString["ID"]);
            info.JoinYear = int.Parse(Request.QueryString["FromYear"]);
            info.JoinMonth = int.Parse(Request.QueryString["FromMonth"]);
            info.LeaveYear = int.Parse(Request.QueryString["ToYear"]);
            info.LeaveMonth = int.Parse(Request.QueryString["ToMonth"]);
            // CheckValue is stored as an integer flag, so the client is expected to send 1 or 0
            // rather than "true"/"false".
            info.IsStill = int.Parse(Request.QueryString["CheckValue"]);
            info.Description = Request.QueryString["companyDesc"];
            // SaveCareer takes a list, so the single edited entry is wrapped in a one-element
            // list; only a return of exactly 1 is treated as success.
            List<UserCareerInfo> cInfo = new List<UserCareerInfo>();
            cInfo.Add(info);
            if (us.SaveCareer(cInfo) == 1)
            {
                PageRight("修改会员工作信息成功!", "CareerList.aspx?r=" + Request.QueryString["r"]);
            }
            else
            {
                PageError("修改会员工作信息失败!", "CareerList.aspx?r=" + Request.QueryString["r"]);
            }
        }
    }
}
