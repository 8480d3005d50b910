/*
 * Declares ranking queries that return UserGroupInfo lists, UserInfo lists for a given GroupID,
 * and a DataTable from QuanClass. Several come in overloaded pairs, where the second adds a
 * GroupType argument before num.
 */
using System.Collections.Generic;
using System.Data;
using VelmeRia.Model;

// 圈子排行
namespace VelmeRia.DALFactory.Quanzi
{
    public interface IRanking
    {
        // 我的最近访问圈子
        List<UserGroupInfo> LastVisitQuan(int UserID, int num);
        // 全栈收藏最多的圈子
        List<UserGroupInfo> FavoriteQuan(int num);
        // 分类收藏最多的圈子
        List<UserGroupInfo> FavoriteQuan(int GroupType, int num);
        // 全栈热门圈子
        List<UserGroupInfo> HotQuan(int num);
        List<UserGroupInfo> HotQuan(int GroupType, int num);
        // 分类
        DataTable QuanClass();
        // 全栈最新创建圈子
        List<UserGroupInfo> NewQuan(int num);
        /// <summary>
        /// In these overloads GroupType comes first, so callers passing two ints must keep it
        /// before num.
        /// </summary>
        List<UserGroupInfo> NewQuan(int GroupType, int num);
        // 全栈最近有更新的圈子
        List<UserGroupInfo> LastUpdateQuan(int num);
        List<UserGroupInfo> LastUpdateQuan(int GroupType, int num);

        // 成员最近访问
        List<UserInfo> LastVisitUser(int GroupID, int num);
        // 成员最近加入
        List<UserInfo> LastJoinUser(int GroupID, int num);

    }
}
