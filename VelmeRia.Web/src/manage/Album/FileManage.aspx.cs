/*
 * Browses and manages files under /uploadImage for administrators. Page_Load takes the dir query
 * value as currentDir and runs a rename first when action is rename. FileList then maps the
 * directory to a physical path, falls back to the upload root when it lies outside it, and binds
 * FF rows to the FileView repeater: a '..' entry, then subdirectories, then files. The repeater
 * templates call correctCheckBoxView, correctFileView, viewtime and viewFileSize to render each
 * row. delFile_Click and resetName act only on paths that isInTopDir places inside the mapped
 * upload root.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Album
{
    public partial class FileManage : ManagePage
    {
        /// <summary>
        /// currentDir holds either a virtual path like the default or a physical path taken from
        /// the links this page builds. topDir is the fixed root that every operation is held to.
        /// </summary>
        protected string currentDir = "/uploadImage";
        protected string topDir = "/uploadImage";
        protected void Page_Load(object sender, EventArgs e)
        {
            String dir = Request.QueryString["dir"];
            // resetName also uses currentDir for its redirect, so it must be set before the switch
            // runs.
            if (!string.IsNullOrEmpty(dir)) currentDir = dir;

            string action = Request.QueryString["action"];

            switch (action)
            {
                case "rename":
                    resetName();
                    break;
            }
            // The list is rebuilt on every load, including postbacks from the delete button.
            FileList();
        }

        protected void FileList()
        {
            string path = currentDir;
            // Matches a drive letter followed by a colon, such as 'C:', which marks a Windows
            // physical path.
            global::System.Text.RegularExpressions.Regex dp = new global::System.Text.RegularExpressions.Regex(@"[a-zA-Z]?\:");
            // Linux 上的物理路径不含盘符: 已在上传目录内的物理路径直接使用
            if (!dp.IsMatch(currentDir) && !isInTopDir(currentDir))
            {
                path = Server.MapPath(path);
            }
            // After mapping, any path still outside the upload root, such as a dir value pointing
            // elsewhere, is replaced by the root itself, so the listing stays inside it.
            if (!isInTopDir(path))
            {
                path = Server.MapPath(topDir);
            }
            // Subdirectories and files are read separately so that folders are added to the list
            // before files.
            string[] directoryPath = Directory.GetDirectories(path);
            string[] filePath = Directory.GetFiles(path);
            
            List<FF> ffs = new List<FF>();
            FF f;
            string tmpPath;
            // The '..' entry is added only below the root. The check compares physical path
            // strings, so the root itself gets none.
            if (path != Server.MapPath(topDir))
            {
                f = new FF();
                tmpPath = string.Empty;
                // Each branch cuts path at its last directory separator. The repeated Substring
                // calls reuse that same index, so only the first cut changes the string. Example:
                // …/uploadImage/a becomes …/uploadImage, the target of the '..' link.
                if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    tmpPath=path;
                    tmpPath = tmpPath.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    tmpPath = tmpPath.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    f.F = tmpPath;
                }
                else
                {

                    tmpPath=path;
                    tmpPath = tmpPath.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    tmpPath = tmpPath.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    tmpPath = tmpPath.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                    f.F = tmpPath;
                }
               
                f.IsParent = true;
                f.type = "dir";
                ffs.Add(f);
            }
            for (var i = 0; i < directoryPath.Length; i++)
            {
                f = new FF();
                DirectoryInfo di=new DirectoryInfo(directoryPath[i]);                
                f.CreateTime = di.CreationTime;
                f.LastModifiedTime = di.LastWriteTime;
                // Directories get FileSize 0, which viewFileSize renders as an empty cell.
                f.FileSize = 0;
                f.F = directoryPath[i];
                f.type = "dir";
                f.IsParent = false;

                ffs.Add(f);
            }
            for (var i = 0; i < filePath.Length; i++)
            {
                f = new FF();
                FileInfo fi = new FileInfo(filePath[i]);
                f.F = filePath[i];
                f.CreateTime = fi.CreationTime;
                f.LastModifiedTime = fi.LastWriteTime;
                f.FileSize = (int)fi.Length;
                f.type = "file";
                f.IsParent = false;
                ffs.Add(f);
            }
            FileView.DataSource = ffs;
            FileView.DataBind();
        }
        /// <summary>
        /// Builds the name cell. The display name is the text after the last separator. A directory
        /// links back to this page with dir set to its physical path, and a file links to its web
        /// path from toHttpPath. Every non-parent row also gets a rename link that calls the page's
        /// resetName script with the path, the kind and the name.
        /// </summary>
        protected string correctFileView(object File, object type,object isparent)
        {
            string str = "";
            string file = Convert.ToString(File);
            string sType = Convert.ToString(type);
            string innerStr = "";
            str = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar)+1);
            //名称可含引号与尖括号: 链接、文字与脚本参数分别编码
            string jsFile = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(file));
            string jsStr = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(str));
            string dirUrl = "?dir=" + Server.UrlEncode(file);
            if (sType == "dir")
            {
                innerStr = "<span class=\"file_box file_box_dir\"></span>";
                // The parent row shows only '..' and gets no rename link.
                if (Convert.ToBoolean(isparent))
                {
                    innerStr = innerStr + "<a href=\"" + dirUrl + "\">..</a>";
                }
                else
                {
                    innerStr = innerStr + "<a href=\"" + dirUrl + "\">" + HttpUtility.HtmlEncode(str) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"javascript:void(0);\" onmouseover=\"this.style.color=''\" onmouseout=\"this.style.color='';this.style.textDecoration='none'\" onclick=\"resetName('" + jsFile + "','dir','" + jsStr + "')\">重命名</a>";
                }
            }
            else if (sType == "file")
            {
                // The icon's CSS class is built from Common.Public.getFileExtName of the file
                // name.
                innerStr = "<span class=\"file_box file_box_" + HttpUtility.HtmlAttributeEncode(Common.Public.getFileExtName(str)) + "\"></span>";
                innerStr = innerStr + "<a href=\"" + HttpUtility.HtmlAttributeEncode(toHttpPath(file)) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(str) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<a onmouseover=\"this.style.color=''\" onmouseout=\"this.style.color='';this.style.textDecoration='none'\" href=\"javascript:void(0);\" onclick=\"resetName('" + jsFile + "','file','" + jsStr + "')\">重命名</a>";
            }
            return innerStr;
        }
        protected string correctCheckBoxView(object File, object type, object isparent)
        {
            if (Convert.ToBoolean(isparent)) return "";
            return "<input type=\"checkbox\" value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(File)) + "|"+type.ToString()+"\" name=\"Files\"/>";
        }
        // 路径分隔符用 Path.DirectorySeparatorChar (原先写死 "\\", 在 Linux 主机上进不了子目录, 删除与改名都被当作目录外而跳过)
        private bool isInTopDir(string path)
        {
            // Null or empty paths are rejected. Both sides go through Path.GetFullPath, so '..'
            // segments are resolved first, and trailing separators are trimmed. A path must equal
            // the root or continue it after a separator: root /w/uploadImage accepts
            // /w/uploadImage/a but not /w/uploadImage2. Case is ignored.
            if (string.IsNullOrEmpty(path)) return false;
            string root = Path.GetFullPath(Server.MapPath(topDir)).TrimEnd(Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        private string toHttpPath(string path)
        {
            string mp=Server.MapPath("/");
            string p = path;
            p=p.Replace(mp,"");
            p = p.Replace("\\", "/");
            if (!p.StartsWith("/")) p = "/"+p;
            return p;
        }
        protected string viewtime(object time)
        {
            DateTime dTime = Convert.ToDateTime(time);
            // Times before year 3 show blank. This covers DateTime.MinValue, which rows that never
            // set a time, such as '..', carry.
            if (dTime < new DateTime(3, 1, 1)) return "";
            return dTime.ToLocalTime().ToString();
        }
        protected void delFile_Click(object sender, EventArgs e)
        {
            string FilesString = Request.Form["Files"];
            // ASP.NET joins the values of several checked Files boxes with commas; no selection
            // gives an empty array.
            string[] files = string.IsNullOrEmpty(FilesString) ? new string[0] : FilesString.Split(',');
            for (var i = 0; i < files.Length; i++)
            {
                string file = files[i];
                string[] fe = file.Split('|');
                // Entries outside the upload root are skipped. Any type other than 'dir' is
                // deleted as a file.
                if (!isInTopDir(fe[0])) continue;

                if (fe[1] == "dir")
                {
                    Common.Public.DelDir(fe[0]);
                }
                else
                {
                    Common.Public.DelFile(fe[0]);
                }
            }
            // Redirects to the same URL so the list is rebuilt without the deleted entries and a
            // refresh is a plain GET.
            Response.Redirect(Request.RawUrl);
        }
        /// <summary>
        /// Integer division truncates: 1500 bytes gives '1KB' and 3,000,000 gives '2MB'. Sizes up
        /// to 1024 bytes show the byte count, and 0 (every directory) shows nothing.
        /// </summary>
        protected string viewFileSize(object b)
        {
            int filesize = Convert.ToInt32(b);
            if (filesize == 0) return "";

            string str = filesize + "字节";
            if (filesize > 1024)
            {
                str = (filesize / 1024) + "KB";
            }
            if (filesize > 1024 * 1024)
            {
                str = (filesize / (1024 * 1024)) + "MB";
            }
            return str;
        }
        /// <summary>
        /// Row model bound to FileView. F is the physical path, type is 'dir' or 'file', and
        /// IsParent marks the '..' entry.
        /// </summary>
        protected class FF
        {
            private string _f;
            private string _type;
            private bool _isparent;
            private int _filesize;
            private DateTime _createtime;
            private DateTime _modifytime;
            public string F
            {
                set { _f = value; }
                get { return _f; }
            }
            public string type
            {
                set { _type = value; }
                get { return _type; }
            }
            public bool IsParent
            {
                set { _isparent = value; }
                get { return _isparent; }
            }
            public int FileSize
            {
                set { _filesize = value; }
                get { return _filesize; }
            }
            public DateTime CreateTime
            {
                set { _createtime = value; }
                get { return _createtime; }
            }
            public DateTime LastModifiedTime
            {
                set { _modifytime = value; }
                get { return _modifytime; }
            }
        }
        /// <summary>
        /// Renames within the same parent: the new path is the parent's full name, a separator,
        /// then newname. The move runs only when both the old and new paths are inside the upload
        /// root, so a newname whose '..' segments lead out is refused.
        /// </summary>
        protected void resetName()
        {
               String path = Request.QueryString["name"];
               String newname = Request.QueryString["newname"];
               String type = Request.QueryString["type"];
               // A type other than dir or file skips both branches and only redirects.
               if (type == "dir")
               {

                   DirectoryInfo di = new DirectoryInfo(path);
                   String parent = di.Parent.FullName + Path.DirectorySeparatorChar + newname;
                   if (isInTopDir(path) && isInTopDir(parent))
                   {
                       Directory.Move(path,parent);
                   }
               }
               if (type == "file")
               {
                   FileInfo di = new FileInfo(@path);
                   String parent = di.Directory.FullName + Path.DirectorySeparatorChar + newname;
                   if (isInTopDir(path) && isInTopDir(parent))
                   {
                       File.Move(@path, parent);
                   }
               }
               Response.Redirect(Request.Path + "?dir=" + Server.UrlEncode(currentDir));//不带 action, 否则转回后又对已改名的文件改名一次
        }
    }
}
