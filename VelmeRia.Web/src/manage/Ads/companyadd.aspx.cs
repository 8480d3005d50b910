/*
 * Admin form for adding a company record. On first load getInfo fills the Province list. On submit
 * Button1_Click copies the fields into a new CompanyInfo, calls Company.Add and reports the
 * outcome by its return code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Ads
{
    public partial class companyadd : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            if (!Page.IsPostBack)
                getInfo();
        }
        protected void getInfo()
        {
            Dict dic = new Dict();

            IList<DictAreaInfo> area_list = dic.GetArea();
            ListItem li;
            foreach (DictAreaInfo item in area_list)
            {
                // Only top-level areas, those with ParentID 0, become province choices.
                if (item.ParentID == 0)
                {
                    li = new ListItem();
                    li.Value = item.ID.ToString();
                    li.Text = item.Name;
                    Province.Items.Add(li);
                }
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                Company com = new Company();
                CompanyInfo comInfo = new CompanyInfo();
                comInfo.ID = 0;
                comInfo.ComPanyName = ComPanyName.Text;
                // Intro is stored after Input.ToHtml, and the edit page turns it back with
                // Input.ToTxt before showing it.
                comInfo.Intro = Input.ToHtml(Intro.Text);
                comInfo.Tel = Tel.Text;
                comInfo.Contact = Contact.Text;
                comInfo.Address = Address.Text;
                // Province is read from the raw form post rather than the control; a missing value
                // converts to 0.
                comInfo.Province = Convert.ToInt32(Request.Form["Province"]);

                int num = com.Add(comInfo);
                // A return of -1 means a duplicate company name, 1 means success, and anything
                // else is reported as failure.
                if (num == -1)
                    PageError("商家名称已重复，请重新添加!", Request.RawUrl);
                else if (num == 1)
                    PageRight("添加商家信息成功!", Request.RawUrl);
                else
                    PageError("添加商家失败!", Request.RawUrl);
            }
        }
    }
}
