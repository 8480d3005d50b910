/*
 * Reads and writes the options of a vote in the NT_VoteOption table, where each option keeps its
 * own running count in Cnt. Each public method builds its parameters with one of three private
 * helpers, runs one statement through DbHelper, and fills VoteOptionInfo objects column by column
 * from the reader. The three-argument OptionList also reads NT_ToVote to decide whether a user has
 * already voted. If so, it returns only the options that user picked. Otherwise, it returns the
 * full option list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using VelmeRia.DALFactory;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Config;
namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// VoteOption
    /// </summary>
    public class VoteOption:DbBase,IVoteOption
    {
        #region IVoteOption 成员

        /// <summary>
        /// Inserts one option for a vote and returns the rows affected.
        /// </summary>
        public int Add(VoteOptionInfo Info)
        {
            SqlParameter[] parameters = getParameters(Info);

            string SQL = "Insert Into [NT_VoteOption]([VoteID],[OptionName],[Cnt]) Values(@VoteID,@OptionName,@Cnt)";

            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,SQL,parameters));
        }

        /// <summary>
        /// Adds one to an option's count in a single UPDATE, so the database does the increment.
        /// Returns 0 when no option has that ID.
        /// </summary>
        public int AddCnt(int ID)
        {
            SqlParameter[] parameters = getIntParameter("@ID", ID);

            string SQL = "Update [NT_VoteOption] Set [Cnt]=[Cnt]+1 Where [ID]=@ID";

            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text,SQL,parameters));
        }

        /// <summary>
        /// Always returns an object, never null. When no row matches, the returned object keeps its
        /// default values, so callers cannot tell a missing option from an empty one by a null
        /// check.
        /// </summary>
        public VoteOptionInfo Info(int ID)
        {
            VoteOptionInfo Info = new VoteOptionInfo();

            SqlParameter[] parameters = getIntParameter("@ID", ID);

            string SQL = "Select [ID],[VoteID],[OptionName],[Cnt] From [NT_VoteOption] Where [ID]=@ID";

            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, SQL, parameters);

            if (rdr.Read())
            {
                Info.ID = Convert.ToInt32(rdr["ID"].ToString());
                Info.VoteID = Convert.ToInt32(rdr["VoteID"].ToString());
                // A NULL name leaves OptionName at its default instead of becoming an empty
                // string.
                if (rdr["OptionName"] != DBNull.Value) Info.OptionName = rdr["OptionName"].ToString();
                Info.Cnt = Convert.ToInt32(rdr["Cnt"].ToString());               

                
            }
            rdr.Close();

            return Info;
        }

        /// <summary>
        /// Returns every option of a vote, in no set order, and an empty list when the vote has
        /// none.
        /// </summary>
        public List<VoteOptionInfo> OptionList(int VoteID)
        {
            List<VoteOptionInfo> List = new List<VoteOptionInfo>();

            SqlParameter[] parameters = getIntParameter("@VoteID", VoteID);

            string SQL = "Select [ID],[VoteID],[OptionName],[Cnt] From [NT_VoteOption] Where [VoteID]=@VoteID";

            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, SQL, parameters);

            while (rdr.Read())
            {
                VoteOptionInfo Info = new VoteOptionInfo();

                Info.ID = Convert.ToInt32(rdr["ID"].ToString());
                Info.VoteID = Convert.ToInt32(rdr["VoteID"].ToString());
                if (rdr["OptionName"] != DBNull.Value) Info.OptionName = rdr["OptionName"].ToString();
                Info.Cnt = Convert.ToInt32(rdr["Cnt"].ToString());
                
                List.Add(Info);

            }
            rdr.Close();

            return List;
        }

        /// <summary>
        /// The out flag tf reports whether the user has cast a vote in this poll, meaning a
        /// NT_ToVote row with a non-null OptionID exists.
        /// </summary>
        public List<VoteOptionInfo> OptionList(int VoteID, int UserID,out bool tf)
        {
            List<VoteOptionInfo> List = new List<VoteOptionInfo>();

            tf = false;

            string SQL = "Select Count([ID]) From [NT_ToVote] Where [VoteID]=@VoteID And [UserID]=@UserID And [OptionID] is Not  Null";

            int cnt=Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,SQL,getVoteUserParameters(VoteID,UserID)));

            SqlParameter[] parameters;
            // In NT_ToVote, OptionID holds a comma-separated list of option IDs. Wrapping both
            // sides in commas makes the match exact. For example, "3,12" becomes ",3,12,", which
            // contains ",12," for option 12. Option 1 becomes ",1,", which is not found, so it
            // does not falsely match inside "12".
            if (cnt > 0)
            {
                tf=true;
                SQL = "Select a.[ID],a.[VoteID],[OptionName],[Cnt] From [NT_VoteOption] as a inner join [NT_ToVote] as b on charindex(','+cast(a.id as varchar(20))+',', ','+b.OptionID+',')>0 and b.[VoteID]=@VoteID And b.[UserID]=@UserID";
                parameters = getVoteUserParameters(VoteID, UserID);
            }
            else
            {
                // When the user has not voted, the method falls back to all options of the vote,
                // the same query as the one-argument overload.
                SQL="Select [ID],[VoteID],[OptionName],[Cnt] From [NT_VoteOption] Where [VoteID]=@VoteID";
                parameters = getIntParameter("@VoteID", VoteID);
            }

            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, SQL, parameters);

            while (rdr.Read())
            {
                VoteOptionInfo Info = new VoteOptionInfo();

                Info.ID = Convert.ToInt32(rdr["ID"].ToString());
                Info.VoteID = Convert.ToInt32(rdr["VoteID"].ToString());
                if (rdr["OptionName"] != DBNull.Value) Info.OptionName = rdr["OptionName"].ToString();
                Info.Cnt = Convert.ToInt32(rdr["Cnt"].ToString());
                
                List.Add(Info);

            }
            rdr.Close();

            return List;
        }

        #endregion

        #region 私有方法
        private SqlParameter[] getParameters(VoteOptionInfo Info)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@ID",SqlDbType.Int,4),
                new SqlParameter("@VoteID",SqlDbType.Int,4),
                new SqlParameter("@OptionName",SqlDbType.NVarChar,100),
                new SqlParameter("@Cnt",SqlDbType.Int,4)
            };
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.VoteID;
            parameters[2].Value = Info.OptionName;
            parameters[3].Value = Info.Cnt;
            

            return parameters;
        
        }

        private SqlParameter[] getIntParameter(string Name, int Value)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter(Name,SqlDbType.Int,4)
            };
            parameters[0].Value = Value;

            return parameters;
        }

        private SqlParameter[] getVoteUserParameters(int VoteID, int UserID)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@VoteID",SqlDbType.Int,4),
                new SqlParameter("@UserID",SqlDbType.Int,4)
            };
            parameters[0].Value = VoteID;
            parameters[1].Value = UserID;

            return parameters;
        }
        #endregion
    }
}
