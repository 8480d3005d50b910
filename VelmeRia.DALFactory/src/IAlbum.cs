using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IAlbum
    /// </summary>
    public interface IAlbum
    {
        /// <summary>
        /// 增加一个相册
        /// </summary>
        /// <param name="Info">相册实体对象</param>
        int Add(AlbumInfo Info);

        /// <summary>
        /// 编辑相册
        /// </summary>
        /// <param name="Info">相册实体对象</param>
        int Edit(AlbumInfo Info);

        /// <summary>
        /// 删除相册
        /// </summary>
        int Del(int AlbumID);

        /// <summary>
        /// 删除相册包括使用者确认
        /// </summary>
        int Del(int AlbumID,int UserID);

        /// <summary>
        /// 相册中相片数
        /// </summary>
        int Count(int AlbumID);

        /// <summary>
        /// 相册封面
        /// </summary>
        /// <param name="AlubmID">相册的ID</param>
        string A_s_PPath(int AlubmID);

        /// <summary>
        /// 返回相册的详细信息
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        AlbumInfo Info(int AlbumID);

        /// <summary>
        /// 相册列表
        /// </summary>
        List<AlbumInfo> AlbumList(int UserID);

        /// <summary>
        /// 查询最后的相册ID
        /// </summary>
        int LastAlbumID(int UserID);

        /// <summary>
        /// 列表显示相册时用到
        /// </summary>
        string CoverPath(int AlbumID);

        /// <summary>
        /// 好友相册
        /// </summary>
        List<AlbumInfo> FriendAlbumList(int UserID);

        /// <summary>
        /// 小组相册
        /// </summary>
        List<AlbumInfo> GroupAlbumList(int GroupID);
    }
}
