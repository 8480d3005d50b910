/*
 * Admin movie list. Page_Load first runs Operate, which handles del, rec and unrec actions from
 * the query string and reports the result through PageRight or PageError. LoadList then reads a
 * page from named queries through UtilPage.GetPage, 20 rows per page, and uses the Key text as a
 * condition when it is filled in. The last keyword is stored in ManagePage's KeyValue session
 * entry, so pager links that carry only Page keep the same filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.Movie
{
	public class List : ManagePage
	{
		protected HtmlTitle pagetitle;
		protected HtmlForm form1;
		protected Repeater Rpt_MovieList;
		protected TextBox Key;
		protected Button Button1;
		protected HtmlGenericControl DivPage;

		protected void Page_Load(object sender, global::System.EventArgs e)
		{
			Operate();
			LoadList();
		}
		protected void LoadList()
		{
			int RecordCount,PageCount;
			int curr_page = 0;
			
			// Convert.ToInt32 of a missing value gives 0, and that 0 is passed to GetPage
			// unchanged.
			curr_page = Convert.ToInt32(Request.QueryString["Page"]);
			
			DataTable dt = null;
			// The saved keyword is restored only when the box is empty and a Page parameter is
			// present, which is the pager-link case. An empty search with no Page clears KeyValue
			// in the else branch.
			if (Key.Text.Trim() == "" && Request.QueryString["Page"] != null)
			{
				Key.Text = KeyValue;//翻页时沿用上次的查询
			}
			if (Key.Text.Trim() != "")
			{
				//按照Key搜索
				SqlConditionInfo con1 = new SqlConditionInfo("@Key",Key.Text,TypeCode.String);
				con1.Blur=3;
				dt = UtilPage.GetPage("MovieList_Key_aspx",curr_page,20,out RecordCount,out PageCount,con1);
				KeyValue = Key.Text;
			}
			else
			{
				dt = UtilPage.GetPage("movieList_aspx",curr_page,20,out RecordCount,out PageCount,null);
				KeyValue = "";
			}
			if (dt != null)
			{
				Rpt_MovieList.DataSource = dt;
				Rpt_MovieList.DataBind();
			}
			// The pager is built only when there are more than 20 records, that is, more than one
			// page.
			if (RecordCount > 20)
			{
				DivPage.InnerHtml  = PageNavigator.Pagination(curr_page,PageCount,"list.aspx"); // 与本页其他跳转同名 (区分大小写的主机)
			}
		}
		protected void Operate()
		{
			string action = Request.QueryString["action"];
			// A missing or empty action does nothing, and an unknown action falls to default; in
			// both cases the list loads as usual.
			if (action !=null && action !="")
			{
				string id = Request.QueryString["id"];
				if (id== null || id =="")
				{
					PageError("参数传递错误!","list.aspx");
				}
				VelmeRia.BLL.User.Movie M = new VelmeRia.BLL.User.Movie();
				switch(action)
				{
					case "del":
						// Success counts only when the BLL returns exactly 1. rec and unrec below
						// follow the same rule.
						if (M.DelMovie(Convert.ToInt32(id))==1)
						{
							PageRight("删除电影成功!","list.aspx");
						}
						else
						{
							PageError("删除电影失败!","list.aspx");
						}
						break;
					case "rec":
						if (M.RecMovie(Convert.ToInt32(id))==1)
						{
							PageRight("推荐电影成功!","list.aspx");
						}
						else
						{
							PageError("推荐电影失败!","list.aspx");
						}
						break;
					case "unrec":
						if (M.UnRecMovie(Convert.ToInt32(id))==1)
						{
							PageRight("取消推荐电影成功!","list.aspx");
						}
						else
						{
							PageError("取消推荐电影失败!","list.aspx");
						}
						break;
					default:break;
				}
			}
		}
		protected void Button1_Click(object sender, global::System.EventArgs e)
		{
			// On a search postback Page_Load has already loaded the list once; this second load
			// runs only if the validators pass.
			if (this.Page.IsValid)
				LoadList();
		}
		protected string getRec(object isrec)
		{
			string str = "<font color=red>推荐</font>";
			// Only a value whose text is "0" shows as not recommended; any other value shows the
			// red recommended label.
			if ( isrec.ToString() == "0" ) str = "未推荐";
			return str;
		}
	}
}
