/*
 * Adds a family member for the current user or edits an existing one, and also fills the form for
 * editing. When the query string has Type=Edit, Page_Load parses Id into the ID field, loads that
 * member into the form inputs and switches the heading text. Next, a posted Type of "Add" or
 * "Edit" calls Submit with true or false. Submit passes the same ID field to InsertUpDateFamily,
 * writes a plain-text result and ends the response. ID is only set from the query string, so an
 * edit post must also carry Type=Edit and Id in its URL; otherwise ID stays 0.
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
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
namespace VelmeRia.Web.user.Financial
{
    public partial class AddUpdateFamily : UserPage
    {
        private VelmeRia.BLL.User.Financial fc = new VelmeRia.BLL.User.Financial();
        /// <summary>
        /// Heading text shown by the page markup; it starts as the add title and changes only if
        /// the edit load succeeds.
        /// </summary>
        public string GetDivStr = string.Empty;
        /// <summary>
        /// Member being edited; it stays 0 for adds.
        /// </summary>
        public int ID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                GetDivStr = "添加家庭成员";
                if (Request.QueryString["Type"] == "Edit")
                {
                    // If Id is missing or non-numeric, or getInfo throws, the catch leaves the
                    // heading as the add title.
                    ID = int.Parse(Request.QueryString["Id"]);
                    getInfo();//取详细信息
                    GetDivStr = "修改家庭成员";
                }
            }
            catch { }
            try
            {
                string Type = Request.Form["Type"];
                if (Type == "Add")
                {
                    Submit(true);//家庭成员添加
                }
                else if (Type == "Edit")
                {
                    Submit(false);//家庭成员修改
                }
            }
            catch { }
        }

        #region 获取详细记录
        /// <summary>
        /// 获取详细记录
        /// </summary>
        public void getInfo()
        {
            txtID.Value = ID.ToString();
            // The reader is disposed by the using block. If no row matches, the inputs stay empty;
            // if several rows match, the last one wins.
            using (IDataReader dr = fc.getFamilyByID(ID))
            {
                while (dr.Read())
                {
                    txtName.Value = dr["Name"].ToString();
                    // A boolean Sex column stringifies as "True" or "False", which is mapped to
                    // select values "1" and "0".
                    if (dr["Sex"].ToString() == "True")
                    {
                        gender.Value = "1";
                    }
                    else
                    {
                        gender.Value = "0";
                    }
                    txtTime.Value = dr["Birthday"].ToString();
                }
            }
        }
        #endregion
        #region 添加更新数据
        /// <summary>
        /// 添加或修改数据
        /// </summary>
        public void Submit(bool bl)
        {
            // bl true inserts and false updates. A non-numeric "sex" makes int.Parse throw, and
            // Page_Load's catch swallows that before any message is written. Return codes: 1 is
            // success, 2 means the member already exists, and anything else is failure.
            int j = fc.InsertUpDateFamily(ID, UserID, Request.Form["Name"], int.Parse(Request.Form["sex"]), Request.Form["brith"], bl);
            if (j == 1)
            {
                if (bl)
                {
                    Response.Write("添加成功!"); //添加
                }
                else
                {
                    Response.Write("修改成功！"); //修改
                }
            }
            else if (j == 2)
            {
                Response.Write("改家庭成员已经存在！");
            }
            else
            {
                if (bl)
                {
                    Response.Write("添加失败!"); //添加
                }
                else
                {
                    Response.Write("修改失败！"); //修改
                }
            }

            // Ends the response so the client script receives only the message text.
            Response.End();
        }
        #endregion
    }
}
