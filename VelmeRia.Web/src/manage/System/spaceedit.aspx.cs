/*
 * Admin form for editing a space template. A GET request with r=edit reads the record named by id
 * into the text boxes and into the hidden ID field. Button1 then posts back, parses the boxes,
 * saves through USpaceTemplate and redirects to space.aspx. Both handlers use the same Space
 * instance, which is created anew with each request.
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
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
namespace VelmeRia.Web.manage.System
{
    public class spaceedit : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TName;
        protected TextBox TPath;
        protected TextBox TPicture;
        protected TextBox IPoint;
        protected TextBox GPoint;
        protected TextBox UserNumber;
        protected HiddenField ID;
        protected Button Button1;
        /// <summary>
        /// sp is created as the page is built, so the load handler and the click handler of one
        /// request share it.
        /// </summary>
        Space sp=new Space ();
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Request.QueryString["r"];
            // The form is filled only on the first GET. On a postback the values the user typed
            // are kept and not overwritten from the database.
            if (Type == "edit" && !IsPostBack)
            {
                IDataReader dr =sp.getSpaceTemplateInfo (Convert.ToInt32(Request.QueryString["id"]));
                // Only the first row is read. If there is no row, the boxes stay empty and the
                // reader is still closed.
                if (dr.Read())
                {
                    TName.Text=dr ["TName"].ToString ();
                    TPath.Text=dr["TPath"].ToString ();
                    TPicture.Text=dr ["TPicture"].ToString ();
                    IPoint.Text=dr ["IPoint"].ToString ();
                    GPoint.Text=dr ["GPoint"].ToString ();
                    UserNumber.Text=dr ["UserNumber"].ToString ();
                    ID.Value=dr["id"].ToString ();
                }
                dr.Close();
            }
        }
 

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The record id comes back from the hidden field filled at load time. Empty or
            // non-numeric text in ID or in the three numeric boxes makes Convert.ToInt32 throw
            // FormatException before anything is saved.
            int id = Convert.ToInt32(ID.Value);
            string TName = this.TName.Text;
            string TPath = this.TPath.Text;
            // The current server time is passed with every save. It is not read back from the
            // record.
            DateTime Days = DateTime.Now;
            string TPicture = this.TPicture.Text;
            int IPoint = Convert.ToInt32(this.IPoint.Text);
            int GPoint = Convert.ToInt32(this.GPoint.Text);
            int UserNumber = Convert.ToInt32(this.UserNumber.Text);
            sp.USpaceTemplate(id, TName, TPath, TPicture, Days, 0, IPoint, GPoint, 0, 0, UserNumber);
            Response.Redirect("space.aspx");
        }
    }

}
