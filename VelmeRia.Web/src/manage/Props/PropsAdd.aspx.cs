/*
 * Adds a new prop record from the back end. On the first request it reads gName from UiConfig and
 * fills the type drop-down from EnumPropsType. On submit it builds a PropsInfo from the form,
 * saves an uploaded image under /images if one was sent, and passes the record to
 * Props.AddUpdateProps with 0 as the second argument. Only a return value of 1 is treated as
 * success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using System.Data.Common;
using System.IO;
using System.Data.SqlClient;
using VelmeRia.Config;

namespace VelmeRia.Web.manage.Props
{
    public class PropsAdd : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlForm form1;
        protected HtmlInputHidden txtUserID;
        protected TextBox txtName;
        protected RequiredFieldValidator RequireName;
        protected HtmlTextArea txtRole;
        protected RequiredFieldValidator RequiredEmail;
        protected TextBox txtIntegral;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtCurrency;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtTotal;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected HtmlSelect selType;
        protected HtmlInputText Pvalue;
        protected HtmlInputFile filePath;
        protected Button Button1;

        /// <summary>
        /// This one business-layer object is created with the page and is used only by the submit
        /// handler.
        /// </summary>
        VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();

        /// <summary>
        /// gName is set only on the first request, so on a postback it keeps its empty starting
        /// value.
        /// </summary>
        public string gName = string.Empty;

        #region Page_load
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.IsPostBack)
            {
                gName = UiConfig.gName;
                getProps();
            }
        }
        #endregion

        #region 获取道具类型
        public void getProps()
        {
            // Each option's value is the enum member's integer written as text, and Button1_Click
            // parses it back from Request.Form["selType"].
            foreach (int value in Enum.GetValues(typeof(VelmeRia.Model.EnumPropsType)))
            {
                string typeID = string.Empty;
                string typeName = string.Empty;

                typeID = value.ToString();
                if (this.selType.Items.FindByValue(typeID) != null) continue;//别名与原名同值, 只列一次
                typeName = string.Empty;
                switch (value)
                {
                    case (int)EnumPropsType.redpacket: typeName = "红包"; break;
                    case (int)EnumPropsType.flower: typeName = "鲜花"; break;
                    case (int)EnumPropsType.tax: typeName = "逃税符"; break;
                    case (int)EnumPropsType.food: typeName = "食品"; break;
                    case (int)EnumPropsType.oil: typeName = "石油"; break;
                    case (int)EnumPropsType.car: typeName = "汽车"; break;
                    case (int)EnumPropsType.machine: typeName = "加油机"; break;
                    case (int)EnumPropsType.cosmetics: typeName = "汽车保养品"; break;
                }
                // An enum value that the switch does not name still gets an option, but with empty
                // text.
                global::System.Web.UI.WebControls.ListItem imtes = new global::System.Web.UI.WebControls.ListItem(typeName, typeID);
                this.selType.Items.Add(imtes);
               
                // 不再 DataBind: 没有数据源时 Mono 的 HtmlSelect.DataBind 会清空刚加入的选项
            }
        }
        #endregion

        #region 添加道具
        protected void Button1_Click(object sender, EventArgs e)
        {
            PropsInfo pinfo = new PropsInfo();
            pinfo.ID = 0;
            pinfo.PropsName = txtName.Text;
            pinfo.Role = txtRole.Value;
            // int.Parse throws FormatException for text that is not a whole number and
            // OverflowException for values outside the Int32 range.
            pinfo.Currency = int.Parse(txtCurrency.Text);
            pinfo.Integral = int.Parse(txtIntegral.Text);
            pinfo.Total = int.Parse(txtTotal.Text);
            pinfo.Sales = 0;
            // Path starts as the client-side value and is replaced by the bare file name once an
            // upload has been saved.
            pinfo.Path = filePath.Value;
            pinfo.Islock = 0;
            // Type and Pvalue are read from the raw posted form by field name, not through the
            // control objects.
            pinfo.Type = int.Parse(Request.Form["selType"]);
            pinfo.Pvalue = int.Parse(Request.Form["Pvalue"]);

            // A file is handled only when both a posted file and a non-empty client path are
            // present; otherwise the record is added without saving anything.
            if (filePath.PostedFile != null && filePath.Value != string.Empty)
            {
                // Turning every forward slash into a backslash lets one LastIndexOf find the last
                // separator of either kind. For example, "C:/pics/rose.PNG" becomes
                // "C:\pics\rose.PNG", len is 7, ss is "rose.PNG" and ext is ".png". With no
                // separator, len is -1 and Substring(0) keeps the whole value.
                string clientName = filePath.Value.Replace("/", "\\");
                int len = clientName.LastIndexOf("\\");
                string ss = clientName.Substring(len + 1);  //取得文件名 
                string ext = Path.GetExtension(ss).ToLower();
                // Because ext is lowercased, these five extensions are accepted in any letter
                // case; any other extension stops before the file is saved or the record is added.
                if (ext != ".jpg" && ext != ".jpeg" && ext != ".gif" && ext != ".png" && ext != ".bmp")
                {
                    PageError("添加道具失败!", "Propslist.aspx");
                    return;
                }
                // The file is stored in the site's /images folder under the file name the client
                // sent.
                string sPath = Server.MapPath("/images/" + ss);    //取得图片路径
                filePath.PostedFile.SaveAs(sPath);
                pinfo.Path = ss;    //文件保存在Path属性下的文件
            }

            // The 0 passed as the second argument differs from nothing else on this page; the
            // record is added only through this call.
            if (pr.AddUpdateProps(pinfo, 0) == 1)
            {
                PageRight("添加道具成功!", "Propslist.aspx");
            }
            else
            {
                PageError("添加道具失败!", "Propslist.aspx");
            }
        }
        #endregion
    }
}
