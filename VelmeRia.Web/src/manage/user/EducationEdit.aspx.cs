/*
 * Admin edit form for one education record of a member. On the first request the hidden fields
 * take the member ID (r) and the record ID (ID) from the query string. A request with Type=Edit
 * saves straight from query-string values and redirects to that member's EducationList; any other
 * request fills the year list and loads the record into the form. Every exception in Page_Load is
 * swallowed.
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
using VelmeRia.BLL.User;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.user
{
    public partial class EducationEdit : ManagePage
    {
        User us = new User();
        Space sp = new Space();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    txtUserId.Value = Request.QueryString["r"];
                    txtID.Value = Request.QueryString["ID"];
                }
                string Action = Request.QueryString["Type"];
                if (Action == "Edit")
                {
                    UpdateEducation();
                }
                else
                {
                    LoadEducationInfo();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 加载编辑教育信息
        /// </summary>
        public void LoadEducationInfo()
        {
            // Years run downward from 2008 to 1950, giving 59 entries with the newest first.
            int i = 2008;
            for (; i >= 1950; i--)
            {
                string str = i.ToString();
                selYear_0.Items.Add(new global::System.Web.UI.WebControls.ListItem(str, str));
            }

            // On postbacks txtID keeps the value posted back with the form; int.Parse throws if it
            // is empty.
            DataTable dt = us.getEducationByID(int.Parse(txtID.Value));
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    //清除学院列表
                    if (selAcademy_0.Items.Count > 0)
                    {
                        for (int m = 0; m < selAcademy_0.Items.Count; m++)
                        {
                            selAcademy_0.Items.RemoveAt(m);
                        }
                    }
                    // Academy options come from Space.getUserInfo with the record's SchoolID and
                    // the constant 15, bound as Name/ID pairs; binding comes before setting
                    // selAcademy_0.Value so the saved academy is among the options when it is
                    // selected.
                    selAcademy_0.DataSource = sp.getUserInfo(int.Parse(dt.Rows[0]["SchoolID"].ToString()), 15);
                    selAcademy_0.DataTextField = "Name";
                    selAcademy_0.DataValueField = "ID";
                    selAcademy_0.DataBind();

                    selAcademy_0.Value = dt.Rows[0]["AcademyID"].ToString();
                    SelType_0.Value = dt.Rows[0]["DegreeID"].ToString();
                    selYear_0.Value = dt.Rows[0]["MatriculationYear"].ToString();
                    txtSchoolName_0.Value = dt.Rows[0]["SchoolName"].ToString();
                    txtShoolID_0.Value = dt.Rows[0]["SchoolID"].ToString();
                }
            }
        }
        /// <summary>
        /// 更新教育信息
        /// </summary>
        public void UpdateEducation()
        {
            // Each field is parsed with int.Parse from the query string, so a missing or
            // non-numeric value throws before anything is saved.
            UserEducationInfo model = new UserEducationInfo();
            model.UserID = int.Parse(Request.QueryString["r"]);
            model.ID = int.Parse(Request.QueryString["ID"]);
            model.DegreeID = int.Parse(Request.QueryString["DegreeID"]);
            model.SchoolID = int.Parse(Request.QueryString["SchoolID"]);
            model.AcademyID = int.Parse(Request.QueryString["AcademyID"]);
            model.MatriculationYear = int.Parse(Request.QueryString["MatriculationYear"]);

            // SaveEducation takes a list; here it holds only this record, and only a return of
            // exactly 1 counts as success.
            List<UserEducationInfo> list = new List<UserEducationInfo>();
            list.Add(model);
            if (us.SaveEducation(list) == 1)
            {
                PageRight("修改会员教育信息成功!", "EducationList.aspx?r=" + Request.QueryString["r"]);
            }
            else
            {
                PageError("修改会员教育信息失败!", "EducationList.aspx?r=" + Request.QueryString["r"]);
            }
        }
    }
}
