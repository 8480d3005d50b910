/*
 * UserGroup forwards most group operations to an IUserGroup object from
 * DataAccess.CreateUserGroup. Both Del overloads and EditHead read the group's current record
 * first and then call the data layer. On a result of 1 they delete the old portrait file under
 * ServerInfo.GetRootPath, unless the path contains "grouppic.jpg" past its first character.
 * CheckPublicity combines Info with a GroupMember membership check chosen by the group's privacy
 * level. getPublicityName maps that level to a display label.
 */
using System;
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;
using VelmeRia.Common;

namespace VelmeRia.BLL.User
{
    public class UserGroup
    {
        private IUserGroup dal;

        public UserGroup()
        {
            dal = DataAccess.CreateUserGroup();
        }

        #region 圈子的增删改
        /// <summary>
        /// 圈子添加
        /// </summary>
        /// <param name="Info">GroupInfo对象</param>
        /// <returns>int</returns>
        public int Add(UserGroupInfo Info)
        {
            return dal.Add(Info);
        }
        /// <summary>
        /// 圈子解散
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>int</returns>
        public int Del(int GroupID)
        {
            UserGroupInfo UserGroup=new UserGroupInfo();
            // Info is read before the delete so that the old Portrait path is still known; only a
            // result of 1 removes the file.
            UserGroup=Info(GroupID);
            int flag= dal.Del(GroupID);

            if(flag==1)
            {
                string RootPath=ServerInfo.GetRootPath();
                // IndexOf returns -1 when "grouppic.jpg" is absent, so the file is deleted for a
                // path such as "/upload/g7.jpg". A path like "/images/grouppic.jpg" gives 8 and is
                // kept, while a path that is exactly "grouppic.jpg" gives 0 and is deleted.
                if (UserGroup.Portrait.IndexOf("grouppic.jpg") <= 0)
                    Public.DelFile(RootPath + UserGroup.Portrait);
            }
            return flag;
        }
        /// <summary>
        /// 队长删除
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <param name="UserID">队长ID</param>
        /// <returns>int</returns>
        public int Del(int GroupID,int UserID)
        {
            UserGroupInfo UserGroup=new UserGroupInfo();
            UserGroup=Info(GroupID);
            // This does the same portrait cleanup as Del(int), with UserID also passed to the data
            // layer's Del.
            int flag= dal.Del(GroupID,UserID);

            if(flag==1)
            {
                string RootPath=ServerInfo.GetRootPath();
                if (UserGroup.Portrait.IndexOf("grouppic.jpg") <= 0)
                     Public.DelFile(RootPath + UserGroup.Portrait);
            }
            return flag;
        }
        /// <summary>
        /// 修改圈子信息
        /// </summary>
        /// <param name="Info">GroupInfo对象</param>
        /// <returns>int</returns>
        public int EditInfo(UserGroupInfo Info)
        {
            return dal.EditInfo(Info);
        }
        /// <summary>
        /// 修改圈子头像
        /// </summary>
        /// <param name="Info">GroupInfo对象</param>
        /// <returns>int</returns>
        public int EditHead(UserGroupInfo Info)
        {
            UserGroupInfo UserGroup = new UserGroupInfo();
            // this. is needed because the parameter named Info hides the Info method. The stored
            // record is read before EditHead so that the old Portrait can be removed.
            UserGroup = this.Info(Info.GroupID);

            // After a result of 1, the previous portrait file is deleted under the same
            // grouppic.jpg rule; the new portrait in Info is untouched.
            int flag = dal.EditHead(Info);

            if (flag == 1)
            {
                string RootPath = ServerInfo.GetRootPath();
                if (UserGroup.Portrait.IndexOf("grouppic.jpg") <= 0)
                    Public.DelFile(RootPath + UserGroup.Portrait);
            }
            return flag;
        }
        #endregion
        #region 个人操作
        /// <summary>
        /// 获取用户拥有圈子数量
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>int</returns>
        public int Count(int UserID)
        {
            return dal.Count(UserID);
        }
        /// <summary>
        /// 检查某用户是否属于某圈子
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <param name="UserID">用户ID</param>
        /// <returns>bool</returns>
        public bool IsMyGroup(int GroupID, int UserID)
        {
            return dal.IsMyGroup(GroupID, UserID);
        }
        #endregion
        /// <summary>
        /// 获取一个圈子信息
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>GroupInfo</returns>
        public UserGroupInfo Info(int GroupID)
        {
            return dal.Info(GroupID);
        }

