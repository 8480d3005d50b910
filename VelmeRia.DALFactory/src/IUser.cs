/*
 * Declares what a data-access layer must provide for user accounts: registration and login,
 * profile fields, education and career records, privacy, points, and admin records. Callers depend
 * only on these signatures. Results come back as status enums, int codes, model objects,
 * DataTables or IDataReaders, and several methods also return values through out parameters. A
 * method that returns an IDataReader hands the open reader to its caller, who has to close or
 * dispose it.
 */
using System.Data;
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IUser 用户帐号接口：注册、登录、资料、隐私、积分与管理员
    /// </summary>
    public interface IUser
    {
        #region 注册与登录

        /// <summary>
        /// 该Email是否已有帐号
        /// </summary>
        bool IsExist(string UserEmail);

        /// <summary>
        /// 注册一个用户
        /// </summary>
        EnumRegister Register(UserInfo ui);

        /// <summary>
        /// 确认注册邮件
        /// </summary>
        int RegisterConfirm(string code, out int userId, out string userName, out string md5Password);

        /// <summary>
        /// 邀请注册
        /// </summary>
        EnumRegister InviterRegister(UserInfo ui, EnumFriendInviteMode mode, string code, out int userId);

        /// <summary>
        /// 退出
        /// </summary>
        int Exit(int userID);

        /// <summary>
        /// 登陆验证(Email)
        /// </summary>
        EnumLoginState Login(string email, string password, out int userId, out string userName, out string portrait);

        /// <summary>
        /// 登陆验证(用户ID)
        /// </summary>
        EnumLoginState Login(int UserID, string password, out string userName, out string portrait);

        /// <summary>
        /// 验证登录状态
        /// </summary>
        EnumLoginState CheckLogin(int userId, string password);

        /// <summary>
        /// 忘记密码
        /// </summary>
        /// <returns>0 成功，-2 该 Email 没有注册，-3 邮件发送失败 (user/retrieve.aspx 按此判断)</returns>
        int Retrieve(string email);

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <returns>2 重置成功 (user/resetpwd.aspx 按 2 判断)，0 码无效</returns>
        int ResetPwd(string newPwd, string code, out int userId, out string userName, out string userPortrait);

        /// <summary>
        /// 邀请信息
        /// </summary>
        InviteInfo GetInviteInfo(string code, EnumFriendInviteMode mode, out Dictionary<string, string> friends);

        void GetInvReg(int UserID);

        #endregion

        #region 帐号资料

        /// <summary>
        /// Each Change method updates one account field for the given UserID and reports an int
        /// result. The meaning of that int is defined by the implementation.
        /// </summary>
        int ChangeName(int UserID, string NewName);

        int ChangeEmail(int UserID, string Email);

        int ChangePassword(int UserID, string Password);

        int ChangeAddr(int UserID, int Province, int City);

        int ChangeMSN(int UserID, string MSN);

        int ChangeGTalk(int UserID, string GTalk);

        int ChangeMobile(int UserID, string Mobile);

        /// <summary>
        /// 获取所有信息
        /// </summary>
        UserInfo GetUserInfo(int UserID);

        UserInfo GetUserInfoByKid(int kid);

        /// <summary>
        /// Reports the outcome as a bool and returns the UserInfo through the out parameter ui,
        /// which C# requires the implementation to assign on every return path, even when the
        /// result is false.
        /// </summary>
        bool checkForKanshu(int kid, string md5email, out UserInfo ui);

        int GetKid(int UserID);

        int GetIdByEmail(string email);

        int GetMaxUserID();

        bool CheckUser(int UserId);

        int GetUserCity(int UserID);

        /// <summary>
        /// 用户管理用
        /// </summary>
        int UpdateUser(UserInfo us, int UserID);

        /// <summary>
        /// 屏蔽用户
        /// </summary>
        int DelUser(int UserID, int flag);

        UserSettingInfo GetUSetInfo(int UserID);

        #endregion

        #region 基本信息、教育、职业

        UserBasicInfo GetUserBasic(int UserID);

        int SaveBasic(UserBasicInfo ubi, int Province, int City);

        int UpdateUserBase(UserBasicInfo info);

        int UpdateUserPrivacy(UserBasicInfo ub);

        /// <summary>
        /// Takes a list, so several education records are saved in one call. SaveCareer follows the
        /// same shape for career records.
        /// </summary>
        int SaveEducation(List<UserEducationInfo> listEdu);

        int SaveCareer(List<UserCareerInfo> listCareer);

        int DelCareer(int ID);

        int DelEducation(int ID);

        DataTable GetEducation(int userid, int friendid);

        DataTable GetCareer(int userid, int friendid);

        DataTable getEducationByID(int id);

        DataTable getCareerByID(int id);

        UserEducationInfo LastEducInfo(int UserID);

        /// <param name="value">0显示，1在用主发，3屏蔽</param>
        int LockEducation(int ID, int value);

        DictSchoolInfo GetSchoolInfo(int SchoolID);

        DictAcademyInfo GetAcademyInfo(int AcademyID);

        /// <param name="flag">0地区，1大学，2专业</param>
        int LockDelArea(int ID, int value, int flag);

        /// <param name="flag">0添加修改地区，1模添加修改大学，2专业</param>
        int UpdateAddArea(int ID, int ParentID, string name, int flag);

        int getArea(int ParentID);

        /// <summary>
        /// 获取网络内用户(networkId为0则是所有用户)
        /// </summary>
        DataTable GetUserByNetwork(int topNum, int networkId, int userId);

        /// <summary>
        /// The returned reader is still open. The caller reads the rows and must then dispose it.
        /// </summary>
        IDataReader GetRecUser(int flg);

        IDataReader GetMiniBlog(int Num);

        #endregion

        #region 隐私

        PrivacyInfo GetPrivacy(int UserID);

        int SetPrivacy(int UserID, PrivacyInfo privacyinfo);

        #endregion

        #region 积分与游戏

        /// <param name="ifoat">0 增加，1 减掉 (调用处登录、发表等都以 0 加分)</param>
        void updateinte(int UserID, int Point, int Flag, int ifoat, string Content);

        IDataReader GetUserPoint(int UserID);

        /// <summary>
        /// Returns one page of rows and sends RecordCount and PageCount back through out
        /// parameters, so a single call gives both the page and the totals needed for paging. The
        /// time bounds arrive as strings, and the implementation interprets them.
        /// </summary>
        DataTable SearchPointHistoryPage(int UserID, string sTime, string eTime, int PageIndex, int PageSize, out int RecordCount, out int PageCount);

        IDataReader GetGameInfo(int ID);

        IDataReader GetGameClass(int ID);

        #endregion

        #region 管理员

        IDataReader getAdmin(int ID);

        int addUpdateAdmin(string loginname, string TrueName, string Pwd, int AdminID, int flag);

        int deleteLock(int AdminID, int value);

        #endregion
    }
}
