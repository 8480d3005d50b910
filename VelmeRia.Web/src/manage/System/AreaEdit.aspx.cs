/*
 * Renames an area. A plain first request copies ID and Name from the query string into the form
 * fields. A request with Type=Edit sends ID and name to User.UpdateAddArea, the same call the add
 * page uses but with a real id, 0 as the parent and 1 as the final argument. Any exception raised
 * in Page_Load is discarded.
 */
using System;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;


namespace VelmeRia.Web.manage.System
{
    public class AreaEdit : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected HtmlInputHidden txtID;
        protected HtmlInputText txtAreaName;

        VelmeRia.BLL.User.User us = new VelmeRia.BLL.User.User();
        Space sp = new Space();

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The edit request takes all of its values from the query string, so the posted
                // form fields play no part on this path.
                if (Request.QueryString["Type"] == "Edit")
                {
                    UpdateArea();
                }
                else
                {
                    if (!this.IsPostBack)
                    {
                        txtID.Value = Request.QueryString["ID"];
                        txtAreaName.Value = Request.QueryString["Name"];
                    }
                }
            }
            catch { }
        }
        #endregion
        #region UpdateArea
        public void UpdateArea()
        {
            // Query-string keys are matched without regard to case, so "name" here finds the same
            // value as "Name" above. A result of 1 means success, 2 means the name already exists,
            // and anything else is a failure.
            int row = us.UpdateAddArea(int.Parse(Request.QueryString["ID"]), 0, Request.QueryString["name"], 1);
            if (row == 1)
            {
                PageRight("修改地区成功!", "AreaList.aspx");
            }
            else if (row == 2)
            {
                PageError("修改地区失败,地区名称已经存在!", "AreaList.aspx");
            }
            else
            {
                PageError("修改地区失败!", "AreaList.aspx");
            }
        }
        #endregion
    }
}
