/*
 * Sixteen settable properties and no behaviour. Width, Height and FileSize are ints set by
 * callers, not read from any file. IsCover is a bool while IsLock uses EnumIsLock, and nothing
 * here enforces valid values for State or PhotoType.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 相片
    /// </summary>
    public class PhotoInfo
    {
        public int AlbumID { get; set; }
        public int Comments { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public int FileSize { get; set; }
        public int Height { get; set; }
        public bool IsCover { get; set; }
        public EnumIsLock IsLock { get; set; }
        public int PhotoID { get; set; }
        public int PhotoType { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public int State { get; set; }
        public int UploadUser { get; set; }
        public int Views { get; set; }
        public int Width { get; set; }
    }
}
