/*
 * Five auto-properties and no logic, pairing MovieID with SortID along with a creator ID, an IP
 * and a time.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 电影与分类的关联
    /// </summary>
    public class MovieSortInfo
    {
        public int CreatorID { get; set; }
        public int MovieID { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int SortID { get; set; }
    }
}
