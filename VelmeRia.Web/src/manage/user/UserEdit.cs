/*
 * Admin page that edits a member's profile. The first load fills the text boxes, login history,
 * state list and province and city selects for the member named by r, and the button writes them
 * back through User.UpdateUser. The same page also answers an Ajax request, posted with Type=City,
 * by returning the city list for a province.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.user {
	public class UserEdit : ManagePage {
		protected HtmlHead Head1;
		protected HtmlTitle pagetitle;
		protected HtmlForm form1;
		protected HtmlInputHidden txtUserID;
		protected TextBox txtName;
		protected RequiredFieldValidator RequireName;
		protected TextBox txtEmail;
		protected RequiredFieldValidator RequiredEmail;
		protected TextBox txtPwd;
		protected HtmlInputHidden txthidPwd;
		protected HtmlSelect DrpProvince;
		protected HtmlSelect DrpCity;
		protected RadioButtonList radState;
		protected HtmlGenericControl spanLoginNumber;
		protected HtmlGenericControl spanLastLoginTime;
		protected HtmlGenericControl spanLastLoginIP;
		protected HtmlGenericControl spanRegTime;
		protected HtmlGenericControl spanRegIP;
		protected Button Button1;

		#region 绑定省市、行业
		User us = new User();
		Space sp = new Space();
		protected void Page_Load(object sender, global::System.EventArgs e) {

			// userid
			txtUserID.Value = Request.QueryString["r"];

			// 加载城市
			try {
				string type  = Request.Form["Type"];
				if (type == "City") {
					// LoadInfo with bl true writes the list and ends the response, so no page is
					// rendered for this call.
					LoadInfo(DrpCity, 2,true);
				}else {
					if (this.Page.IsPostBack == false) {
						getInfo();
					}
				}
			} catch(Exception ) {
			}
		}
		#endregion

		#region 初始化页面
		/// <summary>
		/// 获取会员资料
		/// </summary>
		protected void getInfo() {

			string memberid = Request.QueryString["r"];
			if (memberid == null || memberid == "" )
				PageError("参数传递错误!","Userlist.aspx");

			UserInfo usinfo = us.GetUserInfo(int.Parse(memberid));

			// 加载地区列表
			LoadInfo(DrpProvince, 1,false);
			// The province must be selected before the city list loads, because LoadInfo falls
			// back to DrpProvince.Value when no id is posted.
			DrpProvince.Value = usinfo.Province.ToString();

			// 加载城市
			LoadInfo(DrpCity, 2,false);

			txtEmail.Text	= usinfo.Email;
			txtName.Text	= usinfo.Username;
			// This is set after LoadInfo, which resets the selection to the first row.
			DrpCity.Value	= usinfo.City.ToString();
			spanLoginNumber.InnerHtml	= usinfo.LoginTimes.ToString();
			spanLastLoginTime.InnerHtml = usinfo.LastLoginTime.ToString();
			spanLastLoginIP.InnerHtml	= usinfo.LastLoginIp;
			spanRegTime.InnerHtml		= usinfo.RegTime.ToString();
			spanRegIP.InnerHtml			= usinfo.RegIP;

			// 选项值即 EnumUserState 的数值 (保存时 (EnumUserState)int.Parse 读回): 正常=5, 锁定=1, 未激活=0;
			// 原先正常与未激活的值对调, 保存会把正常用户写成未激活
			switch (usinfo.State) {
				case EnumUserState.正常:
					radState.SelectedValue = "5";
					break;
				case EnumUserState.锁定:
					radState.SelectedValue = "1";
					break;
				case EnumUserState.未激活:
					radState.SelectedValue = "0";
					break;
			}

		}

		// 加载下拉表
		/*
		 *  i = 1 加载地区;i = 2 加载城市
		*/
		public void LoadInfo(HtmlSelect select,int i,bool bl) {

			DataTable dt = null;
			if (i == 1) {
				// 地区
				dt = sp.getConstellation(1);
			} else if(i == 2) {
				// 城市
				int id;
				try {
					// A missing id makes int.Parse throw, which falls back to the province already
					// selected in DrpProvince.
					id = int.Parse(Request.Form["id"]);
				}catch{
					id = int.Parse(DrpProvince.Value);
				}
				dt = sp.getUserInfo(id, 14);
			}
			// An empty or null table leaves the select untouched; in Ajax mode it writes nothing
			// and does not end the response.
			if (dt != null) {
				if (dt.Rows.Count > 0) {
					if (bl) {
						string str = "";
						for (int j=0; j<dt.Rows.Count; j++) {
							// The Ajax format is one "ID,Name|" per row with a trailing bar; for
							// example, rows (3, A) and (4, B) give "3,A|4,B|".
							str += dt.Rows[j]["ID"].ToString() + "," + dt.Rows[j]["Name"].ToString() + "|";
						}
						Response.Write(str);
						Response.End();
					} else {
						select.DataSource	  = dt;
						select.DataTextField  = "Name";
						select.DataValueField = "ID";
						select.DataBind();
						select.SelectedIndex = 0;
					}
				}
			}
		}
		#endregion

		#region 修改会员信息
		protected void Button1_Click(object sender, global::System.EventArgs e) {
			UserInfo usinfo = new UserInfo();
			usinfo.Email     = txtEmail.Text;
			usinfo.Username  = txtName.Text;
			usinfo.State     = (EnumUserState)int.Parse(radState.SelectedValue);
			// Province and city are read from the raw posted values of the two selects.
			usinfo.Province  = int.Parse(Request.Form["DrpProvince"]);
			usinfo.City      = int.Parse(Request.Form["DrpCity"]);
			// A blank password box keeps the stored password by reading it again; otherwise
			// Input.MD5 of the trimmed entry is stored.
			if (txtPwd.Text == "") {
				usinfo.Password = us.GetUserInfo(int.Parse(txtUserID.Value)).Password;
			}else {
				usinfo.Password  = Input.MD5(txtPwd.Text.Trim(), false);
			}

			// UpdateUser returns 1 on success.
			if (us.UpdateUser(usinfo,int.Parse(txtUserID.Value)) == 1) {
				PageRight("修改会员信息成功!","UserList.aspx");
			} else {
				PageError("修改会员信息失败!","UserList.aspx");
			}
		}

		#endregion

	}
}
