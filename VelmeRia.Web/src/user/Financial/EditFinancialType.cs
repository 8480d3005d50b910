/*
 * Edits one of the user's financial categories in two modes. A form post with Type=Edit saves the
 * posted ID, name and FType and writes the numeric result as the entire response. A first GET
 * instead copies the ID query value into txtID and fills the name box and type select from that
 * record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Financial
{
    public class EditFinancialType : UserPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDay;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType0;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;
        VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every exception from either branch is caught here and dropped, so the page still
            // renders, for example when int.Parse meets a missing or non-numeric ID.
            try
            {
                if (Request.Form["Type"] == "Edit")
                    AddFinancialList();
                else
                {
                    if (!IsPostBack)
                    {
                        txtID.Value = Request.QueryString["ID"];
                        LoadInfo();
                    }
                }
            }
            catch
            { }
        }
        public void LoadInfo()
        {
            // Query keys are matched case-insensitively, so Id reads the same value that was
            // copied into txtID; if several rows come back, the last one's values remain in the
            // controls.
            using (IDataReader idr = fc.getFinancialByID(int.Parse(Request.QueryString["Id"])))
            {
                while (idr.Read())
                {
                    txtName.Value = idr["Name"].ToString();
                    selType1.Value = idr["Type"].ToString();

                }
            }
        }
        public void AddFinancialList()
        {
            // Response.End stops the page right after the result is written, so no page markup
            // follows the number.
            int i = fc.AddUpFinancialType(int.Parse(Request.Form["ID"]), UserID, 0, Request.Form["name"], int.Parse(Request.Form["FType"]), false);
            Response.Write(i);
            Response.End();

        }
    }
}
