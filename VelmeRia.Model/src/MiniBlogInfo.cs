/*
 * Six auto-properties and no logic; IsLock here is a bool, not EnumIsLock, and PostTime defaults
 * to DateTime.MinValue.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 心情日记
    /// </summary>
    public class MiniBlogInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public bool IsLock { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int UserID { get; set; }
    }
}
