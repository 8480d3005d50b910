/*
 * Lets the current user submit a poster image for a movie. On first load getInfo takes the movie
 * ID from the ID query value, keeps it in HidMovieID and shows the existing poster and title. On
 * postback Button1_ServerClick saves the file through Common.Upload into the user's Movie folder.
 * When the second '$'-separated field of the upload result is "1", it adds a MoviePosterInfo
 * record holding the file's web path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Movie
{
    public partial class Upload : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";

            // Skipped on postback, so HidMovieID keeps the posted value that the button handler
            // reads.
            if(!Page.IsPostBack)
                getInfo();

        }

        protected void getInfo()
        {
            int MovieID = 0;
            string MovieID1 = Request.QueryString["ID"];
            if (MovieID1 == null || MovieID1 == "") PageError("参数传递错误", "movielist.aspx");
            MovieID = Convert.ToInt32(MovieID1);
            HidMovieID.Value = MovieID.ToString();

            VelmeRia.BLL.User.Movie MB = new VelmeRia.BLL.User.Movie();

            VelmeRia.Model.MovieInfo MI = new VelmeRia.Model.MovieInfo();
            MI = MB.GetMovieInfo(MovieID);
            a_Return.HRef = "movie.aspx?id=" + MovieID;
            Img.Src = MI.PosterFile;
            Img.Alt = MI.Title;
            H_Title.InnerHtml = MI.Title;

        }

        protected void Button1_ServerClick(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                bool flag = true;
                // With no file chosen, only the error is shown and nothing is uploaded.
                if (upfile.Value == null || upfile.Value == "")
                {
                    flag = false;
                    ShowErr("数据错误", div_Error);
                }
                else
                {
                    if (flag == true)
                    {
                        VelmeRia.Common.Upload U = new VelmeRia.Common.Upload();
                        U.FileLength = 5000;
                        // Mono 不认 "\" 分隔的虚拟路径, 小写后的物理路径在 Linux 上是另一个目录
                        string path = "/UserFiles/" + UserID.ToString() + "/Movie";
                        U.SavePath = Server.MapPath(path);
                        U.Extension = "jpg,gif,png";
                        U.PostedFile = upfile.PostedFile;
                        string parameter = U.UploadStart();
                        string[] nums = parameter.Split('$');
                        // The web path is joined with a backslash and then every backslash becomes
                        // '/'. For example, '/UserFiles/7/Movie' plus 'a.jpg' ends as
                        // '/UserFiles/7/Movie/a.jpg'.
                        string PhotoPath = path + @"\" + U.PathToName(upfile.PostedFile.FileName);
                        
                        PhotoPath = PhotoPath.Replace(@"\", "/");

                        VelmeRia.BLL.User.Movie MB = new VelmeRia.BLL.User.Movie();

                        VelmeRia.Model.MoviePosterInfo MPI = new VelmeRia.Model.MoviePosterInfo();
                        MPI.ID = 0;
                        MPI.MovieID = Convert.ToInt32(HidMovieID.Value);
                        MPI.UserID = UserID;
                        MPI.PostTime = DateTime.Now;
                        MPI.PostIP = VelmeRia.Common.Public.GetClientIP();
                        MPI.FileName = PhotoPath;
                        
                        // 失败时 UploadStart 返回不含 '$' 的提示
                        if (nums.Length < 2)
                        {
                            ShowErr(parameter, div_Error);
                        }
                        else if (nums[1] == "1")
                        {
                            // Reached only when the second field is "1"; any other value adds
                            // nothing and shows no message. A return other than 1 from
                            // AddMoviePoster is likewise silent.
                            if (MB.AddMoviePoster(MPI) == 1)
                            {
                                
                                // The error panel is hidden so that only the success message
                                // remains.
                                div_Error.Style.Value = "display:none";
                                ShowSuc("上传成功!等待管理员审核", div_Suc);
                            }
                        }
                    }
                }
            }
        }

    }
}
