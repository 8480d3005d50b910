/*
 * Eight settable properties and no behaviour; Network is an int with NetworkName beside it, and
 * MiniBlog and MiniBlogTime stay null and DateTime.MinValue until filled.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 好友列表项 (Friend.GetList 的元素, 好友列表页绑定)
    /// </summary>
    public class FriendInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public int Network { get; set; }
        public string NetworkName { get; set; }
        public string PortraitDir { get; set; }
        public DateTime AddTime { get; set; }
        public string MiniBlog { get; set; }
        public DateTime MiniBlogTime { get; set; }
    }
}
