/*
 * Seven auto-properties and no logic; isLock is typed as EnumIsLock, while IP and Content are free
 * strings that nothing here validates.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 车友活动评论
    /// </summary>
    public class CarATCCommentInfo
    {
        public int ATCID { get; set; }
        public string Content { get; set; }
        public DateTime CreatTime { get; set; }
        public int ID { get; set; }
        public string IP { get; set; }
        public EnumIsLock isLock { get; set; }
        public int UserID { get; set; }
    }
}
