/*
 * Admin form that creates a keyword ad for a chosen company: on a valid postback it builds an
 * AdsInfo from the text boxes and the hidden company ID, then shows success or an error based on
 * Ads.Add's result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.Web.manage.Ads
{
	public class adsadd : ManagePage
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

		protected void Page_Load(object sender, global::System.EventArgs e)
		{
			Response.CacheControl = "no-cache";
		}

		protected void Button1_Click(object sender, global::System.EventArgs e)
		{
			if (this.Page.IsValid)
			{
				// A company ID of "0" means no company is selected.
				if (Hid_CompanyID.Value == "0")
					PageError("请选择商家!",Request.RawUrl);
				VelmeRia.BLL.User.Ads  ads = new VelmeRia.BLL.User.Ads();
				AdsInfo adi = new AdsInfo();
				adi.ID = 0;
				adi.keyword = keyword.Text;
				// Content is stored in the form Input.ToHtml returns; adsedit turns it back with
				// Input.ToTxt before showing it, so the two calls must stay paired.
				adi.Content = Input.ToHtml(Content.Text);
				adi.ViewTime = 0;
				adi.CompanyID  =Convert.ToInt32(Hid_CompanyID.Value);
				int result = ads.Add(adi);
				// Add returns -1 when this keyword already has this company and 1 on success; any
				// other value counts as failure.
				if (result == -1)
					PageError("此关键字中已包含了此商家",Request.RawUrl);
				else if(result == 1)
					PageRight("添加成功!","adslist.aspx");
				else 
					PageError("添加失败",Request.RawUrl);
			}
		}
	}
}
