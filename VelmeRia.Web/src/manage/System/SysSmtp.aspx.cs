/*
 * Edits the site's outgoing mail server settings. On first load the form is filled from the values
 * EmailConfig currently holds. On submit the XML file ~/config/email.config is loaded and each
 * "parameter" element under a "setting" element gets the form values as attributes. The file is
 * then saved and EmailConfig is reloaded, so the next getInfo and any later mail sending see the
 * new values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;

using VelmeRia.Web.UI.Page;
using VelmeRia.Config;

namespace VelmeRia.Web.manage.System
{
    public partial class SysSmtp : ManagePage
    {
        /// <summary>
        /// 引用外部文件
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtHost;
        protected global::System.Web.UI.WebControls.TextBox txtPort;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtPwd;
        protected global::System.Web.UI.WebControls.TextBox txtSSL;
        protected global::System.Web.UI.WebControls.Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Fields are filled only on the first request, so values typed before a postback
                // are not overwritten with the stored ones.
                getInfo();
            }
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        protected void getInfo()
        {
            txtHost.Text = EmailConfig.host;
            txtPort.Text = EmailConfig.port.ToString();
            txtFrom.Text = EmailConfig.from;
            txtUserName.Text = EmailConfig.username;
            // The stored password is put back into the text box, so an unchanged form posts the
            // same password again.
            txtPwd.Text = EmailConfig.password;
            txtSSL.Text = EmailConfig.enablessl.ToString();
        }
        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            #region 修改配置文件
            string configPath = "~/config/email.config";
            string configFileURL = HttpContext.Current.Server.MapPath(configPath);
            XmlDocument doc = new XmlDocument();
            // With no resolver, the XmlDocument fetches no external DTDs or entities named in the
            // file while loading it.
            doc.XmlResolver = null;
            doc.Load(configFileURL);
            // Walks only the root's direct children and then their direct children, so "parameter"
            // elements nested deeper than setting/parameter are left unchanged.
            XmlNodeList nList = doc.DocumentElement.ChildNodes;
            for (int i = 0; i < nList.Count; i++)
            {
                if (nList.Item(i).Name == "setting")
                {
                    XmlNodeList cList = nList.Item(i).ChildNodes;
                    for (int j = 0; j < cList.Count; j++)
                    {
                        if (cList.Item(j).Name == "parameter")
                        {
                            if (cList[j].NodeType != XmlNodeType.Comment)
                            {
                                XmlElement parameter = (XmlElement)cList.Item(j);
                                parameter.SetAttribute("host", txtHost.Text);
                                parameter.SetAttribute("port", txtPort.Text);
                                parameter.SetAttribute("from", txtFrom.Text);
                                parameter.SetAttribute("username", txtUserName.Text);
                                // An empty password box keeps the password attribute already in
                                // the file rather than clearing it.
                                if (txtPwd.Text != "")
                                {
                                    parameter.SetAttribute("password", txtPwd.Text);
                                }
                                // Any SSL text other than "true", compared case-insensitively, is
                                // stored as "false", so "TRUE" gives "true" while "yes" gives
                                // "false".
                                if (txtSSL.Text.ToLower() == "true")
                                    parameter.SetAttribute("enablessl", "true");
                                else
                                    parameter.SetAttribute("enablessl", "false");

                                // The file must be saved before the reload, or EmailConfig would
                                // read the old attributes back.
                                doc.Save(configFileURL);

                                //更新缓存中的邮件服务器信息
                                EmailConfig.Reload();

                                PageRight("邮件服务器设置成功!", "SysSmtp.aspx");
                            }
                        }
                    }
                }
            }
            #endregion
        }

    }
}
