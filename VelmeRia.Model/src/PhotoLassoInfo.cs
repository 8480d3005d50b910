/*
 * Twelve settable properties and no behaviour; PosX, PosY, PosW and PosH are four ints that
 * nothing here bounds or checks, and IsLock uses EnumIsLock.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 照片圈人
    /// </summary>
    public class PhotoLassoInfo
    {
        public string Description { get; set; }
        public int FriendID { get; set; }
        public int ID { get; set; }
        public EnumIsLock IsLock { get; set; }
        public int PhotoID { get; set; }
        public int PosH { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int PosW { get; set; }
        public int PosX { get; set; }
        public int PosY { get; set; }
        public int UserID { get; set; }
    }
}
