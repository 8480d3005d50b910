/*
 * Eight auto-properties with no logic; ShelfType is a raw int rather than an enum, so which values
 * it may take is not enforced here.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 书架
    /// </summary>
    public class BookShelfInfo
    {
        public int GroupID { get; set; }
        public int ID { get; set; }
        public string ShelfIntro { get; set; }
        public string ShelfName { get; set; }
        public string ShelfPic { get; set; }
        public int ShelfType { get; set; }
        public string ShelfUrl { get; set; }
        public int UserID { get; set; }
    }
}
