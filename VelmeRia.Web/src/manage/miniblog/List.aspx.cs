/*
 * Admin mini-blog list. A GET with isRec and ID updates the recommend flag through
 * MiniBlog.updateMiniRec and redirects to the bare list. Other GETs read Condtion, Order, Key and
 * Page and call LoadList. The search button reads the posted form and starts again at page 1.
 * LoadList shortens each post's Content to 20 characters before binding MiniBlog.Search results to
 * RptData, and builds the pager URL from the current filters. ShowRec builds the links that
 * trigger the recommend update; the ShowLock helpers render lock state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.Common;
using VelmeRia.Manage;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.miniblog
{ 
    public partial class List : ManagePage
    {
        /// <summary>
        /// Used only for the recommend update; LoadList creates its own MiniBlog instance.
        /// </summary>
        MiniBlog mib = new MiniBlog();
        #region 引用外部文件
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Repeater RptData;
        protected global::System.Web.UI.WebControls.DropDownList Condtion;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.DropDownList Order;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // 是否需要推荐
                if (Request.QueryString["isRec"] != string.Empty && Request.QueryString["isRec"] != null)
                {
                    // A missing ID converts to 0, which is passed to updateMiniRec unchanged.
                    int id = Convert.ToInt32(Request.QueryString["ID"]);
                    mib.updateMiniRec(id,  Convert.ToInt32(Request.QueryString["isRec"]));
                    // Redirect ends this response and returns to the default list, first page; any
                    // filters or page number are not carried over.
                    Response.Redirect("List.aspx"); // 文件名为 List.aspx (区分大小写的主机上 list.aspx 找不到)
                }
                else
                {
                    // The default condition is 2 for query-string loads and 1 for form searches.
                    int con = 2;
                    if (Request.QueryString["Condtion"] != null)
                        con = int.Parse(Request.QueryString["Condtion"]);
                    int ord = 1;
                    if (Request.QueryString["Order"] != null)
                        ord = int.Parse(Request.QueryString["Order"]);
                    string key = string.Empty;
                    if (Request.QueryString["Key"] != null)
                    {
                        key = Input.URLDecode(Request.QueryString["Key"]);
                    }
                    int page = 1;
                    if (Request.QueryString["Page"] != null)
                        page = int.Parse(Request.QueryString["Page"]);
                    LoadList(page, con, ord, key);
                }
            }
        }

        /// <summary>
        /// 设定 UserList 的datasource,bind数据
        /// </summary>
        protected void LoadList(int pageIndex, int con, int ord, string key)
        {
            int RecordCount = 0, PageCount = 0;
            // Example: con 1, ord 2, key "ab" gives List.aspx?Condtion=1&Order=2&Key=ab; the key
            // is URL-encoded, and Page_Load decodes it on the next request.
            string strurl = "List.aspx";
            Condtion.SelectedValue = con.ToString();
            strurl += "?Condtion=" + con;
            Order.SelectedValue = ord.ToString();
            strurl += "&Order=" + ord;
          
            if (key != null && key.Trim() != string.Empty)
            {
                strurl += "&Key=" + Input.URLEncode(key);
                Key.Text = key;
            }
            VelmeRia.Manage.MiniBlog mb = new VelmeRia.Manage.MiniBlog();
            DataTable dataTable = mb.Search(con, key, ord, pageIndex, 20, out RecordCount, out PageCount);
            // A null or empty table skips the trimming loop and is bound as it is.
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Example: a 25-character post becomes its first 20 characters plus "...", 23
                    // in all; posts of 20 characters or fewer stay as they are. Only the bound
                    // table changes, not the stored post.
                    if (dataTable.Rows[i]["Content"].ToString().Length > 20)
                    {
                        dataTable.Rows[i]["Content"] = dataTable.Rows[i]["Content"].ToString().Substring(0, 20) + "...";
                    }
                }
            }
            this.RptData.DataSource = dataTable;
            this.RptData.DataBind();
            // The pager shows only when there are more than 20 records; otherwise the block is
            // hidden.
            if (RecordCount > 20)
            {
                this.DivPage.InnerHtml = PageNavigator.Pagination(pageIndex, PageCount, strurl);
            }
            else
            {
                this.DivPage.Visible = false;
            }
            // Page-level DataBind evaluates the remaining binding expressions in the markup.
            this.DataBind();
        }

        /// <summary>
        /// 搜索按钮事件
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            int con = 1;
            // Form values come from the dropdowns; int.Parse throws if a posted value is not
            // numeric.
            if (Request.Form["Condtion"] != null)
                con = int.Parse(Request.Form["Condtion"]);
            int ord = 1;
            if (Request.Form["Order"] != null)
                ord = int.Parse(Request.Form["Order"]);
            string key = string.Empty;
            if (Request.Form["Key"] != null)
            {
                key = Request.Form["Key"];
            }
            LoadList(1, con, ord, key);

        }
        /// <summary>
        /// 锁定解锁
        /// </summary>
        /// <param name="islock"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string ShowLock(object islock, object id)
        {
            // A null or DBNull flag counts as unlocked; any other value is cast to bool.
            if (islock != null && islock != DBNull.Value && (bool)islock)
            {
                return "<a href=\"javascript:UnLockIt('" + id + "');\">解锁</a>";
            }
            else
            {
                return "<a href=\"javascript:LockIt('" + id + "');\">锁定</a>";
            }
        }

        protected string ShowRec(object isRec, object id)
        {
            // Only a value whose text is "1" counts as recommended and gets an isRec=0 link;
            // anything else gets isRec=1. id.ToString() throws if id is null.
            if (isRec != null && isRec != DBNull.Value && isRec.ToString() == "1")
            {
                return "<a href=\"List.aspx?isRec=0&id=" + id.ToString() + "\">取消推荐</a>";
            }
            else
            {
                return "<a href=\"List.aspx?isRec=1&id=" + id.ToString() + "\">推荐</a>";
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
