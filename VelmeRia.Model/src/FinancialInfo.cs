/*
 * Nine settable properties and no logic; Amount is held as a string, not a number, so any parsing
 * or arithmetic happens outside this class.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 理财流水帐
    /// </summary>
    public class FinancialInfo
    {
        public string Amount { get; set; }
        public int ExpenditureOne { get; set; }
        public int ExpenditureTwo { get; set; }
        public int Family { get; set; }
        public int ID { get; set; }
        public string Note { get; set; }
        public int Type { get; set; }
        public int UserID { get; set; }
        public DateTime UseTime { get; set; }
    }
}
