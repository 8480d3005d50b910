/*
 * Writes and answers group invitations stored in the NT_GroupInvite table. Add runs its existence
 * check and its write inside one transaction on its own connection, while Reponse runs a single
 * update through DbHelper. Both take their values from the same eleven-parameter set that
 * getParameters builds from a GroupInviteInfo, and each SQL text uses only the parameters it
 * names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Config;
namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// GroupInvite
    /// </summary>
    public class GroupInvite:DbBase,IGroupInvite
    {
        #region IGroupInvite 成员
        /// <summary>
        /// Creates an invite for a group, inviting user and invited user, or resets Response to 0
        /// on an existing one, and returns the rows affected by that write.
        /// </summary>
        public int Add(GroupInviteInfo Info)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();

            // Putting the count and the write in one transaction means a SqlException in either
            // step rolls both back.
            SqlTransaction sta = conn.BeginTransaction();

            try
            {
                int Result = 0;

                SqlParameter[] parameters = getParameters(Info);

                string SQL = "Select Count([ID]) From [NT_GroupInvite] Where [GroupID]=@GroupID And [JoinUserID]=@JoinUserID And [UserID]=@UserID";

                int cnt=Convert.ToInt32(DbHelper.ExecuteScalar(sta,CommandType.Text,SQL,parameters));

                

                // A row with the same GroupID, JoinUserID and UserID is reused rather than
                // duplicated, and its Postscript, PostTime, PostIP and InviteFlag are left as they
                // were.
                if (cnt > 0)
                {
                    SQL ="Update [NT_GroupInvite] Set [Response]=0 Where [GroupID]=@GroupID And [JoinUserID]=@JoinUserID And [UserID]=@UserID";
                }
                else
                {
                     SQL = "Insert Into [NT_GroupInvite]([GroupID],[JoinUserID],[UserID],[Postscript],[PostTime],[PostIP],[InviteFlag]) Values(@GroupID,@JoinUserID,@UserID,@Postscript,@PostTime,@PostIP,@InviteFlag)";
                }

                Result=Convert.ToInt32(DbHelper.ExecuteNonQuery(sta,CommandType.Text,SQL,parameters));

                sta.Commit();

                return Result;
            }
            catch (SqlException ex)
            {
                sta.Rollback();
                throw ex;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// Records the reply to an invite and returns the rows affected. The WHERE clause matches
        /// only GroupID and JoinUserID, so every row for that pair gets the same response, whatever
        /// its UserID.
        /// </summary>
        public int Reponse(GroupInviteInfo Info)
        {
            SqlParameter[] parameters = getParameters(Info);

            string SQL = "Update  [NT_GroupInvite] Set [Response]=@Response,[RespTime]=@RespTime,[RespIP]=@RespIP Where [GroupID]=@GroupID And [JoinUserID]=@JoinUserID";

            return DbHelper.ExecuteNonQuery(CommandType.Text,SQL,parameters);
        }

        #endregion

        #region 私有方法
        private SqlParameter[] getParameters(GroupInviteInfo Info)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@ID",SqlDbType.Int,4),
                new SqlParameter("@GroupID",SqlDbType.Int,4),
                new SqlParameter("@JoinUserID",SqlDbType.Int,4),
                new SqlParameter("@UserID",SqlDbType.Int,4),
                new SqlParameter("@Postscript",SqlDbType.NVarChar,255),
                new SqlParameter("@PostTime",SqlDbType.DateTime,8),
                new SqlParameter("@PostIP",SqlDbType.VarChar,15),
                new SqlParameter("@Response",SqlDbType.Int,4),
                new SqlParameter("@RespTime",SqlDbType.DateTime,8),
                new SqlParameter("@RespIP",SqlDbType.VarChar,15),
                new SqlParameter("@InviteFlag",SqlDbType.Bit)
            };
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.GroupID;
            parameters[2].Value = Info.JoinUserID;
            parameters[3].Value = Info.UserID;
            parameters[4].Value = Info.Postscript;
            parameters[5].Value = Info.PostTime;
            parameters[6].Value = Info.PostIP;
            parameters[7].Value = Info.Response;
            parameters[8].Value = Info.RespTime;
            parameters[9].Value = Info.RespIP;
            parameters[10].Value= Info.InviteFlag;

            return parameters;
        
        }
        #endregion
    }
}
