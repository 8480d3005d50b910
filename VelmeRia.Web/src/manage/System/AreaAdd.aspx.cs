/*
 * Backs the admin page for adding an area and also answers two other kinds of request on the same
 * URL. A form post with Type=City writes the child areas of the posted id as plain text. A query
 * with Type=Add inserts an area from ParentID and name. A request with neither fills the two
 * drop-downs, the second with the children of the first one's selected entry. Any exception raised
 * in Page_Load is discarded.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;


namespace VelmeRia.Web.manage.System
{
    public class AreaAdd : VelmeRia.Web.UI.Page.ManagePage // 后台页: 原先误继承会员页 UserPage, 未登录的管理员进不来, 会员却能加地区
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtID;
        protected HtmlSelect selArea0;
        protected HtmlSelect selArea1;
        protected HtmlInputText txtAreaName;

        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        Space sp = new Space();

        #region PageLoad
        protected void Page_Load(object sender, EventArgs e)
        {
            try 
            {
                // When rows are found, LoadInfo ends the response in this branch, so the checks
                // below never run for that request.
                if (Request.Form["Type"] == "City")
                {
                    txtID.Value = Request.Form["r"];
                    LoadInfo(selArea1, 1, true);
                }

                if (Request.QueryString["Type"] == "Add")
                {
                    AddArea();
                }
                // Only a request that carries no Type in either the form or the query string draws
                // the full page.
                if (Request.Form["Type"]==null&&Request.QueryString["Type"]==null)
                {
                    if (!this.IsPostBack)
                    {
                        txtID.Value = Request.QueryString["r"];
                        LoadInfo(selArea0, 0, false);
                        // selArea1 is filled after selArea0 so that, when no id was posted,
                        // LoadInfo can fall back to selArea0.Value, which binding has set to that
                        // list's first entry.
                        LoadInfo(selArea1, 1, false);
                    }
                }
            }
            catch { }
        }

        #region 加载指定地区名
     
        /// <summary>
        /// r chooses the source (0 or 1); any other value leaves dt null and the method does
        /// nothing. bl chooses plain-text output and ending the response instead of binding the
        /// given select.
        /// </summary>
        public void LoadInfo(HtmlSelect select, int r, bool bl)
        {
            DataTable dt = null;
            //r=0时读取国家，1读取省份
            if (r == 0)
            {
                dt = sp.getConstellation(1);
            }
            else if (r == 1)
            {
                int pid;
                try
                {
                    // A missing or non-numeric form id makes int.Parse throw, and the catch falls
                    // back to the first drop-down's current value.
                    pid = int.Parse(Request.Form["id"]);
                }
                catch
                {
                    pid = int.Parse(selArea0.Value);
                }
                dt = sp.getUserInfo(pid, 14);
            }

            if (dt != null)
            {
                // A null or empty table neither binds the select nor writes text, and the page
                // simply carries on.
                if (dt.Rows.Count > 0)
                {
                    string sbString="";

                    if (bl)
                    {
                        // Each row adds "ID,Name|", so rows (3,"A") and (5,"B") give "3,A|5,B|"
                        // with a trailing bar.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            sbString = sbString + dt.Rows[i]["ID"].ToString()+",";
                            sbString = sbString + dt.Rows[i]["Name"].ToString() +"|";
                        }
                        Response.Write(sbString);
                        Response.End();
                    }
                    else
                    {
                        select.DataSource = dt;
                        select.DataTextField = "Name";
                        select.DataValueField = "ID";
                        select.DataBind();
                        select.SelectedIndex = 0;
                    }
                }
            }
        }
        #endregion

        #region 新增地区
        public void AddArea()
        {
            // Missing or non-numeric ParentID makes int.Parse throw, and Page_Load's catch
            // swallows the error. A result of 1 means success, 2 means the name already exists,
            // and any other value is a plain failure.
            int row = us.UpdateAddArea(0,int.Parse(Request.QueryString["ParentID"]),Request.QueryString["name"], 0);
            if (row == 1)
            {
                PageRight("添加地区成功!", "AreaList.aspx");
            }
            else if (row == 2)
            {
                PageError("添加地区失败,地区名称已经存在!", "AreaList.aspx");
            }
            else 
            {
                PageError("添加地区失败!", "AreaList.aspx");
            }
        }
        #endregion
        #endregion
    }
}
