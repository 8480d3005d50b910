/*
 * Eighteen settable properties and no behaviour. The five DateTime values stay DateTime.MinValue
 * until set, and nothing checks their order. UserID is a string, unlike the int UserID of the
 * other model classes, and isCheck and isRec are plain ints beside the EnumIsLock isLock.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 车友活动
    /// </summary>
    public class CarATCInfo
    {
        public DateTime AssembleTime { get; set; }
        public string CarType { get; set; }
        public int CID { get; set; }
        public DateTime CreatTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime GoTime { get; set; }
        public string HADDress { get; set; }
        public string HAppeal { get; set; }
        public string HDesc { get; set; }
        public int HID { get; set; }
        public string HName { get; set; }
        public int isCheck { get; set; }
        public EnumIsLock isLock { get; set; }
        public int isRec { get; set; }
        public string Line { get; set; }
        public string PrPrice { get; set; }
        public DateTime StartTime { get; set; }
        public string UserID { get; set; }
    }
}
