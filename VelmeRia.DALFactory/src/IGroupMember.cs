using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// GroupMember
    /// </summary>
    public interface IGroupMember
    {
       /// <summary>
        /// 管理员将用户拉入小组
       /// </summary>
       /// <param name="Info">实体Model</param>
        int Join(GroupMemberInfo Info);

        /// <summary>
        /// 群主将用户踢出小组
        /// </summary>
        /// <param name="UserID">管理员用户ID</param>
        /// <returns>成功返回1 失败返回0 </returns>
        int Out(int UserID, int GroupID);

        /// <summary>
        /// 将用户设为群管理员
        /// </summary>
        /// <param name="GroupUserID">被管理员用户ID</param>
        /// <param name="UserID">管理员ID</param>
        /// <param name="GroupID">小组ID</param>
        /// <returns>成功返回1 失败返回0 </returns>
        int SetAdmin(int GroupUserID, int GroupID, int UserID);

        /// <summary>
        /// 将管理员设为普通会员
        /// </summary>
        /// <param name="GroupUserID">被管理员用户ID</param>
        /// <param name="GroupID">群ID</param>
        /// <param name="UserID">管理员ID</param>
        /// <returns>成功返回1 失败返回0 </returns>
        int DelAdmin(int GroupUserID, int GroupID, int UserID);

        /// <summary>
        /// 用户退群
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="GroupID">小组ID</param>
        /// <returns>成功返回1 失败返回0 </returns>
        int QuitGroup(int UserID, int GroupID);

        /// <summary>
        /// 按顺序列出小组成员
        /// </summary>
        /// <param name="Grade">等级0是普通成员，1是管理员，2是组长</param>
        /// <param name="GroupID">小组ID</param>
        DataTable GroupMemberGradeList(int Grade, int GroupID);

        /// <summary>
        /// 截止当期小组最近加入的6个人
        /// </summary>
        /// <param name="GroupID">小组ID</param>
        DataTable Top6GroupMemberList(int GroupID);

        /// <summary>
        /// 是否是小组成员
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="GroupID">小组ID</param>
        bool IsGroupMember(int UserID, int GroupID);

        /// <summary>
        /// 是否是小组管理员
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="GroupID">小组ID</param>
        bool IsGroupAdmin(int UserID, int GroupID);

        /// <summary>
        /// 加入申请、邀请
        /// </summary>
        /// <param name="UserID">用户ID</param>
        DataTable getGroupRequest(int UserID);

        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="ID">成员ID</param>
        GroupMemberInfo Info(int ID);
    }
}
