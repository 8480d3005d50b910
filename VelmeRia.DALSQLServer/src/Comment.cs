/*
 * Reads, counts, adds and deletes comments on mini-blog entries, and "mini" is the only Type value
 * that selects a query. The two writers each open their own connection and transaction, so that
 * the comment row, the entry's Comments counter and, when adding, the owner's notification change
 * together. Each writer commits and then calls User.updateinte outside the transaction. On a
 * SqlException it rolls back and rethrows. The readers go straight through DbHelper without a
 * transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 数据访问类:Comment
	/// </summary>
	public class Comment:DbBase, IComment
	{
		#region  BasicMethod

        /// <summary>
        /// Returns the reader DbHelper gives for all comments on entry id, in no set order because
        /// the query has no ORDER BY.
        /// </summary>
        public IDataReader GetCommentList(int id, string Type)
        {
            string sql = string.Empty;
            switch (Type)
            {
                case "mini":
                    sql = "select ID,Commentator,Content,MiniBlogID,PostTime from NT_MiniBlogComment where MiniBlogID=" + id;
                    break;
            }
            return DbHelper.ExecuteReader(CommandType.Text, sql);
        }

        /// <summary>
        /// Counts the comments on entry id through Convert.ToInt32 on the scalar, so an entry with
        /// no comments gives 0.
        /// </summary>
        public int GetCommentCount(int id, string Type)
        {
            string sql = string.Empty;
            switch (Type)
            {
                case "mini":
                    sql = "select count(ID) from NT_MiniBlogComment where MiniBlogID=" + id;
                    break;
            }          
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql));
        }

        public void DelComment(int UserID, int id, string Type)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction sqltran = cn.BeginTransaction();
            try
            {
                // The entry ID is read before the delete, while the comment row still exists. If
                // no comment has this ID, the null scalar converts to 0 and the counter update
                // below is skipped.
                string sql = "select MiniBlogID from NT_MiniBlogComment where ID=" + id;
                int miniblogid = Convert.ToInt32(DbHelper.ExecuteScalar(sqltran, CommandType.Text, sql));
                sql = string.Empty;
                switch (Type)
                {
                    case "mini":
                        // The Commentator condition limits the delete to the author's own comment,
                        // so another user's ID matches no row.
                        sql = "delete from NT_MiniBlogComment where Commentator=" + UserID + " and ID=" + id;
                        break;
                }
                DbHelper.ExecuteNonQuery(sqltran, CommandType.Text, sql);
                if (miniblogid > 0)
                {
                    string miniblogsql = "update NT_MiniBlog set Comments=Comments-1 where ID=" + miniblogid;
                    DbHelper.ExecuteNonQuery(sqltran, CommandType.Text, miniblogsql);
                }

                sqltran.Commit();
                User user = new User();
                user.updateinte(UserID, 1, 0, 1, "删除心情日记评论");
            }
            catch (SqlException e)
            {
                sqltran.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
		
        public int AddComment(int UserID, string Type, int InfoID, string Content, int CommentID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction sqltran = cn.BeginTransaction();
            try
            {
                string sql = string.Empty;
                switch (Type)
                {
                    case "mini":
                        sql = "insert into  NT_MiniBlogComment (Commentator,MiniBlogID,Content,CommentID,PostTime,PostIP) values (" + UserID + "," + InfoID + ",@Content," + CommentID + ",@PostTime,@PostIP)";
                        break;
                    default:
                        sql = string.Empty;
                        break;
                }
                // Only the free text, the time and the client IP are bound as parameters. A null
                // Content or IP is stored as an empty string rather than NULL.
                SqlParameter[] parameters = {
                        new SqlParameter("@Content", SqlDbType.NVarChar),
                        new SqlParameter("@PostTime", SqlDbType.DateTime),
                        new SqlParameter("@PostIP", SqlDbType.VarChar)
                };
                parameters[0].Value = Content ?? string.Empty;
                parameters[1].Value = DateTime.Now;
                parameters[2].Value = Common.Public.GetClientIP() ?? string.Empty;
                switch (Type)
                {
                    case "mini":
                        // Looks up the entry's owner so that Notify can address them. This runs in
                        // the same transaction before the insert, so a failing insert rolls the
                        // notification back as well.
                        string miniblogsql = "select UserID from NT_MiniBlog where ID=" + InfoID;
                        int UID = Convert.ToInt32(DbHelper.ExecuteScalar(sqltran, CommandType.Text, miniblogsql));
                        int n = Notify(sqltran,EnumNotifyType.TA评论日记, UserID, UID, "评论了您的心情日记", InfoID);
                        break;
                }
                // The method returns whatever DbHelper.ExecuteNonQuery reports for the insert.
                int UserLogID = Convert.ToInt32(DbHelper.ExecuteNonQuery(sqltran, CommandType.Text, sql, parameters));
                // Keeps NT_MiniBlog.Comments in step with the comment rows: this adds 1, and
                // DelComment takes 1 away.
                string miniblogupdatesql = "update NT_MiniBlog set Comments=Comments+1 where ID=" + InfoID;
                DbHelper.ExecuteNonQuery(sqltran, CommandType.Text, miniblogupdatesql);

                sqltran.Commit();
                User user = new User();
                user.updateinte(UserID, 1, 0, 0, "发表心情日记评论");
                return UserLogID;

            }
            catch (SqlException e)
            {
                sqltran.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
		#endregion  BasicMethod
	}
}
