/*
 * Two auto-properties, an int ID and SortName, with no logic.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 电影分类字典
    /// </summary>
    public class Dict_MovieSortInfo
    {
        public int ID { get; set; }
        public string SortName { get; set; }
    }
}
