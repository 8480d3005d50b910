/*
 * Eight auto-properties with no behaviour; an unset CreateTime stays DateTime.MinValue and unset
 * strings stay null, so consumers must handle both.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 相册
    /// </summary>
    public class AlbumInfo
    {
        public int AlbumID { get; set; }
        public DateTime CreateTime { get; set; }
        public string Description { get; set; }
        public int GroupID { get; set; }
        public int ImagesCount { get; set; }
        public EnumPrivacy Privacy { get; set; }
        public string Title { get; set; }
        public int UserID { get; set; }
    }
}
