using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 车会成员
    /// </summary>
    public interface ICarClubUser
    {
        /// <summary>
        /// 群管理员加入一个车迷会
        /// </summary>
        /// <param name="Info">车迷会人员实体</param>
        int Add(CarClubUserInfo Info);

        /// <summary>
        /// 删除一个人车迷会
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int Del(int UserID, int ClubID);


        /// <summary>
        /// 将用户设为群管理员
        /// </summary>
        /// <param name="UserID">被管理员用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int SetAdmin(int UserID, int ClubID);

        /// <summary>
        /// 将管理员设为普通会员
        /// </summary>
        /// <param name="UserID">被管理员用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int DelAdmin(int UserID, int ClubID);


        /// <summary>
        /// 同意用户加入
        /// </summary>
        /// <param name="UserID">被管理员用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int Adopt(int UserID, int ClubID);

        /// <summary>
        /// 逻辑判断是否是车迷会管理员
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        bool isAdmin(int UserID, int ClubID);

        /// <summary>
        /// 逻辑判断车迷会是否有此用户
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        bool isClubUser(int UserID, int ClubID);        

        /// <summary>
        /// 是否通过了审核
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="ClubID">车迷会ID</param>
        bool IsAdopt(int UserID, int ClubID);

        /// <summary>
        /// 车迷会成员数
        /// </summary>
        /// <param name="ClubID">车迷会ID</param>
        int Count(int ClubID);

        /// <summary>
        /// 成员中加入车迷会数
        /// </summary>
        int UserClubCount(int UserID);

        /// <summary>
        /// 群管理员列表
        /// </summary>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>群管理的列表</returns>
        DataTable AdminList(int ClubID);

        /// <summary>
        /// 成员列表
        /// </summary>
        /// <param name="ClubID">车迷会ID</param>
        /// <returns>成员列表</returns>
        DataTable UserList(int ClubID);

        /// <summary>
        /// 成员详细信息
        /// </summary>
        /// <param name="ID">成员ID</param>
        /// <returns>成员信息</returns>
        CarClubUserInfo Info(int ID);
    }
}
