/*
 * Four settable properties and no behaviour; VisitTime reads DateTime.MinValue until assigned.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 空间访客
    /// </summary>
    public class VisitInfo
    {
        public string Portrait { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public DateTime VisitTime { get; set; }
    }
}
