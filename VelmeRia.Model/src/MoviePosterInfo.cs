/*
 * Six auto-properties and no logic; FileName is a bare string, and PostTime stays
 * DateTime.MinValue until set.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 电影海报
    /// </summary>
    public class MoviePosterInfo
    {
        public string FileName { get; set; }
        public int ID { get; set; }
        public int MovieID { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int UserID { get; set; }
    }
}