        /// <summary>
        /// Access depends on the group's Publicity. Public always passes; ManageAudit passes when
        /// IsDis is false and otherwise needs membership; Private needs membership; any other value
        /// gives false. For example, a ManageAudit group with IsDis true and a non-member UserID
        /// returns false.
        /// </summary>
        public bool CheckPublicity(int GroupID, int UserID, bool IsDis)
        {
            bool Ischeck = false;
            // Info is fetched once and the GroupMember is created up front, but membership is
            // queried only in the ManageAudit and Private cases.
            UserGroupInfo Group = Info(GroupID);
            GroupMember GM = new GroupMember();
            switch (Group.Publicity)
            {
                case EnumGroupPrivacy.Public:
                    Ischeck = true;
                    break;
                case EnumGroupPrivacy.ManageAudit:
                    if (IsDis)
                    {
                        // GroupMember.IsGroupMember takes UserID first, the reverse of this
                        // method's parameter order.
                        if (GM.IsGroupMember(UserID, GroupID)) { Ischeck = true; }
                    }
                    else
                    {
                        Ischeck = true;
                    }
                    break;
                case EnumGroupPrivacy.Private:
                    if (GM.IsGroupMember(UserID, GroupID)) { Ischeck = true; }
                    break;
            }
            return Ischeck;
        }

        /// <summary>
        /// The method is static, so it needs no instance or data access; a value outside the three
        /// listed cases yields "".
        /// </summary>
        public static string getPublicityName(EnumGroupPrivacy EnumPrivacy)
        {
            string Permiss = "";

            switch (EnumPrivacy)
            {
                case EnumGroupPrivacy.Public: Permiss = "公开"; break;
                case EnumGroupPrivacy.Private: Permiss = "私密"; break;
                case EnumGroupPrivacy.ManageAudit: Permiss = "半公开"; break;
            }

            return Permiss;
        }

        /// <summary>
        /// 获取UserID的所有加入和建立的 圈子ID和名称等
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>圈子集合</returns>
        public List<UserGroupInfo> GetUserGroup(int UserID)
        {
            return dal.GetUserGroup(UserID);
        }

        /// <summary>
        /// 获取圈子详细信息
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>CarClubInfo</returns>
        public CarClubInfo GetCarClubInfo(int GroupID)
        {
            return dal.GetCarClubInfo(GroupID);
        }

        /// <summary>
        /// 根据圈子GroupName名称返回是否存在
        /// </summary>
        /// <param name="GroupName">圈子名称</param>
        /// <returns>bool</returns>
        public bool ExistGroup(string GroupName)
        {
            return dal.ExistGroup(GroupName);
        }
        /// <summary>
        /// 按照圈子名称返回圈子ID
        /// </summary>
        /// <param name="GroupName">圈子名称</param>
        /// <returns>圈子ID</returns>
        public int GetIdByName(string GroupName)
        {
            return dal.GetIdByName(GroupName);
        }

        /// <summary>
        /// 获取最新圈子集合
        /// </summary>
        /// <param name="Num">圈子个数</param>
        /// <returns>圈子集合</returns>
        public List<UserGroupInfo> NewGroupList(int Num)
        {
            return dal.NewGroupList(Num);
        }

        /// <summary>
        /// 增加一条热度
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>int</returns>
        public int AddHot(int GroupID)
        {
            return dal.AddHot(GroupID);
        }

        /// <summary>
        /// 加圈子勇敢度
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>int</returns>
        public int AddDing(int GroupID)
        {
            return dal.AddDing(GroupID);
        }

        /// <summary>
        /// 设置圈子类型
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <param name="type">圈子类型</param>
        /// <returns>int</returns>
        public int SetGroupType(int GroupID, int type)
        {
            return dal.SetGroupType(GroupID, type);
        }

        /// <summary>
        /// 添加圈子访问记录
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <param name="UserID">访问用户ID</param>
        /// <returns>int</returns>
        public int AddVisit(int GroupID, int UserID)
        {
            return dal.AddVisit(GroupID, UserID);
        }
        /// <summary>
        /// 得到圈子今日访问总数
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>int</returns>
        public int GetVisit(int GroupID)
        {
            return dal.GetVisit(GroupID);
        }
        /// <summary>
        /// 得到圈子话题总数
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>int</returns>
        public int GetTopicsNum(int GroupID)
        {
            return dal.GetTopicsNum(GroupID);
        }

        /// <summary>
        /// 获取圈子类型 
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>object[]</returns>
        public object[] GetGroupType(int GroupID)
        {
            return dal.GetGroupType(GroupID);
        }
        /// <summary>
        /// 获取UserID的所有加入和建立的 圈子ID和名称等，指定做多查询N个
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="num">得到条数</param>
        /// <returns>圈子集合</returns>
        public List<UserGroupInfo> GetUserGroup(int UserID, int num)
        {
            // Unlike the one-argument overload, this passes num on to the data layer along with
            // UserID.
            return dal.GetUserGroup(UserID, num);
        }
    }
}
