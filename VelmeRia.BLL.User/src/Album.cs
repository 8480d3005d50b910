/*
 * Album wraps an IAlbum data object, obtained once in the constructor from DataAccess.CreateAlbum,
 * and passes most calls straight to it. The two Del overloads add file cleanup. They list the
 * album's photos through Photo.InfoList, delete each photo's files with Public.DelFile, and only
 * then remove the album through the data layer. CoverPath is the other method with its own logic:
 * it replaces a missing cover with a fixed default image path.
 */
using System;
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;
using VelmeRia.Common;

namespace VelmeRia.BLL.User
{
    public class Album
    {
        private IAlbum dal;

        public Album()
        {
            dal = DataAccess.CreateAlbum();
        }

       /// <summary>
        /// 创建相册
        /// </summary>
        /// <param name="Info">AlbumInfo对象</param>
        /// <returns>int</returns>
        public int Add(AlbumInfo Info)
        {
            return dal.Add(Info);
        }
        /// <summary>
        /// 修改一个相册信息
        /// </summary>
        /// <param name="Info">AlbumInfo对象</param>
        /// <returns>int</returns>
        public int Edit(AlbumInfo Info)
        {
            return dal.Edit(Info);
        }
        /// <summary>
        /// 删除一个相册（操作的本地文件）
        /// </summary>
        /// <param name="AlbumID"></param>
        /// <returns>int</returns>
        public int Del(int AlbumID)
        {
            // This overload passes 0 as InfoList's second argument; the overload below passes the
            // caller's UserID there. The list is read and the files are deleted before dal.Del
            // runs, so if that call fails the files are already gone while the album row remains.
            List<PhotoInfo> list = new Photo().InfoList(AlbumID, 0);
            // PhotoType 1 calls DelFile with false and PhotoType 0 calls it with true. A photo of
            // any other type matches neither branch and keeps its files.
            for (int i = 0; i < list.Count; i++)
            {
                PhotoInfo Info = list[i];
                //如果类型是1，则是外部图片，只删除缩略图
                if (Info.PhotoType == 1)//只删除缩略图及私有文件夹
                {
                    Public.DelFile(Info.FilePath, false);
                }
                else if (Info.PhotoType == 0)//如果类型是0，是本地图片，则删除原图和缩略图
                {
                    Public.DelFile(Info.FilePath,true);
                }
            }

           // The data layer's result is returned as is; whether the file deletions succeeded has
           // no effect on it.
           return dal.Del(AlbumID);
        }

        /// <summary>
        /// This does the same cleanup as Del(int), except that UserID, not 0, is passed to both
        /// InfoList and dal.Del.
        /// </summary>
        public int Del(int AlbumID,int UserID)
        {
            List<PhotoInfo> list = new Photo().InfoList(AlbumID, UserID);
            for (int i = 0; i < list.Count; i++)
            {
                PhotoInfo Info = list[i];
                //如果类型是1，则是外部图片，只删除缩略图
                if (Info.PhotoType == 1)//只删除缩略图及私有文件夹
                {
                    Public.DelFile(Info.FilePath, false);
                }
                else if (Info.PhotoType == 0)//如果类型是0，是本地图片，则删除原图和缩略图
                {
                    Public.DelFile(Info.FilePath,true);
                }
            }

           return dal.Del(AlbumID,UserID);
        }
        /// <summary>
        /// 获取相册中的照片数量
        /// </summary>
        /// <param name="AlbumID"></param>
        /// <returns>int</returns>
        public int Count(int AlbumID)
        {
            return dal.Count(AlbumID);
        }
        /// <summary>
        /// 获取指定相片的存放路径，下载时使用
        /// </summary>
        /// <param name="AlubmID">相册ID</param>
        /// <returns>string</returns>

        private string A_s_PPath(int AlubmID)
        {
            return dal.A_s_PPath(AlubmID);
        }
        /// <summary>
        /// 获取相册的信息
        /// </summary>
        /// <param name="AlbumID"></param>
        /// <returns>AlbumInfo</returns>
        public AlbumInfo Info(int AlbumID)
        {
            return dal.Info(AlbumID);
        }
        /// <summary>
        /// 显示某个用户的相册(公开或是私人）
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>数据集合</returns>
        public List<AlbumInfo> AlbumList(int UserID)
        {
            return dal.AlbumList(UserID);
        }
        /// <summary>
        /// 获取某用户好友的相册列表，包括自己
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>List对象</returns>
        public List<AlbumInfo> FriendAlbumList(int UserID)
        {
            return dal.FriendAlbumList(UserID);
        }

        /// <summary>
        /// 获取某用户最近上传相片的相册
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>int</returns>
        public int LastAlbumID(int UserID)
        {
            return dal.LastAlbumID(UserID);
        }
        /// <summary>
        /// 根据相册ID获取其封面
        /// </summary>
        /// <param name="AlbumID"></param>
        /// <returns>string</returns>
        public string CoverPath(int AlbumID)
        {
            string Cover = dal.CoverPath(AlbumID);
            // Both null and "" from the data layer yield "/images/000.jpg"; any other string is
            // returned unchanged.
            if (string.IsNullOrEmpty(Cover))
                return "/images/000.jpg";
            else
                return Cover;
        }
        /// <summary>
        /// 获取某圈子的专辑
        /// </summary>
        /// <param name="GroupID">圈子ID</param>
        /// <returns>数据集合</returns>
        public List<AlbumInfo> GroupAlbumList(int GroupID)
        {
            return dal.GroupAlbumList(GroupID);
        }
    }
}
