/*
 * Stores comments on shares in SQL Server. Add checks the share's privacy against the commenter
 * and then, in one transaction, raises the share's comment count, inserts the comment and writes a
 * user log; it updates points after the commit. Both Del overloads delete a comment, log the
 * deletion and lock the related log rows in one transaction. The admin overload matches on ID
 * alone, the user overload on ID and owner. Info reads one row back into a ShareCommentInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 数据访问类:NT_ShareComment
	/// </summary>
	public class ShareComment :DbBase, IShareComment
	{
		#region  成员方法

		/// <summary>
		/// 增加一条记录
		/// </summary>
		public int Add(ShareCommentInfo Info)
		{
            // Each write method opens its own connection, and every statement in it runs through
            // the transaction begun on that connection.
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
			SqlTransaction tran = conn.BeginTransaction();
			try
			{
                #region 检验隐私
                Share s = new Share();
                ShareInfo sInfo = new ShareInfo();
                sInfo = s.Info(Info.ShareID);
                // CheckPrivacy weighs the share's privacy setting against the commenter and the
                // share's owner; on failure Add returns 0 before anything is written.
                if (!CheckPrivacy(conn, sInfo.Privacy, Info.UserID, sInfo.UserID))
                    return 0;
                #endregion

				try
				{
					#region 更新分享评论数
					// The count is raised inside the same transaction as the insert, so a failed
					// insert rolls the count back too.
					string strSql=@"Update [NT_Share] Set [Comments]=[Comments]+1 Where [ID]="+Info.ShareID;
					DbHelper.ExecuteScalar(tran,CommandType.Text,strSql,null);
					#endregion

					#region 获取参数更新
					SqlParameter[] parameters = getParameters(Info);
						
					// Select @@IDENTITY in the same batch returns the new comment's ID, which
					// becomes the log entry's related record.
					strSql=@"Insert Into [NT_ShareComment]([ShareID],[UserID],[Content],[PostTime],[PostIP],[IsLock])
					Values(@ShareID,@UserID,@Content,@PostTime,@PostIP,@IsLock);Select @@IDENTITY";
					int ReturnValue=Convert.ToInt32(DbHelper.ExecuteScalar(tran,CommandType.Text,strSql,parameters));
					#endregion

					// Add returns UserLog's result, not the new comment ID.
					int re=UserLog(tran,EnumUserAction.AddShareComment,Info.UserID,"添加了分享评论",ReturnValue);
				
					tran.Commit();

					#region 更新积分
					// This runs after Commit and outside the transaction, so a failure here leaves
					// the committed comment in place.
					User user = new User();
					user.updateinte(Info.UserID, 1, 0, 0, "评论了分享");
					#endregion 

					return re ;
				}
				catch (SqlException E)
				{
					tran.Rollback();
					throw E;
				}
			}
			finally
			{
				if (conn.State==ConnectionState.Open)
					conn.Close();
			}
		}


		/// <summary>
		/// 删除一条记录(管理员调用)
		/// </summary>
		public int Del(int ID)
		{
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
			try
			{
				string strSql="Delete From [NT_ShareComment] Where [ID]="+ID;
				// re holds the number of rows deleted; for an unknown ID it is 0, nothing is
				// logged and 0 is returned.
				int re=DbHelper.ExecuteNonQuery(tran,CommandType.Text,strSql,null);

				if(re>0)
				{
					// Admin deletions are logged under user ID 0.
					re=UserLog(tran,EnumUserAction.ManageDeleteShareComment,0,"删除分享评论",ID);

					// Locks both the original "add" log and the "delete" log whose CorrespondInfo
					// is this comment's ID.
					strSql=@"Update [NT_UserLog] Set [IsLock]="+(int)EnumIsLock.Lock+
						" Where ([CorrespondInfo]="+ID+" And ([ActionType]="+(int)EnumUserAction.AddShareComment+" Or [ActionType]="+(int)EnumUserAction.ManageDeleteShareComment+")) ";
					DbHelper.ExecuteNonQuery(tran,CommandType.Text,strSql,null);
				}

				tran.Commit();

				return re;
			}
			catch (SqlException E)
			{
				tran.Rollback();
				throw E;
			}
			finally
			{
				if (conn.State==ConnectionState.Open)
					conn.Close();
			}
		}

		/// <summary>
		/// 删除一条记录(用户自己删除自己的评论时，调用)
		/// </summary>
		public int Del(int ID, int UserID)
		{
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
			string strSql;
			try
			{
				// Matching on UserID as well limits a user to their own comments; on a mismatch re
				// stays 0.
				strSql="Delete From [NT_ShareComment] Where [UserID]="+UserID+" And [ID]="+ID;
				int re=DbHelper.ExecuteNonQuery(tran,CommandType.Text,strSql,null);

				if(re>0)
				{
					re=UserLog(tran,EnumUserAction.ManageDeleteShareComment,UserID,"删除分享评论",ID);

					strSql=@"Update [NT_UserLog] Set [IsLock]="+(int)EnumIsLock.Lock+
						" Where ([CorrespondInfo]="+ID+" And ([ActionType]="+(int)EnumUserAction.AddShareComment+" Or [ActionType]="+(int)EnumUserAction.ManageDeleteShareComment+")) ";
					DbHelper.ExecuteNonQuery(tran,CommandType.Text,strSql,null);
				}

				tran.Commit();

				#region 更新积分
				User user = new User();
				// Runs after every commit that raises no exception, including when no row was
				// deleted.
				user.updateinte(UserID, 1, 0, 1, "删除了分享评论");
				#endregion

				return re;
			}
			catch (SqlException E)
			{
				tran.Rollback();
				throw E;
			}
			finally
			{
				if (conn.State == ConnectionState.Open)
					conn.Close();
			}
		}
    


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ShareCommentInfo Info(int ID)
		{
			// When no row matches, a ShareCommentInfo with default field values is returned rather
			// than null.
			ShareCommentInfo Info=new ShareCommentInfo();
			string strSql="Select [ID],[ShareID],[UserID],[Content],[PostTime],[PostIP],[IsLock] From [NT_ShareComment] Where [ID]="+ID;
			IDataReader Reader=DbHelper.ExecuteReader(CommandType.Text,strSql,null);
			if(Reader.Read())
			{
				Info.ID=Convert.ToInt32(Reader["ID"].ToString());
				Info.ShareID=Convert.ToInt32(Reader["ShareID"].ToString());
				Info.UserID=Convert.ToInt32(Reader["UserID"].ToString());
				// Only Content and PostIP are checked for DBNull; the other columns are converted
				// directly.
				if(Reader["Content"]!=System.DBNull.Value)Info.Content=Reader["Content"].ToString();
				Info.PostTime=Convert.ToDateTime(Reader["PostTime"].ToString());
				if(Reader["PostIP"]!=System.DBNull.Value)Info.PostIP=Reader["PostIP"].ToString();
				Info.IsLock=(EnumIsLock)Convert.ToInt32(Reader["IsLock"].ToString());
				
			}
			Reader.Close();
			return Info;
		}

		private SqlParameter[] getParameters(ShareCommentInfo Info)
		{
			// The value assignments below rely on this order: index 0 is @ID through index 6
			// @IsLock.
			SqlParameter[] parameters = {
										new SqlParameter("@ID", SqlDbType.Int,4),new SqlParameter("@ShareID", SqlDbType.Int,4),new SqlParameter("@UserID", SqlDbType.Int,4),
										new SqlParameter("@Content", SqlDbType.NVarChar,255),new SqlParameter("@PostTime", SqlDbType.DateTime,8),new SqlParameter("@PostIP", SqlDbType.VarChar,15),new SqlParameter("@IsLock", SqlDbType.Bit)};
			parameters[0].Value =Info.ID;parameters[1].Value =Info.ShareID;parameters[2].Value =Info.UserID;
			parameters[3].Value =Info.Content;parameters[4].Value =Info.PostTime;parameters[5].Value =Info.PostIP;parameters[6].Value =Info.IsLock;
			return parameters;
		}
		#endregion  成员方法

	}
}
