/*
 * Eight auto-properties and no logic; ID and CommentID are separate ints, and IsLock is typed as
 * EnumIsLock.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 相片评论
    /// </summary>
    public class PhotoCommentInfo
    {
        public int CommentID { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public EnumIsLock IsLock { get; set; }
        public int PhotoID { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int UserID { get; set; }
    }
}
