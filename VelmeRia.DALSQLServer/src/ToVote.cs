/*
 * Records one member's answer to a vote in NT_ToVote and keeps the vote and option counters in
 * step, with every statement run inside a single transaction. It also reads back whether a member
 * has chosen options and what their saved answer is. Add builds one parameter set with
 * getParameters and reuses it for every statement. getIDList turns the comma-separated option list
 * into integers for the IN clauses. A first answer inserts a row, raises counters, logs the action
 * and may notify the vote's owner; a later answer updates the row already there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
	///<summary>
	/// Data access class:ToVote
	///</summary>
	public class ToVote:DbBase,IToVote
	{
		/// <summary>
		/// Returns the rows affected by the insert or update of NT_ToVote. Everything is committed
		/// together; on a SqlException all steps are rolled back and the exception rethrown, and
		/// the connection is closed in every case.
		/// </summary>
		public int Add(ToVoteInfo Info){
			SqlConnection Connection=new SqlConnection(VelmeRia.Config.DBConfig.CnString);
			Connection.Open();
			SqlTransaction Transaction=Connection.BeginTransaction();
			try{
				SqlParameter[] parameters=getParameters(Info);
				// The existing row count picks the path: 0 means a first answer and leads to an
				// insert, any other count leads to an update of the rows already stored.
				string cmdText="Select Count([ID]) From [NT_ToVote] Where [UserID]=@UserID And [VoteID]=@VoteID";
				int i=Convert.ToInt32(DbHelper.ExecuteScalar(Transaction,CommandType.Text,cmdText,parameters));
				if(i==0){
					// With non-empty strings there are three cases: options with text, options
					// alone, or text alone as a member-submitted new option.
					if(Info.OptionID!="" && Info.Content!=""){
						//插入用户投票并更新投票统计
						cmdText="Insert Into [NT_ToVote]([UserID],[VoteID],[OptionID],[Content]) Values(@UserID,@VoteID,@OptionID,@Content)";
						i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
						// Choosing options raises both JCnt and Vcnt; the text-only branch further
						// down raises JCnt alone.
						cmdText="Update [NT_Vote] Set [JCnt]=[JCnt]+1,[Vcnt]=[Vcnt]+1 Where ID=@VoteID";
						DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
						// Each listed option's Cnt goes up by one; for example, OptionID "3, 5"
						// becomes IN(3,5), which updates two rows.
						cmdText="Update [Nt_VoteOption] Set [Cnt]=[Cnt]+1 Where [ID] In(" + getIDList(Info.OptionID) + ")";
						DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
					}
					else if(Info.OptionID!=""){
						//插入用户投票并更新投票统计
						cmdText="Insert Into [NT_ToVote]([UserID],[VoteID],[OptionID]) Values(@UserID,@VoteID,@OptionID)";
						i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
						cmdText="Update [NT_Vote] Set [JCnt]=[JCnt]+1,[Vcnt]=[Vcnt]+1 Where ID=@VoteID";
						DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
						cmdText="Update [Nt_VoteOption] Set [Cnt]=[Cnt]+1 Where [ID] In(" + getIDList(Info.OptionID) + ")";
						DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
					}
					else{
						//插入用户提交新选项投票并更新投票统计
						cmdText="Insert Into [NT_ToVote]([UserID],[VoteID],[Content]) Values(@UserID,@VoteID,@Content)";
						i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
						cmdText="Update [NT_Vote] Set [JCnt]=[JCnt]+1 Where ID=@VoteID";
						DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
					}
					//记录用户动态
					cmdText="Select [UserID] From [NT_Vote] Where [ID]=" + Info.VoteID;
					int Tmp=Convert.ToInt32(DbHelper.ExecuteScalar(Transaction,CommandType.Text,cmdText,null));
					UserLog(Transaction,EnumUserAction.User_VoteIn,Info.UserID,"参与了一个投票",Info.VoteID);
					if(Tmp!=Info.UserID)Notify(Transaction,EnumNotifyType.System_Follow,Info.UserID,Tmp,"参与了一个投票",Info.VoteID);
				}
				else{
					//验证是否一个选项的多选
					cmdText="Select Count([ID]) From [NT_ToVote] Where [UserID]=@UserID And [VoteID]=@VoteID And [OptionID] is Not Null";
					int k=Convert.ToInt32(DbHelper.ExecuteScalar(Transaction,CommandType.Text,cmdText,parameters));
					// Once options are recorded, only Content can change and no counter moves, so
					// repeating the call cannot count the same member twice.
					if(k>0){
						//修改用户投票并无需更新投票统计
						cmdText="Update [NT_ToVote] Set [Content]=@Content Where [UserID]=@UserID And [VoteID]=@VoteID";
						i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
					}
					else{
						// Reached only when the earlier answer was text alone, so picking options
						// now raises Vcnt and the option counts.
						if(Info.OptionID!="" && Info.Content!=""){
							//修改用户投票并更新投票统计
							cmdText="Update [NT_ToVote] Set [OptionID]=@OptionID,[Content]=@Content Where [UserID]=@UserID And [VoteID]=@VoteID";
							i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
							cmdText="Update [NT_Vote] Set [Vcnt]=[Vcnt]+1 Where ID=@VoteID";
							DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
							cmdText="Update [Nt_VoteOption] Set [Cnt]=[Cnt]+1 Where [ID] In(" + getIDList(Info.OptionID) + ")";
							DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
						}
						else if(Info.OptionID!=""){
							//修改用户投票并更新投票统计
							cmdText="Update [NT_ToVote] Set [OptionID]=@OptionID Where [UserID]=@UserID And [VoteID]=@VoteID";
							i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
							cmdText="Update [NT_Vote] Set [Vcnt]=[Vcnt]+1 Where ID=@VoteID";
							DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
							cmdText="Update [Nt_VoteOption] Set [Cnt]=[Cnt]+1 Where [ID] In(" + getIDList(Info.OptionID) + ")";
							DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters);
						}
						else{
							//修改用户提交新选项投票并更新投票统计
							cmdText="Update [NT_ToVote] Set [Content]=@Content Where [UserID]=@UserID And [VoteID]=@VoteID";
							i=Convert.ToInt32(DbHelper.ExecuteNonQuery(Transaction,CommandType.Text,cmdText,parameters));
							// JCnt is not raised: this member was counted on their first answer.
						}
					}
				}
				Transaction.Commit();
				return i;
			}
			catch(SqlException){
				Transaction.Rollback();
				throw;
			}
			finally{
				if(Connection.State==ConnectionState.Open)Connection.Close();
			}
		}
		/// <summary>
		/// True only when some row for the pair has OptionID set; a text-only answer returns false.
		/// </summary>
		public bool IsVote(int UserID,int VoteID){
			bool Flag=false;
			string cmdText="Select Count([ID]) From [NT_ToVote] Where [UserID]=" + UserID + " And [VoteID]=" + VoteID + " And [OptionID] is Not Null";
			int Num=Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text,cmdText));
			if(Num>0)Flag=true;
			return Flag;
		}
		/// <summary>
		/// Only the first matching row is read. If no row matches, the returned object keeps its
		/// default values, and NULL columns leave OptionID or Content unset. Note the argument
		/// order is VoteID, then UserID.
		/// </summary>
		public ToVoteInfo Info(int VoteID,int UserID){
			ToVoteInfo Info=new ToVoteInfo();
			string cmdText="Select [ID],[UserID],[VoteID],[OptionID],[Content] From [NT_ToVote] Where [UserID]=" + UserID + " And [VoteID]=" + VoteID;
			IDataReader IDR=DbHelper.ExecuteReader(CommandType.Text,cmdText);
			if(IDR.Read()){
				Info.ID=Convert.ToInt32(IDR["ID"].ToString());
				Info.UserID=Convert.ToInt32(IDR["UserID"].ToString());
				Info.VoteID=Convert.ToInt32(IDR["VoteID"].ToString());
				if(IDR["OptionID"]!=System.DBNull.Value)Info.OptionID=IDR["OptionID"].ToString();
				if(IDR["Content"]!=System.DBNull.Value)Info.Content=IDR["Content"].ToString();
			}
			IDR.Close();
			return Info;
		}
		#region 参数
		/// <summary>
		/// Parameters come in a fixed order; OptionID is sent as NText holding the raw comma list,
		/// and Content is capped at 200 characters.
		/// </summary>
		private SqlParameter[] getParameters(ToVoteInfo Info){
			SqlParameter[] parameters={new SqlParameter("@ID",SqlDbType.Int,4),new SqlParameter("@UserID",SqlDbType.Int,4),new SqlParameter("@VoteID",SqlDbType.Int,4),new SqlParameter("@OptionID",SqlDbType.NText),new SqlParameter("@Content",SqlDbType.NVarChar,200)};
			parameters[0].Value=Info.ID;
			parameters[1].Value=Info.UserID;
			parameters[2].Value=Info.VoteID;
			parameters[3].Value=Info.OptionID;
			parameters[4].Value=Info.Content;
			return parameters;
		}
		/// <summary>
		/// A null input gives an empty string; each piece is trimmed and non-integers are dropped,
		/// so " 4,7 ,a" gives "4,7". Duplicates are kept.
		/// </summary>
		private string getIDList(string IDs){
			List<int> list=new List<int>();
			if(IDs!=null){
				foreach(string s in IDs.Split(',')){
					int n;
					if(int.TryParse(s.Trim(),out n))list.Add(n);
				}
			}
			return string.Join(",",list);
		}
		#endregion
	}
}
