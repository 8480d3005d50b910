/*
 * Admin blog search list. On the first GET, Page_Load reads Condtion, Order, Key and Page from the
 * query string, with defaults 2, 1, empty and 1. The search button reads the same names from the
 * posted form, with Condtion defaulting to 1, and starts again at page 1. LoadList sets the
 * dropdowns, builds the pager URL with the same filters, and binds Blog.Search results to RptData.
 * The ShowLock helpers turn each row's lock flag into a label or a lock/unlock link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Manage;

namespace VelmeRia.Web.manage.blog
{
    public partial class List  : UI.Page.ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            { 
                int condion = 2;
                // int.Parse throws on a value that is present but not numeric; only a missing
                // value falls back to the default.
                if (Request.QueryString["Condtion"]!=null) condion=int.Parse(Request.QueryString["Condtion"]);
                
                int order = 1;
                if (Request.QueryString["Order"]!=null) order=int.Parse(Request.QueryString["Order"]);

                string key = string.Empty;
                if(Request.QueryString["Key"]!=null)
                {   
                    // The key is decoded here because LoadList URL-encodes it into the pager
                    // links.
                    key=VelmeRia.Common.Input.URLDecode(Request.QueryString["Key"]);
                }
                int page = 1;
                if (Request.QueryString["Page"]!=null) page=int.Parse(Request.QueryString["Page"]);
                LoadList(page,condion,order,key);
            }
        }

        protected void LoadList(int pageIndex,int con,int ord,string key)
        {
            int rsCount = 0, index = 0;
            string pageList="List.aspx";

            Condtion.SelectedValue=con.ToString();
            // Example: con 2, ord 1, key "abc" gives List.aspx?Condtion=2&Order=1&Key=abc as the
            // base URL handed to the pager.
            pageList +="?Condtion=" + con;

            Order.SelectedValue=ord.ToString();
            pageList +="&Order=" + ord;

            if(key!=null && key.Trim()!=string.Empty)
            {   
                pageList += "&Key=" + Common.Input.URLEncode(key);
                Key.Text = key;
            }


            Blog blog = new Blog();
            // The last out value is passed to the pager as the page count; rsCount is the total
            // number of matches.
            DataTable dt = blog.Search(con, key, ord, pageIndex, 20, out rsCount, out index);
            RptData.DataSource = dt;
            RptData.DataBind();

            if(rsCount>20)
            {   
                DivPage.InnerHtml=UI.Control.PageNavigator.Pagination(pageIndex,index,pageList);
            }
            else
            {   
                // With 20 or fewer matches everything fits on one page, so the pager block is
                // hidden.
                DivPage.Visible=false;
            }
            DataBind();
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            int condion = 1;
            // The form reads the dropdowns' posted values. The Condtion default here is 1, not the
            // query-string default of 2.
            if (Request.Form["Condtion"]!=null) condion=int.Parse(Request.Form["Condtion"]);
            
            int order = 1;
            if (Request.Form["Order"]!=null) order=int.Parse(Request.Form["Order"]);

            string key = string.Empty;
            if(Request.Form["Key"]!=null)
            {   
                key=Request.Form["Key"];
            }
            
            LoadList(1,condion,order,key);
        }

        protected string ShowLock(object islock,object id)
        {
            // A null or DBNull flag counts as unlocked; any other value is cast to bool, which
            // throws if the column is not boolean.
            if (islock != null && islock != DBNull.Value && (bool)islock)
            {
                // The row id goes into a call to the page's UnLockIt or LockIt script function.
                return "<a href=\"javascript:UnLockIt('" + id + "');\">解锁</a>";
            }
            else
            {
                return "<a href=\"javascript:LockIt('" + id + "');\">锁定</a>";
            }
        }

        protected string ShowLock(object islock)
        {
            if (islock != null && islock != DBNull.Value && (bool)islock)
            {
                return "<font color=\"red\">锁定</font>";
            }
            else
            {
                return "正常";
            }
        }
    }

}
