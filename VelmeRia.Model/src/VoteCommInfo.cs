/*
 * Six settable properties with no logic; AddTime reads DateTime.MinValue and every integer reads 0
 * until a caller sets it.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 投票评论
    /// </summary>
    public class VoteCommInfo
    {
        public DateTime AddTime { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public int PID { get; set; }
        public int UserID { get; set; }
        public int VoteID { get; set; }
    }
}
