/*
 * Four settable properties with no logic; the DateTime reads DateTime.MinValue unless a caller
 * assigns it.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 买卖好友收益
    /// </summary>
    public class SellProfitInfo
    {
        public DateTime Date { get; set; }
        public int Profit { get; set; }
        public int ProfitID { get; set; }
        public int UserID { get; set; }
    }
}
