/*
 * Builds the home page of the friend-trading game for the signed-in user. Page_Load calls a fixed
 * series of setters, each querying the shared SellFriend object sf and filling a field or a
 * repeater. In order, they cover the user's own property and cash, their host, their slaves,
 * recent and earlier action logs, a random user, game friends and the history of bought users.
 * Page_Load then counts slaves and data-binds the whole page so binding expressions can read these
 * fields. joingame_ServerClick enrolls the user in the game and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Config;

namespace VelmeRia.Web.user.buyfriend
{
    public partial class index : UI.Page.UserPage
    {
        /// <summary>
        /// A single SellFriend instance serves every method for the request.
        /// </summary>
        SellFriend sf = new SellFriend();

        protected SellPropertyInfo Myproperty;
        protected SellPropertyInfo Hostproperty;
        protected int MySlaveCount;
        protected List<SellPropertyInfo> MyFriends;
        protected SellPropertyInfo Randinfo;
        protected int MyCash;
        protected int MyIntegral;

        protected void Page_Load(object sender, EventArgs e)
        {
            setMyproperty();
            setHostproperty();
            setMyslave();
            setActions();
            setActions1();
            setRandInfo();
            setGameFriends();
            setBoughtFriend();

            MySlaveCount = sf.SlaveCount(UserID);
            // setGameFriends has already bound the page once; this second bind runs after
            // MySlaveCount is set, so expressions that use it see the real count.
            this.Page.DataBind();
            if (MySlaveCount == 0)
            {
                this.noslave.InnerText = "目前还没有奴隶";
            }
        }

        /// <summary>
        /// 设置玩家好友列表
        /// </summary>
        protected void setGameFriends()
        {
            MyFriends = sf.MyGameFriend(UserID);
            this.myfriendsview.DataSource = MyFriends;
            this.DataBind();
        }

        /// <summary>
        /// 设置我在游戏中信息
        /// </summary>
        protected void setMyproperty()
        {
            Myproperty = sf.GetUserProperty(UserID);
            // nojoin is hidden and body is shown here whatever GetUserProperty returns.
            nojoin.Visible = false;
            this.body.Visible = true;
            // A property with UserID 0 is treated as a user without a game record, so only
            // enrolled users are recorded as entering the game.
            if (Myproperty.UserID != 0)
            {
                //记录登入游戏
                sf.LoginGame(UserID);
            }
            VelmeRia.BLL.User.User u = new VelmeRia.BLL.User.User();
            UserInfo ui = u.GetUserInfo(UserID);
            MyIntegral = ui.Integral;
            MyCash = Myproperty.Cash;
        }

        /// <summary>
        /// 设置我的主人
        /// </summary>
        protected void setHostproperty()
        {
            Hostproperty = sf.GetHostProperty(UserID);
            // A host UserID of 0 means the user has no host; the page then shows the free message
            // and hides hostmsg.
            if (Hostproperty.UserID == 0)
            {
                this.hosttitle.InnerText = "您是自由身";
                this.hostmsg.Visible = false;
            }
        }

        /// <summary>
        /// 设置历史买来的奴隶
        /// </summary>
        protected void setBoughtFriend()
        {
            // Loads at most 20 past purchases and hides the repeater when the list is empty.
            List<SellPropertyInfo> lsp = sf.HistoryBoughtUser(UserID, 20);
            this.boughtFriend.DataSource = lsp;
            this.boughtFriend.DataBind();
            if (lsp.Count == 0) this.boughtFriend.Visible = false;
        }

        /// <summary>
        /// 设置我的动态
        /// </summary>
        protected void setActions()
        {
            // Passes 0 days, so GetAllAction receives DateTime.Now; setActions1 passes -1, which
            // is one day earlier.
            this.SetActions(0, Actions, SellFriendConfig.IndexPerCount);
        }

        /// <summary>
        /// 设置我的历史动态
        /// </summary>
        protected void setActions1()
        {
            this.SetActions(-1, Actions1, SellFriendConfig.IndexPerCount);
        }


        /// <summary>
        /// 设置整个世界的动向？目前先不开放
        /// </summary>
        protected void setActions2()
        {
        }

        /// <summary>
        /// 设置我的奴隶
        /// </summary>
        protected void setMyslave()
        {
            List<SellPropertyInfo> lists = sf.MySlave(UserID);
            this.Myslave.DataSource = lists;
            this.Myslave.DataBind();
        }

        /// <summary>
        /// 转化出日志内容
        /// </summary>
        /// <param name="days"></param>
        /// <param name="control"></param>
        /// <param name="num"></param>
        protected void SetActions(int days, Repeater control, int num)
        {
            // Turns each action into one display string through ParseAction and stores it in a
            // single ActionStr column, so repeater items only read that column.
            List<SellActionInfo> ai = sf.GetAllAction(UserID, DateTime.Now.AddDays(days), num);
            DataTable dt = new DataTable();
            dt.Columns.Add("ActionStr", typeof(string));
            foreach (SellActionInfo sa in ai)
            {
                DataRow dr = dt.NewRow();
                dr["ActionStr"] = sf.ParseAction(sa, UserID);
                dt.Rows.Add(dr);
            }
            //绑定
            control.DataSource = dt;
            control.DataBind();
            // The table is disposed after DataBind has already built the repeater items from it.
            dt.Dispose();
        }

        /// <summary>
        /// 从userid中获取用户昵称
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        protected string getUsername(object userid)
        {
            string ret = "";
            // A lookup failure or a userid that is not a boxed int is caught, and the method
            // returns an empty string.
            try
            {
                VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
                UserInfo ui = user.GetUserInfo((int)userid);
                ret = ui.Username;
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// 转化货币显示
        /// </summary>
        /// <param name="money"></param>
        /// <returns></returns>
        protected string parsemoney(object money)
        {
            // The unboxing cast needs a boxed int and throws on any other type.
            return Public.ParseMoney((int)money);
        }

        /// <summary>
        /// 参与游戏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void joingame_ServerClick(object sender, EventArgs e)
        {
            sf.JoinGame(UserID);
            // After joining, the user goes to the url query value if one is given, or else reloads
            // the current address.
            string url = Request.QueryString["url"];
            if (string.IsNullOrEmpty(url))
            {
                Response.Redirect(Request.Url.ToString());
            }
            else
            {
                Response.Redirect(url);
            }
        }

        protected void setRandInfo()
        {
            Randinfo = sf.GetRandAllowUser(UserID, 0);
            // When Whos equals the current user, the random user belongs to them, so release,
            // discount and swap buttons are rendered with that user's id in their param
            // attributes.
            if (Randinfo.Whos == UserID)
            {
                this.meop.InnerHtml = "<a href=\"javascript:void(0)\" " +
                                "class=\"buybtn\" rel=\"op\" rev=\"ToFree\" param=\"" + Randinfo.UserID + "," + getUsername(Randinfo.UserID) + "\">释放</a>&nbsp;&nbsp;" +
                                "<a href=\"javascript:void(0)\" " +
                                "class=\"buybtn\" rel=\"op\" rev=\"Discount\" param=\"" + Randinfo.UserID + "\">打折处理</a>";
                this.meop.InnerHtml = this.meop.InnerHtml + "<div style=\"margin-top:3px\">" +
                   "<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" param=\"" + Randinfo.UserID + "\" " +
                               "rev=\"GetRandomFriend\">换一个</a></div>";
            }
            // A random result with UserID 0 means no user was found, so that block is hidden.
            if (Randinfo.UserID == 0)
            {
                this.randomuser.Visible = false;
            }
        }
        
        /// <summary>
        /// Passes the current user to sf.ParseSlave along with the given whos value.
        /// </summary>
        protected string ParseSlave(int whos)
        {
            return sf.ParseSlave(whos, UserID);
        }
    }
}
