/*
 * Stores and reads vote replies in NT_VoteComm, where rows are grouped by their PID value. Add
 * sends a parameter array built by getParameters. The read methods map reader rows to
 * VoteCommInfo, converting every column except Content without a DBNull check. Info looks only at
 * rows with PID 0 for one user and vote. ReplyCnt and List select rows whose PID equals the given
 * value, and Del removes a row only when the user matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 此类处理投票回复信息
    /// </summary>
    public class VoteComm : DbBase, IVoteComm
    {
        /// <summary>
        /// 添加投票回复信息
        /// </summary>
        /// <param name="Info">投票回复信息</param>
        /// <returns></returns>
        public int Add(VoteCommInfo Info)
        {
            // @ID is in the array but not in the insert, so Info.ID is never written. The method
            // returns the inserted row count.
            SqlParameter[] parameters = this.getParameters(Info);
            string strSql = "Insert Into [NT_VoteComm]([UserID],[VoteID],[Content],[PID],[AddTime]) Values(@UserID,@VoteID,@Content,@PID,@AddTime)";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters));
        }

        /// <summary>
        /// 获取指定投票回复总数
        /// </summary>
        /// <param name="PID">投票回复父ID</param>
        /// <returns></returns>
        public int ReplyCnt(int PID)
        {
            // Counts the rows whose PID equals the argument, giving 0 when there are none.
            string strSql = "Select Count([ID]) From [NT_VoteComm] Where [PID]=" + PID;
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql));
        }

        /// <summary>
        /// 删除指定投票回复
        /// </summary>
        /// <param name="ID">投票回复ID</param>
        /// <param name="UserID">投票回复用户ID</param>
        public void Del(int ID, int UserID)
        {
            // Both ID and UserID must match. A call for another user's reply deletes nothing and
            // raises no error. Rows whose PID equals this ID are not removed here.
            string strSql = "Delete From [NT_VoteComm] Where [ID]=" + ID + " And [UserID]=" + UserID;
            DbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        /// <summary>
        /// 获取指定投票回复
        /// </summary>
        /// <param name="UserID">投票回复用户ID</param>
        /// <param name="VoteID">投票ID</param>
        public VoteCommInfo Info(int UserID, int VoteID)
        {
            VoteCommInfo Info = new VoteCommInfo();
            // Only rows with PID 0 are considered. The query has no ordering, so if several match,
            // whichever row the reader returns first is used. With no match, the object is
            // returned as constructed.
            string strSql = "Select [ID],[UserID],[VoteID],[Content],[PID],[AddTime] From [NT_VoteComm] Where [UserID]=" + UserID + " And VoteID=" + VoteID + " And [PID]=0";
            IDataReader dataReader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            if (dataReader.Read())
            {
                Info.ID = Convert.ToInt32(dataReader["ID"].ToString());
                Info.UserID = Convert.ToInt32(dataReader["UserID"].ToString());
                Info.VoteID = Convert.ToInt32(dataReader["VoteID"].ToString());
                if (dataReader["Content"] != DBNull.Value) Info.Content = dataReader["Content"].ToString();
                Info.PID = Convert.ToInt32(dataReader["PID"].ToString());
                // AddTime goes through a string round trip. Both ToString and Convert.ToDateTime
                // use the current culture.
                Info.AddTime = Convert.ToDateTime(dataReader["AddTime"].ToString());
            }
            dataReader.Close();
            return Info;
        }

        /// <summary>
        /// 获取指定投票回复列表
        /// </summary>
        /// <param name="PID">投票回复父ID</param>
        public List<VoteCommInfo> List(int PID)
        {
            List<VoteCommInfo> modelList = new List<VoteCommInfo>();

            // Ordering by ID ascending returns the rows in ID order.
            string strSql = "Select [ID],[UserID],[VoteID],[Content],[PID],[AddTime] From [NT_VoteComm] Where [PID]=" + PID + " Order By [ID] Asc";
            IDataReader dataReader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            while (dataReader.Read())
            {
                VoteCommInfo Info = new VoteCommInfo();

                Info.ID = Convert.ToInt32(dataReader["ID"].ToString());
                Info.UserID = Convert.ToInt32(dataReader["UserID"].ToString());
                Info.VoteID = Convert.ToInt32(dataReader["VoteID"].ToString());
                if (dataReader["Content"] != DBNull.Value) Info.Content = dataReader["Content"].ToString();
                Info.PID = Convert.ToInt32(dataReader["PID"].ToString());
                Info.AddTime = Convert.ToDateTime(dataReader["AddTime"].ToString());

                modelList.Add(Info);

            }
            dataReader.Close();

            return modelList;
        }

        #region 获取参数
        /// <summary>
        /// 获取参数数据
        /// </summary>
        /// <param name="Info">参数信息</param>
        /// <returns></returns>
        private SqlParameter[] getParameters(VoteCommInfo Info)
        {
            // Content is capped at NVarChar 200 and AddTime is sent as DateTime.
            SqlParameter[] parameters =
            {
				new SqlParameter("@ID",SqlDbType.Int,4),
				new SqlParameter("@UserID",SqlDbType.Int,4),
				new SqlParameter("@VoteID",SqlDbType.Int,4),
				new SqlParameter("@Content",SqlDbType.NVarChar,200),
				new SqlParameter("@PID",SqlDbType.Int,4),
				new SqlParameter("@AddTime",SqlDbType.DateTime,8)
			};
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.UserID;
            parameters[2].Value = Info.VoteID;
            parameters[3].Value = Info.Content;
            parameters[4].Value = Info.PID;
            // AddTime is taken from the caller's object, so the insert stores whatever time the
            // caller set.
            parameters[5].Value = Info.AddTime;
            return parameters;
        }
        #endregion

    }
}
