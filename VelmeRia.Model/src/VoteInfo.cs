/*
 * Ten settable properties and no behaviour; AddTime and EndTime are independent values, so nothing
 * here keeps EndTime after AddTime, and JCnt and VCnt are plain integers.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 投票
    /// </summary>
    public class VoteInfo
    {
        public DateTime AddTime { get; set; }
        public DateTime EndTime { get; set; }
        public int ID { get; set; }
        public string Intro { get; set; }
        public int IsFriend { get; set; }
        public int JCnt { get; set; }
        public int Mode { get; set; }
        public string Title { get; set; }
        public int UserID { get; set; }
        public int VCnt { get; set; }
    }
}
