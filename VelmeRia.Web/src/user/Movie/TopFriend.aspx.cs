/*
 * Shows a ranking of the current user's friends by the count from getTopFriendMovie, with a bar
 * per row scaled to the largest count. Page_Load runs DataBind, then LoadList, then getSort on
 * every request. LoadList sets MaxCnt from the first row before binding the repeater, because
 * getWidth divides by MaxCnt. The first row is taken as the largest, so bar widths hold only if
 * rows arrive largest first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;
using VelmeRia.Common;

namespace VelmeRia.Web.user.Movie
{
    public partial class TopFriend : VelmeRia.Web.UI.Page.UserPage
    {
        /// <summary>
        /// Largest count, read from the first row; it stays 0 when there are no rows, which
        /// getWidth turns into zero width.
        /// </summary>
        private double MaxCnt = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            DataBind();
            LoadList();
            getSort();
        }

        /// <summary>
        /// 获取好友看过的电影
        /// </summary>
        protected void LoadList()
        {
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();

            DataTable td = movie.getTopFriendMovie(UserID);
            if (td != null && td.Rows.Count > 0)
            {
                //判断最大值
                this.MaxCnt = Convert.ToDouble(td.Rows[0]["cnt"].ToString());

                this.Rpt_TopFriend.DataSource = td;
                this.Rpt_TopFriend.DataBind();
            }
        }

        /// <summary>
        /// 被登录人样式
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        protected string getCss(object uid)
        {
            string str = "";
            // Marks the row whose uid equals the logged-in user with class="current"; other rows
            // get an empty string.
            if (Convert.ToInt32(uid) == this.UserID)
                str = "class=\"current\"";
            return str;
        }

        /// <summary>
        /// 动态显示条形：都是250px 宽
        /// </summary>
        /// <param name="Cnt"></param>
        /// <returns></returns>
        protected string getWidth(object Cnt)
        {
            // Scales to 250 px against MaxCnt: with MaxCnt 8, a count of 2 gives 62.5, and a
            // MaxCnt of 0 gives "0".
            double width = 0;
            if (MaxCnt != 0)
                width = Convert.ToDouble(Cnt) / this.MaxCnt * 250;
            return width.ToString();
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        protected void getSort()
        {
            string Content = "";
            VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
            DataTable dt = movie.getDictMovieSortList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Content += " <a href=\"Search.aspx?Action=S&Type=Gut&Key=" + Input.URLEncode(dt.Rows[i]["SortName"].ToString()) + "\">" + dt.Rows[i]["SortName"].ToString() + "</a> |";
                
            }
            this.Lit_SortName.Text = Content.TrimEnd('|');
        }
    }
}
