/*
 * Edits three email templates in ~/config/email.config, chosen by a type code where 0, 1 and 2 map
 * to the register, invite and retrievepwd elements. On first load, the type query value picks
 * which cached EmailConfig text fills the textarea and which select entry is shown. On submit, the
 * selected code names the element under matter whose content is replaced by a CDATA section with
 * the textarea text; the file is then saved and EmailConfig reloaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
using System.Xml;

namespace VelmeRia.Web.manage.System
{
    public partial class SysEmail : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    string type = Request.QueryString["type"];
                    // Types "0" to "2" also set the select index to that same number, so the
                    // posted form carries the matching code; any other or missing type shows the
                    // register text and leaves the select at its default.
                    if (type == "0")
                    {
                        this.txtContent.Value = EmailConfig.register;
                        this.selType.SelectedIndex = int.Parse(type);
                    }
                    else if (type == "1")
                    {
                        this.txtContent.Value = EmailConfig.invite;
                        this.selType.SelectedIndex = int.Parse(type);
                    }
                    else if (type == "2")
                    {
                        this.txtContent.Value = EmailConfig.retrieve;
                        this.selType.SelectedIndex = int.Parse(type);
                    }
                    else
                    {
                        this.txtContent.Value = EmailConfig.register;
                    }
                }
                catch{ }

            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string configpath = "~/config/email.config";//服务器上的文件路径
            string path = HttpContext.Current.Server.MapPath(configpath);
            string elementstr = "";
            // A select value outside 0 to 2 leaves elementstr empty; no element has an empty name,
            // so the loops match nothing and the file stays unchanged.
            if (this.selType.Value == "0") { elementstr = "register"; }
            else if (this.selType.Value == "1") { elementstr = "invite"; }
            else if (this.selType.Value == "2") { elementstr = "retrievepwd"; }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            //遍历子节点
            XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;

            for (int i = 0; i < nodes.Count; i++)
            {
                // Only children of the document element named matter are searched, and within them
                // only direct children are compared with elementstr.
                if (nodes.Item(i).Name == "matter")
                {
                    XmlNodeList nodes2 = nodes.Item(i).ChildNodes;
                    for (int j = 0; j < nodes2.Count; j++)
                    {
                        if (nodes2.Item(j).Name == elementstr)
                        {
                            if (nodes2[j].NodeType != XmlNodeType.Comment)
                            {
                                XmlElement xe1 = (XmlElement)nodes2.Item(j);
                                // Removes just the first child, which holds the current template
                                // text, before appending the new CDATA. The first matching element
                                // is saved, EmailConfig is reloaded from the saved file, and the
                                // method returns.
                                xe1.RemoveChild(nodes2.Item(j).FirstChild);
                                XmlNode xn1 = xmlDoc.CreateNode("cdatasection", elementstr, "");
                                xn1.InnerText = this.txtContent.Value;
                                xe1.AppendChild(xn1);
                                xmlDoc.Save(path);
                                VelmeRia.Config.EmailConfig.Reload(); //重新读取配置文件
                                this.PageRight("发送邮件内容编辑成功!", "SysEmail.aspx");
                                return;
                            }
                        }
                    }
                }
            }

        }
    }
}
