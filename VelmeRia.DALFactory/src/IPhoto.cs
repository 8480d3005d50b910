using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IPhoto
    /// </summary>
    public interface IPhoto
    {
        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="Info">IPhotoInfo</param>
        int Add(PhotoInfo Info);

        /// <summary>
        /// 编辑图片
        /// </summary>
        /// <param name="Info">IPhotoInfo</param>
        int Edit(PhotoInfo Info);

        /// <summary>
        /// 增加图片的浏览记录
        /// </summary>
        int AddViews(int PhotoID);

        /// <summary>
        /// 增加图片的评论数
        /// </summary>
        int AddComm(int PhotoID);

        /// <summary>
        /// 返回照片的浏览次数
        /// </summary>
        /// <param name="PhotoID">照片的ID</param>
        int ViewsCount(int PhotoID);

        /// <summary>
        /// 返回照片的评论次数
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        int CommCount(int PhotoID);

        /// <summary>
        /// 删除图片
        /// </summary>
        int Del(int PhotoID);

        /// <summary>
        /// 删除照片
        /// </summary>
        int Del(int PhotoID,int UploadUser);

        /// <summary>
        /// 返回头像
        /// </summary>
        string NonceHead(int UserID);

        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="PhotoID">相片ID</param>
        PhotoInfo Info(int PhotoID);

        /// <summary>
        /// 相册中的相片列表
        /// </summary>
        List<PhotoInfo> InfoList(int AlbumID, int UserID);

        /// <summary>
        /// 相册中的相片列表
        /// </summary>
        List<PhotoInfo> InfoList(int AlbumID);

        /// <summary>
        /// 返回照片的数量
        /// </summary>
        /// <param name="photoID">照片的ID</param>
        int PhotoCount(int photoID);

        /// <summary>
        /// 下一张图片的ID
        /// </summary>
        /// <param name="photoID">照片ID</param>
        int NextPhotoID(int photoID);

        /// <summary>
        /// 下一张图片的ID
        /// </summary>
        /// <param name="photoID">照片ID</param>
        /// <param name="UserID">用户ID</param>
        int NextPhotoID(int photoID, int UserID);


        /// <summary>
        /// 上一张图片的ID
        /// </summary>
        /// <param name="photoID">照片ID</param>
        int PrePhotoID(int photoID);

        /// <summary>
        /// 上一张图片的ID
        /// </summary>
        /// <param name="photoID">照片ID</param>
        /// <param name="UserID">用户ID</param>
        int PrePhotoID(int photoID, int UserID);


        /// <summary>
        /// 照片的所在的位置
        /// </summary>
        int TheNumber(int photoID);

        /// <summary>
        /// 照片的所在的位置 所有图片
        /// </summary>
        int TheNumber(int photoID, int UserID);

        /// <summary>
        /// 设置相册封面
        /// </summary>
        void SetCover(int photoID, int UserID, bool tf);

        /// <summary>
        /// 显示头像列表
        /// </summary>
        List<PhotoInfo> HeadInfoList(int AlbumID, int UserID);

        /// <summary>
        /// 锁定照片
        /// </summary>
        int Lock(int PhotoID);
        
        /// <summary>
        /// 取得头像的个数
        /// </summary>
        int HeadCount(int PhotoID, int UserID);

        /// <summary>
        /// 返回小组的图片列表
        /// </summary>
        List<PhotoInfo> GroupInfoList(int GroupID);
    }
}
