/*
 * Seven settable properties with no logic; IsLock is typed EnumIsLock, so it holds 0 cast to that
 * enum until a caller sets it.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 分享评论
    /// </summary>
    public class ShareCommentInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public EnumIsLock IsLock { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int ShareID { get; set; }
        public int UserID { get; set; }
    }
}
