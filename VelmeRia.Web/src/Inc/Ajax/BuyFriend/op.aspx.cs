/*
 * Serves AJAX requests for the friend-buying game. Page_Load dispatches on the action query value
 * to one handler. Each handler reads its inputs from posted form fields, calls a new
 * BLL.User.SellFriend with the logged-in UserID, and writes a bare response. Some handlers answer
 * with the codes "0" for success and "1" for failure, and others answer with a readable message or
 * an HTML fragment. The fragments from GetRandomFriend, DiscountCheck and CheckBuyFriend carry the
 * target id in param or hidden fields and name this page's handlers in rev attributes. Usernames
 * pass through getUsername and HtmlEncode before they go into output.
 */
using System;
using System.Web;
using VelmeRia.Common;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.Config;
using System.Text;

namespace VelmeRia.Web.Inc.Ajax.BuyFriend
{
    public partial class op : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request.QueryString["action"];
            // Matching ignores case through ToLower, so rev values in the generated markup such as
            // "ToFree" reach the lowercase cases. An action that matches no case writes nothing at
            // all.
            switch (action.ToLower())
            {
                case "buyfriend":
                    BuyFriend();
                    break;
                case "clearnickname":
                    ClearNickName();
                    break;
                case "changenickname":
                    ChangeNickName();
                    break;
                case "discountsell":
                    DiscountSell();
                    break;
                case "directsell":
                    DirectSell();
                    break;
                case "checkbuyfriend":
                    CheckBuyFriend();
                    break;
                case "getrandomfriend":
                    GetRandomFriend();
                    break;
                case "tofree":
                    ToFree();
                    break;
                case "discountcheck":
                    DiscountCheck();
                    break;
                case "discount":
                    Discount();
                    break;
                case "logoutgame":
                    LogoutGame();
                    break;
                case "changename":
                    ChangeName();
                    break;
                case "integraltocash":
                    IntegralToCash();
                    break;
                case "cashtointegral":
                    CashToIntegral();
                    break;
                case "joingame":
                    JoinGame();
                    break;
            }
        }

        private void JoinGame()
        {
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            // The success message is written only when JoinGame returns a positive value;
            // otherwise the response stays empty.
            int result = sellfriend.JoinGame(UserID);
            if (result > 0)
            {
                Response.Write("加入游戏成功!");
            } 
           
                     
        }
        private void CashToIntegral()
        {
            int val = 0;
            // If num is missing or not an integer, TryParse leaves val at 0 and that 0 is still
            // passed on. Success is judged only by a positive result.
            int.TryParse(Request.Form["num"],out val);
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.CashToIntegral(UserID, val);
            if (result > 0)
            {
                Response.Write("转换 OK 啦！");
            }
            else
            {
                Response.Write("转换失败啦！");
            }
        }
        private void IntegralToCash()
        {
            int val = 0;
            // Parses num the same way as CashToIntegral, so bad input becomes 0 and is still sent.
            int.TryParse(Request.Form["num"], out val);
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.IntegralToCash(UserID, val);
            if (result > 0)
            {
                Response.Write("转换 OK 啦！");
            }
            else
            {
                Response.Write("转换失败啦！");
            }

        }
        private void ChangeName()
        {
            int r = 0;
            // Unlike the int.Parse handlers further down, a bad r here is reported as a message
            // rather than as a code.
            bool bl = int.TryParse(Request.Form["r"], out r);
            if (!bl)
            {
                Response.Write("参数错误");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            string nickname = Request.Form["nickname"];
            int retvalue = 0;
            // An empty or missing nickname goes to ClearName, so this one action does the work of
            // both ChangeNickName and ClearNickName but answers with messages.
            if (string.IsNullOrEmpty(nickname))
            {
                retvalue = sellfriend.ClearName(UserID, r);
            }
            else
            {
                retvalue = sellfriend.ChangeName(UserID, r, nickname);
            }
            if (retvalue > 0)
            {
                Response.Write("改变昵称成功！");
            }
            else
            {
                Response.Write("改变昵称失败！");
            }

        }
        private void LogoutGame()
        {
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            // Whatever LogoutGame returns is written as it is, with no success test.
            Response.Write(sellfriend.LogoutGame(UserID));
        }
        private void DiscountCheck()
        {
            int r = 0;
            bool bl = int.TryParse(Request.Form["r"], out r);
            if (!bl)
            {
                Response.Write("参数错误");
                return;
            }

            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            SellPropertyInfo slpi = sellfriend.GetUserProperty(r);
            // At or below MinWorth no choice is offered, and the request ends before any form is
            // built.
            if (slpi.Worth <= SellFriendConfig.MinWorth)
            {
                Response.Write(HttpUtility.HtmlEncode(getUsername(r)) + "身价已经小于<span class=\"green\">" + SellFriendConfig.MinWorth + "再也不能打折了！");
                return;
            }
            // Config factors are shown in tenths: a factor of 0.8 times 10 gives 8, which the text
            // shows as 打8折.
            string discount = "将"+HttpUtility.HtmlEncode(getUsername(r))+"打"+SellFriendConfig.Discount*10+"折处理";
            string direct = "直接处理，打"+(SellFriendConfig.Direct*10).ToString()+"折，立即拿钱";
            int oldWorth = slpi.Worth;
            // The casts truncate toward zero: a worth of 1234 with a factor of 0.8 gives 987.2,
            // which is shown as 987.
            int discountWorth = (int)(slpi.Worth * SellFriendConfig.Discount);
            int directWorth = (int)(slpi.Worth * SellFriendConfig.Direct);
            string slStrOldWorth=Public.ParseMoney(oldWorth);
            string slStrDiscountWorth = Public.ParseMoney(discountWorth);
            string slStrDirectWorth = Public.ParseMoney(directWorth);
            string head = GetHeadImage(r, 2);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div>");
                sb.Append("<img src=\"" + head + "\" width=\"130px;\" align=\"left\" />");
                    sb.Append("<div style=\"margin-left:3px;padding:5px\">");
                    sb.Append("<form name=\"buyfriend\" method=\"post\">");
                    sb.Append("<div>");
                    // Radio value 0 picks the discount sale and 1 the direct sale, matching the
                    // way test in Discount. The discount option starts checked.
                    sb.Append("<input type=\"radio\" name=\"way\" value=\"0\" checked/>" + discount);
                    sb.Append("</div>");
                    sb.Append("<div>");
                    sb.Append("现在身价：<span class=\"green\">"+slStrOldWorth+"</span>");
                    sb.Append("</div>");
                    sb.Append("<hr style=\"width:225px;margin:0px;height:1px;color:#666;height:1px\" />");
                    sb.Append("<div>");
                    sb.Append("<B>打折后身价</B>：<span class=\"green\">"+slStrDiscountWorth+"</span>");
                    sb.Append("</div>");
                    sb.Append("<div style=\"margin-top:3px\">");
                    sb.Append("<input type=\"radio\" name=\"way\" value=\"1\" />" + direct);
                    sb.Append("</div>");
                    sb.Append("<div>");
                    sb.Append("现在身价：<span class=\"green\">"+slStrOldWorth+"</span>");
                    sb.Append("</div>");
                    sb.Append("<hr style=\"width:225px;margin:0px;height:1px;color:#666;height:1px\" />");
                    sb.Append("<div>");
                    sb.Append("<B>打折后身价</B>：<span class=\"green\">"+slStrDirectWorth+"</span>");
                    sb.Append("</div>");
                    // The hidden r keeps the target id beside the way radios, so the form holds
                    // both fields that Discount reads.
                    sb.Append("<input type=\"hidden\" name=\"r\" value=\"" + r + "\" />");
                    sb.Append("</form>");
                sb.Append("</div>");
                sb.Append("<div class=\"clear\"></div>");
            sb.Append("</div>");
            Response.Write(sb.ToString());

        }

        private void Discount()
        {
            int r = 0;
            bool bl = int.TryParse(Request.Form["r"], out r);
            if (!bl)
            {
                Response.Write("参数错误");
                return;
            }
            int way = 0;
            // Whether way parsed is ignored. A missing or bad way stays 0 and takes the discount
            // path, and any nonzero value takes the direct path.
            bl = int.TryParse(Request.Form["way"],out way);
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = 0;
            if (way == 0)
            {
                result = sellfriend.DiscountSellFriend(UserID,r);
                if (result > 0)
                {
                    Response.Write("您已经把 "+HttpUtility.HtmlEncode(getUsername(r))+" 打折出售了。");
                }
                else
                {
                    Response.Write("没有出售成功。");
                }
            }
            else
            {
                result = sellfriend.DirectSellFriend(UserID,r);
                if (result > 0)
                {
                    Response.Write("您已经把 " + HttpUtility.HtmlEncode(getUsername(r)) + " 半价处理了。");
                }
                else
                {
                    Response.Write("处理失败。");
                }
            }
        }
        private void ToFree()
        {
            int r = 0;
            try
            {
                // int.Parse throws on a null or non-numeric r, and the catch turns any such
                // exception into the parameter error message.
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                Response.Write("参数错误");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = 0;
            result = sellfriend.ToFree(UserID, r);
            if (result > 0)
            {
                Response.Write("您已经把 " + HttpUtility.HtmlEncode(getUsername(r)) + " 释放为自由身了。");
            }
            else
            {
                Response.Write("没有释放成功。");
            }
        }
        private void GetRandomFriend()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch {
                Response.Write("参数错误");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            SellPropertyInfo slpi = sellfriend.GetRandAllowUser(UserID, r);
            // When the returned property has UserID 0, the card falls back to r's own property.
            if (slpi.UserID == 0)
                slpi = sellfriend.GetUserProperty(r);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"l_info\">");
            sb.Append("    <a href=\"user.aspx?r=" + slpi.UserID + "\">");
            sb.Append("        <img src=\"" + GetHeadImage(slpi.UserID, 2) + "\" /></a>");
            sb.Append("    <ul>");
            sb.Append("         <li><a href=\"/User/space?r=" + slpi.UserID + "\">访问空间</a></li>");
            sb.Append("         <li><a href=\"/user/letter/writeletter.aspx?userid=" + slpi.UserID + "\">发送私信</a></li>");
            sb.Append("     </ul>");
            sb.Append(" </div>");
            sb.Append(" <div class=\"r_info\">");
            sb.Append("     <p>");
            sb.Append("         <span class=\"red boldfont\">");
            sb.Append("             " + HttpUtility.HtmlEncode(getUsername(slpi.UserID)) + "");
            sb.Append("             </span>(" + HttpUtility.HtmlEncode(ParseSlave(slpi.Whos)) + ")</p>");
            sb.Append("     <p>");
            sb.Append("     身价： <span class=\"green\">");
            sb.Append("            " + Public.ParseMoney(slpi.Worth) + "");
            sb.Append("         </span>");
            sb.Append("      </p>");
            sb.Append("    <p>");
            sb.Append("        资产： <span class=\"green\">");
            sb.Append("             " + Public.ParseMoney(slpi.Assets) + "");
            sb.Append("        </span>");
            sb.Append("    </p>");
            sb.Append("     <p>");
            sb.Append("        现金： <span class=\"green\">");
            sb.Append("             " + Public.ParseMoney(slpi.Cash) + "");
            sb.Append("         </span>");
            sb.Append("     </p>");
            sb.Append("     <p>");
            // When slpi.Whos equals the current UserID, the card offers release, discount and swap
            // buttons; otherwise it offers buy and swap.
            if (UserID == slpi.Whos)
            {
                // The ToFree param packs the id and the encoded name, separated by a comma; the
                // other buttons pass only the id.
                sb.Append("<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"ToFree\" param=\""+slpi.UserID+","+HttpUtility.HtmlEncode(getUsername(slpi.UserID))+"\">释放</a>&nbsp;&nbsp;");
                sb.Append("<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"Discount\" param=\"" + slpi.UserID + "\">打折处理</a>");
                sb.Append("<div style=\"margin-top:3px\"><a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" param=\"" + slpi.UserID + "\"  rev=\"GetRandomFriend\">换一个</a></div>");
            }
            else
            {
                sb.Append("         <a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"BuyFriend\" param=\"" + slpi.UserID + "\">");
                sb.Append("         买下来</a>&nbsp;&nbsp;<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" param=\"" + slpi.UserID + "\" rev=\"GetRandomFriend\">换一个</a></p>");
            }
            sb.Append("  </div>");
            sb.Append("  <div class=\"myclear\">");
            sb.Append("  </div>");
            Response.Write(sb.ToString());
 
        }
        private void CheckBuyFriend()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                Response.Write("参数错误");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            string result = sellfriend.CheckBuyFriend(UserID, r);
            // Any answer other than the exact string success is treated as a refusal text and sent
            // alone.
            if (result != "success")
            {
                Response.Write(result);
                return;
            }
            SellPropertyInfo selfinfo = sellfriend.GetUserProperty(UserID);
            SellPropertyInfo info = sellfriend.GetUserProperty(r);
            int oldworth = info.Worth;
            // The tax is truncated to an int and added on top. For example, a worth of 1000 at a
            // rate of 0.15 gives a tax of 150 and an after-tax price of 1150.
            int tax = (int)(oldworth * SellFriendConfig.TaxRate);
            int newworth = oldworth + tax;
            StringBuilder sb = new StringBuilder();
            // Only requests that passed the check reach this point, so a confirmation response
            // always begins with the word success, followed by the markup.
            sb.Append(result);
            sb.Append("<div style=\"text-align:center\">");
            sb.Append("<form name=\"buyfriend\">");
            sb.Append("<img src=\"" + GetHeadImage(r) + "\"/>");
            sb.Append("<BR />");
            sb.Append("税前价:<span class=\"green\">" + Public.ParseMoney(oldworth) + "</span>");
            sb.Append("<BR />");
            sb.Append("交易税:<span class=\"green\">" + Public.ParseMoney(tax) + "</span>");
            sb.Append("<hr />");
            sb.Append("税后价:<span class=\"green\">" + Public.ParseMoney(newworth) + "</span>");
            sb.Append("<BR style=\"width:60%;height:1px;color:#dddddd;\" />");
            sb.Append("你目前的现金为 <span class=\"green\">" + Public.ParseMoney(selfinfo.Cash) + "</span>，确定要买下" + HttpUtility.HtmlEncode(getUsername(r)) + "做奴隶吗？");
            sb.Append("<BR />");
            string nick = info.NickName;
            // When the slave has no nickname, a placeholder fills the text box so it is never
            // blank.
            if (string.IsNullOrEmpty(nick))
                nick = "( ^_^ )";
            sb.Append("给奴隶取个昵称：<input type=\"text\" name=\"nickname\" value=\"" + HttpUtility.HtmlEncode(nick) + "\" />");
            sb.Append("</form>");
            sb.Append("</div>");
            Response.Write(sb.ToString());
        }
        private void DirectSell()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                // These code-style handlers answer 1 both for a bad r and for a failed operation;
                // 0 is the only success code.
                Response.Write("1");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.DirectSellFriend(UserID, r);
            if (result > 0)
            {
                Response.Write("0");
            }
            else
                Response.Write("1");
        }
        private void DiscountSell()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                Response.Write("1");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.DiscountSellFriend(UserID, r);
            if (result > 0)
            {
                Response.Write("0");
            }
            else
                Response.Write("1");
        }
        private void ChangeNickName()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                Response.Write("1");
                return;
            }
            // A null or empty nickname goes straight to ChangeName here, whereas the ChangeName
            // handler above sends empty names to ClearName.
            string nickname = Request.Form["nickname"];
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.ChangeName(UserID,r, nickname);
            if (result > 0)
            {
                Response.Write("0");
            }
            else
                Response.Write("1");
        }
        private void ClearNickName()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }
            catch
            {
                Response.Write("1");
                return;
            }
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            int result = sellfriend.ClearName(UserID,r);
            if (result > 0)
            {
                Response.Write("0");
            }
            else
                Response.Write("1");
        }
        private void BuyFriend()
        {
            int r = 0;
            try
            {
                r = int.Parse(Request.Form["r"]);
            }catch{
                Response.Write("参数不正确");
                return;
            }
            // nickname may be empty or absent, and it is passed as it is to BuyFriend.
            string nickname = Request.Form["nickname"];
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            // The target's property is read before the purchase, and its UserID supplies the name
            // in the message.
            SellPropertyInfo sinfo = sellfriend.GetUserProperty(r);
            StringBuilder sbHtml = new StringBuilder();
            int okPacket = 0;
            // okPacket is an amount that BuyFriend hands back. A nonzero value adds a bonus line
            // to the success text.
            if (sellfriend.BuyFriend(UserID, r, nickname, out okPacket) > 0)
            {
                string buyname = HttpUtility.HtmlEncode(getUsername(sinfo.UserID));
                sbHtml.Append("买入");
                sbHtml.Append(buyname);
                sbHtml.Append("成功");
                if (okPacket != 0)
                {
                    sbHtml.Append("<BR /><span class=\"red\">恭喜您!<span>");
                    sbHtml.Append(buyname);
                    sbHtml.Append("为您捡到了"+okPacket+"块钱");
                }
                Response.Write(sbHtml.ToString());                
            }
            else
                Response.Write("买入失败");
        }
        protected string getUsername(int userid)
        {
            string uname = "";
            // Any exception while loading the user is swallowed and the empty string is returned,
            // so the output shows a blank name instead of failing.
            try
            {
                BLL.User.User bll = new BLL.User.User();
                UserInfo uinfo = bll.GetUserInfo(userid);
                uname = uinfo.Username;
            }
            catch
            {
            }
            return uname;
        }

        private string ParseSlave(int whos)
        {
            BLL.User.SellFriend sellfriend = new BLL.User.SellFriend();
            // Passes the owner id together with the current UserID, so the text can depend on who
            // is viewing.
            return sellfriend.ParseSlave(whos,UserID);
        }

    }
}
