/*
 * Seven auto-properties with no logic; Province is an int, and Tel, Contact and Address are free
 * strings that nothing checks.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 广告公司
    /// </summary>
    public class CompanyInfo
    {
        public string Address { get; set; }
        public string ComPanyName { get; set; }
        public string Contact { get; set; }
        public int ID { get; set; }
        public string Intro { get; set; }
        public int Province { get; set; }
        public string Tel { get; set; }
    }
}
