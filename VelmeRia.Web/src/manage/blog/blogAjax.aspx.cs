/*
 * Ajax endpoint for admins to lock, unlock or delete a blog post. It reads Option and id from the
 * posted form, calls Blog with the current UserID, and writes 1 or 0 as the whole response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Manage;
using VelmeRia.Model;
using VelmeRia.Web.Helper.Plugin;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.blog
{
    public partial class blogAjax : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A plain post without page state fields is not a postback, so Ajax calls reach this
            // branch.
            if (!IsPostBack)
            {
                if (Request.Form["Option"] != null && Request.Form["id"] != null)
                {
                    try
                    {
                        int id = int.Parse(Request.Form["id"]);
                        Blog blog = new Blog();
                        switch (Request.Form["Option"])
                        {
                            case "Lock":
                                blog.ChangeLock(UserID, id, true);
                                break;
                            case "UnLock":
                                blog.ChangeLock(UserID, id, false);
                                break;
                            case "Delete":
                                blog.Delete(UserID, id);
                                break;
                        }
                        // 1 is written for any Option that does not throw, including one that
                        // matches no case.
                        Response.Write("1");
                    }
                    catch
                    {
                        // A non-numeric id or an exception from Blog gives 0.
                        Response.Write("0");
                    }
                }
                // If either field is missing, the response ends empty.
                Response.End();
            }
        }
    }
}
