/*
 * Supplies the numeric rules and text templates of the friend-trading game from sellfriend.config.
 * Read splits the file into three tables: setting key/value attributes, param element texts, and
 * action elements by type. Current caches these tables once. Numeric properties parse their
 * setting on every read, so a missing key throws KeyNotFoundException and a malformed value throws
 * FormatException. Action lookups fall back to the type name without its trailing digits.
 * GetRndStr picks one '|'-separated opening at random.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 朋友买卖游戏设置, 读自 ~/config/sellfriend.config
    /// </summary>
    public static class SellFriendConfig
    {
        private const string ConfigPath = "~/config/sellfriend.config";

        private class Data
        {
            public Dictionary<string, string> setting = new Dictionary<string, string>();
            public Dictionary<string, string> param = new Dictionary<string, string>();
            /// <summary>
            /// The whole action element is kept, so each template attribute is read only when it is
            /// asked for.
            /// </summary>
            public Dictionary<string, XmlNode> action = new Dictionary<string, XmlNode>();
        }

        private static Data data;
        /// <summary>
        /// One Random is shared by all callers. System.Random is not thread-safe, so GetRndStr
        /// locks it around Next.
        /// </summary>
        private static readonly Random rnd = new Random();

        private static Data Current
        {
            get
            {
                if (data == null) data = Read();
                return data;
            }
        }

        private static Data Read()
        {
            XmlDocument doc = Settings.Load(ConfigPath);
            Data d = new Data();
            foreach (XmlNode n in doc.SelectNodes("sellfriend/setting"))
                d.setting[Settings.Attr(n, "key", "")] = Settings.Attr(n, "value", "");
            foreach (XmlNode n in doc.SelectNodes("sellfriend/param"))
                d.param[Settings.Attr(n, "key", "")] = n.InnerText;
            foreach (XmlNode n in doc.SelectNodes("sellfriend/action"))
                d.action[Settings.Attr(n, "type", "")] = n;
            return d;
        }

        private static int Int(string key)
        {
            // The invariant culture makes numbers parse the same way whatever the server's
            // regional settings, e.g. "0.8" as a decimal.
            return int.Parse(Current.setting[key], CultureInfo.InvariantCulture);
        }

        private static double Num(string key)
        {
            return double.Parse(Current.setting[key], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 动作类型的模板属性; 找不到时去掉类型末尾的数字再找 (AnfuFriend3 → AnfuFriend)
        /// </summary>
        private static string Action(string actionType, string attr)
        {
            XmlNode n;
            // Returns early because a null dictionary key would make TryGetValue throw.
            if (actionType == null) return "";
            // Tries the exact type first, then the stripped name. A type made only of digits trims
            // to the empty key, which matches an action element that has no type attribute. If
            // neither lookup succeeds, the result is "".
            if (!Current.action.TryGetValue(actionType, out n)
                && !Current.action.TryGetValue(actionType.TrimEnd("0123456789".ToCharArray()), out n))
                return "";
            return Settings.Attr(n, attr, "");
        }

        /// <summary>买入时好友身价的涨幅</summary>
        public static double Rate { get { return Num("Rate"); } }
        /// <summary>买入时的税率</summary>
        public static double TaxRate { get { return Num("TaxRate"); } }
        /// <summary>打折处理的折扣</summary>
        public static double Discount { get { return Num("Discount"); } }
        /// <summary>直接处理的折扣</summary>
        public static double Direct { get { return Num("Direct"); } }
        /// <summary>积分与现金的兑换比 (积分 / 现金)</summary>
        public static double Convert_Cash_Rate { get { return Num("Convert_Cash_Rate"); } }
        /// <summary>邀请奖励现金基数</summary>
        public static int InviteMoney { get { return Int("InviteMoney"); } }
        /// <summary>加入游戏赠送的现金</summary>
        public static int JoinCash { get { return Int("JoinCash"); } }
        /// <summary>加入游戏时的身价</summary>
        public static int JoinWorth { get { return Int("JoinWorth"); } }
        /// <summary>登录游戏奖励的现金</summary>
        public static int LoginCash { get { return Int("LoginCash"); } }
        /// <summary>两次登录奖励的最小间隔 (分钟)</summary>
        public static int DivLoginTime { get { return Int("DivLoginTime"); } }
        /// <summary>一个人一天被买次数的上限 (涨停)</summary>
        public static int Stop { get { return Int("Stop"); } }
        /// <summary>捡钱的现金基数</summary>
        public static int PickMoney { get { return Int("PickMoney"); } }
        /// <summary>可以打折的最低身价</summary>
        public static int MinWorth { get { return Int("MinWorth"); } }
        /// <summary>首页每次显示的动态条数</summary>
        public static int IndexPerCount { get { return Int("IndexPerCount"); } }
        /// <summary>个人页每天显示的动态条数</summary>
        public static int PerCount { get { return Int("PerCount"); } }
        /// <summary>个人页显示动态的天数</summary>
        public static int ViewDays { get { return Int("ViewDays"); } }
        /// <summary>安抚时触发收费事件的骰子界限</summary>
        public static int RandAZ { get { return Int("RandAZ"); } }
        /// <summary>安抚手续费范围 "最小-最大"</summary>
        public static string Randazfw { get { return Current.setting["Randazfw"]; } }
        /// <summary>折磨时触发收费事件的骰子界限</summary>
        public static int RandAZ1 { get { return Int("RandAZ1"); } }
        /// <summary>折磨费用范围 "最小-最大"</summary>
        public static string Randazfw1 { get { return Current.setting["Randazfw1"]; } }

        /// <summary>
        /// 安抚/折磨描述模板, 键 anfu{n}, zhemo{n}, zhemo{n}_1
        /// </summary>
        public static Dictionary<string, string> Param
        {
            // Returns the cached dictionary itself, so any change a caller makes is seen by every
            // later caller.
            get { return Current.param; }
        }

        /// <summary>
        /// 动作的主动方描述模板
        /// </summary>
        public static string GetValue(string actionType)
        {
            return Action(actionType, "value");
        }

        /// <summary>
        /// 动作的被动方描述模板
        /// </summary>
        public static string GetRValue(string actionType)
        {
            return Action(actionType, "rvalue");
        }

        /// <summary>
        /// 动作描述的随机开头语 (模板中以 | 分隔的若干句之一, 没有则为空)
        /// </summary>
        public static string GetRndStr(string actionType)
        {
            string s = Action(actionType, "rnd");
            // An empty or missing rnd attribute returns "" without touching the Random.
            if (s == "") return "";
            // Split keeps empty pieces, so "a||b" gives three choices, one of which is empty.
            string[] list = s.Split('|');
            lock (rnd)
            {
                // Next(n) returns 0 to n-1, so each piece is equally likely. With three pieces,
                // the index is 0, 1 or 2.
                return list[rnd.Next(list.Length)];
            }
        }
    }
}
