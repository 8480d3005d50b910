/*
 * Admin form that edits an existing keyword ad. The first GET loads the ad named by the id query
 * value into the controls, and the save button writes them back through Ads.Edit. The ad's ID
 * travels between the two steps in the Hid_ID hidden field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.Web.manage.Ads
{
	public class adsedit : ManagePage
	{
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected TextBox keyword;
		protected RequiredFieldValidator Requirekeyword;
		protected TextBox Content;
		protected RequiredFieldValidator RequiredIntro;
		protected TextBox ComPanyName;
		protected TextBox Key;
		protected ListBox ReList;
		protected Button Button1;
		protected HiddenField Hid_CompanyID;
		protected HiddenField Hid_ID;

		protected void Page_Load(object sender, global::System.EventArgs e)
		{
			Response.CacheControl = "no-cache";
			// Loading only on the first request keeps the values the admin typed from being
			// overwritten on postback.
			if (!Page.IsPostBack)
				getinfo();	
		}
		protected void getinfo(){
			string id = Request.QueryString["id"];
			if (id == null || id == "")
				PageError("参数传递错误!",Request.RawUrl);
		   VelmeRia.BLL.User.Ads acs = new VelmeRia.BLL.User.Ads();
		   AdsInfo aci = new AdsInfo();
		   aci = acs.Info(Convert.ToInt32(id));
		   Hid_ID.Value  = aci.ID.ToString();
		   keyword.Text = aci.keyword;
		   // Reverses the Input.ToHtml applied when saving, so the admin edits the text form.
		   Content.Text = Input.ToTxt(aci.Content);
		   Hid_CompanyID.Value = aci.CompanyID.ToString();
		   Company com = new Company();
		   CompanyInfo comi = new CompanyInfo();
		   // The company name is looked up only for display; the saved ID comes from
		   // Hid_CompanyID.
		   comi = com.Info(aci.CompanyID);
		   ComPanyName.Text = comi.ComPanyName;
		}

		protected void Button1_Click(object sender, global::System.EventArgs e)
		{
			if (this.Page.IsValid)
			{
				if (Hid_CompanyID.Value == "0")
					PageError("请选择商家!",Request.RawUrl);
				VelmeRia.BLL.User.Ads  ads = new VelmeRia.BLL.User.Ads();
				AdsInfo adi = new AdsInfo();
				// The ID comes from the hidden field that getinfo filled, not from the query
				// string.
				adi.ID = Convert.ToInt32(Hid_ID.Value);
				adi.keyword = keyword.Text;
				adi.Content = Input.ToHtml(Content.Text);
				adi.ViewTime = 0;
				adi.CompanyID  =Convert.ToInt32(Hid_CompanyID.Value);
				// Edit uses the same codes as Ads.Add: -1 for a keyword that already has this
				// company and 1 for success.
				int result = ads.Edit(adi);
				if (result == -1)
					PageError("此关键字中已包含了此商家",Request.RawUrl);
				else if(result == 1)
					PageRight("修改成功!","adslist.aspx");
				else 
					PageError("修改失败",Request.RawUrl);
			}
		}
	}
}
