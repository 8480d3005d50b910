/*
 * Writes vote records to NT_DisVote. Add gets a typed parameter set for a DisVoteInfo from
 * getParameters, runs an INSERT of VoteID and UserID through DbHelper, and returns the number of
 * affected rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Model;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using System.Data.Common;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 表决记录数据库操作
	/// </summary>
	public class DisVote:DbBase,IDisVote
	{

		/// <summary>
		/// 添加表决记录数据
		/// </summary>
		/// <param name="Info">增加的数据</param>
		/// <returns>影响行数</returns>
		public int Add( DisVoteInfo Info)
		{
			SqlParameter[] param = getParameters(Info);
			string sql = "Insert Into [NT_DisVote]([VoteID],[UserID]) Values(@VoteID,@UserID)";
			return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,sql,param));

		}

		/// <summary>
		/// 返回SqlParameter[],参数列表
		/// </summary>
		private SqlParameter[] getParameters(DisVoteInfo Info)
		{
			// All three parameters are 4-byte ints. The indexes 0 to 2 used below must follow this
			// array order.
			SqlParameter[] param = new SqlParameter[] {
				new SqlParameter("@ID", SqlDbType.Int,4),
				new SqlParameter("@VoteID", SqlDbType.Int,4),
				new SqlParameter("@UserID", SqlDbType.Int,4) };
			param[0].Value= Info.ID;
			param[1].Value= Info.VoteID;
			param[2].Value= Info.UserID;
			return param;
		}
	}

}
