/*
 * Twelve settable properties and no behaviour; Comments and Reads are plain int counters that
 * nothing here updates, and PostTime and LastModTime stay DateTime.MinValue until assigned.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 日志
    /// </summary>
    public class BlogInfo
    {
        public int Comments { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public DateTime LastModTime { get; set; }
        public string PicPath { get; set; }
        public DateTime PostTime { get; set; }
        public EnumPrivacy Privacy { get; set; }
        public int Reads { get; set; }
        public string Title { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserPortrait { get; set; }
    }
}
