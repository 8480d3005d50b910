/*
 * Movie sits over an IMovie data object from DataAccess.CreateMovie, and most methods pass
 * straight through, returning DataTables or model objects as the data layer builds them. The
 * methods that delete sorts, movies or clips, or that replace a poster, first read the file names
 * they will need. They then call the data layer and delete those files under
 * ServerInfo.GetRootPath only when that call returns exactly 1. Any other result skips the file
 * step and is still returned to the caller, so no file is removed for a call that did not return
 * 1.
 */
using System.Data;
using VelmeRia.Model;
using VelmeRia.DALFactory;
using VelmeRia.Common;

namespace VelmeRia.BLL.User
{
    public class Movie
    {
        private IMovie dal;

        public Movie()
        {
            dal = DataAccess.CreateMovie();
        }
        /// <summary>
        /// 随机取电影
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable RandMovie()
        {
            return dal.RandMovie();
        }
        /// <summary>
        /// 取得好友想看的电影集合
        /// </summary>
        /// <param name="UsreID">用户ID</param>
        /// <returns>DataTable</returns>
        public DataTable FriendThinkLookMovie(int UsreID)
        {
            return dal.FriendThinkLookMovie(UsreID);
        }
        /// <summary>
        /// 自己想看电影集合
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>DataTable</returns>
        public DataTable MyThinkLookMovie(int UserID)
        {
            return dal.MyThinkLookMovie(UserID);
        }
        /// <summary>
        /// 前面得分最高的7个好友的高分电影评论
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>DataTable</returns>
        public DataTable getTopFriendMovie(int UserID)
        {
            return dal.getTopFriendMovie(UserID);
        }

        /// <summary>
        /// 前面得分最高的7个好友的评论和好友temp一样
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="MovieID">电影ID</param>
        /// <returns>DataTable</returns>
        public DataTable FriendMovieComm(int UserID, int MovieID)
        {
            return dal.FriendMovieComm(UserID, MovieID);
        }

        /// <summary>
        /// 增加一个分类新分类
        /// </summary>
        /// <param name="SortName">分类名称</param>
        /// <returns>int</returns>
        public int AddMovieSort(string SortName)
        {
            return dal.AddMovieSort(SortName);
        }

        /// <summary>
        /// 为电影增加一个分类
        /// </summary>
        /// <param name="Info">MovieSortInfo对象</param>
        /// <returns>int</returns>
        public int AddSortForMovie(MovieSortInfo Info)
        {
            return dal.AddSortForMovie(Info);
        }

        /// <summary>
        /// 得到一个电影的分类
        /// </summary>
        /// <param name="movieid">电影ID</param>
        /// <returns>DataTable</returns>
        public DataTable getSortForMovie(int movieid)
        {
            return dal.getSortForMovie(movieid);
        }

        /// <summary>
        /// 得到分类列表
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable getDictMovieSortList()
        {
            return dal.getDictMovieSortList();
        }
        /// <summary>
        ///更新一个新分类
        /// </summary>
        /// <param name="SortName">分类名称</param>
        /// <param name="ID">分类ID</param>
        /// <returns>int</returns>
        public int EditMovieSort(string SortName,int ID)
        {
            return dal.EditMovieSort(SortName,ID);
        }

