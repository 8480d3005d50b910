/*
 * Plain data holder with eleven auto-properties and no behaviour; integers start at 0 and strings
 * at null until a caller sets them, and nothing here checks values.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 道具
    /// </summary>
    public class PropsInfo
    {
        public int Currency { get; set; }
        public int ID { get; set; }
        public int Integral { get; set; }
        public int Islock { get; set; }
        public string Path { get; set; }
        public string PropsName { get; set; }
        public int Pvalue { get; set; }
        public string Role { get; set; }
        public int Sales { get; set; }
        public int Total { get; set; }
        public int Type { get; set; }
    }
}
