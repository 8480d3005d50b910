/*
 * Shows the SellFriend rankings. Three filter choices are read from the query string into
 * r[0]–r[2], and the viewer's ID goes in r[3]. The whole array is passed to UtilPage.GetSellPage
 * for one 20-row page. Page_Load first redirects users without a property record. Next it
 * highlights the active filter anchors and rebuilds their links, then binds the table and pager
 * and picks the heading. Helper methods serve the page's binding expressions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using static VelmeRia.BLL.User.UtilPage;
using VelmeRia.Model;

namespace VelmeRia.Web.user.buyfriend 
{
    public class rank : VelmeRia.Web.UI.Page.UserPage
    {

        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl h2title;
        protected System.Web.UI.HtmlControls.HtmlGenericControl h2msg;
        protected System.Web.UI.WebControls.Repeater rankdata;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPage;
        protected System.Web.UI.HtmlControls.HtmlAnchor a0;
        protected System.Web.UI.HtmlControls.HtmlAnchor a1;
        protected System.Web.UI.HtmlControls.HtmlAnchor a2;
        protected System.Web.UI.HtmlControls.HtmlAnchor a3;
        protected System.Web.UI.HtmlControls.HtmlAnchor a4;
        protected System.Web.UI.HtmlControls.HtmlAnchor b0;
        protected System.Web.UI.HtmlControls.HtmlAnchor b1;
        protected System.Web.UI.HtmlControls.HtmlAnchor b2;
        protected System.Web.UI.HtmlControls.HtmlAnchor c0;
        protected System.Web.UI.HtmlControls.HtmlAnchor c1;
        protected System.Web.UI.HtmlControls.HtmlAnchor c2;

        /// <summary>
        /// One SellFriend instance serves both the property lookup and ParseSlave.
        /// </summary>
        private SellFriend sf = new SellFriend();
        /// <summary>
        /// r[0] is the ranking kind (0–4), r[1] and r[2] are further filters (0–2), and r[3] is the
        /// viewer. Keeping them together lets GetSellPage take them in one argument.
        /// </summary>
        protected int[] r = new int[4];
        protected SellPropertyInfo Myproperty;
        protected void Page_Load(object sender, EventArgs e)
        {

            r[3] = UserID;                                                                                                                                                                                                        
            // int.TryParse leaves 0 on failure, so a missing r[0] or r[1] means 0, while r[2]
            // falls back to 2. No range check is made here.
            int.TryParse(Request.QueryString["r[0]"], out r[0]);//传来的值存在数组R中                                                                                                                                                     
            int.TryParse(Request.QueryString["r[1]"], out r[1]);                                                                                                                                                                  
            if (!int.TryParse(Request.QueryString["r[2]"], out r[2]))
                {                                                                                                                                                             
                 r[2] = 2;
                }
            // The property check runs first so users without a record are redirected before any
            // query. DataBind runs last so binding expressions see Myproperty and the data.
            setMyproperty();//设置用户的属性
            setClass();//设置个按钮的样式                                                                                                                                                                                         
            setPage();//设置页面输出的内容                                                                                                                                                                                        
            setH2title();
            this.DataBind();
        }
        protected void setMyproperty()
        {
            Myproperty = sf.GetUserProperty(UserID);
            // A property with UserID 0 means no record. The user is sent to index.aspx with the
            // current URL encoded so they can return.
            if (Myproperty.UserID == 0)
            {
                Response.Redirect("index.aspx?url=" + Server.UrlEncode(Request.Url.ToString()));
            }
        }
        protected void setPage()
        {
            int CurrentPage = 1;
            // int.TryParse writes 0 when page is missing or non-numeric, replacing the initial 1,
            // so GetSellPage then receives 0.
            int.TryParse(Request.QueryString["page"], out CurrentPage);
            int totalrecord, totalpages;
            // Pager links keep the current filters. For r = {1,0,2} this gives
            // "?r[0]=1&r[1]=0&r[2]=2".
            string arg = string.Format("?r[0]={0}&r[1]={1}&r[2]={2}", r[0], r[1], r[2]);
            DataTable dt = UtilPage.GetSellPage(r, CurrentPage, 20, out totalrecord, out totalpages); //报存在DT数组中
            //增加每日的收益
            try
            {
                // The Profit column is added and set to 0 on every row. The empty catch also
                // swallows the DuplicateNameException that Columns.Add throws if the table already
                // has a Profit column.
                dt.Columns.Add("Profit",typeof(int));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["Profit"] = 0;
                }
            }
            catch
            {
            }
            rankdata.DataSource = dt;
            rankdata.DataBind();
            // The pager appears only when records exceed the page size of 20.
            if (totalrecord > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(CurrentPage, totalpages, arg);
            }
            else
            {
                DivPage.Visible = false;
            }
            // The table is disposed after the repeater has already built its items in DataBind.
            dt.Dispose();
        }
        //用户ID获取用户名
        protected string getUsername(object userid)
        {
            string username = "";
            try
            {
                User user = new User();
                // The cast needs a boxed int. Any failure, including a bad cast or a failed
                // lookup, yields "".
                UserInfo currentUserInfo = user.GetUserInfo((int)userid);                                                     
                username = currentUserInfo.Username;
            }
            catch
            {
            }
            return username;
        }
        //金钱字符串的格式化                                                                                                                                                                                                 
        protected string parsemoney(object money)
        {                                                                                                                                                                                       
            // The direct cast throws if the value is not a boxed int, for example DBNull.
            return Common.Public.ParseMoney((int)money);                                                                                                                                                                    
        }
        //按钮变色
        protected void setClass()
        {
            // Anchors are found by prefix plus index (a0–a4, b0–b2, c0–c2). An r value outside
            // those ranges makes FindControl return null, and the next line throws.
            HtmlAnchor current = (HtmlAnchor)this.FindControl("a" + r[0]);
            current.Attributes.Add("class", "current");
            current = (HtmlAnchor)this.FindControl("c" + r[2]);
            current.Attributes.Add("class", "current");
            current = (HtmlAnchor)this.FindControl("b" + r[1]);
            current.Attributes.Add("class", "current");
            // Each link changes one filter and keeps the other two, with no page parameter, so
            // switching starts over at the first page. With r = {1,0,2}, a3 links to
            // "?r[0]=3&r[1]=0&r[2]=2".
            for (int i = 0; i <= 4; i++)
            {
                current = (HtmlAnchor)this.FindControl("a" + i);
                current.HRef = "?r[0]=" + i + "&r[1]=" + r[1] + "&r[2]=" + r[2] + "";
            }
            for (int i = 0; i <= 2; i++)
            {
                current = (HtmlAnchor)this.FindControl("c" + i);
                current.HRef = "?r[0]=" + r[0] + "&r[1]=" + r[1] + "&r[2]=" + i + "";
            }
            for (int i = 0; i <= 2; i++)
            {
                current = (HtmlAnchor)this.FindControl("b" + i);
                current.HRef = "?r[0]=" + r[0] + "&r[1]=" + i + "&r[2]=" + r[2] + "";
            } 
        }
        protected void setH2title()
        {
            string str = string.Empty;
            // The heading follows r[0]; any value outside 0–4 leaves it empty.
            switch (r[0])
            {
                case 0:
                    str = "每日收益排行榜";
                    break;
                case 1:
                    str = "身价排行榜";
                    break;
                case 2:
                    str = "资产排行榜";
                    break;
                case 3:
                    str = "现金排行榜";
                    break;
                case 4:
                    str = "最近活跃";
                    break;                                                                                                                                                          
            }
            h2title.InnerHtml = str;
        }
        /// <summary>
        /// Returns str1 when b is true, else str2, for use inside binding expressions.
        /// </summary>
        protected string iif(bool b, string str1, string str2)
        {
            if (b)
                return str1;
            else
                return str2;
        }
        /// <summary>
        /// Passes the given ID together with the current viewer to SellFriend.ParseSlave and
        /// returns its string.
        /// </summary>
        protected string ParseSlave(int whos)
        {
            return this.sf.ParseSlave(whos,UserID);
        }
    }
}
