/*
 * Supplies SQL Server objects through the IDbBase interface and writes user logs, requests and
 * notices as single-row inserts. Constructing an instance stores it in DbHelper.Provider. UserLog,
 * SendRequest and Notify each build an insert statement, bind the client IP (plus any text) as
 * parameters, and run it through DbHelper, inside the caller's transaction when one is passed.
 * CheckPrivacy decides whether a guest may see a host's content, asking Friend about friendship on
 * the caller's open connection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer{
    /// <summary>
    /// 数据库访问基础类
    /// </summary>
    public class DbBase:IDbBase, ICommon
    {        
        //使用System.Data.SqlClient类生成对象
        #region IDbBase成员
        DbCommand IDbBase.CreateCommand()
        {
            // Explicit interface implementations are reachable only through an IDbBase reference;
            // each call returns a new, unconfigured SqlClient object that the caller must set up.
            return new SqlCommand();
        }
        DbConnection IDbBase.CreateConnection()
        {
            return new SqlConnection();
        }
        DbDataAdapter IDbBase.CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }
        DbParameter IDbBase.CreateParameter()
        {
            return new SqlParameter();
        }
        #endregion
        
        /// <summary>
        /// 初始化赋值
        /// </summary>
        public DbBase()
        {
            // DbHelper.Provider is reached through the type name, so it is shared, and each new
            // instance overwrites it; the most recently constructed DbBase wins.
            DbHelper.Provider = this;
        }

        /// <summary>
        /// 建一个参数 (size 为 0 时不定长度)，null 值存为 DBNull
        /// </summary>
        protected static SqlParameter Param(string name, SqlDbType type, int size, object value)
        {
            // A size of zero or less uses the constructor without a length, for example
            // Param("@x", SqlDbType.NVarChar, 0, null) gives an unsized parameter whose value is
            // DBNull.
            SqlParameter p = size > 0 ? new SqlParameter(name, type, size) : new SqlParameter(name, type);
            p.Value = value ?? DBNull.Value;
            return p;
        }

        protected static SqlParameter IntParam(string name, int value)
        {
            // SQL int is always four bytes, so the size is fixed here.
            return Param(name, SqlDbType.Int, 4, value);
        }

        
        /// <summary>
        /// 写入用户活动日志[需要事务] 
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="action"></param>
        /// <param name="userid"></param>
        /// <param name="description"></param>
        /// <param name="correspondid"></param>
        /// <returns></returns>
        public int UserLog(SqlTransaction trans, EnumUserAction action, int userid, string description,params int[] correspondid)
        {
            string sql="insert into NT_UserLog (UserID,ActionType,LogTime,LogIP,Description,CorrespondInfo,CorreUserID) values (";
            // The log time comes from the local clock and is written as a quoted text literal in
            // the current culture's date format.
            sql+=userid+","+((int)action)+",'"+DateTime.Now+"',@LogIP,@Description,";
            // One id fills CorrespondInfo and sets CorreUserID to 0; two ids fill both, so
            // UserLog(null, a, 7, "x", 12, 34) ends with "12,34)". Ids beyond the second are
            // ignored, and with no ids the default branch reads an empty array and throws
            // IndexOutOfRangeException.
            switch(correspondid.Length)
            {
                case 1:
                    sql+=correspondid[0]+",0";
                    break;
                case 2:
                    sql+=correspondid[0]+","+correspondid[1];
                    break;
                default:
                    sql+=correspondid[0]+",0";
                    break;
            }
            sql+=")";
            SqlParameter parm=new SqlParameter("@Description",SqlDbType.NVarChar,255);
            // A null, empty or whitespace-only description is stored as NULL rather than as blank
            // text.
            if(description!=null && description.Trim()!=String.Empty)
                parm.Value=description;
            else
                parm.Value=System.DBNull.Value;
            // A null client IP becomes an empty string, so the @LogIP parameter always has a
            // value.
            SqlParameter ipParm=new SqlParameter("@LogIP",(object)(Public.GetClientIP() ?? String.Empty));

            // The transaction overload is used only when a transaction is passed, so the insert
            // commits or rolls back with the caller's other work.
            if(trans==null)
                return DbHelper.ExecuteNonQuery(CommandType.Text,sql,new SqlParameter[]{parm,ipParm});
            else
                return DbHelper.ExecuteNonQuery(trans,CommandType.Text,sql,new SqlParameter[]{parm,ipParm});
        }

        /// <summary>
        /// 写入其他日志
        /// </summary>
        /// <param name="Trans"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public int AdminLog(SqlTransaction Trans, EnumAdminAction action )
        {
           return 0;
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="reqtype"></param>
        /// <param name="sender"></param>
        /// <param name="receiver"></param>
        /// <param name="correspondid"></param>
        /// <returns></returns>
        public int SendRequest(SqlTransaction trans,EnumRequestType reqtype,int sender,int receiver,params int[] correspondid)
        {
            // Content is always inserted as an empty string and ReplyResult as 0 for a new
            // request.
            string sql="insert into NT_Request (Receiver,Demander,RequestType,Content,PostTime,PostIP,ReplyResult,CorrespondInfo) values ("+
                receiver+","+sender+","+(int)reqtype+",'','"+DateTime.Now+"',@PostIP,"+0+",";
            // Only exactly one id is written; a null array, no ids or several ids all store NULL
            // in CorrespondInfo, so SendRequest(null, t, 3, 9, 5, 6) records NULL.
            if(correspondid!=null && correspondid.Length==1)
                sql+=correspondid[0];
            else
                sql+="null";
            sql+=")";
            SqlParameter ipParm=new SqlParameter("@PostIP",(object)(Public.GetClientIP() ?? String.Empty));
            if(trans == null)
                return DbHelper.ExecuteNonQuery(CommandType.Text,sql,new SqlParameter[]{ipParm});
            else
                return DbHelper.ExecuteNonQuery(trans,CommandType.Text,sql,new SqlParameter[]{ipParm});
        }

        /// <summary>
        /// 通知
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="notifytype"></param>
        /// <param name="sender"></param>
        /// <param name="receiver"></param>
        /// <param name="notice"></param>
        /// <param name="correspondid"></param>
        /// <returns></returns>
        public int Notify(SqlTransaction trans,EnumNotifyType notifytype,int sender,int receiver,string notice,params int[] correspondid)
        {
            string sql="insert into NT_Notice (Receiver,Content,IsRead,MsgType,PostTime,PostIP,Sender,Correspond,IsLock) values ("+
                receiver+",@Content,0,"+(int)notifytype+",'"+DateTime.Now+"',@PostIP,"+sender+",";
            if(correspondid!=null && correspondid.Length==1)
                sql+=correspondid[0];
            else
                sql+="null";
            // This closes Correspond and sets IsLock to 0, so every new notice starts unread and
            // unlocked.
            sql+=",0)";
            SqlParameter parm=new SqlParameter("@Content",SqlDbType.NVarChar,255);
            if(notice!=null && notice.Trim()!=String.Empty)
                parm.Value=notice;
            else
                parm.Value=System.DBNull.Value;
            SqlParameter ipParm=new SqlParameter("@PostIP",(object)(Public.GetClientIP() ?? String.Empty));

            if(trans == null)
                return DbHelper.ExecuteNonQuery(CommandType.Text,sql,new SqlParameter[]{parm,ipParm});
            else
                return DbHelper.ExecuteNonQuery(trans,CommandType.Text,sql,new SqlParameter[]{parm,ipParm});
        }

        public bool CheckPrivacy(SqlConnection cn,EnumPrivacy privacy,int guest,int host)
        {
            // A user viewing their own content is allowed whatever the privacy setting.
            if(guest==host)
                return true;
            switch(privacy)
            {
                case EnumPrivacy.show_all:
                    return true;
                case EnumPrivacy.show_friendto:
                    if(Friend.IsFriends(cn,host,guest))
                        return true;
                    return false;
                case EnumPrivacy.show_netfriendto:
                    // Network membership is checked first and friendship second; either one grants
                    // access.
                    if(Friend.IsInSameNetwork(cn,host,guest))
                        return true;
                    if(Friend.IsFriends(cn,host,guest))
                        return true;
                    return false;
                case EnumPrivacy.show_forbirdden:
                        return false;
                // Forbidden and unrecognised settings both deny access.
                default:
                    return false;
            }
        }
    }
}
