/*
 * Renders the profile page of the player given by the integer query parameter "r" in the
 * friend-trading game. Page_Load parses "r", then fills the page fields one after another: display
 * name, the viewed and own properties, the host, owned slaves, dated action history, game friends
 * and the add-friend link. Fields set early are read by later steps; setAddFriend reads
 * Myproperty, which setMyproperty fills. A single DataBind at the end pushes the accumulated
 * strings and lists into the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Config;
using System.Collections.Generic;
using VelmeRia.Web.UI.Page;
using System.Text;


namespace VelmeRia.Web.user.buyfriend
{
    public class user : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl body;
        protected HtmlAnchor addfriend;
        protected HtmlGenericControl meop;
        protected Repeater myfriendsview;
        protected HtmlGenericControl hosttitle;
        protected HtmlGenericControl hostmsg;
        protected HtmlGenericControl noslave;
        protected Repeater Myslave;
        protected SellPropertyInfo Myproperty;
        protected SellPropertyInfo Hostproperty;
        protected int MySlaveCount;
        protected List<SellPropertyInfo> MyFriends;
        protected SellPropertyInfo Meproperty;

        private SellFriend sf = new SellFriend();
        
        protected int r=0;
        protected string whos = "你";
        protected string actionStr = string.Empty;
        protected StringBuilder actionSb = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing or non-numeric "r" throws here and is routed to PageError with the
                // current URL.
                r = int.Parse(Request.QueryString["r"]);
            }
            catch
            {
                PageError("页面参数错误", Request.RawUrl);
            }
            setWhos();
            setMyproperty();
            setHostproperty();
            setMyslave();
            setActions();//先设置视图数据（状态 留言）
            setGameFriends();
            setAddFriend();
            // Computed before DataBind so the bound markup and the empty-slave message below see
            // the count.
            MySlaveCount = sf.SlaveCount(r);
            DataBind();//再提交视图数据
            if (MySlaveCount == 0)
            {
                noslave.InnerText = "目前还没有奴隶";
            }
        }
        protected void setMyproperty()
        {
            // When the current user owns the viewed player (Whos equals UserID), three action
            // links are emitted for that player: release, discount and rename. Each link carries
            // "r" in its param attribute. The release link also carries the HTML-encoded username,
            // separated by a comma.
            Myproperty = sf.GetUserProperty(r);
            if (Myproperty.Whos == UserID)
            {
                //设置昵称按钮
                meop.InnerHtml = "<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"ToFree\" param=\"" + r + "," + HttpUtility.HtmlEncode(getUsername(r)) + "\">释放</a>" +
      "&nbsp;&nbsp;<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"Discount\" param=\"" + r + "\">打折处理</a>" +
      "<div style=\"margin-top:3px\"><a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"ChangeName\" param=\"" + r + "\">更改昵称</a></div>";
            }
            Meproperty = sf.GetUserProperty(UserID);
            // A UserID of 0 on the visitor's own property means they have no game record yet. They
            // are sent to index.aspx with the current URL encoded as the return address.
            if (Meproperty.UserID == 0)
            {
                Response.Redirect("index.aspx?url=" + Server.UrlEncode(Request.Url.ToString()));
            }
        }
        protected void setHostproperty()
        {
            Hostproperty = sf.GetHostProperty(r);
            // A host UserID of 0 means nobody owns the player, so the heading shows the
            // free-person text and the host message is hidden.
            if (Hostproperty.UserID == 0)
            {
                hosttitle.InnerText = "自由身";
                hostmsg.Visible = false;
            }
        }
        protected void setGameFriends()
        {
            MyFriends = sf.MyGameFriend(UserID);
            myfriendsview.DataSource = MyFriends;
            // Binds the whole page here as well; Page_Load binds it again once the later steps
            // have run.
            this.DataBind();
        }
        protected void setActions()
        {
            // ViewDays counts days that have at least one action, not calendar days.
            int Days = SellFriendConfig.ViewDays;
            int hasSet = 0;//实际得到状态的天数
            int d = 0;//当前取得状态的天数
            // Walks back one calendar day at a time from today. It stops once ViewDays days with
            // actions are collected, or after 100 days, whichever comes first. For example, with
            // ViewDays 2 and actions only 0 and 5 days ago, the loop checks d = 0 through 5 and
            // emits two sections.
            while (hasSet < Days && d < 100)
            {
                DateTime date = DateTime.Now.AddDays(-d);
                // Both timestamps come from DateTime.Now, and the second is read slightly later,
                // so sp.Days equals d. That value chooses the label: today for 0, yesterday for 1,
                // the day before for 2, and month-day for older days.
                TimeSpan sp = DateTime.Now - date;
                List<SellActionInfo> action = sf.GetAction(date, r, SellFriendConfig.PerCount);
                if (action.Count > 0)
                {
                    hasSet++;
                    string displayDate = "";
                    switch (sp.Days)
                    {
                        case 0:
                            displayDate = "今天";
                            break;
                        case 1:
                            displayDate = "昨天";
                            break;
                        case 2:
                            displayDate = "前天";
                            break;
                        default:
                            displayDate = date.ToString("MM-dd");
                            break;
                    }
                    actionSb.Append("<h3 class=\"busititle\">" + displayDate + "</h3>");
                    actionSb.Append("<ul class=\"dynamicserf\">");
                    foreach (SellActionInfo act in action)
                    {
                        // The owner sees the two-argument rendering of their own actions; any
                        // other viewer gets the variant with the extra true flag.
                        if (r == UserID)
                        {
                            actionSb.Append(sf.ParseAction(act, UserID));
                        }
                        else
                        {
                            actionSb.Append(sf.ParseAction(act, UserID, true));
                        }
                    }
                    actionSb.Append("</ul>");
                }
                d++;
            }
            actionStr = actionSb.ToString();
        }
        /// <summary>
        /// 获取已买的好友
        /// </summary>
        protected void setMyslave()
        {
            List<SellPropertyInfo> myslave = sf.MySlave(r);
            Myslave.DataSource = myslave;
            Myslave.DataBind();
        }

        protected string getUsername(object userid)
        {
            string us = "";
            try
            {
                User bluser = new User();
                // The object argument is cast to int. Any exception, including a failed cast or a
                // lookup failure, leaves the name empty rather than ending the page.
                UserInfo usinfo = bluser.GetUserInfo((int)userid);
                us = usinfo.Username;
            }
            catch
            {
                
            }
            return us;
        }
        protected string parsemoney(object money)
        {
            return VelmeRia.Common.Public.ParseMoney((int)money);
        }
        /// <summary>
        /// 解析Action中的状态显示
        /// </summary>
        /// <param name="whos"></param>
        /// <returns></returns>
        protected string ParseSlave(int whos)
        {
            return sf.ParseSlave(whos, UserID);
        }

        
        /// <summary>
        /// 设置称呼
        /// </summary>
        protected void setWhos()
        {
            // Keeps the default second-person form when the visitor views their own page;
            // otherwise it uses the viewed player's username.
            if (r != UserID)
            {
                User bluser = new User();
                UserInfo usinfo = bluser.GetUserInfo(r);
                whos = usinfo.Username;
            }
        }

        /// <summary>
        /// 设置加好友动作
        /// </summary>
        protected void setAddFriend()
        {
            Friend f = new Friend();
            // Checks friendship against the viewed player's property ID, so setMyproperty must run
            // first.
            bool isfriends = f.IsFriends(UserID, Myproperty.UserID);
            if (isfriends)
            {
                //如果原来已经是好友，设置动作为查看
                addfriend.HRef = "/user/space?r=" + Myproperty.UserID;
                addfriend.InnerText = "查看好友";
            }
            else
            {
                // Relation 0 means no link or request exists yet. Any other non-friend value is
                // shown as waiting for verification, and no link is set.
                int ron = f.GetRelation(this.UserID, Myproperty.UserID);
                if (ron == 0)//0不存在
                {
                    addfriend.HRef = "javascript:void(0);";
                    // rel, rev and param carry the action name and target ID for client-side
                    // script, in the same pattern as the buttons in setMyproperty.
                    addfriend.Attributes.Add("rel", "op");
                    addfriend.Attributes.Add("rev", "AddFriend");
                    addfriend.Attributes.Add("param", "" + Myproperty.UserID);
                    addfriend.InnerText = "加为好友";
                }
                else
                {
                    addfriend.InnerText = "等待好友验证";
                }
            }
        }
    }
}
