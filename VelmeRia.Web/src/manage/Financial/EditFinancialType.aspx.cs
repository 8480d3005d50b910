/*
 * Admin page that loads and saves one financial category. A request with Type=Edit saves the ID,
 * name and FType from the query string and redirects to FinancialList.aspx with a message picked
 * by the result code. Otherwise, on first load, the ID is kept in a hidden field and the
 * category's Name and Type fill the form. Page_Load catches and discards any exception from either
 * path, so a bad ID leaves the form blank.
 */
namespace VelmeRia.Web.manage.Financial
{
    using global::System;
    using global::System.Data;

    using VelmeRia.Web.UI.Page;

    /// <summary>
    /// EditFinancialType 的摘要说明
    /// </summary>
    public class EditFinancialType : ManagePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlSelect selType1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;

        /// <summary>
        /// The fc.
        /// </summary>
        private BLL.User.Financial fc = new BLL.User.Financial();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The save is driven entirely by the query string and is checked before
                // IsPostBack, so it runs on postbacks as well as on plain requests.
                if (Request.QueryString["Type"] == "Edit")
                {
                    this.AddFinancialList();
                }
                else
                {
                    if (!IsPostBack)
                    {
                        this.txtID.Value = Request.QueryString["ID"];
                        this.LoadInfo();
                    }
                }
            }
            catch
            { 
            }
        }

        /// <summary>
        /// 装载数据
        /// </summary>
        public void LoadInfo()
        {
            // int.Parse throws on a missing or non-numeric ID. If several rows came back, the last
            // row's values would stay in the form.
            using (IDataReader dr = this.fc.getFinancialByID(int.Parse(Request.QueryString["ID"])))
            {
                while (dr.Read())
                {
                    this.txtName.Value = dr["Name"].ToString();
                    this.selType1.Value = dr["Type"].ToString();
                }
            }
        }

        /// <summary>
        /// 修改分类
        /// </summary>
        public void AddFinancialList()
        {
            // The return code picks the message: 1 means saved, 2 means the name already exists,
            // and any other value is reported as a failure.
            int i = this.fc.AddUpFinancialType(int.Parse(Request.QueryString["ID"]), 0, 0, Request.QueryString["name"], int.Parse(Request.QueryString["FType"]), false);

            if (i == 1)
            {
                this.PageRight("修改成功!", "FinancialList.aspx");
            }
            else if (i == 2)
            {
                this.PageError("修改失败,改名称已经存在!", "FinancialList.aspx");
            }
            else
            {
                this.PageError("添加失败!", "FinancialList.aspx");
            }
        }
    }
}
