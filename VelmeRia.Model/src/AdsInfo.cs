/*
 * Plain data carrier of five auto-properties, with no logic or validation; any value can be set.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 广告
    /// </summary>
    public class AdsInfo
    {
        public int CompanyID { get; set; }
        public string Content { get; set; }
        public int ID { get; set; }
        public string keyword { get; set; }
        public int ViewTime { get; set; }
    }
}
