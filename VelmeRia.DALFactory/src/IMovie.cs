/*
 * Movie data operations created by DataAccess.CreateMovie: movies, sort categories, posters, and
 * per-user comments, scores and wanna/wonna marks. Read methods return a DataTable or a model
 * object; write methods return an int.
 */
using System.Data;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IMovie
    /// </summary>
    public interface IMovie
    {
        DataTable RandMovie();
        DataTable FriendThinkLookMovie(int UsreID);
        DataTable MyThinkLookMovie(int UserID);
        DataTable getTopFriendMovie(int UserID);
        DataTable FriendMovieComm(int UserID, int MovieID);
        /// <summary>
        /// AddMovieSort takes only a name, whereas AddSortForMovie takes a MovieSortInfo; category
        /// records read back as Dict_MovieSortInfo through MovieSortInfo(int).
        /// </summary>
        int AddMovieSort(string SortName);
        int AddSortForMovie(VelmeRia.Model.MovieSortInfo Info);
        DataTable getMoviePostFileForSort(int SortID);
        DataTable getMovieUpFileForSort(int SortID);
        DataTable getSortForMovie(int movieid);
        DataTable getMovieForSort(int SortID);
        DataTable getDictMovieSortList();
        int EditMovieSort(string SortName, int ID);
        VelmeRia.Model.Dict_MovieSortInfo MovieSortInfo(int ID);
        int DelMovieSort(int ID);

        DataTable getMovieGut(int MovieID);
        int AddMovie(VelmeRia.Model.MovieInfo Info);
        int EditMovie(VelmeRia.Model.MovieInfo Info);
        int RecMovie(int MovieID);
        int UnRecMovie(int MovieID);
        int DelMovie(int MovieID);
        DataTable getMoviePoster(int movieid);
        VelmeRia.Model.MoviePosterInfo getMoviePosterInfo(int ID);
        int DelMoviePoster(int ID);
        /// <summary>
        /// Takes a MovieID and a string, whereas poster records are added as MoviePosterInfo and
        /// deleted by their own ID.
        /// </summary>
        int SetPosterFile(int MovieID, string PosterFile);
        string getComment(int UserID, int MovieID);
        int getScore(int UserID, int MovieID);
        int SaveComment(int UserID, int MovieID, string Comment);
        int SaveScore(int UserID, int MovieID, int Score);

        /// <summary>
        /// MovieID comes first here, unlike the comment and score methods, which take UserID first;
        /// swapping the two ints still compiles.
        /// </summary>
        int UpdateWanna(int MovieID, int UserID, bool tag);
        int UpdateWonna(int MovieID, int UserID, bool tag);
        VelmeRia.Model.MovieInfo GetMovieInfo(int MovieID);
        int AddMoviePoster(VelmeRia.Model.MoviePosterInfo Info);
    }
}
