/*
 * Admin editor for one prop item, chosen by the ID query value. On every request, postbacks
 * included, Page_Load fills the type list from EnumPropsType and loads the stored record into the
 * form. Button1_Click builds a PropsInfo from the posted form values. It keeps the stored image
 * path or saves a newly uploaded jpg, gif or png under /images/, then saves with AddUpdateProps in
 * mode 1 and reports success when that returns 1.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Manage;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;

namespace VelmeRia.Web.manage.Props
{
    public class PropsEdit : ManagePage
    {
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected TextBox txtName;
        protected RequiredFieldValidator RequireName;
        protected HtmlTextArea txtRole;
        protected RequiredFieldValidator RequiredEmail;
        protected TextBox txtIntegral;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txtCurrency;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtTotal;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected HtmlSelect selType;
        protected HtmlInputText Pvalue;
        protected HtmlInputFile filePath;
        protected HtmlInputHidden txtPath;
        protected Button Button1;

        VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();
        public string gName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Copies the configured name into a public field that the page can show.
            gName = UiConfig.gName;
            getProps();
        }
        public void getProps()
        {
            // The enum values are taken as ints. Each option's value is the number as text, and
            // its label comes from GetTypeName.
            foreach (int type in Enum.GetValues(typeof(EnumPropsType)))
            {
                
                string value = string.Empty;
                string text = string.Empty;
                value = type.ToString();
                if (selType.Items.FindByValue(value) != null) continue;//别名与原名同值, 只列一次
                text = VelmeRia.BLL.User.Props.GetTypeName(type);
                
                ListItem item = new ListItem(text, value);
                selType.Items.Add(item);
                // 不再 DataBind: 没有数据源时 Mono 的 HtmlSelect.DataBind 会清空刚加入的选项
            }
            
            // int.Parse throws when ID is missing. If the reader returns several rows the last one
            // fills the form, and with no rows the fields stay as they were.
            using (IDataReader dr = pr.getPropsbyId(int.Parse(Request.QueryString["ID"])))
            {
                while (dr.Read())
                {
                    txtName.Text = dr["PropsName"].ToString();
                    txtRole.Value = dr["Role"].ToString();
                    txtCurrency.Text = dr["Currency"].ToString();
                    txtIntegral.Text = dr["Integral"].ToString();
                    txtTotal.Text = dr["Total"].ToString();
                    txtPath.Value = dr["Path"].ToString();
                    // Selects the option whose numeric value matches the stored type.
                    selType.Value = dr["Type"].ToString();
                    Pvalue.Value = dr["Pvalue"].ToString();
                }
            }
        }
        /// <summary>
        /// Values are read from Request.Form rather than from the controls, because getProps has
        /// just reset those controls from the database during this postback.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            int ID = int.Parse(Request.QueryString["ID"]);
            PropsInfo pip = new PropsInfo();
            pip.ID = ID;
            pip.PropsName = Request.Form["txtName"];
            pip.Role = Request.Form["txtRole"];
            pip.Currency = int.Parse(Request.Form["txtCurrency"]);
            pip.Integral = int.Parse(Request.Form["txtIntegral"]);
            pip.Total = int.Parse(Request.Form["txtTotal"]);
            pip.Sales = 0;
            pip.Type = int.Parse(Request.Form["selType"]);
            pip.Pvalue = int.Parse(Request.Form["Pvalue"]);
            if (filePath.Value == string.Empty)
            {
                // With no new file, the hidden txtPath keeps the path that getProps loaded, so the
                // old image stays.
                pip.Path = Request.Form["txtPath"];
            }
            pip.Islock = 0;
            if (filePath.PostedFile != null && filePath.Value != string.Empty)
            {
                // Keeps only the part after the last backslash, in case the posted value is a full
                // Windows client path. For example, "C:\pics\a.PNG" gives the name "a.PNG" and the
                // extension "png".
                int iLength = filePath.Value.LastIndexOf("\\");
                string fileName = Path.GetFileName(filePath.Value.Substring(iLength + 1));
                string ext = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant();
                // An empty name, or an extension outside jpg, gif and png, ends the edit with the
                // error page and saves nothing.
                if (fileName == string.Empty || Array.IndexOf("jpg,gif,png".Split(','), ext) < 0)
                {
                    PageError("修改道具失败!", "Propslist.aspx");
                    return;
                }
                // The file is saved under the site's /images/ folder with the client's file name,
                // and only that name goes into Path.
                string str = Server.MapPath("/images/" + fileName);
                filePath.PostedFile.SaveAs(str);
                pip.Path = fileName;
            }

            // Mode 1 is passed to AddUpdateProps, and only a return of 1 counts as success.
            if (pr.AddUpdateProps(pip,1) == 1)
            {
                PageRight("修改道具成功!", "Propslist.aspx");
            }
            else
            {
                PageError("修改道具失败!", "Propslist.aspx");    
            }
        }
}

}
