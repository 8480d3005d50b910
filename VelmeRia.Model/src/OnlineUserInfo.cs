/*
 * Six auto-properties and no logic; LastIP, LastURL and LastTime are stored as given, and nothing
 * here refreshes them.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 在线用户
    /// </summary>
    public class OnlineUserInfo
    {
        public int ID { get; set; }
        public string LastIP { get; set; }
        public DateTime LastTime { get; set; }
        public string LastURL { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}
