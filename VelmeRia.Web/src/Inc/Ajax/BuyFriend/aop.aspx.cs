/*
 * Handles an Ajax request in which the current user either soothes (a=anfu) or torments (a=zhemo)
 * the user given by uid, and replies with a bare HTML fragment. Both branches follow the same
 * sequence. They refuse once sf.GetAZCount for the pair and action type exceeds 3, roll a die
 * against a configured threshold, and on a hit charge a random fee from a configured "min-max"
 * range through sf.KMCash. They then record the action with sf.InserDongZuo and write the text
 * built by GetDongZuoDesc. Every reply is followed by Response.End, which stops the rest of the
 * handler from running.
 */
namespace VelmeRia.Web.Inc.Ajax.BuyFriend
{
    #region usings

    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Web.UI.Page;
    using VelmeRia.Config;
    using VelmeRia.Model;

    #endregion

    /// <summary>
    /// 安抚或折磨奴隶的Ajax处理页面
    /// </summary>
    public partial class aop : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Any other value of a, including none, falls through both branches and produces an
            // empty reply.
            string action = Request.QueryString["a"];
            string uid = Request.QueryString["uid"];
            string content = string.Empty;
            string ptype = Request.QueryString["ptype"];
            SellPropertyInfo sellProperty = new SellPropertyInfo();
            sellProperty = sf.GetUserProperty(this.UserID);
            User mus = new User();
            UserInfo user = new UserInfo();
            // Convert.ToInt32 turns a missing uid into 0 and throws FormatException on non-numeric
            // text; the same holds for ptype further down.
            user = mus.GetUserInfo(Convert.ToInt32(uid));
            //1.先用安抚或者折磨行为判断。
            if (action == "anfu")
            {
                int savagedice = Convert.ToInt32(VelmeRia.Common.Rand.Number(1));

                content = Request.QueryString["content"];
                
                //2.今日已经获得的互动次数
                if (sf.GetAZCount(this.UserID, Convert.ToInt32(uid), 0) > 3)
                {
                    Response.Write("<br /><br />今天你把你奴隶安抚够了！你明天再来安抚他吧！<br /><br />");
                    Response.End();
                }

                int dice = SellFriendConfig.RandAZ;
                string RandomPoint = SellFriendConfig.Randazfw;
                int mPoint = 200;
                int mMaxPoint = 500;
                // RandomPoint is read as "min-max": for "300-600" the fee range becomes 300 to
                // 600, and without a hyphen the defaults 200 and 500 stay.
                if (RandomPoint.IndexOf("-")>-1)
                {
                    mPoint = Convert.ToInt32(RandomPoint.Split('-')[0]);
                    mMaxPoint = Convert.ToInt32(RandomPoint.Split('-')[1]);
                }
                int kMPoint = 0;
                // The fee is charged only when the roll is below RandAZ minus 1; with RandAZ 5, a
                // roll of 3 charges and a roll of 4 does not. Otherwise kMPoint stays 0, which is
                // stored with the action and later selects the fee-free wording.
                if (savagedice < dice - 1)
                {
                    //触发随机抚摸事件
                    Random rmd = new Random();
                    // Random.Next excludes its upper bound, so the default range 200-500 yields
                    // 200 to 499.
                    kMPoint = rmd.Next(mPoint, mMaxPoint);
                    // Cash is checked before charging, so a short balance ends the request without
                    // calling KMCash.
                    if (sellProperty.Cash < kMPoint)
                    {
                        Response.Write("<br /><br />安抚奴隶，需要安抚手续费用！你目前金额不足！<br /><br />");
                        Response.End();
                    }
                    if (sf.KMCash(this.UserID, kMPoint) == 0)
                    {
                        Response.Write("<br /><br />发生错误！<br /><br />");
                        Response.End();
                    }
                }
                //动作处理以后，所有成功的动作事件都添加到AZ表里面记录。
                if (sf.InserDongZuo(this.UserID, 0, Convert.ToInt32(uid), content, kMPoint,Convert.ToInt32(ptype)) > 0)
                {
                    string desc = string.Empty;
                    desc = GetDongZuoDesc(Convert.ToInt32(ptype), 0, this.UserName, user.Username, content, kMPoint);
                    
                    Response.Write("<br /><br />" + desc + "<br /><br />");
                    Response.End();
                }
            }
            else if (action == "zhemo")
            {
                int savagedice = Convert.ToInt32(VelmeRia.Common.Rand.Number(1));

                content = Request.QueryString["content"];
                
                //2.今日已经获得的互动次数
                if (sf.GetAZCount(this.UserID, Convert.ToInt32(uid), 1) > 3)
                {
                    Response.Write("<br /><br />今天你把你奴隶折腾得够惨了！你明天再来折腾他吧！<br /><br />");
                    Response.End();
                }

                int dice = SellFriendConfig.RandAZ1;
                string RandomPoint = SellFriendConfig.Randazfw1;
                int mPoint = 800;
                int mMaxPoint = 2000;
                // Defaults here are 800 and 2000 when the configured range has no hyphen, so with
                // the defaults a torment fee falls between 800 and 1999.
                if (RandomPoint.IndexOf("-") > -1)
                {
                    mPoint = Convert.ToInt32(RandomPoint.Split('-')[0]);
                    mMaxPoint = Convert.ToInt32(RandomPoint.Split('-')[1]);
                }
                int kMPoint = 0;
                if (savagedice < dice -1)
                {
                    //触发随机折磨事件
                    Random rmd = new Random();
                    kMPoint = rmd.Next(mPoint, mMaxPoint);
                    if (sellProperty.Cash < kMPoint)
                    {
                        Response.Write("<br /><br />折磨奴隶，需要一定的手续费用！你目前金额不足！<br /><br />");
                        Response.End();
                    }
                    if (sf.KMCash(this.UserID, kMPoint) == 0)
                    {
                        Response.Write("<br /><br />发生错误！<br /><br />");
                        Response.End();
                    }
                }
                //动作处理以后，所有成功的动作事件都添加到AZ表里面记录。
                if (sf.InserDongZuo(this.UserID, 1, Convert.ToInt32(uid), content, kMPoint,Convert.ToInt32(ptype)) > 0)
                {
                    string desc = string.Empty;
                    desc = GetDongZuoDesc(Convert.ToInt32(ptype), 1, this.UserName, user.Username, content, kMPoint);
                    Response.Write("<br /><br />" + desc + "<br /><br />");
                    Response.End();
                }
            }
        }


        /// <summary>
        /// 生成动作描述
        /// </summary>
        /// <param name="aType">0为安抚，1为折磨</param>
        /// <param name="UserName">被操作者</param>
        /// <param name="Content">附属动作描述</param>
        /// <param name="Point">花费积分</param>
        /// <returns></returns>
        public static string GetDongZuoDesc(int dType, int aType, string oUserName, string UserName, string Content, int Point)
        {
            string str = string.Empty;
            // Only dType values 0 through 6 pick a template; any other value leaves str empty, so
            // there is nothing for the replacements to act on.
            for (int i = 0; i <= 6; i++)
            {
                if (i == dType)
                {
                    if (aType == 0)
                    {
                        //安抚
                        str = SellFriendConfig.Param["anfu" + dType];
                    }
                    else
                    {
                        // Torment uses a separate template when a fee was charged: dType 2 with
                        // Point 900 reads the key zhemo2_1, while Point 0 reads zhemo2.
                        if (Point > 0)
                        {
                            str = SellFriendConfig.Param["zhemo" + dType + "_1"];
                        }
                        else
                        {
                            str = SellFriendConfig.Param["zhemo" + dType];
                        }

                    }
                }
            }
            str = str.Replace("[操作者]", "你");
            // The target's name and the optional message are HTML-encoded before insertion because
            // both end up in the HTML reply.
            str = str.Replace("[被操作者]", "<span class=\"reshow\">" + HttpUtility.HtmlEncode(UserName) + "</span>");
            // A fee of 0 removes the [消费金额] marker; otherwise soothing gets a full fee sentence
            // while torment gets only the amount.
            if (Point > 0)
            {
                if (aType == 0)
                {
                    str = str.Replace("[消费金额]", "另外你付出了<span class=\"green\">￥" + Point + "</span>的安抚手续费！");
                }
                else
                {
                    str = str.Replace("[消费金额]", "<span class=\"green\">￥" + Point + "</span>");
                }
            }
            else
            {
                str = str.Replace("[消费金额]", "");
            }

            if (!string.IsNullOrEmpty(Content))
            {
                str = str.Replace("[附属内容]", "同时你还对" + HttpUtility.HtmlEncode(UserName) + "说：<span class=\"reshow\">" + HttpUtility.HtmlEncode(Content) + "</span>");
            }
            else
            {
                str = str.Replace("[附属内容]", "");
            }


            return str;
        }
        

        /// <summary>
        /// One SellFriend instance per page object serves the property lookup, count check, charge
        /// and insert.
        /// </summary>
        private SellFriend sf = new SellFriend();
        
    }
}
