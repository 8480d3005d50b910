/*
 * Carries one record as eleven settable properties with no logic; System is imported for the
 * DateTime property, which reads DateTime.MinValue until a caller assigns it.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 买卖好友动作
    /// </summary>
    public class SellActionInfo
    {
        public int ActionID { get; set; }
        public DateTime ActionTime { get; set; }
        public string ActionType { get; set; }
        public int Cash { get; set; }
        public string ChangedName { get; set; }
        public int PType { get; set; }
        public int Ra { get; set; }
        public int Rb { get; set; }
        public int Rc { get; set; }
        public int RCash { get; set; }
        public int UserID { get; set; }
    }
}
