using System;
using System.IO;
using System.Web;

namespace VelmeRia.Common
{
    /// <summary>
    /// 文件上传
    /// </summary>
    public class Upload
    {
        /// <summary>
        /// 上传的文件
        /// </summary>
        public HttpPostedFile PostedFile { get; set; }

        /// <summary>
        /// 保存目录 (物理路径), 不存在时建立
        /// </summary>
        public string SavePath { get; set; }

        /// <summary>
        /// 保存的文件名; 为空时用客户端文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 允许的扩展名, 逗号分隔, 如 "jpg,gif,png"
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// 文件大小上限 (KB)
        /// </summary>
        public int FileLength { get; set; }

        /// <summary>
        /// 保存文件. 成功返回含 '$' 的 "上传成功$1", 失败返回错误信息 (不含 '$')
        /// </summary>
        public string UploadStart()
        {
            if (PostedFile == null || PostedFile.ContentLength == 0) return "请选择要上传的文件";
            string name = string.IsNullOrEmpty(FileName) ? PathToName(PostedFile.FileName) : FileName;
            string ext = Public.getFileExtName(PostedFile.FileName);
            if (ext == "" || Array.IndexOf((Extension ?? "").ToLower().Replace(" ", "").Split(','), ext) < 0)
                return "文件类型不允许, 只能上传: " + Extension;
            if (PostedFile.ContentLength > FileLength * 1024L)
                return "文件太大, 不能超过 " + FileLength + "KB";
            Directory.CreateDirectory(SavePath);
            PostedFile.SaveAs(Path.Combine(SavePath, name));
            FileName = name;
            return "上传成功$1";
        }

        /// <summary>
        /// 客户端路径中的文件名
        /// </summary>
        public string PathToName(string path)
        {
            if (path == null) return "";
            return path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }
    }
}
