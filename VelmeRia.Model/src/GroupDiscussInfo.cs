/*
 * Twenty settable properties and no behaviour. DiscussType, State, BelongTopic, ReplyID and
 * SeriesNum are plain ints, so which values are valid is not enforced here. The three DateTime
 * properties default to DateTime.MinValue and the three IP strings to null until a caller sets
 * them.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 群组讨论（主题与回复）
    /// </summary>
    public class GroupDiscussInfo
    {
        public int BelongTopic { get; set; }
        public string Content { get; set; }
        public int DiscussType { get; set; }
        public int GroupID { get; set; }
        public int ID { get; set; }
        public string LastModifyIP { get; set; }
        public DateTime LastModifyTime { get; set; }
        public int LastPoster { get; set; }
        public string LastPostIP { get; set; }
        public DateTime LastPostTime { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int ReplyID { get; set; }
        public int Replys { get; set; }
        public string ReplyTack { get; set; }
        public int SeriesNum { get; set; }
        public int State { get; set; }
        public string Topic { get; set; }
        public int TopNum { get; set; }
        public int UserID { get; set; }
    }
}
