/*
 * Three auto-properties and no logic: an int ID and two free strings.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 车友会地区介绍
    /// </summary>
    public class CarClubAreaIntroInfo
    {
        public string AreaName { get; set; }
        public int ID { get; set; }
        public string Intro { get; set; }
    }
}
