using System.Data;
namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IAccount
    /// </summary>	
    public interface IAccount
    {

        #region 机构馆资料设置
        /// <summary>
        /// 更新机构馆地址设置
        /// </summary>
        /// <param name="provice">省/直辖市</param>
        /// <param name="city">城市/区县</param>
        /// <param name="userid">用户的ID</param>
        int UpdateNetSet(int provice, int city, int userid);
        /// <summary>
        /// 更新机构馆名称设置
        /// </summary>
        /// <param name="oldName">旧名称</param>
        /// <param name="userName">新名称</param>
        /// <param name="userid">用户的ID</param>
        int UpdateUserName(string oldName,string userName, int userid);
        #endregion
        #region 个人邮件
        /// <summary>
        /// 个人邮件检测
        /// </summary>
        bool CheckEmail(string Email);
        /// <summary>
        /// 更新个人邮件
        /// </summary>
        /// <param name="newEmail">新邮箱</param>
        /// <param name="flag">标记用来判断是否需要记录修改日志操作</param>
        int UpdateEmail(string newEmail,string oldEmail,int userid,string Ip,bool flag);
        /// <summary>
        /// 删除上次验证的信息
        /// </summary>
        int DelInfo(string Email);
        /// <summary>
        /// 取得email地址
        /// </summary>
        /// <param name="Id">用户ID</param>
        /// <param name="flag">==1验证信息表，==2取得用户邮箱</param>
        DataTable getEmail(int Id,int flag);
        #endregion
        #region 密码相关
        /// <summary>
        /// 取得用户密码
        /// </summary>
        bool getPwd(int userId,string Pwd);
        /// <summary>
        /// 更新取得密码
        /// </summary>
        int ChanagePwd(string OldPwd,string NewPwd,int userId);
        #endregion
        #region MSN/Gtalk
        /// <summary>
        /// flag picks which address is updated; getMSNGtalk documents 0 for Gtalk and 1 for MSN,
        /// and the same coding is presumably expected here.
        /// </summary>
        int UpdateMSNGtalk(string value,int userid,int flag);
        #endregion
        #region 邮件设置
        /// <summary>
        /// 修改用户邮件功能设置
        /// </summary>
        /// <param name="type">需要修改的类型字段名</param>
        /// <param name="value">是否有效</param>
        /// <param name="userID">用户ID</param>
        /// <param name="IP">操作IP</param>
        /// <param name="flag">判断是否需要，记录到日志表</param>
        int UpdateEmailSet(string type,string value, int userID,string IP,int flag);
        /// <summary>
        /// 获取一个随机字符串
        /// </summary>
        bool sendEmailStr(int userid,string email,string username,int day);
        #endregion

        #region MSN/Gtalk
        /// <summary>
        /// 取得用户的MSN 或Gtalk地址
        /// </summary>
        /// <param name="temp">地址</param>
        /// <param name="flag">类型：0=gtalk，1=MSN</param>
        int getMSNGtalk(string temp,int flag);


        #endregion
    }
}
