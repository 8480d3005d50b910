/*
 * Lets a manager edit the letter text stored in ~/config/emailset.config. The first GET fills the
 * textarea from the cached emailsetConfig.letter. On submit, the first letter element under the
 * emailset root gets a CDATA section holding the textarea text, the file is saved, and the cache
 * is reloaded so later reads see the new text.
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
    public partial class EmailSet : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.txtContent.Value = emailsetConfig.letter;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string configpath = "~/config/emailset.config";//服务器上的文件路径
            string path = HttpContext.Current.Server.MapPath(configpath);

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps Load from fetching any external DTDs or entities the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNode xn = xmlDoc.SelectSingleNode("emailset");//读取根节点
            XmlNodeList xnl = xn.ChildNodes;//查找<emailset> 的所有子节点
            
            foreach (XmlNode node in xnl)
            {
                if (node.NodeType != XmlNodeType.Comment)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.Name == "letter")
                    {
                        // RemoveAll drops the old text and any attributes. Saving before Reload
                        // makes the reload read the new file. If there is no letter element,
                        // nothing is saved and no message is shown.
                        xe.RemoveAll();
                        XmlNode xn1 = xmlDoc.CreateNode("cdatasection", "letter", "");
                        xn1.InnerText = this.txtContent.Value;
                        xe.AppendChild(xn1);
                        xmlDoc.Save(path);
                        VelmeRia.Config.emailsetConfig.Reload();//重新读取配置文件
                        this.PageRight("设置成功!", "EmailSet.aspx");
                        return;
                    }
                }
            }
        }
    }
}
