/*
 * Admin page that adds one work-history record to a member. The first load copies the member ID r
 * into a hidden field. A request with Type=Add reads every field from the query string, saves it
 * through User.SaveCareer and sends the admin back to that member's CareerList.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.user
{
	public class CareerAdd : ManagePage
	{
		protected HtmlTitle pagetitle;
		protected HtmlForm form1;
		protected HtmlInputHidden txtUserId;
		protected HtmlInputHidden txtID;
		protected HtmlInputText companyName_0;
		protected HtmlTextArea company_desc_0;
		protected HtmlInputCheckBox Check_0;
		protected HtmlSelect company_from_0;
		protected HtmlSelect company_from_month_0;
		protected HtmlSelect company_to_0;
		protected HtmlSelect company_to_month_0;

		#region 添加会员工作信息
		User us = new User();
		protected void Page_Load(object sender, global::System.EventArgs e)
		{
			try{
				if(this.IsPostBack == false)
				{
					txtUserId.Value = Request.QueryString["r"];
				}
				string type = Request.QueryString["Type"];
				if(type == "Add")
				{
					AddCareer();
				}
			} catch(Exception)
			{
			}
		}

		public void AddCareer()
		{
			UserCareerInfo usCareer = new UserCareerInfo();
			usCareer.Company = Request.QueryString["companyName"];
			// All the numeric values must parse; a missing or non-numeric one throws before
			// anything is saved.
			usCareer.UserID = int.Parse(Request.QueryString["r"]);
			usCareer.JoinYear = int.Parse(Request.QueryString["FromYear"]);
			usCareer.JoinMonth = int.Parse(Request.QueryString["FromMonth"]);
			usCareer.LeaveYear = int.Parse(Request.QueryString["ToYear"]);
			usCareer.LeaveMonth = int.Parse(Request.QueryString["ToMonth"]);
			usCareer.IsStill = int.Parse(Request.QueryString["CheckValue"]);
			usCareer.Description = Request.QueryString["companyDesc"];
			List<UserCareerInfo> Careers = new List<UserCareerInfo>();
			// SaveCareer takes a list, so the single record is wrapped in one.
			Careers.Add(usCareer);
			// SaveCareer signals success with 0, not 1.
			if (us.SaveCareer(Careers) == 0)
			{
				PageRight("添加会员工作信息成功!","CareerList.aspx?r=" + Request.QueryString["r"]);
			}
			else
			{
				PageError("添加会员工作信息失败!","CareerList.aspx?r=" + Request.QueryString["r"]);
			}
		}
		#endregion

	}
}
