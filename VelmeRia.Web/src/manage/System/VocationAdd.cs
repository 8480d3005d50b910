/*
 * Admin form that adds or renames a vocation entry. With Flag=1 in the query string it edits the
 * ID and Name passed in; otherwise it starts a new entry with ID 0. The button sends ID, name and
 * flag to Space.UpdateAddVocation.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.System
{
	public class VocationAdd : ManagePage
	{
		protected HtmlTitle pagetitle;
		protected HtmlForm form1;
		protected HtmlInputHidden txtID;
		protected HtmlInputHidden txtFlag;
		protected HtmlInputText txtVocationName;
		protected Button Button1;

		Space sp = new Space();
		protected void Page_Load(object sender, global::System.EventArgs e)
		{
			try{
				// The hidden fields keep the ID and flag across the postback, so they are filled
				// only on the first request.
				if(this.IsPostBack == false)
				{
					txtFlag.Value = Request.QueryString["Flag"];
					if(txtFlag.Value == "1")
					{
						txtID.Value = Request.QueryString["ID"];
						txtVocationName.Value = Request.QueryString["Name"];
					}
					else
					{
						txtID.Value = "0";
						txtVocationName.Value = "";
					}
				}
			} catch(Exception)
			{
			}
		}

		protected void Button1_Click(object sender, global::System.EventArgs e)
		{
			// UpdateAddVocation returns 1 for success and 2 when the name already exists; other
			// values are shown as a plain failure.
			int result = sp.UpdateAddVocation(int.Parse(txtID.Value),txtVocationName.Value,int.Parse(txtFlag.Value));
			if(result == 1)
			{
				txtID.Value = "";
				PageRight("操作成功!","VocationList.aspx");
			}
			else if(result == 2)
			{
				PageError("操作失败,该行业名称已经存在!","VocationList.aspx");
			}
			else
			{
				PageError("操作失败!","VocationList.aspx");
			}
		}
	}
}
