/*
 * Admin editor for one movie. On the first request getInfo loads the movie named by the ID query
 * value, fills the year list and the category checkboxes, copies the stored fields into the form,
 * and keeps the ID in HidID for the postback. On submit, Button1_Click reads the checked
 * categories, optionally uploads a new poster, and saves the fields with EditMovie. When that
 * changes exactly one row, and any upload reported success, it adds one category link per checked
 * box with AddSortForMovie and goes back to the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.manage.Movie
{
    public class movieedit : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;
        protected TextBox Title;
        protected RequiredFieldValidator RequireTitle;
        protected HtmlImage Img;
        protected TextBox Director;
        protected RequiredFieldValidator RequiredDirector;
        protected TextBox Billing;
        protected RequiredFieldValidator RequiredBilling;
        protected DropDownList YearOnShow;
        protected RequiredFieldValidator RequiredYearOnShow;
        protected HtmlGenericControl div_MovieSort;
        protected HtmlSelect zt_dy;
        protected TextBox zt_url;
        protected HtmlSelect zt_dy1;
        protected TextBox zt_url1;
        protected TextBox Gut;
        protected RequiredFieldValidator RequiredGut;
        protected HtmlInputFile upfile;
        protected CheckBox IsRec;
        protected Button Button1;
        protected HiddenField HidID;

        VelmeRia.BLL.User.Movie movie = new VelmeRia.BLL.User.Movie();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack) getInfo();
        }

        protected void getInfo()
        {
          
            string ID = Request.QueryString["ID"];
            // A missing or empty ID sends the admin to the error page that leads back to the list.
            if (ID == null || ID == "") PageError("参数传递错误!", "list.aspx");

            Model.MovieInfo mif = movie.GetMovieInfo(Convert.ToInt32(ID));

            // HidID carries the movie ID into the postback, where Button1_Click reads it instead
            // of the query string.
            HidID.Value = ID;

            int sYear = DateTime.Now.Year;
            // Years run from the current year down to 1970 inclusive, newest first. The movie's
            // stored YearOnShow is preselected when it falls in that range.
            for (; sYear >= 1970; sYear--)
            {
                ListItem li = new ListItem();
                li.Value = sYear.ToString();
                li.Text = sYear.ToString();
                if (sYear == mif.YearOnShow) li.Selected = true;
                YearOnShow.Items.Add(li);
            }
            DataTable dt;
            dt = movie.getDictMovieSortList();
            if (dt != null)
            {
                string str = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string checks = "";

                    // This movie's category links are fetched again for every category row and
                    // scanned for a matching SortID. A match writes checked=true into that
                    // checkbox's markup.
                    DataTable dt1 = movie.getSortForMovie(mif.MovieID);
                    if (dt1 != null)
                    {
                        for (int j = 0; j < dt1.Rows.Count; j++)
                        {
                            if (dt.Rows[i]["ID"].ToString() == dt1.Rows[j]["SortID"].ToString()) checks = "checked=true";  
                        }
                        dt1.Clear();
                        dt1.Dispose();
                    }

                    // Every checkbox shares the name "MovieSort", so the posted form gives the
                    // checked IDs as one comma-joined value, which Button1_Click splits.
                    str += "<input type=\"checkbox\" name=\"MovieSort\" "  + checks +
                     " value=\"" + dt.Rows[i]["ID"] + "\" />" + dt.Rows[i]["SortName"] + " ";
                }
                div_MovieSort.InnerHtml = str;
                dt.Clear();
                dt.Dispose();
            }
            

            Title.Text = mif.Title;
            Director.Text = mif.Director;
            Billing.Text = mif.Billing;
            Gut.Text = mif.Gut;            
            Img.Src = mif.PosterFile;

            zt_dy.Value = mif.zt_dy;
            zt_dy1.Value = mif.zt_dy1;
            zt_url.Text = mif.zt_url;
            zt_url1.Text = mif.zt_url1;

            // A stored IsRec of 1 ticks the box, and any other value leaves it clear.
            if (mif.IsRec == Convert.ToInt16(1)) IsRec.Checked = true; else IsRec.Checked = false;

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            bool isNull = false;
            Model.MovieInfo mif = new Model.MovieInfo();
            // isNull marks a submit with no poster file chosen. In that case no upload happens and
            // PosterFile is saved as an empty string.
            if (upfile.Value == null || upfile.Value == "") isNull = true;
            string MovieSort = Request.Form["MovieSort"];
            if (MovieSort == null || MovieSort == "") PageError("请选择电影类型!", "movieedit.aspx?ID=" + HidID.Value);

            // For example, a posted "3,7" becomes {"3","7"}, and each ID is later converted with
            // Convert.ToInt32.
            string[] selectedStatus = MovieSort.Split(',');

            string poster = "";
            string[] result = null;
            if (!isNull)
            {
                Upload upload = new Upload();
                upload.FileLength = 5000;
                string ulpath = "\\UserFiles\\Movie";
                upload.SavePath = Server.MapPath(ulpath.Replace("\\", "/")); // Mono 的 MapPath 不认 "\\"; 物理路径不转小写 (区分大小写的文件系统上会指到别处)
                upload.Extension = "jpg,gif,png";
                upload.PostedFile = upfile.PostedFile;
                // The stored name is 10 random characters plus the original file's extension.
                upload.FileName = Rand.Str(10) + "." + Public.getFileExtName(upfile.PostedFile.FileName);
                string res = upload.UploadStart();
                // The upload result is split on '$'. The second part must be "1" for the edit to
                // count as successful further down.
                result = res.Split('$');
                if (result.Length < 2) PageError(res, "movieedit.aspx?ID=" + HidID.Value);//上传失败时 UploadStart 返回不含 '$' 的提示
                poster = ulpath + "\\" + upload.FileName;
                // The saved path is the web path under /UserFiles/Movie with forward slashes, as
                // Img.Src expects on the next edit.
                poster = poster.Replace("\\", "/");
            }

            mif.MovieID = Convert.ToInt32(HidID.Value);
            mif.Title = Title.Text;
            mif.Director = Director.Text;
            mif.Billing = Billing.Text;
            // The year is read from the posted form by control name. Convert.ToInt32 gives 0 if it
            // is missing.
            mif.YearOnShow = Convert.ToInt32(Request.Form["YearOnShow"]);
            mif.Gut = Gut.Text;
            // The counters and the score are sent as 0 on every edit.
            mif.Comments = 0;
            mif.Seen = 0;
            mif.Wanna = 0;
            mif.Wonna = 0;
            mif.Score = 0;
            if (!isNull) mif.PosterFile = poster; else mif.PosterFile = "";

            mif.zt_dy = zt_dy.Value;
            mif.zt_dy1 = zt_dy1.Value;
            mif.zt_url = zt_url.Text;
            mif.zt_url1 = zt_url1.Text;

            if (IsRec.Checked) mif.IsRec = 1; else mif.IsRec = 0; 

            int affcount =movie.EditMovie(mif);
            // With an upload, success needs both the upload flag "1" and exactly one affected row.
            // Without an upload, only the affected row count decides.
            if (!isNull)
            {
                if (result[1] == "1" && affcount == 1)
                {
                    // Each checked category is added as one MovieSortInfo, stamped with the
                    // current time, the client IP and the current admin's UserID.
                    for (int i = 0; i < selectedStatus.Length; i++)
                    {
                        Model.MovieSortInfo ms = new Model.MovieSortInfo();
                        ms.MovieID = mif.MovieID;
                        ms.SortID = Convert.ToInt32(selectedStatus[i]);
                        ms.PostTime = DateTime.Now;
                        ms.PostIP = Public.GetClientIP();
                        ms.CreatorID = UserID;
                        movie.AddSortForMovie(ms);
                    }
                    
                    PageRight("修改电影成功!", "list.aspx");
                }
                else
                    PageError("修改电影失败!", "list.aspx");
            }
            else
            {
                if (affcount == 1)
                {
                    for (int i = 0; i < selectedStatus.Length; i++)
                    {
                        Model.MovieSortInfo ms = new Model.MovieSortInfo();
                        ms.MovieID = mif.MovieID;
                        ms.SortID = Convert.ToInt32(selectedStatus[i]);
                        ms.PostTime = DateTime.Now;
                        ms.PostIP = Public.GetClientIP();
                        ms.CreatorID = UserID;
                        movie.AddSortForMovie(ms);
                    }
                    
                    PageRight("修改电影成功!", "list.aspx");
                }
                else
                    PageError("修改电影失败!", "list.aspx");
            }
        }
    }
}
