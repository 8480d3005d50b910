/*
 * Admin page that adds one education record to a member. On first load it keeps the member ID from
 * r in a hidden field and fills the year dropdown. A request with Type=Add reads the degree,
 * school, academy and year from the query string, saves them as a one-element list, and redirects
 * to that member's education list with a success or failure message. Any exception, such as one
 * from a missing parameter, is caught and discarded in Page_Load.
 */
namespace VelmeRia.Web.manage.user
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Web.UI.WebControls;

    using VelmeRia.BLL.User;
    using VelmeRia.Model;
    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// EducationAdd 的摘要说明
    /// </summary>
    public class EducationAdd : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtUserId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlSelect SelType_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSchoolName_0;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtShoolID_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selAcademy_0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selYear_0;

        /// <summary>
        /// The us.
        /// </summary>
        private User us = new User();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    this.txtUserId.Value = Request.QueryString["r"];
                    int year;
                    // Years run newest first from 2008 down to 1950 inclusive, 59 entries, each
                    // using the year as both its text and its value.
                    for (year = 2008; year >= 1950; year--)
                    {
                        string strYear = year.ToString();
                        this.selYear_0.Items.Add(new ListItem(strYear, strYear));
                    }
                }

                // Checked on every request, postback or not, so a URL carrying Type=Add triggers
                // the save by itself.
                string OP = Request.QueryString["Type"];
                if (OP == "Add")
                {
                    this.AddEducation();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 添加会员教育信息
        /// </summary>
        public void AddEducation()
        {
            UserEducationInfo Ed = new UserEducationInfo();
            // Each int.Parse throws if its parameter is absent or non-numeric, which stops the
            // method before anything is saved.
            Ed.UserID = int.Parse(Request.QueryString["r"]);
            Ed.DegreeID = int.Parse(Request.QueryString["DegreeID"]);
            Ed.SchoolID = int.Parse(Request.QueryString["SchoolID"]);
            Ed.AcademyID = (int.Parse(Request.QueryString["AcademyID"]));
            Ed.MatriculationYear = int.Parse(Request.QueryString["MatriculationYear"]);
            List<UserEducationInfo> EdList = new List<UserEducationInfo>();
            EdList.Add(Ed);

            // The list always holds the single record built above. A return of 0 counts as success
            // and any other value as failure.
            if (this.us.SaveEducation(EdList) == 0)
            {
                this.PageRight("添加会员教育信息成功!", "EducationList.aspx?r=" + Request.QueryString["r"]);
            }
            else
            {
                this.PageError("添加会员教育信息失败!", "EducationList.aspx?r=" + Request.QueryString["r"]);
            }
        }
    }
}
