/*
 * Two auto-properties, an int ID and a Name string, with no logic.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 网络（好友列表按网络统计）
    /// </summary>
    public class NetworkInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
