using VelmeRia.Model;
using System.Data.SqlClient;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 动作日志
    /// </summary>
    public interface IDbLog
    {
        /// <summary>
        /// 记录用户动作日志
        /// </summary>
        /// <param name="trans">SQL事务对象</param>
        /// <param name="action">用户动作</param>
        /// <param name="userid">操作用户ID</param>
        /// <param name="description">动作描述</param>
        /// <param name="correspondid">关联ID（多个以逗号“,”隔开）</param>
        /// <returns>影响行数</returns>
        int UserLog(SqlTransaction trans, EnumUserAction action, int userid, string description, params int[] correspondid);

        /// <summary>
        /// 记录管理员动作日志
        /// </summary>
        /// <param name="trans">SQL事务对象</param>
        /// <param name="action">管理员动作</param>
        /// <returns>影响行数</returns>
        int AdminLog(SqlTransaction trans, EnumAdminAction action);

    }
}
