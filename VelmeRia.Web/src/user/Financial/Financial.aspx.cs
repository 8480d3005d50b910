/*
 * Code-behind for adding an income or expense category. A form post whose Type is "Add" calls
 * fc.AddUpFinancialType with the form's ParentID, name and FType and replies with the returned
 * number alone. A first GET instead copies query key "r" into txtID and the static r, then
 * LoadInfo fills selType0 with Name/ID pairs when txtID is "1". An exception in either path is
 * swallowed by the empty catch.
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

namespace VelmeRia.Web.user.Financial
{
    public partial class FinancialType : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        /// <summary>
        /// Static, so this value is shared by every request to the page and holds whatever the
        /// latest first-load request set.
        /// </summary>
        public static string r = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Request.Form["Type"] == "Add")
                {
                    AddFinancialList();
                }
                else if (!IsPostBack)
                {
                    txtID.Value = Request.QueryString["r"];
                    r = Request.QueryString["r"];
                    LoadInfo();
                }
            }
            catch 
            {
            }
           
        }

        /**//// <summary>
        /// 加载收支类别信息
        /// </summary>
        public void LoadInfo()
        {
            if (txtID.Value == "1")
            {
                DataTable dt = fc.getFinancialType(0);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        //父分类
                        selType0.DataSource = dt;
                        selType0.DataTextField = "Name";
                        selType0.DataValueField = "ID";
                        selType0.DataBind();
                        selType0.SelectedIndex = 0;
                    }
                }
            }
        }

        /**//// <summary>
        /// 添加收支类别
        /// </summary>
        public void AddFinancialList()
        {
            int num = fc.AddUpFinancialType(0,UserID, int.Parse(Request.Form["ParentID"]), Request.Form["name"],int.Parse( Request.Form["FType"]),true);
            Response.Write(num);
            // Response.End stops the request here, so the client receives only the number rather
            // than the page markup.
            Response.End();
        }
    }
}
