using System;
using System.Data.Common;

namespace VelmeRia.DALProfile
{
    /// <summary>
    /// 数据库对象工厂, 由具体数据访问层实现 (如 VelmeRia.DALSQLServer.DbBase)
    /// </summary>
    public interface IDbBase
    {
        /// <summary>
        /// 新建命令对象
        /// </summary>
        DbCommand CreateCommand();

        /// <summary>
        /// 新建连接对象
        /// </summary>
        DbConnection CreateConnection();

        /// <summary>
        /// 新建数据适配器
        /// </summary>
        DbDataAdapter CreateDataAdapter();

        /// <summary>
        /// 新建参数对象
        /// </summary>
        DbParameter CreateParameter();
    }
}
