/*
 * Eleven settable properties and no logic; InviteFlag is a bool while Response is a raw int, and
 * the Post and Resp time and IP values stay at their defaults until set.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 群组邀请
    /// </summary>
    public class GroupInviteInfo
    {
        public int GroupID { get; set; }
        public int ID { get; set; }
        public bool InviteFlag { get; set; }
        public int JoinUserID { get; set; }
        public string PostIP { get; set; }
        public string Postscript { get; set; }
        public DateTime PostTime { get; set; }
        public string RespIP { get; set; }
        public int Response { get; set; }
        public DateTime RespTime { get; set; }
        public int UserID { get; set; }
    }
}
