/*
 * Admin form for editing one company chosen by the id query value. First load reads the record
 * with Company.Info, fills the Province list and copies the fields into the controls. The id is
 * kept in Hid_ID, so the save postback updates the same record through Company.Edit.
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
    public partial class companyedit : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            if (!Page.IsPostBack)
                getInfo();
        }

        protected void getInfo()
        {
            string tmpid = Request.QueryString["id"];
            if (tmpid == null || tmpid == "")
                PageError("参数传递错误", Request.RawUrl);

            // Button1_Click takes the record id from this hidden field, not from the query string.
            Hid_ID.Value = tmpid;

            Company com = new Company();
            CompanyInfo comInfo = new CompanyInfo();

            comInfo = com.Info(Convert.ToInt32(tmpid));

            Dict dic = new Dict();

            // The list must be filled before Province.Text is set below, because assigning Text
            // selects the item whose value matches.
            IList<DictAreaInfo> area_list = dic.GetArea();
            ListItem li;
            foreach (DictAreaInfo item in area_list)
            {
                if (item.ParentID == 0)
                {
                    li = new ListItem();
                    li.Value = item.ID.ToString();
                    li.Text = item.Name;
                    Province.Items.Add(li);
                }
            }


            ComPanyName.Text = comInfo.ComPanyName;
            // Intro was stored through Input.ToHtml, so it goes through Input.ToTxt before being
            // placed in the text box.
            Intro.Text = Input.ToTxt(comInfo.Intro);
            Tel.Text = comInfo.Tel;
            Contact.Text = comInfo.Contact;
            Address.Text = comInfo.Address;
            Province.Text = comInfo.Province.ToString();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                Company com = new Company();
                CompanyInfo comInfo = new CompanyInfo();

                // The hidden id ties this update to the record loaded on first display.
                comInfo.ID = Convert.ToInt32(Hid_ID.Value);
                comInfo.ComPanyName = ComPanyName.Text;
                comInfo.Intro = Input.ToHtml(Intro.Text);
                comInfo.Tel = Tel.Text;
                comInfo.Contact = Contact.Text;
                comInfo.Address = Address.Text;
                // Province comes from the raw form post; a missing value converts to 0.
                comInfo.Province = Convert.ToInt32(Request.Form["Province"]);


                int num = com.Edit(comInfo);
                // Return codes match the add page: -1 means a duplicate name, 1 means success, and
                // any other value means failure.
                if (num == -1)
                    PageError("商家名称已重复，请重新修改!", Request.RawUrl);
                else if (num == 1)
                    PageRight("修改商家信息成功!", Request.RawUrl);
                else
                    PageError("修改商家失败!", Request.RawUrl);
            }
        }
    }
}