        /// <summary>
        /// 得到一个分类
        /// </summary>
        /// <param name="ID">分类ID</param>
        /// <returns></returns>
        public Dict_MovieSortInfo MovieSortInfo(int ID)
        {
            return dal.MovieSortInfo(ID);
        }
        /// <summary>
        /// 删除一个分类
        /// </summary>
        /// <param name="ID">分类ID</param>
        /// <returns>int</returns>
        public int DelMovieSort(int ID)
        {
            // Both file lists are read before DelMovieSort runs, so they hold the poster and
            // upload file names as they stood before the sort was removed.
            DataTable dtPost = dal.getMoviePostFileForSort(ID);
            DataTable dtFile = dal.getMovieUpFileForSort(ID);
            int reInt= dal.DelMovieSort(ID);

            // Only a result of exactly 1 deletes files; 0, a negative value or a count above 1
            // leaves every file on disk.
            if (reInt == 1)
            {
                string RootPath = ServerInfo.GetRootPath();
                //删除海报
                if (dtPost != null)
                {
                    for (int i = 0; i < dtPost.Rows.Count; i++)
                    {
                        Public.DelFile(RootPath + dtPost.Rows[i]["PosterFile"].ToString());
                    }
                    // The table is cleared and disposed once its names have been used, and the
                    // upload table below is handled the same way.
                    dtPost.Clear();
                    dtPost.Dispose();
                }

                if (dtFile != null)
                {
                    for (int i = 0; i < dtFile.Rows.Count; i++)
                    {
                        // Upload files are read from the FileName column and joined to the root
                        // with no separator, the same way as the posters.
                        Public.DelFile(RootPath + dtFile.Rows[i]["FileName"].ToString());
                    }
                    dtFile.Clear();
                    dtFile.Dispose();
                }
            }
            return reInt;
        }

        /// <summary>
        /// 取得片花
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <returns>DataTable</returns>
        public DataTable getMovieGut(int MovieID)
        {
            return dal.getMovieGut(MovieID);
        }

        /// <summary>
        /// 增加一个电影
        /// </summary>
        /// <param name="Info">MovieInfo对象</param>
        /// <returns>int</returns>
        public int AddMovie(MovieInfo Info)
        {
            return dal.AddMovie(Info);
        }
        /// <summary>
        /// 修改电影
        /// </summary>
        /// <param name="Info">MovieInfo对象</param>
        /// <returns>int</returns>
        public int EditMovie(MovieInfo Info) {
            // The current record is fetched before the update so that the old PosterFile name is
            // still known afterwards.
            MovieInfo TempInfo = GetMovieInfo(Info.MovieID);
            // The old poster is deleted only when the update returns 1 and the incoming PosterFile
            // is not "". An empty value keeps the old file; a null PosterFile is not equal to ""
            // and so also triggers the deletion.
            int returnInt = dal.EditMovie(Info);
            //删除原有海报文件
            if (returnInt == 1 && Info.PosterFile != "")
            {
                string RootPath = ServerInfo.GetRootPath();
                Public.DelFile(RootPath + TempInfo.PosterFile);
            }
            return returnInt;
        }
        /// <summary>
        /// 推荐电影
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <returns>int</returns>
        public int RecMovie(int MovieID)
        {
            return dal.RecMovie(MovieID);
        }
        /// <summary>
        /// 取消推荐
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <returns>int</returns>
        public int UnRecMovie(int MovieID)
        {
            return dal.UnRecMovie(MovieID);
        }
        /// <summary>
        /// 删除电影
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <returns>int</returns>
        public int DelMovie(int MovieID)
        {
            MovieInfo ThisInfo = new MovieInfo();//海报文件

            // The poster name and the clip table are captured before DelMovie, because only a
            // result code comes back from the delete.
            ThisInfo = GetMovieInfo(MovieID);

            DataTable TempTable = dal.getMoviePoster(MovieID);//片花文件

            int reInt = dal.DelMovie(MovieID);

            if (reInt == 1)
            {
                string RootPath = ServerInfo.GetRootPath();
                // The poster path here is root + "/movie/" + PosterFile, while EditMovie and
                // SetPosterFile join root and PosterFile directly. For example, "a.jpg" becomes
                // root + "/movie/a.jpg".
                Public.DelFile(RootPath + "/movie/" + ThisInfo.PosterFile);

                //删除片花
                if (TempTable != null)
                {
                    // Each clip file name comes from the FileName column of the table that
                    // getMoviePoster returned.
                    for (int i = 0; i < TempTable.Rows.Count; i++)
                    {
                        Public.DelFile(RootPath + TempTable.Rows[i]["FileName"].ToString());
                    }
                    TempTable.Clear();
                    TempTable.Dispose();
                }
            }
            return reInt;
        }
        /// <summary>
        /// 取出一个片花的信息
        /// </summary>
        /// <param name="ID">id</param>
        /// <returns>MoviePosterInfo</returns>
        public MoviePosterInfo getMoviePosterInfo(int ID)
        {
            return dal.getMoviePosterInfo(ID);
        }

