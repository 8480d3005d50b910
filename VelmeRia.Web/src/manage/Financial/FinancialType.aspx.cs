/*
 * Adds financial categories and fills a category list. When Type is Add, AddFinancialList reads
 * ParentID, name and FType from the query string, calls AddUpFinancialType and reports the result
 * with a link to FinancialList.aspx. Otherwise the first GET stores r in txtID and in the static
 * r, and LoadInfo binds categories to selType0 when r is 1. Page_Load catches and ignores any
 * exception from either path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.BLL.User;


namespace VelmeRia.Web.manage.Financial
{
    public partial class FinancialType : VelmeRia.Web.UI.Page.ManagePage
    {
       /// <summary>
       /// Static, so one value is shared by every request to this page in the application; each
       /// non-add first load overwrites it.
       /// </summary>
       public static string r = string.Empty;
        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                    if (Request.QueryString["Type"] == "Add")
                    {
                        this.AddFinancialList();
                    }
                    else
                    {
                        if (!IsPostBack)
                        {
                            txtID.Value = Request.QueryString["r"];
                            r = Request.QueryString["r"];
                            LoadInfo();
                        }
                    }                   
            }
            catch
            { }
        }
        public void LoadInfo()
        {
            if (txtID.Value == "1")
            {
                // Binds the rows returned for argument 0 and preselects the first, and does so
                // only when rows exist.
                DataTable dt = fc.getFinancialType(0);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        selType0.DataSource = dt;
                        selType0.DataTextField = "Name";
                        selType0.DataValueField = "ID";
                        selType0.DataBind();
                        selType0.SelectedIndex = 0;
                    }
                }
            }
        }
        public void AddFinancialList()
        {
            // int.Parse throws on a missing or non-numeric ParentID or FType, and Page_Load's
            // empty catch then ends the add without a message.
            int re = fc.AddUpFinancialType(0, 0, int.Parse(Request.QueryString["ParentID"]), Request.QueryString["name"],int.Parse(Request.QueryString["FType"]), true);
            // Return code 1 reports success and 2 a duplicate name. Any other value shows the
            // failure text through PageRight.
            if (re == 1)
            {
                PageRight("添加成功!", "FinancialList.aspx");
            }
            else if (re == 2)
            {
                PageError("添加失败,改名称已经存在!", "FinancialList.aspx");
            }
            else
            {
                PageRight("添加失败!", "FinancialList.aspx");
            }
         }
    }
}
