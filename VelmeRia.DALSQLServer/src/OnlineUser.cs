/*
 * Reads and writes the NT_OnlineUser table, whose rows hold a row id, user id, name, last IP, last
 * URL and last time. Each read maps NULL columns to 0, an empty string or DateTime.MinValue. Add
 * and Update both take their parameters from getParameters. Add replaces any row with the same IP
 * inside its own transaction, while the other calls go straight through DbHelper. Rows whose
 * LastTime is more than 20 minutes old count as expired: DeleteExpires purges them and OnlineList
 * leaves them out.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Model;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using System.Collections.Generic;
using VelmeRia.Config;
using System.Data.Common;
namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 在线列表
	/// </summary>
	public class OnlineUser:DbBase,IOnlineUser
	{
		/// <summary>
		/// 检查对象是否在线
		/// </summary>
		/// <param name="userid">对象ID</param>
		/// <returns>如果在线，则为真</returns>
		public bool IsOnline( int userid )
		{
            SqlParameter param1 = new SqlParameter("@userid",SqlDbType.Int,4);
            param1.Value=userid;
            SqlParameter[] param=new SqlParameter[]{param1};
			string sql="select count(*) from NT_OnlineUser where userid=@userid";

			// If any row matches the result is true, even when one user has several rows.
			int count= Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,sql,param) );
			if (count>0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 取得在线信息
		/// </summary>
		/// <param name="id">id</param>
		/// <returns>返回在线信息，未找到返回空对象</returns>
		public OnlineUserInfo getInfo(int id)
		{
			// This object is returned even when no row matches, so callers never get null. Its
			// fields then keep OnlineUserInfo's defaults.
			OnlineUserInfo rs=new OnlineUserInfo();

            SqlParameter param1 = new SqlParameter("@id",SqlDbType.Int,4);
            param1.Value=id;
            SqlParameter[] param=new SqlParameter[]{param1};
			string sql="select userid,username,lastip,lasturl,id,lasttime from NT_OnlineUser where id=@id";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql,param);
			// Only the first row is read. The column order in the SELECT fixes the ordinals 0 to 5
			// used below.
			if (dr.Read())
			{
				rs.UserID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
				rs.UserName = dr.IsDBNull(1) ? "" : dr.GetString(1);
				rs.LastIP = dr.IsDBNull(2) ? "" : dr.GetString(2);
				rs.LastURL = dr.IsDBNull(3) ? "" : dr.GetString(3);
				rs.ID = dr.IsDBNull(4) ? 0 : dr.GetInt32(4);
				rs.LastTime = dr.IsDBNull(5) ? DateTime.MinValue : dr.GetDateTime(5);
			}
			dr.Dispose();
			return rs;
		}

		/// <summary>
		/// 取得在线信息
		/// </summary>
		/// <param name="userid">对象ID（用户ID）</param>
		/// <param name="isuserid">如果为True，则为userid为用户ID，否则，为对象ID</param>
		/// <returns>返回在线信息，未找到返回空对象</returns>
		public OnlineUserInfo getInfo(int userid,bool isuserid)
		{
			// When isuserid is false, the value is taken as the row id and the call is passed to
			// getInfo(int).
			if (isuserid==false)
				return getInfo(userid);

			OnlineUserInfo rs=new OnlineUserInfo();

			SqlParameter param1 = new SqlParameter("@userid",SqlDbType.Int,4);
			param1.Value=userid;
			SqlParameter[] param=new SqlParameter[]{param1};
			string sql="select userid,username,lastip,lasturl,id,lasttime from NT_OnlineUser where userid=@userid";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql,param);
			// One user can have rows for several IPs. With no ORDER BY, the server decides which
			// row is read first.
			if (dr.Read())
			{
				rs.UserID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
				rs.UserName = dr.IsDBNull(1) ? "" : dr.GetString(1);
				rs.LastIP = dr.IsDBNull(2) ? "" : dr.GetString(2);
				rs.LastURL = dr.IsDBNull(3) ? "" : dr.GetString(3);
				rs.ID = dr.IsDBNull(4) ? 0 : dr.GetInt32(4);
				rs.LastTime = dr.IsDBNull(5) ? DateTime.MinValue : dr.GetDateTime(5);
			}
			dr.Dispose();
			return rs;
		}

		/// <summary>
		/// 添加在线信息
		/// </summary>
		/// <param name="info">在线信息</param>
		/// <returns>返回影响行数</returns>
		public int Add(OnlineUserInfo info)
        {
            // Both statements use this one array, and each SQL text refers only to the names it
            // needs. The insert leaves out id, so the table supplies that value.
            SqlParameter[] param =getParameters(info);

            // The connection and transaction are opened here so that the delete and the insert
            // succeed or fail together. A new entry from an IP that already has a row replaces
            // that row instead of adding a second one.
            SqlConnection connection = new SqlConnection(DBConfig.CnString);
            connection.Open();
            SqlTransaction trans = connection.BeginTransaction();
            try
            {
                string COMMAND="delete from NT_OnlineUser where LastIP=@LastIP";
                DbHelper.ExecuteNonQuery(trans, CommandType.Text, COMMAND, param);
                
                COMMAND = "insert into NT_OnlineUser(userid,username,lastip,lasturl,lasttime) values(@UserID,@UserName,@LastIP,@LastUrl,@LastTime)";
                int result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, COMMAND, param);
                
                // The commit comes before the return. The finally block closes the connection on
                // both success and failure.
                trans.Commit();
                return result;
            }
            catch (SqlException e)
            {
                // Only a SqlException reaches this rollback. The exception is then thrown again to
                // the caller.
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (connection.State == ConnectionState.Open) connection.Close();
            }
		}

		/// <summary>
		/// 更改在线信息
		/// </summary>
		/// <param name="info">在线信息</param>
		/// <returns>返回影响行数</returns>
		public int Update(OnlineUserInfo info)
		{
            SqlParameter[] param = getParameters(info);

            // The WHERE matches on UserID and LastIP, and the SET writes those same values back.
            // In effect only UserName, LastUrl and LastTime change. If no row matches, for example
            // after expiry, the result is 0 and nothing is inserted.
            string COMMAND = "update NT_OnlineUser "
                + "set UserID=@UserID,UserName=@UserName,LastIP=@LastIP,LastUrl=@LastUrl,LastTime=@LastTime "
                + "where UserID=@UserID and LastIP=@LastIP";
            int i = DbHelper.ExecuteNonQuery(CommandType.Text, COMMAND, param);
			return i;
		}

		/// <summary>
		/// 删除一个对象
		/// </summary>
		/// <param name="id">主键Id</param>
		/// <returns>返回影响行数</returns>
		public int Delete(int id)
		{
			SqlParameter param1 = new SqlParameter("@id",SqlDbType.Int,4);
			param1.Value=id;
			SqlParameter[] param=new SqlParameter[]{param1};
			string sql="delete from NT_OnlineUser where id=@id";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, param);
		}

		/// <summary>
		/// 删除一个用户的在线信息
		/// </summary>
		/// <param name="userid">主键Id</param>
		/// <param name="isuserid">如果为True，则为userid为用户ID，否则，为对象ID</param>
		/// <returns>返回影响行数</returns>
		public int Delete(int userid,bool isuserid)
		{
			// When isuserid is false, the value is taken as the row id and the call is passed to
			// Delete(int).
			if (isuserid==false)
				return Delete(userid);

			SqlParameter param1 = new SqlParameter("@userid",SqlDbType.Int,4);
			param1.Value=userid;
			SqlParameter[] param=new SqlParameter[]{param1};
			string sql="delete from NT_OnlineUser where userid=@userid";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, param);
		}

		/// <summary>
		/// 返回在线对象数
		/// </summary>
		/// <returns>返回在线对象数</returns>
		public int Count()
		{
			string sql="select count(*) from NT_OnlineUser";
            // No parameters are passed. The count includes expired rows that DeleteExpires has not
            // removed yet.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, null));
		}

		/// <summary>
		/// 检查在线对象是否存在
		/// </summary>
		/// <param name="userid">对象用户ID</param>
		/// <param name="lastip">登录IP</param>
		/// <returns>如果存在，则返回真</returns>
		public bool CheckOnline(int userid, string lastip)
		{
            SqlParameter[]   param = new SqlParameter[] { 
				new SqlParameter("@UserID", SqlDbType.Int,4),
				new SqlParameter("@LastIP", SqlDbType.NVarChar,18) };
			param[0].Value = userid;
			param[1].Value = lastip;
			string COMMAND="select count(*) from NT_OnlineUser where UserID=@UserID and LastIP=@LastIP";
            int i = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, COMMAND, param));
			// Like IsOnline, but the user and the IP must both match.
			return i>0?true:false;
		}

		/// <summary>
		/// 删除过期的在线对象
		/// </summary>
		public void DeleteExpires()
		{
			SqlParameter param1 = new SqlParameter("@LastTime",SqlDbType.DateTime,8);
			// The cutoff uses local time. For example, at 10:30 every row with LastTime before
			// 10:10 is deleted, so LastTime must be written on the same clock.
			param1.Value=DateTime.Now.AddMinutes(-20);
			SqlParameter[] param=new SqlParameter[]{param1};
			string sql="delete from NT_OnlineUser where LastTime<@LastTime";
            DbHelper.ExecuteNonQuery(CommandType.Text, sql, param);
		}

		/// <summary>
		/// 取得在线用户或访客列表
		/// </summary>
		/// <returns>取得的在线对象列表</returns>
		public List<OnlineUserInfo> OnlineList()
		{
			List<OnlineUserInfo> rs=new List<OnlineUserInfo>();

            SqlParameter param1 = new SqlParameter("@LastTime", SqlDbType.DateTime, 8);
			// This is the same 20-minute window as DeleteExpires, so the list is correct even
			// before a purge has run. A row whose LastTime equals the cutoff is neither deleted
			// nor listed, because the comparisons are strict.
			param1.Value=DateTime.Now.AddMinutes(-20);
			SqlParameter[] param=new SqlParameter[]{param1};
			string sql="select userid,username,lastip,lasturl,id,lasttime from NT_OnlineUser where LastTime>@LastTime";
			
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, param);
			while (dr.Read())
			{
				OnlineUserInfo info=new OnlineUserInfo();
				info.UserID=dr.IsDBNull(0)?0:dr.GetInt32(0);
				info.UserName=dr.IsDBNull(1)?"":dr.GetString(1);
				info.LastIP=dr.IsDBNull(2)?"":dr.GetString(2);
				info.LastURL=dr.IsDBNull(3)?"":dr.GetString(3);
				info.ID=dr.IsDBNull(4)?0:dr.GetInt32(4);
				info.LastTime=dr.IsDBNull(5)?DateTime.MinValue:dr.GetDateTime(5);
				rs.Add(info);
			}
			dr.Dispose();
			return rs;
		}

		/// <summary>
		/// 返回参数列表
		/// </summary>
		private SqlParameter[] getParameters(OnlineUserInfo Info)
        {
			// Field sizes are UserName 50, LastIP 18 and LastUrl 256 characters. The value lines
			// below fill indexes 0 to 5 in this order.
			SqlParameter[] param = new SqlParameter[] 
				{
				new SqlParameter("@ID", SqlDbType.Int,4),
				new SqlParameter("@UserID", SqlDbType.Int,4),
				new SqlParameter("@UserName", SqlDbType.NVarChar,50),
				new SqlParameter("@LastIP", SqlDbType.NVarChar,18),
				new SqlParameter("@LastUrl", SqlDbType.NVarChar,256),
				new SqlParameter("@LastTime", SqlDbType.DateTime,8) 
				};
			param[0].Value= Info.ID;
			param[1].Value= Info.UserID;
			param[2].Value= Info.UserName;
			param[3].Value= Info.LastIP;
			param[4].Value= Info.LastURL;
			param[5].Value= Info.LastTime;
			return param;
		}

	}

}
