/*
 * Four settable properties, three strings and one integer, with no behaviour.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 帮助
    /// </summary>
    public class helpInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public string SN { get; set; }
        public string Title { get; set; }
    }
}
