/*
 * Edits a member's education records in eight fixed slots of controls and also answers script
 * POSTs on the same URL. Each request first fills the slots from the stored records through
 * LoadEducationInfo and getEducation. The Type form field then picks a handler: Shool writes a
 * school's academy list as ID,Name pairs, Edit saves the posted slots through UpdateAddEducation,
 * and Education reloads the slots. Handlers that reply call Response.End, so the page renders only
 * when none has. An administrator can fetch the academy list from OnInit before base.OnInit runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace VelmeRia.Web.user.Space
{
    public partial class EducationInfo : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();
        /// <summary>
        /// Being static, this holds one value shared by every instance of the page; each
        /// non-postback request overwrites it.
        /// </summary>
        public static string GetDivStr = string.Empty;
        //后台管理员 (manage/user/EducationAdd.aspx) 只取院系列表, 不须会员登录
        protected override void OnInit(EventArgs e)
        {
            // The list is written and the response ended before base.OnInit, so the base class's
            // init never runs on this path. For a school with no academies, getUserInfo writes
            // nothing and this End returns an empty body.
            if (Request.Form["Type"] == "Shool" && IsAdmin())
            {
                getUserInfo(int.Parse(Request.Form["ShoolID"]));
                Response.End();
            }
            base.OnInit(e);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //第一次登陆注册信息完善
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"] != null)
                {
                    GetDivStr = "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                }
                else
                {
                    GetDivStr = string.Empty;
                }
                // Fills all eight year selects with 2008 down to 1950, newest first, 59 entries
                // each. The options must exist before LoadEducationInfo sets the selYear values.
                for (int i = 2008; i >= 1950; i--)
                {
                    string j = i.ToString();
                    selYear_0.Items.Add(new ListItem(j, j));
                    selYear_1.Items.Add(new ListItem(j, j));
                    selYear_2.Items.Add(new ListItem(j, j));
                    selYear_3.Items.Add(new ListItem(j, j));
                    selYear_4.Items.Add(new ListItem(j, j));
                    selYear_5.Items.Add(new ListItem(j, j));
                    selYear_6.Items.Add(new ListItem(j, j));
                    selYear_7.Items.Add(new ListItem(j, j));
                }
            }
            // Runs on every request, postback or not, before the dispatch. The Education type
            // calls it a second time.
            LoadEducationInfo();
            try
            {
                string type = Request.Form["Type"];
                if (type == "Education")
                {
                    LoadEducationInfo();
                    //加载学校，专业等
                }
                else if (type == "Shool")
                {
                    //专业列表
                    string shoolid = Request.Form["ShoolID"];
                    // A missing or non-numeric ShoolID throws here; the empty catch then lets the
                    // normal page render.
                    getUserInfo(int.Parse(shoolid));
                }
                else if (type == "Edit")
                {
                    UpdateAddEducation();
                    //保存本页信息.
                }
            }
            catch
            {
            }
        }
        #region 加载学校简介
        /// <summary>
        /// Loads the member's records (code 10) and fills slots 0 to n-1 from rows 0 to n-1, with n
        /// the row count capped at 8. For example, 3 rows fill slots 0–2, while 11 rows fill all
        /// eight slots from rows 0–7. With no rows, txtCount keeps its prior value.
        /// </summary>
        public void LoadEducationInfo()
        {
            DataTable dt = sp.getUserInfo(UserID, 10);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    txtCount.Value = dt.Rows.Count.ToString();
                    if (int.Parse(txtCount.Value) > 8)
                    {
                        txtCount.Value = "8";
                    }
                    switch (txtCount.Value)
                    {
                        case "1":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            break;
                        case "2":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            break;
                        case "3":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            break;
                        case "4":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            getEducation(dt, selAcademy_3, SelType_3, selYear_3, txtSchoolName_3, txtID_3, txtShoolID_3, 3);
                            break;
                        case "5":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            getEducation(dt, selAcademy_3, SelType_3, selYear_3, txtSchoolName_3, txtID_3, txtShoolID_3, 3);
                            getEducation(dt, selAcademy_4, SelType_4, selYear_4, txtSchoolName_4, txtID_4, txtShoolID_4, 4);
                            break;
                        case "6":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            getEducation(dt, selAcademy_3, SelType_3, selYear_3, txtSchoolName_3, txtID_3, txtShoolID_3, 3);
                            getEducation(dt, selAcademy_4, SelType_4, selYear_4, txtSchoolName_4, txtID_4, txtShoolID_4, 4);
                            getEducation(dt, selAcademy_5, SelType_5, selYear_5, txtSchoolName_5, txtID_5, txtShoolID_5, 5);
                            break;
                        case "7":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            getEducation(dt, selAcademy_3, SelType_3, selYear_3, txtSchoolName_3, txtID_3, txtShoolID_3, 3);
                            getEducation(dt, selAcademy_4, SelType_4, selYear_4, txtSchoolName_4, txtID_4, txtShoolID_4, 4);
                            getEducation(dt, selAcademy_5, SelType_5, selYear_5, txtSchoolName_5, txtID_5, txtShoolID_5, 5);
                            getEducation(dt, selAcademy_6, SelType_6, selYear_6, txtSchoolName_6, txtID_6, txtShoolID_6, 6);
                            break;
                        case "8":
                            getEducation(dt, selAcademy_0, SelType_0, selYear_0, txtSchoolName_0, txtID_0, txtShoolID_0, 0);
                            getEducation(dt, selAcademy_1, SelType_1, selYear_1, txtSchoolName_1, txtID_1, txtShoolID_1, 1);
                            getEducation(dt, selAcademy_2, SelType_2, selYear_2, txtSchoolName_2, txtID_2, txtShoolID_2, 2);
                            getEducation(dt, selAcademy_3, SelType_3, selYear_3, txtSchoolName_3, txtID_3, txtShoolID_3, 3);
                            getEducation(dt, selAcademy_4, SelType_4, selYear_4, txtSchoolName_4, txtID_4, txtShoolID_4, 4);
                            getEducation(dt, selAcademy_5, SelType_5, selYear_5, txtSchoolName_5, txtID_5, txtShoolID_5, 5);
                            getEducation(dt, selAcademy_6, SelType_6, selYear_6, txtSchoolName_6, txtID_6, txtShoolID_6, 6);
                            getEducation(dt, selAcademy_7, SelType_7, selYear_7, txtSchoolName_7, txtID_7, txtShoolID_7, 7);
                            break;
                    }
                }
            }

        }
        #endregion
        #region 加载教育简介
        /// <summary>
        /// Copies row k into one slot. The academy select is rebound to the academies of that row's
        /// SchoolID (code 15) before its Value is set, so the stored AcademyID is already among the
        /// options.
        /// </summary>
        public void getEducation(DataTable dt, HtmlSelect selAcademy, HtmlSelect SelType, HtmlSelect selYear, HtmlInputText SchoolName, HtmlInputHidden ID, HtmlInputHidden ShoolID, int k)
        {
            if (selAcademy.Items.Count > 0)
            {
                for (int i = 0; i < selAcademy.Items.Count; i++)
                {
                    selAcademy.Items.RemoveAt(i);
                }
            }
            selAcademy.DataSource = sp.getUserInfo(int.Parse(dt.Rows[k]["SchoolID"].ToString()), 15);
            selAcademy.DataTextField = "Name";
            selAcademy.DataValueField = "ID";
            selAcademy.DataBind();
            selAcademy.Value = dt.Rows[k]["AcademyID"].ToString();
            ID.Value = dt.Rows[k]["ID"].ToString();
            SelType.Value = dt.Rows[k]["DegreeID"].ToString();
            selYear.Value = dt.Rows[k]["MatriculationYear"].ToString();
            SchoolName.Value = dt.Rows[k]["SchoolName"].ToString();
            ShoolID.Value = dt.Rows[k]["SchoolID"].ToString();
        }
        #endregion
        #region 获取专业列表
        /// <summary>
        /// Writes the academies of school id as ID,Name pairs, each followed by a pipe; rows (5,A)
        /// and (6,B) give 5,A|6,B|. With a null or empty table, nothing is written and control
        /// returns to the caller.
        /// </summary>
        public void getUserInfo(int id)
        {
            DataTable dt = sp.getUserInfo(id, 15);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string str = "";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        str += dt.Rows[i]["ID"].ToString() + "," + dt.Rows[i]["Name"].ToString() + "|";
                    }
                    Response.Write(str);
                    Response.End();
                }
            }
        }
        #endregion
        #region 修改或添加教育信息
        /// <summary>
        /// Each per-slot field arrives as one pipe-joined string, and index i of DegreeID,
        /// SchoolID, AcademyID, MatriculationYear and ID all describe slot i. The count field sets
        /// how many indexes are read, so every array needs at least that many entries. A short
        /// array throws partway, after the earlier slots are already saved. One model object is
        /// reused; only the per-slot fields change each pass.
        /// </summary>
        public void UpdateAddEducation()
        {
            UserEducationInfo model = new UserEducationInfo();
            model.UserID = UserID;
            string[] degreeID = Request.Form["DegreeID"].Split(char.Parse("|"));
            string[] shoolid = Request.Form["SchoolID"].Split(char.Parse("|"));
            string[] academyid = Request.Form["AcademyID"].Split(char.Parse("|"));
            string[] year = Request.Form["MatriculationYear"].Split(char.Parse("|"));
            string[] id = Request.Form["ID"].Split(char.Parse("|"));
            string[] Delid = Request.Form["DelID"].Split(char.Parse("|"));
            model.PostIP = Public.GetClientIP();
            // Read once, before any deletion, this is the ownership list for both the delete and
            // the save steps.
            DataTable ownRecords = sp.getUserInfo(UserID, 10);
            //将用户删除的信息删除
            if (Delid.Length > 1)
            {
                // The last split element is skipped because the list ends with a pipe. For
                // example, "12|0|" splits to 12, 0 and an empty string: 12 is deleted if owned and
                // 0 is passed over. A single-element DelID deletes nothing.
                for (int k = 0; k < Delid.Length - 1; k++)
                {
                    if (Delid[k] != "0")
                    {
                        int delRecordId = int.Parse(Delid[k]);
                        if (ContainsRecord(ownRecords, delRecordId))
                        {
                            sp.DelInfo(delRecordId, 0);
                        }
                    }
                }
            }

            for (int i = 0; i < int.Parse(Request.Form["count"]); i++)
            {
                int recordId = int.Parse(id[i]);
                // A non-zero ID must be one of the member's records, or the slot is skipped. An ID
                // of 0 bypasses the check and is passed to AddEducationInfo unchanged.
                if (recordId != 0 && !ContainsRecord(ownRecords, recordId))
                {
                    continue;
                }
                model.DegreeID = int.Parse(degreeID[i]);
                model.SchoolID = int.Parse(shoolid[i]);
                model.AcademyID = int.Parse(academyid[i]);
                model.MatriculationYear = int.Parse(year[i]);
                sp.AddEducationInfo(model, recordId);

            }

            LoadEducationInfo();

            Response.Write("保存成功！");
            Response.End();
        }

        /// <summary>
        /// Scans dt row by row for an ID column that parses to recordId. A null table never
        /// matches, and neither do rows whose ID does not parse, so with no stored records every
        /// non-zero ID counts as not owned.
        /// </summary>
        private static bool ContainsRecord(DataTable dt, int recordId)
        {
            if (dt == null)
            {
                return false;
            }
            foreach (DataRow row in dt.Rows)
            {
                int rowId;
                if (int.TryParse(row["ID"].ToString(), out rowId) && rowId == recordId)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
