/*
 * Thirteen settable properties and no behaviour; IsLock, Privacy and ShareType use enums and start
 * as 0 of their enum type, while Comments is a plain integer that nothing here computes.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 分享
    /// </summary>
    public class ShareInfo
    {
        public int CaseID { get; set; }
        public int Comments { get; set; }
        public string Description { get; set; }
        public int FriendIDGroup { get; set; }
        public int ID { get; set; }
        public EnumIsLock IsLock { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public EnumPrivacy Privacy { get; set; }
        public EnumShareType ShareType { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int UserID { get; set; }
    }
}
