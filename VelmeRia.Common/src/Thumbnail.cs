/*
 * Resizes one source image into every size listed in PicConfig's portrait or photo table. Each
 * copy is written under the same file name into the directory that size names. The scale is chosen
 * separately for each size so the image fits within that size's width and height without being
 * enlarged. The source image is opened once and held for the whole loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using VelmeRia.Config;

namespace VelmeRia.Common
{
    /// <summary>
    /// 缩略图
    /// </summary>
    public static class Thumbnail
    {
        /// <summary>
        /// 生成相册照片的全部尺寸 (PicConfig.Photo)
        /// </summary>
        /// <param name="dir">原图所在目录 (物理路径)</param>
        /// <param name="fileName">原图文件名</param>
        public static void MakeAllThumbnail(string dir, string fileName)
        {
            MakeAllThumbnail(dir, fileName, false);
        }

        /// <summary>
        /// 生成图片的全部尺寸: 头像用 PicConfig.Portrait, 否则用 PicConfig.Photo.
        /// 每个尺寸按比例缩到该尺寸的宽高以内 (不放大), 以同名存入该尺寸的目录 (相对网站根)
        /// </summary>
        public static void MakeAllThumbnail(string dir, string fileName, bool isHead)
        {
            Dictionary<string, PicConfigInfo> sizes = isHead ? PicConfig.Portrait : PicConfig.Photo;
            using (Image src = Image.FromFile(Path.Combine(dir, fileName)))
            {
                foreach (PicConfigInfo info in sizes.Values)
                {
                    // The scale is the smaller of the two ratios, capped at 1. A 1600×1200 source
                    // fitted into 200×200 gives min(0.125, 0.1667) = 0.125, so the result is
                    // 200×150. A 100×80 source stays 100×80.
                    double scale = Math.Min(1.0, Math.Min((double)info.Width / src.Width, (double)info.Height / src.Height));
                    // Truncation can reach 0 for a very thin image or a 0 bound, so width and
                    // height are held to at least 1 pixel.
                    int w = Math.Max(1, (int)(src.Width * scale));
                    int h = Math.Max(1, (int)(src.Height * scale));
                    // The size's directory is taken relative to the site root and is created if it
                    // is absent, before saving.
                    string target = ServerInfo.MapPath(info.Directory);
                    Directory.CreateDirectory(target);
                    using (Bitmap bmp = new Bitmap(w, h))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.DrawImage(src, 0, 0, w, h);
                        }
                        // Saving with src.RawFormat keeps the source image's encoding format.
                        bmp.Save(Path.Combine(target, fileName), src.RawFormat);
                    }
                }
            }
        }
    }
}
