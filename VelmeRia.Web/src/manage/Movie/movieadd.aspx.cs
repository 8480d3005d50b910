/*
 * Serves the admin form for adding a movie. On first load it fills the release-year list and
 * writes one category checkbox per dictionary row. On submit it checks that a poster and at least
 * one category were chosen, then uploads the poster under a random file name and saves the movie
 * record with its counters at zero. It then links the new movie ID to each checked category,
 * reporting success or failure through PageRight or PageError.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.manage.Movie
{
    public partial class movieadd : ManagePage
    {
        /// <summary>
        /// Business object shared by getInfo, which reads the category dictionary, and
        /// Button1_Click, which inserts the movie and its category links.
        /// </summary>
        VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        #region 引用外部文件

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlTitle pagetitle;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox Title;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequireTitle;
        protected global::System.Web.UI.WebControls.TextBox Director;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredDirector;
        protected global::System.Web.UI.WebControls.TextBox Billing;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredBilling;
        protected global::System.Web.UI.WebControls.DropDownList YearOnShow;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredYearOnShow;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_MovieSort;
        protected global::System.Web.UI.HtmlControls.HtmlSelect zt_dy;
        protected global::System.Web.UI.WebControls.TextBox zt_url;
        protected global::System.Web.UI.HtmlControls.HtmlSelect zt_dy1;
        protected global::System.Web.UI.WebControls.TextBox zt_url1;
        protected global::System.Web.UI.WebControls.TextBox Gut;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredGut;
        protected global::System.Web.UI.HtmlControls.HtmlInputFile upfile;
        protected global::System.Web.UI.WebControls.CheckBox IsRec;
        protected global::System.Web.UI.WebControls.Button Button1;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The year list and category checkboxes are built only on the first request, so a
            // postback does not append a second copy of the years.
            if (!this.Page.IsPostBack) getInfo();
        }

        protected void getInfo()
        {
            int i = global::System.DateTime.Now.Year;//整形的i等于当前时间的年份
            // Fills years from the current one down to 1970 inclusive, newest first; with a
            // current year of N the list gets N - 1969 entries.
            while (i >= 1970)//循环条件是i>=1970
            {
                ListItem li = new ListItem();//li中保存列表的值
                li.Value = i.ToString();//li的值等于i
                li.Text = i.ToString();//li中的文本等于i
                YearOnShow.Items.Add(li);
                i--;//i自身减1
            }
            DataTable dt = movie.getDictMovieSortList();
            if (dt != null)//如果dt中不为空
            {
                string str = "";//str初始赋值为空
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Every checkbox shares the name MovieSort, so the browser posts all checked
                    // IDs under one form key that Button1_Click splits apart.
                    str += "<input type=\"checkbox\" name=\"MovieSort\" value=\"" + dt.Rows[i]["ID"].ToString() + "\" />" + dt.Rows[i]["SortName"].ToString() + " ";
                }
                div_MovieSort.InnerHtml = str;//电影类型选项等于str
                dt.Dispose();//dt释放列表资源
                dt.Clear();//清理dt列表所占用的内容
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            MovieInfo info = new MovieInfo();
            if (upfile.Value == null || upfile.Value == "")
                PageError("请选择电影海报!", "movieadd.aspx");
            // ASP.NET joins repeated form values with commas, so checking categories 3 and 7
            // yields "3,7", which becomes ["3", "7"] below.
            string sort = Request.Form["MovieSort"];
            //判断电影类型是否为空，否则返回提示信息
            if (sort == null || sort == "")
                PageError("请选择电影类型!", "movieadd.aspx");
            string[] str = sort.Split(',');

            Upload up = new Upload();
            up.FileLength = 5000;
            string SavePath = @"\UserFiles\Movie";
            up.SavePath = Server.MapPath(SavePath.Replace("\\", "/")); // Mono 的 MapPath 不认 "\\"; 物理路径不转小写 (区分大小写的文件系统上会指到别处)
            up.Extension = "jpg,gif,png";
            up.PostedFile = upfile.PostedFile;
            // Ten random characters plus the uploaded file's extension form the stored name, so
            // two posters with the same original name do not overwrite each other.
            up.FileName = Rand.Str(10) + "." + Public.getFileExtName(upfile.PostedFile.FileName);
            string a = up.UploadStart();
            // The second '$'-separated part of the upload result is checked against "1" further
            // down to decide whether the save counts as successful.
            string[] b = a.Split('$');
            if (b.Length < 2) PageError(a, "movieadd.aspx");//上传失败时 UploadStart 返回不含 '$' 的提示
            // The web path is built from the same relative folder as the save path, with
            // backslashes turned into slashes, so a file "abc.jpg" is stored as
            // "/UserFiles/Movie/abc.jpg".
            string getUrl = SavePath + "\\" + up.FileName;
            getUrl = getUrl.Replace("\\", "/");
            info.MovieID = 0;
            info.Title = Title.Text;
            info.Director = Director.Text;
            info.Billing = Billing.Text;
            // The year is read from the raw posted form value rather than from the control, and
            // Convert.ToInt32 turns it into the stored integer.
            info.YearOnShow = global::System.Convert.ToInt32(Request.Form["YearOnShow"]);
            info.Gut = Input.ToHtml(Gut.Text);
            info.Comments = 0;
            info.Seen = 0;
            info.Wanna = 0;
            info.Wonna = 0;
            info.Score = 0;
            info.PosterFile = getUrl;
            info.zt_dy = zt_dy.Value;
            info.zt_dy1 = zt_dy1.Value;
            info.zt_url = zt_url.Text;
            info.zt_url1 = zt_url1.Text;
            if (IsRec.Checked)
                info.IsRec = 1;
            else
                info.IsRec = 0;
            // AddMovie's return value serves both as the success test and as the new MovieID
            // written into each category link.
            int result = movie.AddMovie(info);
            if (b[1] == "1" && result > 0)
            {
                // One MovieSortInfo row is written per checked category, each stamped with the
                // current time, the client IP and the logged-in admin's UserID.
                for (int i = 0; i < str.Length; i++)
                {
                    MovieSortInfo sInfo = new MovieSortInfo();
                    sInfo.MovieID = result;
                    sInfo.SortID = Convert.ToInt32(str[i]);
                    sInfo.PostTime = DateTime.Now;
                    sInfo.PostIP = Public.GetClientIP();
                    sInfo.CreatorID = UserID;
                    movie.AddSortForMovie(sInfo);
                }
                PageRight("添加电影成功!", "list.aspx");
            }
            else
                PageError("添加电影失败!", "list.aspx");
        }
    }
}
