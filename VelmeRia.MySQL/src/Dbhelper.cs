using System;
using System.Web;
using System.Data;

using MySql.Data;
using MySql.Data.MySqlClient;


namespace VelmeRia.MySQL
{
    /// <summary>
    /// 数据库访问对象
    /// </summary>
    public class Dbhelper
    {
        //数据库连接
        public static MySqlConnection connection;

        //数据库字符串
        public static string connStr;

        private static Dbhelper dbhelper;

        // 私有构造函数，保证此类不会被实例化
        // 并实例化 connection 和 connStr 类型的对象
        private Dbhelper()
        {
            // The connection is built only once per process, because it is static; later instances
            // reuse it.
            if (connection == null)
            {
                Dbconnection mySQL1 = new Dbconnection();
                connStr = mySQL1.ConnectionStr;
                // This builds a second Dbconnection, so the settings file is read twice.
                connection = new Dbconnection().create();
            }
        }

        /// <summary>
        /// 类的初始化实例
        /// </summary>
        public static Dbhelper Instance()
        {
            // Without a lock, two requests arriving together can each create an instance.
            if (dbhelper == null)
                dbhelper = new Dbhelper();
            return dbhelper;
        }
        /// <summary>
        /// Closing the shared static connection affects every caller that uses it.
        /// </summary>
        public static void connClose()
        {
            if (connection != null)
                connection.Close();
        }

        /**
         *dbhelper 数据库操作部分中文注释
         **/

        /// <summary>
        /// 选择查询
        /// </summary>
        /// <param name="commandText">sql语句，与数据库交互使用的是mysql语句</param>
        /// <param name="commandParameters">待解释参数自动填充到SQL语句相应位置</param>
        public DataSet ExecuteDataset(string commandText, params MySqlParameter[] commandParameters)
        {
            // This runs on its own connection built from connStr, not on a connection string passed in.
            return MySqlHelper.ExecuteDataset(connStr, commandText, commandParameters);
        }
        /// <summary>
        /// 执行查询并返回reader
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">sql语句</param>
        public MySqlDataReader ExecuteReader(string connectionString, string commandText)
        {
            // The caller supplies the connection string, which may differ from connStr; the reader
            // must be disposed to release its connection.
            return MySqlHelper.ExecuteReader(connectionString, commandText);
        }
        /// <summary>
        /// 执行查询并返回reader
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">sql语句，与数据库交互使用的是mysql语句</param>
        /// <param name="commandParameters">待解释参数自动填充到SQL语句相应位置</param>
        public MySqlDataReader ExecuteReader(string connectionString, string commandText, params MySqlParameter[] commandParameters)
        {
            return MySqlHelper.ExecuteReader(connectionString, commandText, commandParameters);
        }

        /// <summary>
        /// 执行以连接为目的的标量查询
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="commandText">sql语句</param>
        public object ExecuteScalar(MySqlConnection connection, string commandText, params MySqlParameter[] commandParameters)
        {
            // The connection parameter hides the static field, so the argument is used here.
            return MySqlHelper.ExecuteScalar(connection, commandText, commandParameters);
        }
        /// <summary>
        /// 执行以连接为目的的标量查询
        /// </summary>
        /// <param name="connection">连接对象</param>
        /// <param name="commandText">sql语句</param>
        public object ExecuteScalar(MySqlConnection connection, string commandText)
        {
            return MySqlHelper.ExecuteScalar(connection, commandText);
        }
        /// <summary>
        /// 执行以连接为目的的标量查询
        /// </summary>
        /// <returns>返回查询结果</returns>
        public object ExecuteScalar(string connectionStr, string commandText)
        {
            return MySqlHelper.ExecuteScalar(connectionStr, commandText);
        }

        /// <summary>
        /// 执行query查询
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">sql语句</param>
        /// <param name="parms">顺序参数列表</param>
        /// <returns>查询条数</returns>
        public int ExecuteNonQuery(String connectionString, String commandText, params MySqlParameter[] parms)
        {
           // This returns the count of affected rows, not of rows read.
           return  MySqlHelper.ExecuteNonQuery(connectionString, commandText, parms);
        }
    }
}
