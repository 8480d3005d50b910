/*
 * Thirteen settable properties and no behaviour; ischeck and isLock both use EnumIsLock,
 * privacyFlag uses EnumCarClubPrivacy, and Province and City are ints that nothing here resolves.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 车友会
    /// </summary>
    public class CarClubInfo
    {
        public int City { get; set; }
        public string clubAnnounce { get; set; }
        public string clubDesc { get; set; }
        public string clubName { get; set; }
        public DateTime CreatTime { get; set; }
        public int GroupID { get; set; }
        public int id { get; set; }
        public EnumIsLock ischeck { get; set; }
        public EnumIsLock isLock { get; set; }
        public int isRec { get; set; }
        public EnumCarClubPrivacy privacyFlag { get; set; }
        public int Province { get; set; }
        public int UserID { get; set; }
    }
}
