/*
 * Eleven auto-properties and no logic; Mobile, TEL, PNum and the other text values are free
 * strings with no format check, and Islock is typed as EnumIsLock.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 车友活动报名成员
    /// </summary>
    public class CarATCMemberInfo
    {
        public string CarPro { get; set; }
        public string CarType { get; set; }
        public string HDesc { get; set; }
        public int HID { get; set; }
        public int ID { get; set; }
        public EnumIsLock Islock { get; set; }
        public string LinkMEN { get; set; }
        public string Mobile { get; set; }
        public string PNum { get; set; }
        public string TEL { get; set; }
        public int UserID { get; set; }
    }
}
