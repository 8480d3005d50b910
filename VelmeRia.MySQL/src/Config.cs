/*
 * Reads an XML file located through Fetch.MapPath and turns each Item element into one string
 * key/value pair, exposed through Dict. The constructor that takes a path stores it in XMLPath
 * first; both constructors then run the same load-and-parse steps.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelmeRia.MySQL
{
    class Config
    {
        private System.String xmlpath;
        private Dictionary<String, String> dict;


        public string XMLPath
        {
            get { return xmlpath; }
            set { xmlpath = value; }
        }
        public Dictionary<String, String> Dict
        {
            get { return dict; }
            set { dict = value; }
        }
        public Config()
        {
            XmlDocument ConfigDocument = new XmlDocument();
            // Clearing the resolver stops the load from fetching any external DTD or entity the
            // file refers to.
            ConfigDocument.XmlResolver = null;
            ConfigDocument.Load(Fetch.MapPath(XMLPath));
            XmlElement root = ConfigDocument.DocumentElement;
            Dictionary<String, String> dict = new Dictionary<string, string>();
            XmlNodeList ItemList = root.GetElementsByTagName("Item");
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Child position, not element name, decides: the first child's InnerXml is the key
                // and the second's is the value, so <Item><k>host</k><v>db</v></Item> gives host →
                // db. A repeated key makes Add throw, and an Item with fewer than two children
                // fails here.
                dict.Add(ItemList[i].ChildNodes.Item(0).InnerXml, ItemList[i].ChildNodes.Item(1).InnerXml);
            }
            Dict = dict;
        }

        public Config(String url)
        {
            XMLPath = url;
            XmlDocument ConfigDocument = new XmlDocument();
            ConfigDocument.XmlResolver = null;
            ConfigDocument.Load(Fetch.MapPath(XMLPath));
            XmlElement root = ConfigDocument.DocumentElement;
            Dictionary<String, String> dict = new Dictionary<string, string>();
            XmlNodeList ItemList = root.GetElementsByTagName("Item");
            for (int i = 0; i < ItemList.Count; i++)
            {
                dict.Add(ItemList[i].ChildNodes.Item(0).InnerXml, ItemList[i].ChildNodes.Item(1).InnerXml);
            }
            Dict = dict;
        }
    }
}
