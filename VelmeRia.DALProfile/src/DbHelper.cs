/*
 * Runs SQL through the ADO.NET base classes, creating connections, commands and adapters from the
 * factory held in Provider, which must be assigned before the first call. Each operation has
 * overloads that open a fresh connection on DBConfig.CnString, reuse a caller's connection, or
 * join a caller's transaction. All of them build the command in PrepareCommand. The non-reader
 * overloads then execute it through Run, which detaches the parameters afterwards. The reader
 * overloads instead hand the connection to the returned reader through
 * CommandBehavior.CloseConnection.
 */
using System;
using System.Data;
using System.Data.Common;

using VelmeRia.Config;

namespace VelmeRia.DALProfile
{
    /// <summary>
    /// 数据库访问帮助类. 不带连接或事务的重载在 DBConfig.CnString 上新开连接, 用完即关
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// 数据库对象工厂
        /// </summary>
        public static IDbBase Provider { get; set; }

        #region 内部方法
        private static DbConnection NewConnection(string connectionString)
        {
            // The connection comes back closed, and callers decide when to open it; a null
            // Provider fails here with a NullReferenceException.
            DbConnection conn = Provider.CreateConnection();
            conn.ConnectionString = connectionString;
            return conn;
        }

        /// <summary>
        /// 建立命令; 跳过为 null 的参数, 未赋值的输入参数按 DBNull 传
        /// </summary>
        private static DbCommand PrepareCommand(DbConnection conn, DbTransaction trans, CommandType cmdType, string cmdText, DbParameter[] cmdParms)
        {
            DbCommand cmd = Provider.CreateCommand();
            cmd.Connection = conn;
            cmd.Transaction = trans;
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            if (cmdParms != null)
            {
                foreach (DbParameter p in cmdParms)
                {
                    // Null entries are dropped, so a caller may pass an array with optional holes.
                    if (p == null) continue;
                    // Writing DBNull into the caller's own parameter object makes a null argument
                    // reach the database as SQL NULL; Output and ReturnValue parameters are left
                    // alone because the database fills them.
                    if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
                        p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 执行命令后清空其参数, 使参数对象可再用于下一条命令 (一个参数只能属于一个命令)
        /// </summary>
        private static T Run<T>(DbCommand cmd, Func<DbCommand, T> exec)
        {
            try
            {
                return exec(cmd);
            }
            finally
            {
                // Clearing in finally detaches the parameters even when execution throws, so
                // callers can pass the same parameter objects to their next command, as
                // Account.CheckEmail and Financial.LockDelFinancial do.
                cmd.Parameters.Clear();
            }
        }

        /// <summary>
        /// True for any Output, InputOutput or ReturnValue parameter; the reader overloads keep
        /// such parameters attached so their values can still be read after the reader is closed.
        /// </summary>
        private static bool HasOutput(DbCommand cmd)
        {
            foreach (DbParameter p in cmd.Parameters)
                if (p.Direction != ParameterDirection.Input) return true;
            return false;
        }
        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// 执行命令, 返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = NewConnection(DBConfig.CnString))
            {
                conn.Open();
                // The connection is already open here, so the connection overload leaves it open
                // and the using block closes it after a return or a throw.
                return ExecuteNonQuery(conn, cmdType, cmdText, cmdParms);
            }
        }

        /// <summary>
        /// 在给定连接上执行命令; 连接未打开时打开并在执行后关闭
        /// </summary>
        public static int ExecuteNonQuery(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            // open is true only when this call opened the connection, so a connection the caller
            // opened stays open for more commands; LockDelFinancial relies on this to run up to
            // three commands on one connection.
            bool open = conn.State != ConnectionState.Open;
            if (open) conn.Open();
            try
            {
                // No transaction is attached here, so work that belongs to a transaction must use
                // the DbTransaction overload.
                return Run(PrepareCommand(conn, null, cmdType, cmdText, cmdParms), c => c.ExecuteNonQuery());
            }
            finally
            {
                if (open) conn.Close();
            }
        }

        /// <summary>
        /// 在给定事务中执行命令; 事务为 null 时在新连接上执行
        /// </summary>
        public static int ExecuteNonQuery(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            // With a null transaction the command runs on its own new connection, outside any
            // transaction.
            if (trans == null) return ExecuteNonQuery(cmdType, cmdText, cmdParms);
            // The connection comes from trans.Connection, so the transaction must still be
            // pending; commit or rollback stays with the caller.
            return Run(PrepareCommand(trans.Connection, trans, cmdType, cmdText, cmdParms), c => c.ExecuteNonQuery());
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// 执行查询, 返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = NewConnection(DBConfig.CnString))
            {
                conn.Open();
                // Gives the first column of the first row, or null when the query returns no rows,
                // which is why callers test for both null and DBNull.
                return ExecuteScalar(conn, cmdType, cmdText, cmdParms);
            }
        }

        /// <summary>
        /// 在给定连接上执行查询; 连接未打开时打开并在执行后关闭
        /// </summary>
        public static object ExecuteScalar(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            bool open = conn.State != ConnectionState.Open;
            if (open) conn.Open();
            try
            {
                return Run(PrepareCommand(conn, null, cmdType, cmdText, cmdParms), c => c.ExecuteScalar());
            }
            finally
            {
                if (open) conn.Close();
            }
        }

        /// <summary>
        /// 在给定事务中执行查询; 事务为 null 时在新连接上执行
        /// </summary>
        public static object ExecuteScalar(DbTransaction trans, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            if (trans == null) return ExecuteScalar(cmdType, cmdText, cmdParms);
            return Run(PrepareCommand(trans.Connection, trans, cmdType, cmdText, cmdParms), c => c.ExecuteScalar());
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// 执行查询, 返回读取器; 关闭读取器时关闭其连接
        /// </summary>
        public static IDataReader ExecuteReader(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            return ExecuteReader(DBConfig.CnString, cmdType, cmdText, cmdParms);
        }

        /// <summary>
        /// 在按连接字符串新开的连接上执行查询; 关闭读取器时关闭其连接
        /// </summary>
        public static IDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            // The connection is not in a using block because it must outlive this method; once the
            // reader exists, closing the reader closes the connection.
            DbConnection conn = NewConnection(connectionString);
            try
            {
                conn.Open();
                DbCommand cmd = PrepareCommand(conn, null, cmdType, cmdText, cmdParms);
                DbDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // Parameters stay attached when one carries an output value, because those values
                // are filled in only after the reader closes.
                if (!HasOutput(cmd)) cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                // If opening or executing fails, no reader owns the connection, so it is closed
                // here before the exception is rethrown.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 在给定连接上执行查询; 连接由调用者关闭 (未打开时打开, 并在读取器关闭时关闭)
        /// </summary>
        public static IDataReader ExecuteReader(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            bool open = conn.State != ConnectionState.Open;
            if (open) conn.Open();
            DbCommand cmd = PrepareCommand(conn, null, cmdType, cmdText, cmdParms);
            // Only a connection this call opened is tied to the reader; a connection passed in
            // already open stays open after the reader closes and remains the caller's to close.
            DbDataReader rdr = cmd.ExecuteReader(open ? CommandBehavior.CloseConnection : CommandBehavior.Default);
            if (!HasOutput(cmd)) cmd.Parameters.Clear();
            return rdr;
        }
        #endregion

        #region ExecuteTable
        /// <summary>
        /// 执行查询, 返回结果表
        /// </summary>
        public static DataTable ExecuteTable(CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            using (DbConnection conn = NewConnection(DBConfig.CnString))
            {
                conn.Open();
                return ExecuteTable(conn, cmdType, cmdText, cmdParms);
            }
        }

        /// <summary>
        /// 在给定连接上执行查询, 返回结果表
        /// </summary>
        public static DataTable ExecuteTable(DbConnection conn, CommandType cmdType, string cmdText, params DbParameter[] cmdParms)
        {
            // DbDataAdapter.Fill opens a closed connection itself and closes it again afterwards,
            // so conn may be passed either open or closed.
            DbDataAdapter da = Provider.CreateDataAdapter();
            return Run(PrepareCommand(conn, null, cmdType, cmdText, cmdParms), c =>
            {
                da.SelectCommand = c;
                DataTable dt = new DataTable();
                // Fill builds the columns from the result set, so a query that matches nothing
                // still returns a table with its columns and zero rows.
                da.Fill(dt);
                return dt;
            });
        }
        #endregion
    }
}
