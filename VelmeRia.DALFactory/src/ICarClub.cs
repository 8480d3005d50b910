using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// ICarClub 
    /// </summary>
    public interface ICarClub
    {
        /// <summary>
        /// 增加一个汽车车迷会
        /// </summary>
        /// <param name="Info">车会实体</param>
        int Add(CarClubInfo Info);


        /// <summary>
        /// 编辑一个汽车车迷会
        /// </summary>
        /// <param name="Info">车会实体</param>
        int Edit(CarClubInfo Info);

        /// <summary>
        /// 删除车迷会
        /// </summary>
        int Del(int ID);

        /// <summary>
        /// 删除车迷会
        /// </summary>
        int Del(int ID,int UserID);

        /// <summary>
        /// 锁定车迷会
        /// </summary>
        /// <param name="ID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int Lock(int ID);

        /// <summary>
        /// 解锁车迷会
        /// </summary>
        /// <param name="ID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int UnLock(int ID);

        /// <summary>
        /// 推荐车迷会
        /// </summary>
        /// <param name="ID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int Rec(int ID);

        /// <summary>
        /// 取消推荐车迷会
        /// </summary>
        /// <param name="ID">车迷会ID</param>
        /// <returns>成功返回1 失败返回0 不存在的车友会返回-1</returns>
        int UnRec(int ID);

        /// <summary>
        /// 车迷会详细信息
        /// </summary>
        /// <param name="ID">车迷会ID</param>
        /// <returns>车迷会信息</returns>
        CarClubInfo Info(int ID);

        /// <summary>
        /// 推荐车迷会列表
        /// </summary>
        /// <returns>推荐车迷会列表</returns>
        List<CarClubInfo> RecommendClubList();

        /// <summary>
        /// 获取车迷会图片
        /// </summary>
        /// <param name="clubID">车迷会ID</param>
        string GetClubPic(int clubID);

        /// <summary>
        /// 取得新增加的图片
        /// </summary>
        /// <param name="num">图片个数</param>
        List<PhotoInfo> NewPhotos(int num);

        /// <summary>
        /// 取得最新加入的车迷会
        /// </summary>
        /// <param name="num">车迷会个数</param>
        List<CarClubInfo> NewClub(int num);

        /// <summary>
        /// 取得我加入的车迷会
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="num">个数</param>
        List<CarClubInfo> MyClub(int UserID, int num);

    }
}
