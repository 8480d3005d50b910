/*
 * Twelve auto-properties with no behaviour; AlbumID, CID, HID and ID are ints and the rest are
 * strings, and nothing here parses or checks the format of LogIDS or MapParam.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 车友活动日程
    /// </summary>
    public class CarATCCalInfo
    {
        public int AlbumID { get; set; }
        public string CDesc { get; set; }
        public string Cfood { get; set; }
        public int CID { get; set; }
        public string CName { get; set; }
        public string CSleep { get; set; }
        public string CTr { get; set; }
        public string CTrs { get; set; }
        public int HID { get; set; }
        public int ID { get; set; }
        public string LogIDS { get; set; }
        public string MapParam { get; set; }
    }
}
