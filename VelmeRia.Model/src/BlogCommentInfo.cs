/*
 * Eight settable properties with no logic; besides BlogID and UserID it holds UserName,
 * UserNetwork and UserPortrait as strings, left null unless a caller fills them.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 日志评论
    /// </summary>
    public class BlogCommentInfo
    {
        public int BlogID { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public DateTime PostTime { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserNetwork { get; set; }
        public string UserPortrait { get; set; }
    }
}
