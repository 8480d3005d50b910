/*
 * Six auto-properties and no logic; IsLock is a bool, and LastPostTime stays DateTime.MinValue
 * until set.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 记事本
    /// </summary>
    public class NotePadInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public bool IsLock { get; set; }
        public string LastPostIP { get; set; }
        public DateTime LastPostTime { get; set; }
        public int UserID { get; set; }
    }
}
