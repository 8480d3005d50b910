/*
 * Shows one help entry chosen by the 'a' query value: the first row's Title goes into the public
 * title field and its Content is written as raw HTML into divContent. When getHelp returns null or
 * no rows, divContent shows the default title message instead. Any exception is swallowed, so the
 * page renders with whatever was already set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.help
{
    public partial class index : BasePage
    {
        public string title = "没有找到对应编号的帮助信息！";
		Help help = new Help();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
				DataTable dt = this.help.getHelp(Request.QueryString["a"]);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        this.title = dt.Rows[0]["Title"].ToString();
						this.divContent.InnerHtml = dt.Rows[0]["Content"].ToString();

                    }
                    else
                    {
                        this.divContent.InnerHtml = this.title;
                    }
                }
                else
                {
                    this.divContent.InnerHtml = this.title;
                }
            
                
            }
            catch
            {
            }
        }
    }
}
