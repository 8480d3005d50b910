using System.Data.SqlClient;
using VelmeRia.Model;
using VelmeRia.Config;
using System.Data.Common;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 公共信息表（日志、通知等）
	/// </summary>
	public interface ICommon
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
		int AdminLog(SqlTransaction trans, EnumAdminAction action) ;

		/// <summary>
		/// 发送请求信息
		/// </summary>
		/// <param name="trans">SQL事务对象</param>
		/// <param name="reqtype">请求类型</param>
		/// <param name="sender">发送者ID</param>
		/// <param name="receiver">接收者ID</param>
		/// <param name="correspondid">关联ID（多个以逗号“,”隔开）</param>
		/// <returns>影响行数</returns>
		int SendRequest(SqlTransaction trans, EnumRequestType reqtype, int sender, int receiver, params int[] correspondid);

		/// <summary>
		/// 发送通知信息
		/// </summary>
		/// <param name="trans">SQL事务对象</param>
		/// <param name="notifytype">通知类型</param>
		/// <param name="sender">发送者ID</param>
		/// <param name="receiver">接收者ID</param>
		/// <param name="notice">通知内容</param>
		/// <param name="correspondid">关联ID（多个以逗号“,”隔开）</param>
		/// <returns>影响行数</returns>
		int Notify(SqlTransaction trans, EnumNotifyType notifytype, int sender ,int receiver, string notice, params int[] correspondid);

	}

}
