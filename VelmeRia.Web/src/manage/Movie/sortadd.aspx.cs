/*
 * Admin form that adds a movie category. On a valid postback, the button handler passes the
 * SortName text to AddMovieSort and reports success only when it returns 1. Both the success and
 * the failure message point to sortlist.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.Movie
{
    /// <summary>
    /// 添加电影分类
    /// </summary>
    public partial class sortadd : UI.Page.ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";    
        } 
        
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Page.IsValid includes the RequireSortName validator, so an empty name does not reach
            // AddMovieSort.
            if (Page.IsValid)
            {
                VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
                int n = movie.AddMovieSort(SortName.Text);
                if (n == 1)
                    PageRight("添加成功!", "sortlist.aspx");
                else
                    PageError("添加失败!", "sortlist.aspx");
            }
        }
    }
}
