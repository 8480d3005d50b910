/*
 * Returns the ads for the keyword query value as an HTML list fragment, or a notice when no
 * keyword is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class adsbykeywords : System.Web.UI.Page
    {
        protected string keyword = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
          
            keyword =Request.QueryString["keyword"];
            if (string.IsNullOrEmpty(keyword))
            {
                Response.Write("广告未设置");
                // Response.End stops the page here, so the ad lookup below runs only when a
                // keyword is present.
                Response.End();
            }
            List<AdsInfo> list = new List<AdsInfo>();
            BLL.User.Ads bll = new BLL.User.Ads();
            list = bll.List(keyword);
            string html = FixAds(list);
            Response.Write(html);
            Response.End();
            
        }

        private string FixAds(List<AdsInfo> list)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < list.Count;i++ )
            {
                AdsInfo entity = list[i];
                sb.Append("<li>");
                // Content is appended without encoding, so each ad's stored markup is rendered as
                // HTML.
                sb.Append(entity.Content);
                sb.Append("</li>");
            }
            string code =sb.ToString();
            // An empty list yields an empty string, with no ul wrapper.
            if (!string.IsNullOrEmpty(code))
            {
                code = "<ul class=\"innerads\">" + code + "</ul>";
            }
            return code;
        }
    }
}
