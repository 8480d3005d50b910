using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
   /// <summary>
    /// IPhotoLasso
    /// </summary>
    public interface IPhotoLasso
    {
        /// <summary>
        /// 增加相片圈好友记录
        /// </summary>
        /// <param name="Info">IPhotoLassoInfo</param>
        int Add(PhotoLassoInfo Info);

        /// <summary>
        /// 删除相片圈好友记录
        /// </summary>
        int Del(int ID, int UserID, int FriendID);

        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="ID">ID</param>
        PhotoLassoInfo Info(int ID);

        /// <summary>
        /// 照片圈上的好友列表
        /// </summary>
        List<PhotoLassoInfo> InfoList(int PhotoID);

        /// <summary>
        /// 所有的好友圈上的朋友
        /// </summary>
        List<PhotoLassoInfo> FriendInfoList(int UserID);

        /// <summary>
        /// 查看圈上朋友所在的照片
        /// </summary>
        List<PhotoLassoInfo> AlbumLasso(int AlbumID);

        /// <summary>
        /// 显示照片圈上的好友的照片
        /// </summary>
        List<PhotoLassoInfo> UserInfoList(int UserID,bool isSelf);
    }
}
