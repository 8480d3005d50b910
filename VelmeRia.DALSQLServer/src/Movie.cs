/*
 * SQL Server data access for movies, their sort categories, posters and per-user comment rows,
 * sending text commands through DbHelper. Each user's stance on a movie lives in one
 * NT_MovieComment row whose Score holds the state: above 0 a rating, 0 the Wanna mark, -1 the
 * Wonna mark, and -3 after a mark is removed or for a fresh comment; getScore reports -2 when no
 * row exists. The counters on NT_Movie (Seen, Wanna, Wonna, Score) are kept by hand as those rows
 * change. SaveScore, UpdateWanna and UpdateWonna adjust Seen and the mark counters and then call
 * UpdateScore to recompute the average. Multi-step writes open their own connection and
 * transaction, roll back on SqlException and close the connection in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using VelmeRia.DALFactory;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Config;
using VelmeRia.DALProfile;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// Implements IMovie on top of DbBase and keeps no fields, so every call works only through the
	/// database.
	/// </summary>
	public class Movie : DALSQLServer.DbBase, IMovie
	{
		public DataTable RandMovie()
		{
			// NewID() gives each row a fresh random key, so ordering by it and taking Top 4
			// returns four movies in random order on each call; a table with fewer rows returns
			// them all.
			string strSql = "Select Top 4 * From [NT_Movie] Order By NewID()";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public DataTable FriendThinkLookMovie(int UsreID)
		{
			// Lists movies that friends marked with Score 0. Cnt is the same total friend want
			// count on every row, not a per-movie count.
			string strSql = "Select Top 200 a.MovieID,a.Title,(Select Count(ID) From NT_MovieComment Where UserID In (Select FriendID From NT_Friend Where UserID=" + UsreID + ") And Score=0) As Cnt From NT_Movie AS a INNER JOIN NT_MovieComment AS b ON a.[MovieID]=b.[MovieID] INNER JOIN NT_User AS c ON b.[UserID]=c.[UserID] where b.[UserID] In (Select FriendID From NT_Friend Where UserID=" + UsreID + ") And b.Score=0";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}
		public DataTable FriendMovieComm(int UserID,int MovieID)
		{
			// Returns only friends' rated comments (Score above 0) on one movie, newest first; the
			// left join keeps a friend whose portrait is missing or locked, with a null FilePath.
			string strSql = "Select a.MovieID,a.Title,a.PosterFile,b.Score,b.Comment,c.UserID,c.UserName,d.FilePath From NT_Movie AS a INNER JOIN NT_MovieComment AS b ON a.[MovieID]=b.[MovieID] INNER JOIN NT_User AS c ON b.[UserID]=c.[UserID] Left Join Nt_Photo As d On c.Portrait=d.PhotoID And d.IsLock=0 where b.[UserID] In (Select FriendID From NT_Friend Where UserID=" + UserID + ") And b.Score>0 And a.MovieID=" + MovieID + " order by b.[PostTime] desc";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}
		public DataTable MyThinkLookMovie(int UserID)
		{
			// The user's own Score 0 rows, that is the Wanna list, capped at 200 movies.
			string strSql = "Select Top 200 a.MovieID,a.Title From NT_Movie AS a INNER JOIN NT_MovieComment AS b ON a.[MovieID]=b.[MovieID] where b.[UserID]=" + UserID + " And b.Score=0";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public DataTable getTopFriendMovie(int UserID)
		{
			// Counts rated comments (Score above 0) per user over the user's friends and the user
			// themself, largest count first; users with no rated comment do not appear.
			string strSql = "select a.userid,count(id) as cnt,b.Username from NT_MOVIECOMMENT as a inner join Nt_User as b on a.UserID=b.UserID where ((a.UserID In(Select FriendID From Nt_Friend Where userID=" + UserID + ")) or a.UserID=" + UserID + ") and a.Score>0 group by a.userid,b.Username order by cnt desc";
			DataTable ds = DbHelper.ExecuteTable(CommandType.Text,strSql,null);
			// Num is added after the query and filled by row position, so it is a rank in
			// cnt-descending order: counts 9, 5, 2 get Num 1, 2, 3, and tied counts still get
			// distinct numbers.
			ds.Columns.Add("Num",typeof(int));
			for(int i=0;i<ds.Rows.Count;i++)
			{
				ds.Rows[i]["Num"]=i+1;
			}
			return ds;
		}

		public int AddMovieSort(string SortName)
		{
			SqlParameter p_SortName = new SqlParameter("@SortName",SqlDbType.NVarChar,50);
			p_SortName.Value = SortName;

			string strSql = "Insert Into NT_Dict_MovieSort(SortName) values(@SortName)";
			return DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_SortName);
		}

		public DataTable getDictMovieSortList()
		{
			string strSql = "Select ID,SortName From NT_Dict_MovieSort";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public int EditMovieSort(string SortName,int ID)
		{
			SqlParameter p_SortName = new SqlParameter("@SortName",SqlDbType.NVarChar,50);
			p_SortName.Value = SortName;

			// Only the name is parameterized; the ID goes into the text, and an ID with no row
			// updates nothing.
			string strSql = "Update NT_Dict_MovieSort Set SortName=@SortName Where ID=" + ID;
			return DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_SortName);
		}

		public Dict_MovieSortInfo MovieSortInfo(int ID)
		{
			Dict_MovieSortInfo Info = new Dict_MovieSortInfo();
			string strSql = "select ID,SortName from NT_Dict_MovieSort where ID=" + ID;
			// The loop keeps the values of the last row read; with no match Info comes back as a
			// fresh Dict_MovieSortInfo with only its defaults.
			IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text,strSql,null);
			while(rdr.Read())
			{
				Info.ID = Convert.ToInt32(rdr["ID"]);
				if(rdr["SortName"] != DBNull.Value)
					Info.SortName = rdr["SortName"].ToString();
			}
			rdr.Close();

			return Info;
		}

		public DataTable getMoviePostFileForSort(int SortID)
		{
			// PosterFile values of the movies linked to the sort through NT_MovieSort;
			// getMovieUpFileForSort below does the same for the file names stored in
			// NT_MoviePoster.
			string strSql = "Select PosterFile From NT_Movie Where MovieID In(Select MovieID From NT_MovieSort Where SortID=" + SortID + ")";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public DataTable getMovieUpFileForSort(int SortID)
		{
			string strSql = "Select FileName From NT_MoviePoster Where MovieID In(Select MovieID From NT_MovieSort Where SortID=" + SortID + ")";
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public int DelMovieSort(int ID)
		{
			// All five deletes share one transaction, so either the sort entry and its linked
			// movies, comments and posters all go, or on SqlException none do.
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				// The return value is the row count of this first delete, the dictionary entry
				// itself; the later counts are discarded.
				string strSql = "Delete From NT_Dict_MovieSort Where ID=" + ID;
				int ret = DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				// The movie, comment and poster deletes each find their rows through NT_MovieSort,
				// so the NT_MovieSort rows must be deleted last; removing them earlier would leave
				// these subqueries empty and the movies in place.
				strSql = "Delete From NT_Movie Where MovieID In(Select MovieID From NT_MovieSort Where SortID=" + ID + ")";
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MovieComment Where MovieID In(Select MovieID From NT_MovieSort Where SortID=" + ID + ")";
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MoviePoster Where MovieID In(Select MovieID From NT_MovieSort Where SortID=" + ID + ")";
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MovieSort Where SortID=" + ID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);

				trans.Commit();
				return ret;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				// The connection is closed on both the committed and the rolled-back path.
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}

		public DataTable getMovieGut(int MovieID)
		{
			// Lists the sorts (ID and SortName) a movie belongs to, through the NT_MovieSort link
			// table.
			string strSql = "Select a.id,a.SortName from NT_Dict_MovieSort as a inner join NT_MovieSort as b on a.id=b.SortID where b.movieid=" + MovieID;
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}
		
		public int AddMovie(MovieInfo Info)
		{
			SqlParameter[] p_Parms = getMovieParameters(Info);
			// Select @@IDENTITY in the same batch makes ExecuteScalar return the new movie's id;
			// @MovieID from getMovieParameters is bound but not referenced by this insert.
			string strSql = "Insert Into NT_Movie(Title,Director,Billing,YearOnShow,Gut,Comments,Seen,Wanna,Wonna,Score,PosterFile,zt_dy,zt_dy1,zt_url,zt_url1,IsRec) Values(@Title,@Director,@Billing,@YearOnShow,@Gut,@Comments,@Seen,@Wanna,@Wonna,@Score,@PosterFile,@ztdy,@ztdy1,@zturl,@zturl1,@IsRec);Select @@IDENTITY";
			return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,p_Parms));
		}

		public int EditMovie(MovieInfo Info)
		{
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				SqlParameter[] p_Parms = getMovieParameters(Info);
				string strSql = "";
				// An empty PosterFile drops the poster column from the update, so the stored
				// poster is kept; both branches reset AddTime to the current time in DateTime's
				// default text form.
				if(Info.PosterFile=="")
					strSql = "Update NT_Movie Set Title=@Title,Director=@Director,Billing=@Billing,YearOnShow=@YearOnShow,Gut=@Gut,zt_dy=@ztdy,zt_dy1=@ztdy1,zt_url=@zturl,zt_url1=@zturl1,IsRec=@IsRec,AddTime='" + DateTime.Now + "' Where MovieID=@MovieID";
				else
					strSql = "Update NT_Movie Set Title=@Title,Director=@Director,Billing=@Billing,YearOnShow=@YearOnShow,Gut=@Gut,PosterFile=@PosterFile,zt_dy=@ztdy,zt_dy1=@ztdy1,zt_url=@zturl,zt_url1=@zturl1,IsRec=@IsRec,AddTime='" + DateTime.Now + "' Where MovieID=@MovieID";
				int ret = Convert.ToInt32(DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,p_Parms));

				// All sort links of the movie are removed, so after EditMovie the movie belongs to
				// no sort until AddSortForMovie adds links again.
				strSql = "Delete From NT_MovieSort Where MovieID=" + Info.MovieID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);

				trans.Commit();
				return ret;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}			
		}
		
		public int RecMovie(int MovieID)
		{
			// Sets IsRec to 1; UnRecMovie below sets it back to 0.
			string strSql = "Update NT_Movie Set IsRec=1 Where MovieID=" + MovieID;
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,null));
		}

		public int UnRecMovie(int MovieID)
		{
			string strSql = "Update NT_Movie Set IsRec=0 Where MovieID=" + MovieID;
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,null));
		}

		public int DelMovie(int MovieID)
		{
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				// The movie id is known directly, so unlike DelMovieSort the order of these
				// deletes does not matter; the returned count is that of the NT_Movie delete.
				string strSql = "Delete From NT_Movie Where MovieID=" + MovieID;
				int ret = DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MovieSort Where MovieID=" + MovieID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MovieComment Where MovieID=" + MovieID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				strSql = "Delete From NT_MoviePoster Where MovieID=" + MovieID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);

				trans.Commit();
				return ret;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}	
		}

		public int AddSortForMovie(MovieSortInfo Info)
		{
			SqlParameter[] p_Parms = getMovieSortParameters(Info);
			string strSql = "Insert Into NT_MovieSort(MovieID,SortID,PostTime,PostIP,CreatorID) Values(@MovieID,@SortID,@PostTime,@PostIP,@CreatorID)";
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_Parms));
		}

		public DataTable getSortForMovie(int movieid)
		{
			string strSql = "Select SortID From NT_MovieSort Where MovieID=" + movieid;
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public DataTable getMovieForSort(int SortID)
		{
			string strSql = "Select MovieID From NT_MovieSort Where SortID=" + SortID;
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}

		public DataTable getMoviePoster(int movieid)
		{
			string strSql = "Select FileName From NT_MoviePoster Where MovieID=" + movieid;
			return DbHelper.ExecuteTable(CommandType.Text,strSql,null);
		}
		

		public int SetPosterFile(int MovieID,string PosterFile)
		{
			SqlParameter p_PosterFile = new SqlParameter("@PosterFile",SqlDbType.NVarChar,255);
			p_PosterFile.Value = PosterFile;

			// Changes only the poster column, unlike EditMovie, and leaves AddTime as it is.
			string strSql = "Update NT_Movie Set PosterFile=@PosterFile Where MovieID=" + MovieID;
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_PosterFile));
		}

		public int SaveComment(int UserID,int MovieID,string Comment)
		{
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				SqlParameter p_Comment = new SqlParameter("@Comment",SqlDbType.NVarChar,255);
				p_Comment.Value = Comment;

				string strSql = "select ID from NT_MovieComment where UserID=" + UserID + " and MovieID=" + MovieID;
				int iIndex = Convert.ToInt32(DbHelper.ExecuteScalar(trans,CommandType.Text,strSql,null));
				// The insert branch runs whenever iIndex is not positive, that is when the user
				// has no row for this movie.
				if(iIndex>0)
				{
					SqlParameter p_PostIP = new SqlParameter("@PostIP",SqlDbType.VarChar,15);
					p_PostIP.Value = Public.GetClientIP();
					// The existing row keeps its Score, so a rating or a Wanna or Wonna mark
					// survives editing the comment; only comment, time and IP change.
					strSql = "update NT_MovieComment set Comment=@Comment,PostTime='" + DateTime.Now.ToString() + "',PostIP=@PostIP where ID=" + iIndex;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,new SqlParameter[]{p_Comment,p_PostIP});
				}
				else
				{
					SqlParameter p_PostIP = new SqlParameter("@PostIP",SqlDbType.VarChar,15);
					p_PostIP.Value = Public.GetClientIP();
					// A new comment row starts with Score -3: commented, no mark.
					strSql = "insert into NT_MovieComment(MovieID,UserID,Score,Comment,PostTime,PostIP) values (" + MovieID + "," + UserID + ",-3,@Comment,'" + DateTime.Now.ToString() + "',@PostIP);Select @@IDENTITY";
					int mcID = Convert.ToInt32(DbHelper.ExecuteScalar(trans,CommandType.Text,strSql,new SqlParameter[]{p_Comment,p_PostIP}));

					// Only a new comment is logged, inside the same transaction and with the new
					// comment row's id; updating an existing comment writes no log entry.
					int Index = UserLog(trans,EnumUserAction.MovieComment,UserID,"评论了电影",new int[]{mcID});
				}
				trans.Commit();
				// Returns 1 on every committed path, whether the comment was updated or inserted.
				return 1;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}

		public int getScore(int UserID,int MovieID)
		{
			int ret;
			// Counting first tells a missing row apart from a stored Score of 0: no row gives -2,
			// otherwise the row's Score is returned.
			string strSql = "Select Count(ID) From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
			ret = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));

			if(ret>0)
			{
				strSql = "Select Score From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
				ret = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));
			}
			else
				ret = -2;

			return ret;
		}

		public string getComment(int UserID,int MovieID)
		{
			// Stays null when the user has no row for the movie; otherwise the stored comment is
			// returned as a string.
			string rValue = null;
			string strSql = "Select Count(ID) From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
			int ret = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));

			if(ret>0)
			{
				strSql = "Select Comment From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
				rValue = Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));
			}
			return rValue;
		}

		//设置这部电影评分
		public int SaveScore(int UserID,int MovieID,int Score)
		{
			// mcID and iScore both come from the user's row; with no row both convert to 0, so
			// Seen is counted and a new row is inserted below.
			string strSql = "select ID from NT_MovieComment where UserID=" + UserID + " and MovieID=" + MovieID;
			int mcID = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));

			strSql = "Select score From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
			int iScore = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,strSql,null));

			// Seen rises only when the previous Score was not a rating (below 1: none, 0, -1 or
			// -3), so re-rating an already rated movie is not counted twice; UpdateSeen is the
			// matching decrement.
			if(iScore<1)
			{
				strSql = "update NT_Movie set Seen=Seen+1 where MovieID=" + MovieID;
				DbHelper.ExecuteNonQuery(CommandType.Text,strSql,null);
			}

			if(mcID>0)
				strSql = "update NT_MovieComment set Score=" + Score + " where ID=" + mcID;
			else
				strSql = "insert into NT_MovieComment(MovieID,UserID,Score,Comment,PostTime,PostIP) values (" + MovieID + "," + UserID + "," + Score + ",'','" + DateTime.Now.ToString() + "',@PostIP)";
			SqlParameter p_PostIP = new SqlParameter("@PostIP",SqlDbType.VarChar,15);
			p_PostIP.Value = Public.GetClientIP();
			DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_PostIP);

			// Recomputes the movie's average after the new rating is stored.
			UpdateScore(MovieID);
			return 1;
		}

		/// <summary>
		/// Averages all ratings above 0 for the movie with integer division and writes the result
		/// to NT_Movie.Score: ratings 3, 4 and 4 sum to 11 and give 11 / 3 = 3.
		/// </summary>
		protected void UpdateScore(int MovieID)
		{
			int iScore = 0;
			string strSql = "select Score from NT_MovieComment where Score>0 And MovieID=" + MovieID;
			IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text,strSql,null);
			int i=0;
			while(rdr.Read())
			{
				iScore += Convert.ToInt32(rdr["Score"]);
				i++;
			}
			rdr.Close();

			// With no positive rating the sum stays 0 and the division is skipped, so i = 0 never
			// divides and the movie's Score becomes 0.
			if(iScore!=0)
				iScore /=i;

			strSql = "update NT_Movie set Score=" + iScore + " where MovieID=" + MovieID;
			DbHelper.ExecuteNonQuery(CommandType.Text,strSql,null);
		}

		/// <summary>
		/// Runs before a user's row is overwritten with a non-rating Score: if the old Score was a
		/// rating (1 or more), Seen drops by one, undoing the increment from SaveScore; it reads
		/// the old value, so it must come before the overwrite.
		/// </summary>
		protected void UpdateSeen(SqlTransaction trans,int MovieID,int UserID)
		{
			string strSql = "Select score From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
			int iScore = Convert.ToInt32(DbHelper.ExecuteScalar(trans,CommandType.Text,strSql,null));
			if(iScore>=1)
			{
				strSql = "update NT_Movie set Seen=Seen-1 where MovieID=" + MovieID;
				DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
			}
		}

		public int UpdateWanna(int MovieID,int UserID,bool tag)//tag true 增加,false 减少
		{
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				// iExists is the number of rows the user has for the movie and also the return
				// value, so callers get 0 when the user had no row.
				string strSql = "Select Count(ID) From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
				int iExists = Convert.ToInt32(DbHelper.ExecuteScalar(trans,CommandType.Text,strSql,null));

				if(tag)
				{
					if(iExists>0)
					{
						// UpdateSeen reads the current Score, so it has to run before this update
						// replaces it with 0.
						UpdateSeen(trans,MovieID,UserID);
						strSql = "Update NT_MovieComment Set Score=0 Where MovieID=" + MovieID + " And UserID=" + UserID;
						DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
					}
					else
					{
						SqlParameter p_PostIP = new SqlParameter("@PostIP",SqlDbType.VarChar,15);
						p_PostIP.Value = Public.GetClientIP();
						// A new row carries Score 0 and no comment.
						strSql = "Insert Into NT_MovieComment(MovieID,UserID,Score,PostTime,PostIP) Values(" + MovieID + "," + UserID + ",0,'" + DateTime.Now + "',@PostIP)";
						DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,p_PostIP);
					}

					// Wanna rises on both branches, whether the row was updated or inserted.
					strSql = "update NT_Movie set Wanna=Wanna+1 where MovieID=" + MovieID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				}
				else
				{
					// Removing the mark does not check iExists: any row goes to -3 and Wanna drops
					// by one in either case.
					UpdateSeen(trans,MovieID,UserID);

					strSql = "Update NT_MovieComment Set Score=-3 Where MovieID=" + MovieID + " And UserID=" + UserID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);

					strSql = "update NT_Movie set Wanna=Wanna-1 where MovieID=" + MovieID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				}
				trans.Commit();
				// UpdateScore runs after Commit and is not part of the transaction; it is needed
				// because a rating just replaced by 0 or -3 must drop out of the average.
				UpdateScore(MovieID);
				return iExists;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as UpdateWanna, with Score -1 and the Wonna counter in place of Score 0 and
		/// Wanna.
		/// </summary>
		public int UpdateWonna(int MovieID,int UserID,bool tag)//tag true 增加,false 减少
		{
			SqlConnection cn = new SqlConnection(DBConfig.CnString);
			cn.Open();
			SqlTransaction trans = cn.BeginTransaction();

			try
			{
				string strSql = "Select Count(ID) From NT_MovieComment Where MovieID=" + MovieID + " And UserID=" + UserID;
				int iExists = Convert.ToInt32(DbHelper.ExecuteScalar(trans,CommandType.Text,strSql,null));

				if(tag)
				{
					if(iExists>0)
					{
						UpdateSeen(trans,MovieID,UserID);
						strSql = "Update NT_MovieComment Set Score=-1 Where MovieID=" + MovieID + " And UserID=" + UserID;
						DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
					}
					else
					{
						SqlParameter p_PostIP = new SqlParameter("@PostIP",SqlDbType.VarChar,15);
						p_PostIP.Value = Public.GetClientIP();
						// A new row carries Score -1 and no comment.
						strSql = "Insert Into NT_MovieComment(MovieID,UserID,Score,PostTime,PostIP) Values(" + MovieID + "," + UserID + ",-1,'" + DateTime.Now + "',@PostIP)";
						DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,p_PostIP);
					}

					strSql = "update NT_Movie set Wonna=Wonna+1 where MovieID=" + MovieID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				}
				else
				{
					UpdateSeen(trans,MovieID,UserID);

					strSql = "Update NT_MovieComment Set Score=-3 Where MovieID=" + MovieID + " And UserID=" + UserID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);

					strSql = "update NT_Movie set Wonna=Wonna-1 where MovieID=" + MovieID;
					DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql,null);
				}
				trans.Commit();
				UpdateScore(MovieID);
				return iExists;
			}
			catch(SqlException ex)
			{
				trans.Rollback();
				throw ex;
			}
			finally
			{
				if(cn.State == ConnectionState.Open)
				{
					cn.Close();
				}
			}
		}

		public int AddMoviePoster(MoviePosterInfo Info)
		{
			SqlParameter[] p_Parms = getMoviePosterParameters(Info);
			// @ID from getMoviePosterParameters is bound but not referenced by this insert.
			string strSql = "Insert Into NT_MoviePoster([MovieID],[UserID],[PostTime],[PostIP],[FileName]) Values(@MovieID,@UserID,@PostTime,@PostIP,@FileName)";
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,p_Parms));
		}

		//取得一个影片详情
		public MovieInfo GetMovieInfo(int MovieID)
		{
			MovieInfo Info = new MovieInfo();
			// MovieID is set before the read, so a missing movie yields an Info with only MovieID
			// filled and every other member at its default.
			Info.MovieID = MovieID;

			string strSql = "select * from NT_Movie where MovieID=" + MovieID;
			IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text,strSql,null);
			if(rdr.Read())
			{
				Info.Title = Convert.ToString(rdr["Title"]);
				Info.Director = Convert.ToString(rdr["Director"]);
				Info.Billing = Convert.ToString(rdr["Billing"]);
				Info.YearOnShow = Convert.ToInt32(rdr["YearOnShow"]);
				Info.Gut = Convert.ToString(rdr["Gut"]);
				Info.Comments = Convert.ToInt32(rdr["Comments"]);
				Info.Seen = Convert.ToInt32(rdr["Seen"]);
				Info.Wanna = Convert.ToInt32(rdr["Wanna"]);
				Info.Wonna = Convert.ToInt32(rdr["Wonna"]);
				Info.Score = Convert.ToInt32(rdr["Score"]);
				Info.PosterFile = Convert.ToString(rdr["PosterFile"]);
				Info.zt_dy = Convert.ToString(rdr["zt_dy"]);
				Info.zt_dy1 = Convert.ToString(rdr["zt_dy1"]);
				Info.zt_url = Convert.ToString(rdr["zt_url"]);
				Info.zt_url1 = Convert.ToString(rdr["zt_url1"]);
				Info.IsRec = Convert.ToInt32(rdr["IsRec"]);
			}
			rdr.Close();

			return Info;
		}

		public MoviePosterInfo getMoviePosterInfo(int ID)
		{
			MoviePosterInfo Info = new MoviePosterInfo();
			// ID is set first and the nullable columns are checked for DBNull, so a missing row or
			// null column leaves those members at their defaults.
			Info.ID = ID;
			string strSql = "select ID,MovieID,UserID,PostTime,PostIP,FileName from NT_MoviePoster where ID=" + ID;
			IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text,strSql,null);
			if(rdr.Read())
			{
				Info.MovieID = Convert.ToInt32(rdr["MovieID"]);
				Info.UserID = Convert.ToInt32(rdr["UserID"]);
				if(rdr["PostTime"] != DBNull.Value)
					Info.PostTime = Convert.ToDateTime(rdr["PostTime"]);
				if(rdr["PostIP"] != DBNull.Value)
					Info.PostIP = Convert.ToString(rdr["PostIP"]);
				if(rdr["FileName"] != DBNull.Value)
					Info.FileName = Convert.ToString(rdr["FileName"]);
			}
			rdr.Close();

			return Info;
		}

		public int DelMoviePoster(int ID)
		{
			string strSql = "Delete From NT_MoviePoster Where ID=" + ID;
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,strSql,null));
		}
		
		#region 取得参数
		/// <summary>
		/// Values are assigned by index, so the array order and the assignments below must match;
		/// adding a parameter means shifting every later index. AddMovie and EditMovie share this
		/// set, each statement referencing only the names it needs.
		/// </summary>
		private SqlParameter[] getMovieParameters(MovieInfo Info)
		{
			SqlParameter[] p_Parms = new SqlParameter[]
				{
					new SqlParameter("@MovieID",SqlDbType.Int,4),
					new SqlParameter("@Title",SqlDbType.NVarChar,50),
					new SqlParameter("@Director",SqlDbType.NVarChar,255),
					new SqlParameter("@Billing",SqlDbType.NVarChar,255),
					new SqlParameter("@YearOnShow",SqlDbType.Int,4),
					new SqlParameter("@Gut",SqlDbType.NVarChar,4000),
					new SqlParameter("@Comments",SqlDbType.Int,4),
					new SqlParameter("@Seen",SqlDbType.Int,4),
					new SqlParameter("@Wanna",SqlDbType.Int,4),
					new SqlParameter("@Wonna",SqlDbType.Int,4),
					new SqlParameter("@Score",SqlDbType.Int,4),
					new SqlParameter("@PosterFile",SqlDbType.NVarChar,50),
					new SqlParameter("@ztdy",SqlDbType.NVarChar,50),
					new SqlParameter("@ztdy1",SqlDbType.NVarChar,50),
					new SqlParameter("@zturl",SqlDbType.NText),
					new SqlParameter("@zturl1",SqlDbType.NText),
					new SqlParameter("@IsRec",SqlDbType.Int,4)
				};

			p_Parms[0].Value = Info.MovieID;
			p_Parms[1].Value = Info.Title;
			p_Parms[2].Value = Info.Director;
			p_Parms[3].Value = Info.Billing;
			p_Parms[4].Value = Info.YearOnShow;
			p_Parms[5].Value = Info.Gut;
			p_Parms[6].Value = Info.Comments;
			p_Parms[7].Value = Info.Seen;
			p_Parms[8].Value = Info.Wanna;
			p_Parms[9].Value = Info.Wonna;
			p_Parms[10].Value = Info.Score;
			p_Parms[11].Value = Info.PosterFile;
			p_Parms[12].Value = Info.zt_dy;
			p_Parms[13].Value = Info.zt_dy1;
			p_Parms[14].Value = Info.zt_url;
			p_Parms[15].Value = Info.zt_url1;
			p_Parms[16].Value = Info.IsRec;

			return p_Parms;
		}
		
		private SqlParameter[] getMoviePosterParameters(MoviePosterInfo Info)
		{
			// Assigned by index below, so this order and the assignments must stay in step.
			SqlParameter[] p_Parms = new SqlParameter[]
				{
					new SqlParameter("@ID",SqlDbType.Int,4),
					new SqlParameter("@MovieID",SqlDbType.Int,4),
					new SqlParameter("@UserID",SqlDbType.Int,4),
					new SqlParameter("@PostTime",SqlDbType.DateTime,8),
					new SqlParameter("@PostIP",SqlDbType.VarChar,15),
					new SqlParameter("@FileName",SqlDbType.NVarChar,255)
				};

			p_Parms[0].Value = Info.ID;
			p_Parms[1].Value = Info.MovieID;
			p_Parms[2].Value = Info.UserID;
			p_Parms[3].Value = Info.PostTime;
			p_Parms[4].Value = Info.PostIP;
			p_Parms[5].Value = Info.FileName;

			return p_Parms;
		}

		private SqlParameter[] getMovieSortParameters(MovieSortInfo Info)
		{
			// Same index-based filling as the other builders; AddSortForMovie references all five
			// names.
			SqlParameter[] p_Parms = new SqlParameter[]
				{
					new SqlParameter("@MovieID",SqlDbType.Int,4),
					new SqlParameter("@SortID",SqlDbType.Int,4),
					new SqlParameter("@PostTime",SqlDbType.DateTime,8),
					new SqlParameter("@PostIP",SqlDbType.VarChar,15),
					new SqlParameter("@CreatorID",SqlDbType.Int,4)
				};

			p_Parms[0].Value = Info.MovieID;
			p_Parms[1].Value = Info.SortID;
			p_Parms[2].Value = Info.PostTime;
			p_Parms[3].Value = Info.PostIP;
			p_Parms[4].Value = Info.CreatorID;

			return p_Parms;
		}
		#endregion
	}
}
