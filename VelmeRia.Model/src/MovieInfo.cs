/*
 * Seventeen settable properties and no behaviour. Comments, Score, Seen, Wanna, Wonna and
 * YearOnShow are plain ints that nothing here computes or bounds, IsRec is an int rather than a
 * bool, and the four zt_ strings are unchecked.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 电影
    /// </summary>
    public class MovieInfo
    {
        public string Billing { get; set; }
        public int Comments { get; set; }
        public string Director { get; set; }
        public string Gut { get; set; }
        public int IsRec { get; set; }
        public int MovieID { get; set; }
        public string PosterFile { get; set; }
        public int Score { get; set; }
        public int Seen { get; set; }
        public string Title { get; set; }
        public int Wanna { get; set; }
        public int Wonna { get; set; }
        public int YearOnShow { get; set; }
        public string zt_dy { get; set; }
        public string zt_dy1 { get; set; }
        public string zt_url { get; set; }
        public string zt_url1 { get; set; }
    }
}
