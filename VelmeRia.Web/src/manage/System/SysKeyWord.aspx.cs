/*
 * Serves an admin page that edits one of three settings chosen by the "type" query value: "0"
 * filter keywords and "1" forbidden registration names, both stored as child elements in
 * ~/config/system.config, or "2" the registration switch stored in web.config appSettings. On the
 * first request, Page_Load fills the matching control and title from SysConfig or UiConfig. On
 * submit, Button1_Click either delegates to setReg or rewrites the XML list. Each path then saves
 * the file and calls PageRight with a success message and this page's URL.
 */
using System;
using System.Xml;
using System.Web;
using VelmeRia.Web.UI.Page;
using VelmeRia.Config;
namespace VelmeRia.Web.manage.System
{
    public partial class SysKeyWord : ManagePage
    {
        public string type = "";

        public string title = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, including postbacks, so Button1_Click sees the same type as
            // the first load; if the key is absent, type is null, no branch matches and title
            // stays empty.
            type = Request.QueryString["type"];
            if (!IsPostBack)
            {
                // Any exception while reading the configuration values is swallowed, leaving the
                // controls and title at their defaults.
                try
                {
                    if (type == "0")
                    {
                        this.txtKey.Value = VelmeRia.Config.SysConfig.KeyWord;
                        title = "过滤关键字设置";
                    }
                    else if (type == "1")
                    {
                        this.txtName.Value = VelmeRia.Config.SysConfig.UserName;
                        title = "会员注册禁用姓名设置";
                    }
                    else if (type == "2")
                    {
                        this.radreg.SelectedValue = VelmeRia.Config.UiConfig.RegSwitch;
                        title = "是否开启会员注册设置";
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 添加关键字
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (type == "2")
            {
                setReg();
            }
            else
            {
                string filePath = "~/config/system.config";
                string fullpath = HttpContext.Current.Server.MapPath(filePath);
                string noode = "";
                string node = "";
                string newString = "";
                // For a type other than "0" or "1", noode stays empty, so no element matches below
                // and nothing is saved.
                if (type == "0")
                {
                    noode = "filter";
                    node = "keyword";
                    newString = this.txtKey.Value;
                }
                else if (type == "1")
                {
                    noode = "forbid";
                    node = "username";
                    newString = this.txtName.Value;
                }
                XmlDocument xd = new XmlDocument();
                xd.Load(fullpath);
                XmlNodeList list = xd.SelectSingleNode("system").ChildNodes;
                foreach (XmlNode nod in list)
                {
                    // Comments are skipped before the cast, because the cast only succeeds for
                    // element nodes.
                    if (nod.NodeType == XmlNodeType.Comment) continue;
                    XmlElement ele = (XmlElement)nod;//将子节点类型转换为XmlElement类型
                    if (ele.Name == noode)
                    {
                        ele.RemoveAll();//清空子节点
                        //写入新的节点
                        string[] words = newString.Split('|');
                        for (int i = 0; i < words.Length; i++)
                        {
                            XmlNode newNode = xd.CreateNode(XmlNodeType.Element, node, "");
                            newNode.InnerText = words[i];
                            ele.AppendChild(newNode);
                        }
                        // Only the first element named noode is rewritten, because the method
                        // returns right after saving.
                        xd.Save(fullpath);
                        if (type == "0")
                            SysConfig.Reload(false);
                        else
                            SysConfig.Reload(true);
                        PageRight("设置成功!", "SysKeyWord.aspx?type=" + type);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 是否允许注册
        /// </summary>
        public void setReg()
        {
            string fullpath = HttpContext.Current.Server.MapPath("~/web.config");
            XmlDocument xd = new XmlDocument();
            xd.Load(fullpath);
            XmlNodeList list = xd.DocumentElement.ChildNodes;
            foreach (XmlNode child in list)
            {
                // The as-cast skips comments, whitespace and other non-element children of the
                // root.
                XmlElement ele = child as XmlElement;
                if (ele == null) continue;
                if (ele.Name.ToLower() == "appsettings")
                {
                    XmlNodeList nodelist = ele.ChildNodes;
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        if (nodelist[i].NodeType == XmlNodeType.Comment) continue;
                        XmlElement node = (XmlElement)nodelist[i];
                        // Only the first entry keyed RegSwitch is updated; if none exists, the
                        // file is not saved and no message is shown.
                        if (node.Attributes["key"].InnerXml == "RegSwitch")
                        {
                            node.SetAttribute("value", radreg.SelectedValue);
                            xd.Save(fullpath);
                            PageRight("设置成功!", "SysKeyWord.aspx?type=" + type);
                            return;
                        }
                    }

                }
            }
        }


    }

}
