/*
 * Seven settable properties and no behaviour; numbers default to 0, NickName to null and Date to
 * DateTime.MinValue until set.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 买卖好友身价
    /// </summary>
    public class SellPropertyInfo
    {
        public int Assets { get; set; }
        public int Cash { get; set; }
        public DateTime Date { get; set; }
        public string NickName { get; set; }
        public int UserID { get; set; }
        public int Whos { get; set; }
        public int Worth { get; set; }
    }
}
