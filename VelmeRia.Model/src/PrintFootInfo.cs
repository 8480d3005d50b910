/*
 * Nine auto-properties and no logic; X and Y are strings rather than numbers, so callers do any
 * parsing, while Zoom is an int.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 足迹
    /// </summary>
    public class PrintFootInfo
    {
        public DateTime AddTime { get; set; }
        public DateTime ArrivedTime { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int UserID { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public int Zoom { get; set; }
    }
}
