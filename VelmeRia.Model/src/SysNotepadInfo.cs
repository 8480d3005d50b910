/*
 * Nine settable properties and no behaviour; PostTime and ReplyTime each read DateTime.MinValue,
 * and Replier reads 0, until a caller assigns them.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 系统留言（用户反馈）
    /// </summary>
    public class SysNotepadInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int Replier { get; set; }
        public string ReplyContent { get; set; }
        public string ReplyIP { get; set; }
        public DateTime ReplyTime { get; set; }
        public int UserID { get; set; }
    }
}