        /// <summary>
        /// 删除一个片花
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>int</returns>
        public int DelMoviePoster(int ID)
        {
            MoviePosterInfo ThisInfo = new MoviePosterInfo();
            // The clip record is read first so its FileName is still known after the row is
            // deleted; the file is removed only when the delete returns 1.
            ThisInfo = getMoviePosterInfo(ID);
            int reInt= dal.DelMoviePoster(ID);
            if (reInt == 1)
            {
                string RootPath = ServerInfo.GetRootPath();
                Public.DelFile(RootPath + ThisInfo.FileName); 
            }
            return reInt;
        }
        /// <summary>
        /// 设置海报
        /// </summary>
        /// <param name="MovieID">ID</param>
        /// <param name="PosterFile">PosterFile</param>
        /// <returns>int</returns>
        public int SetPosterFile(int MovieID,string PosterFile)
        {
            MovieInfo ThisInfo = new MovieInfo();
            // The movie is read before the update so the previous PosterFile can be deleted after
            // a result of 1. The new file named by the PosterFile argument is left alone.
            ThisInfo = GetMovieInfo(MovieID);

            int reInt = dal.SetPosterFile(MovieID, PosterFile);
            if (reInt == 1)
            {
                string RootPath = ServerInfo.GetRootPath();
                Public.DelFile(RootPath + ThisInfo.PosterFile); 
            }
            return reInt;
        }
        /// <summary>
        /// 保存评论
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="MovieID">电影ID</param>
        /// <param name="Comment">评论</param>
        /// <returns>int</returns>
        public int SaveComment(int UserID,int MovieID,string Comment)
        {
            return dal.SaveComment(UserID,MovieID,Comment);
        }
        /// <summary>
        /// 取出评论
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="MovieID">电影ID</param>
        /// <returns>string</returns>
        public string getComment(int UserID, int MovieID)
        {
            return dal.getComment(UserID, MovieID);
        }
        /// <summary>
        /// 保存评分
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="MovieID">电影ID</param>
        /// <param name="Score">评分</param>
        /// <returns>int</returns>
        public int SaveScore(int UserID,int MovieID,int Score)
        {
            return dal.SaveScore(UserID, MovieID,Score);
        }
        /// <summary>
        /// 操作想看
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="tag">功能标识</param>
        /// <returns>int</returns>
        public int UpdateWanna(int MovieID,int UserID,bool tag)
        {
            // The tag value is passed through unchanged, here and in UpdateWonna; what true and
            // false do is decided by the data layer.
            return dal.UpdateWanna(MovieID, UserID, tag);
        }
        /// <summary>
        /// 操作看过
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="tag">功能标识</param>
        /// <returns>int</returns>
        public int UpdateWonna(int MovieID, int UserID, bool tag)
        {
            return dal.UpdateWonna(MovieID, UserID, tag);
        }
        /// <summary>
        /// 得到电影信息
        /// </summary>
        /// <param name="MovieID">电影ID</param>
        /// <returns>MovieInfo</returns>
        public MovieInfo GetMovieInfo(int MovieID)
        {
            return dal.GetMovieInfo(MovieID);
        }
        /// <summary>
        /// 增加一个片花
        /// </summary>
        /// <param name="Info">MoviePosterInfo对象</param>
        /// <returns>int</returns>
        public int AddMoviePoster(MoviePosterInfo Info)
        {
            return dal.AddMoviePoster(Info);
        }

        public int getScore(int UserID, int MovieID)
        {
            return dal.getScore(UserID, MovieID);
        }
    }
}
