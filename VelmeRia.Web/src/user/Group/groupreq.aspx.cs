/*
 * Lists the signed-in user's pending group requests. LoadList fills the repeater from
 * GroupMember.getGroupRequest and shows the row count in two labels. The template uses
 * getPostscript to format each request's note.
 */
using System;
using System.Data;

using VelmeRia.BLL.User;
using VelmeRia.BLL;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Group
{
    public partial class groupreq : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            DataBind();
            LoadList();
        }

        protected void LoadList()
        {
            VelmeRia.BLL.User.GroupMember gm = new VelmeRia.BLL.User.GroupMember();
            DataTable dt = gm.getGroupRequest(UserID);
            // Both counters start at 0, so they still read 0 when the query returns null.
            Lit_Cnt.Text = Lit_Cnt1.Text = "0";
            if (dt != null)
            {
                int count = dt.Rows.Count;
                Lit_Cnt.Text = count.ToString();
                Lit_Cnt1.Text = count.ToString();
                Rpt_RequestList.DataSource = dt;
                Rpt_RequestList.DataBind();

                dt.Clear(); dt.Dispose();
            }
        }

        protected string getPostscript(object Postscript)
        {
			string result = "";
			// The note goes through Input.HtmlDecode and then Server.HtmlEncode before display. A
			// null or empty note yields an empty string with no prefix.
			if (Postscript != null && Postscript.ToString() != "") result = "附言：" + Server.HtmlEncode(Input.HtmlDecode(Postscript.ToString()));
			return result;
        }


    }
}
