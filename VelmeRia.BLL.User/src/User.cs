using System;
using System.Data;
using VelmeRia.Model;
using System.Collections.Generic;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for user accounts: registration, login, profile, privacy, points and admin records.
    /// </summary>
    public class User
    {
        private readonly VelmeRia.DALFactory.IUser dal;

        public User()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateUser();
        }

        #region 方法

        /// <summary>
        /// 组织用户判断
        /// </summary>
        /// <param name="UserEmail"></param>
        /// <returns></returns>
        public bool IsExist(string UserEmail)
        {
            // Checks whether an account already uses this email.
            return dal.IsExist(UserEmail);
        }

        /// <summary>
        /// 注册一个用户
        /// </summary>
        /// <param name="ui"></param>
        /// <returns></returns>
        public EnumRegister Register(UserInfo ui)
        {
            // The result is an EnumRegister outcome, not a row count.
            return dal.Register(ui);
        }

        /// <summary>
        /// 确认注册邮件
        /// </summary>
        /// <param name="code">用于确认的Code</param>
        /// <param name="userName">用户名</param>
        /// <param name="md5Password"></param>
        /// <param name="userId">用户id</param>
        /// <returns></returns>
        public int RegisterConfirm(string code, out int userId, out string userName, out string md5Password)
        {
            // On success the out values give the confirmed user's ID, name and stored password
            // hash, so the caller can sign the user in.
            return dal.RegisterConfirm(code, out userId, out userName, out md5Password);
        }

        /// <summary>
        /// 邀请注册
        /// </summary>
        public EnumRegister InviterRegister(UserInfo ui, EnumFriendInviteMode mode, string code, out int userId)
        {
            // Registers through an invitation; code and mode identify the invite, and userId
            // receives the new account's ID.
            return dal.InviterRegister(ui, mode, code, out userId);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public int Exit(int userID)
        {
            // Handed to the data layer under the user's ID; returns its integer result.
            return dal.Exit(userID);
        }

        /// <summary>
        /// 更改用户名
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public int ChangeName(int UserID, string NewName)
        {
            return dal.ChangeName(UserID, NewName);
        }

        /// <summary>
        /// 更改邮箱
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Email"></param>
        /// <returns></returns>
        public int ChangeEmail(int UserID, string Email)
        {
            return dal.ChangeEmail(UserID, Email);
        }

        /// <summary>
        /// 更改密码
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public int ChangePassword(int UserID, string Password)
        {
            // The password is passed through as given; any hashing is left to the caller or the
            // data layer.
            return dal.ChangePassword(UserID, Password);
        }

        /// <summary>
        /// 修改地区
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Province"></param>
        /// <param name="City"></param>
        /// <returns></returns>
        public int ChangeAddr(int UserID, int Province, int City)
        {
            return dal.ChangeAddr(UserID, Province, City);
        }

        /// <summary>
        /// 修改MSN
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="MSN"></param>
        /// <returns></returns>
        public int ChangeMSN(int UserID, string MSN)
        {
            return dal.ChangeMSN(UserID, MSN);
        }
        

        /// <summary>
        /// 修改GTALK
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="GTalk"></param>
        /// <returns></returns>
        public int ChangeGTalk(int UserID, string GTalk)
        {
            return dal.ChangeGTalk(UserID, GTalk);
        }

        /// <summary>
        /// 修改手机
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Mobile"></param>
        /// <returns></returns>
        public int ChangeMobile(int UserID, string Mobile)
        {
            return dal.ChangeMobile(UserID, Mobile);
        }


        /// <summary>
        /// 登陆验证
        /// </summary>
        /// <param name="email"></param>
        /// <param name="password"></param>
        /// <param name="userId">用户ID</param>
        /// <param name="userName">用户姓名</param>
        /// <param name="portrait">头像</param>
        /// <returns></returns>
        public EnumLoginState Login(string email, string password, out int userId, out string userName, out string portrait)
        {
            // The out values are filled for the signed-in user; check the returned state before
            // using them.
            return dal.Login(email, password, out userId, out userName, out portrait);
        }


        /// <summary>
        /// 验证登录状态
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public EnumLoginState CheckLogin(int userId, string password)
        {
            // Checks the stored login for a user ID, such as one kept in a cookie, against the
            // password value.
            return dal.CheckLogin(userId, password);
        }


        /// <summary>
        /// 忘记密码(密码重置)
        /// </summary>
        /// <param name="email"></param>
        /// <returns>0-成功，1-用户名错误</returns>
        public int Retrieve(string email)
        {
            // Per the existing doc, 0 means success and 1 means the email was not found.
            return dal.Retrieve(email);
        }


        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="email"></param>
        /// <param name="newPwd"></param>
        /// <param name="code"></param>
        /// <param name="userId"></param>
        /// <param name="userName"></param>
        /// <returns>0失败，1更新成功</returns>
        public int ResetPwd(String email, String newPwd, String code, out int userId, out string userName,out string userPortrait)
        {
            // email is not passed to the data layer; the reset is keyed by code alone.
            return dal.ResetPwd(newPwd, code, out userId, out userName, out userPortrait);
        }

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public UserInfo GetUserInfo(int UserID)
        {
            return dal.GetUserInfo(UserID);
        }

        /// <summary>
        /// Returns the basic profile only, lighter than GetUserInfo.
        /// </summary>
        public UserBasicInfo GetUserBasic(int UserID)
        {
            return dal.GetUserBasic(UserID);
        }

        /// <summary>
        /// 更改使用者基本信息
        /// </summary>
        /// <param name="ubi"></param>
        /// <returns></returns>
        public int SaveBasic(UserBasicInfo ubi,int Province,int City)
        {
            // Province and City are stored together with the basic profile.
            return dal.SaveBasic(ubi, Province, City);
        }


        /// <summary>
        /// 更改使用教育信息
        /// </summary>
        /// <param name="listEdu"></param>
        /// <returns></returns>
        public int SaveEducation(List<UserEducationInfo> listEdu)
        {
            // Saves the whole list in one call.
            return dal.SaveEducation(listEdu);
        }

        /// <summary>
        /// 更改使用职业信息
        /// </summary>
        /// <param name="listCareer"></param>
        /// <returns></returns>
        public int SaveCareer(List<UserCareerInfo> listCareer)
        {
            return dal.SaveCareer(listCareer);
        }

        public int DelCareer(int ID)
        {
            return dal.DelCareer(ID);
        }

        public UserSettingInfo GetUSetInfo(int UserID)
        {
            return dal.GetUSetInfo(UserID);
        }

        /// <summary>
        /// 获取使用者教育信息
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public DataTable GetEducation(int userid, int friendid)
        {
            // friendid is passed so the data layer can apply the viewer's rights when showing
            // another user's education.
            return dal.GetEducation(userid,friendid);
        }

        /// <summary>
        /// 获取使用者职业信息
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public DataTable GetCareer(int userid, int friendid)
        {
            return dal.GetCareer(userid,friendid);
        }

        /// <summary>
        /// 获取使用者最近的教育信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public UserEducationInfo LastEducInfo(int UserID)
        {
            return dal.LastEducInfo(UserID);
        }

        /// <summary>
        /// 获取学校信息
        /// </summary>
        /// <param name="SchoolID"></param>
        /// <returns></returns>
        public DictSchoolInfo GetSchoolInfo(int SchoolID)
        {
            return dal.GetSchoolInfo(SchoolID);
        }

        /// <summary>
        /// 获取教室
        /// </summary>
        /// <param name="AcademyID"></param>
        /// <returns></returns>
        public DictAcademyInfo GetAcademyInfo(int AcademyID)
        {
            return dal.GetAcademyInfo(AcademyID);
        }

        /// <summary>
        /// 获取网络内用户(如果为0，则是获取所有用户)
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="networkId"></param>
        /// <returns></returns>
        public DataTable GetUserByNetwork(int topNum, int networkId, int userId)
        {
            // A networkId of 0 returns users from every network; topNum caps how many.
            return dal.GetUserByNetwork(topNum, networkId, userId);
        }

        /// <summary>
        /// 获取某个用户隐私选项
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public PrivacyInfo GetPrivacy(int UserID)
        {
            return dal.GetPrivacy(UserID);
        }


        /// <summary>
        /// 设置隐私使用情况
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int SetPrivacy(int UserID, PrivacyInfo privacyinfo)
        {
            // Replaces the user's privacy settings with privacyinfo.
            return dal.SetPrivacy(UserID, privacyinfo);
        }


        /// <summary>
        /// 用户管理用
        /// </summary>
        /// <param name="us"></param>
        /// <returns></returns>
        public int UpdateUser(UserInfo us, int UserID)
        {
            // For user management; UserID picks which account is updated.
            return dal.UpdateUser(us, UserID);
        }

        /// <summary>
        /// 屏蔽用户
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int DelUser(int UserID, int flag)
        {
            // flag is handed to the data layer with the user ID for blocking the user.
            return dal.DelUser(UserID, flag);
        }

        /// <summary>
        /// 修改用户基本信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int UpdateUserBase(UserBasicInfo info)
        {
            return dal.UpdateUserBase(info);
        }

        /// <summary>
        /// 修改用户隐私
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public int UpdateUserPrivacy(UserBasicInfo ub)
        {
            return dal.UpdateUserPrivacy(ub);
        }

        /// <summary>
        /// 删除学校信息
        /// </summary>
        /// <param name="ID">必填项</param>
        /// <returns></returns>
        public int DelEducation(int ID)
        {
            return dal.DelEducation(ID);
        }

        public DataTable getEducationByID(int id)
        {
            return dal.getEducationByID(id);
        }

        public DataTable getCareerByID(int id)
        {
            return dal.getCareerByID(id);
        }


        /// <param name="ID"></param>
        /// <param name="value">0显示，1在用主发，3屏蔽</param>
        /// <returns></returns>
        public int LockEducation(int ID, int value)
        {
            return dal.LockEducation(ID, value);
        }


        /// <param name="ID"></param>
        /// <param name="value"></param>
        /// <param name="flag">0地区，1大学，2专业</param>
        /// <returns></returns>
        public int LockDelArea(int ID, int value, int flag)
        {
            return dal.LockDelArea(ID, value, flag);
        }

        /// <param name="ID"></param>
        /// <param name="ParentID">新加或修改专业时判断用--必需加</param>
        /// <param name="name">名称</param>
        /// <param name="flag">0添加修改地区，1模添加修改大学，2专业</param>
        /// <returns></returns>
        public int UpdateAddArea(int ID, int ParentID, string name, int flag)
        {
            return dal.UpdateAddArea(ID, ParentID, name, flag);
        }

        public int getArea(int ParentID) {
            return dal.getArea(ParentID);
        }

        /// <summary>
        /// friends receives the name pairs tied to the invitation code.
        /// </summary>
        public InviteInfo GetInviteInfo(string code, EnumFriendInviteMode mode,out Dictionary<string, string> friends)
        {
            return dal.GetInviteInfo(code, mode,out friends);
        }

        public bool CheckUser(int UserId)
        {
            return dal.CheckUser(UserId);
        }

        public int GetUserCity(int UserID)
        {
            return dal.GetUserCity(UserID);
        }


        /// <summary>
        /// 获取推荐的用户
        /// </summary>
        /// <param name="flg">推荐标识</param>
        /// <returns></returns>
        public IDataReader GetRecUser(int flg)
        {
            // The caller must close the returned reader.
            return dal.GetRecUser(flg);
        }
        
        /// <summary>
        /// Num is handed to the data layer with the request; the caller must close the reader.
        /// </summary>
        public IDataReader GetMiniBlog(int Num)
        {
            return dal.GetMiniBlog(Num);
        }

        public int GetMaxUserID()
        {
            return dal.GetMaxUserID();
        }

        public void GetInvReg(int UserID)
        {
            dal.GetInvReg(UserID);
        }

        /// <param name="UserID"></param>
        /// <param name="Point"></param>
        /// <param name="Flag"></param>
        /// <param name="ifoat">1增加，0减掉</param>
        public void updateinte(int UserID, int Point, int Flag,int ifoat,string Content)
        {
            dal.updateinte(UserID,Point,Flag,ifoat,Content);
        }

        public IDataReader GetUserPoint(int UserID)
        {
            return dal.GetUserPoint(UserID);
        }

        /// <summary>
        /// sTime and eTime are passed as strings; RecordCount and PageCount are filled for paging.
        /// </summary>
        public DataTable SearchPointHistoryPage(int UserID, string sTime, string eTime, int PageIndex, int PageSize, out int RecordCount, out int PageCount) 
        {
            return dal.SearchPointHistoryPage(UserID,sTime,eTime,PageIndex,PageSize,out RecordCount,out PageCount);
        }

        /// <summary>
        /// Looks up the user by kid and the MD5 of the email, and returns the matching UserInfo
        /// through ui.
        /// </summary>
        public bool checkForKanshu(int kid, string md5email, out UserInfo ui)
        {
            return dal.checkForKanshu(kid, md5email, out ui);
        }

        public UserInfo GetUserInfoByKid(int kid)
        {
            return dal.GetUserInfoByKid(kid);
        }

        public IDataReader GetGameInfo(int ID)
        {
            return dal.GetGameInfo(ID);
        }

        public IDataReader GetGameClass(int ID)
        {
            return dal.GetGameClass(ID);
        }

        public IDataReader getAdmin(int ID)
        {
            return dal.getAdmin(ID);
        }

        /// <summary>
        /// flag is handed to the data layer to choose between adding and updating the admin.
        /// </summary>
        public int addUpdateAdmin(string loginname, string TrueName, string Pwd, int AdminID, int flag)
        {
            return dal.addUpdateAdmin(loginname, TrueName, Pwd, AdminID, flag);
        }

        public int deleteLock(int AdminID, int value)
        {
            return dal.deleteLock(AdminID, value);
        }

        public int GetIdByEmail(string email)
        {
            return dal.GetIdByEmail(email);
        }

        public int GetKid(int UserID)
        {
            return dal.GetKid(UserID);
        }

        /// <summary>
        /// Login by user ID rather than email; fills the name and portrait on success.
        /// </summary>
        public EnumLoginState Login(int UserID, string password, out string userName, out string portrait)
        {
            return dal.Login(UserID, password, out userName, out portrait);
        }
        #endregion 方法
    }
}
