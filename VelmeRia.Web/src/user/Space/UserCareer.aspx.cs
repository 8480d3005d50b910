/*
 * Career section of the user's profile, shown as five fixed form slots. On the first GET,
 * Page_Load sets the static GetDivStr banner when query key "cr" is non-empty, and LoadCareerInfo
 * fills slots from the user's rows of sp.getUserInfo(UserID, 9). A form post with Type "Edit" goes
 * to UpdateAddCareer. It reads pipe-separated arrays, deletes listed records that belong to the
 * user, saves each submitted entry through sp.AddCareerInfo and replies with a text message alone.
 * Exceptions in the edit path are swallowed by Page_Load's empty catch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.Web.user.Space
{
    public partial class UserCareer : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.Space sp = new VelmeRia.BLL.User.Space();

        /// <summary>
        /// Static, so the banner is shared by every request and page instance, and each first-load
        /// request overwrites it.
        /// </summary>
        public static string GetDivStr = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["cr"] != string.Empty && Request.QueryString["cr"]!=null)
                {
                    GetDivStr = "<div style=\"padding:5px;margin:5px;margin-bottom:0;border:#F45803 1px solid;background-color:#FDFA05;color:#F45803;clear:both;\">您是第一次登陆本系统，请您完善基本资料。以方便未来的朋友认识您！特别是您的头像！</div>";
                }
                else
                {
                    GetDivStr = string.Empty;
                }

                LoadCareerInfo();
            }
            // This runs on every request, but only a posted Type of "Edit" does anything.
            try
            {
                string type = Request.Form["Type"];
                if (type == "Edit")
                {
                    UpdateAddCareer();
                }
            }
            catch 
            {
            }
        }
        /**//// <summary>
        /// 加载职业信息
        /// </summary>
        public void LoadCareerInfo()
        {

            DataTable dt = sp.getUserInfo(UserID, 9);
            if (dt!=null)
            {
                if (dt.Rows.Count>0)
                {
                    // txtCount holds how many slots are filled, capped at 5. Seven rows give "5"
                    // and fill slots 0–4 from rows 0–4, leaving the other two rows out. With null
                    // or no rows, no slot is touched.
                    txtCount.Value = dt.Rows.Count.ToString();//记录数
                    if (int.Parse(txtCount.Value) > 5)
                        txtCount.Value = "5";
                    // Case n fills slots 0 to n-1, each from the row with the same index.
                    switch (txtCount.Value)
                    {
                        case "1":
                            getCareer(dt, companyName_0, company_desc_0, Check_0, company_from_0, company_from_month_0, company_to_0, company_to_month_0, txtID_0, 0);
                            break;
                        case "2":
                            getCareer(dt, companyName_0, company_desc_0, Check_0, company_from_0, company_from_month_0, company_to_0, company_to_month_0, txtID_0, 0);
                            getCareer(dt, companyName_1, company_desc_1, Check_1, company_from_1, company_from_month_1, company_to_1, company_to_month_1, txtID_1, 1);
                            break;
                        case "3":
                            getCareer(dt, companyName_0, company_desc_0, Check_0, company_from_0, company_from_month_0, company_to_0, company_to_month_0, txtID_0, 0);
                            getCareer(dt, companyName_1, company_desc_1, Check_1, company_from_1, company_from_month_1, company_to_1, company_to_month_1, txtID_1, 1);
                            getCareer(dt, companyName_2, company_desc_2, Check_2, company_from_2, company_from_month_2, company_to_2, company_to_month_2, txtID_2, 2);
                            break;
                        case "4":
                            getCareer(dt, companyName_0, company_desc_0, Check_0, company_from_0, company_from_month_0, company_to_0, company_to_month_0, txtID_0, 0);
                            getCareer(dt, companyName_1, company_desc_1, Check_1, company_from_1, company_from_month_1, company_to_1, company_to_month_1, txtID_1, 1);
                            getCareer(dt, companyName_2, company_desc_2, Check_2, company_from_2, company_from_month_2, company_to_2, company_to_month_2, txtID_2, 2);
                            getCareer(dt, companyName_3, company_desc_3, Check_3, company_from_3, company_from_month_3, company_to_3, company_to_month_3, txtID_3, 3);
                            break;
                        case "5":
                            getCareer(dt, companyName_0, company_desc_0, Check_0, company_from_0, company_from_month_0, company_to_0, company_to_month_0, txtID_0, 0);
                            getCareer(dt, companyName_1, company_desc_1, Check_1, company_from_1, company_from_month_1, company_to_1, company_to_month_1, txtID_1, 1);
                            getCareer(dt, companyName_2, company_desc_2, Check_2, company_from_2, company_from_month_2, company_to_2, company_to_month_2, txtID_2, 2);
                            getCareer(dt, companyName_3, company_desc_3, Check_3, company_from_3, company_from_month_3, company_to_3, company_to_month_3, txtID_3, 3);
                            getCareer(dt, companyName_4, company_desc_4, Check_4, company_from_4, company_from_month_4, company_to_4, company_to_month_4, txtID_4, 4);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// k is the row index into dt and must be below its row count, which the switch in
        /// LoadCareerInfo guarantees.
        /// </summary>
        public void getCareer(DataTable dt,HtmlInputText companyName,HtmlTextArea companyDesc,HtmlInputCheckBox Checkbox,HtmlSelect FromYear,HtmlSelect FromMonth,HtmlSelect ToYear,HtmlSelect ToMonth,HtmlInputHidden  CareerID,int k)
        {
            string ckstr = dt.Rows[k]["IsStill"].ToString();
            // The checkbox is ticked only for the exact text "True", which is how a true boolean
            // column value prints.
            if (ckstr == "True")
            {
                Checkbox.Checked = true;
            }
            else
            {
                Checkbox.Checked = false;
            }
            companyName.Value = dt.Rows[k]["Company"].ToString();
            companyDesc.Value = dt.Rows[k]["Description"].ToString();
            FromYear.Value = dt.Rows[k]["JoinYear"].ToString();
            FromMonth.Value = dt.Rows[k]["JoinMonth"].ToString();
            ToYear.Value = dt.Rows[k]["LeaveYear"].ToString();
            ToMonth.Value = dt.Rows[k]["LeaveMonth"].ToString();
            CareerID.Value = dt.Rows[k]["ID"].ToString();
        }
        /**//// <summary>
        /// 更新和添加职业信息
        /// </summary>
        public void UpdateAddCareer()
        {
            UserCareerInfo uci = new UserCareerInfo();
            uci.UserID = UserID;
            // Every field must be present: a missing one makes Request.Form return null and Split
            // throw, which Page_Load's catch absorbs before anything is deleted or saved.
            string[] companyName = Request.Form["companyName"].Split('|');
            string[] companyDesc = Request.Form["companyDesc"].Split('|');
            string[] CheckValue = Request.Form["CheckValue"].Split('|');
            string[] FromYear = Request.Form["FromYear"].Split('|');
            string[] FromMonth = Request.Form["FromMonth"].Split('|');
            string[] ToYear = Request.Form["ToYear"].Split('|');
            string[] ToMonth = Request.Form["ToMonth"].Split('|');
            string[] ID = Request.Form["ID"].Split('|');
            string[] DelID = Request.Form["DelID"].Split('|');
            uci.PostIP = Public.GetClientIP();
            // The loop stops one short of the array's end, matching a list sent with a trailing
            // bar: "12|15|" splits into "12", "15" and "", and deletes 12 and 15. A single value
            // such as "0" gives one element and no deletion.
            if (DelID.Length > 1)
            {
                DataTable ownDt = sp.getUserInfo(UserID, 9);
                for (int j = 0; j < DelID.Length-1; j++)
                {
                    // An id is deleted only when it is not "0" and matches one of the user's own
                    // career rows; int.Parse makes a non-numeric id throw before it enters the
                    // filter.
                    if (DelID[j] != "0" && ownDt != null && ownDt.Select("ID = " + int.Parse(DelID[j])).Length > 0)
                    {
                        sp.DelInfo(int.Parse(DelID[j]),1);
                    }
                }
            }
            //做更新操作
            for (int i = 0; i < int.Parse(Request.Form["count"]); i++)
            {
                // Each array needs at least count entries, and entries saved before an index runs
                // out stay saved. The single uci is reused, so every field except UserID and
                // PostIP is overwritten for each entry.
                uci.Company = companyName[i];
                uci.Description = companyDesc[i];
                uci.IsStill = int.Parse(CheckValue[i]);
                uci.JoinYear = int.Parse(FromYear[i]);
                uci.JoinMonth = int.Parse(FromMonth[i]);
                uci.LeaveYear = int.Parse(ToYear[i]);
                uci.LeaveMonth = int.Parse(ToMonth[i]);
                sp.AddCareerInfo(uci, int.Parse(ID[i]));
            }
            LoadCareerInfo();
            Response.Write("保存成功！");
            Response.End();
        }



    }
}
