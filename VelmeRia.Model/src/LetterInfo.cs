/*
 * Twelve settable properties and no behaviour; IsRead is an int while IsReply is a bool, and
 * Sender and Receiver are plain ints that nothing here checks against any user.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 站内信
    /// </summary>
    public class LetterInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public int IsRead { get; set; }
        public bool IsReply { get; set; }
        public int LtType { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int Receiver { get; set; }
        public int RelativeID { get; set; }
        public int Sender { get; set; }
        public string Title { get; set; }
        public int TopicID { get; set; }
    }
}
