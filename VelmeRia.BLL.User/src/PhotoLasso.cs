/*
 * Handles tagged regions on photos: adding, deleting, reading one, and listing them by photo,
 * album, friend or user. Each call is forwarded to an IPhotoLasso implementation created by the
 * DALFactory.
 */
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 照片圈图片
    /// </summary>
    public class PhotoLasso
    {
        private DAL.IPhotoLasso dal;

        public PhotoLasso()
        {
            dal = DAL.DataAccess.CreatePhotoLasso();
        }

        //添加照片框片
        public int Add(Model.PhotoLassoInfo Info)
        {
            return dal.Add(Info);
        }

        //删除  权限带进去
        public int Del(int ID, int UserID, int FriendID)
        {
            // All three IDs go to the data layer in the order given; no check is made here.
            return dal.Del(ID,UserID,FriendID);
        }

        //框片信息
        public Model.PhotoLassoInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        //照片所有圈列表
        public List<Model.PhotoLassoInfo> InfoList(int PhotoID)
        {
            return dal.InfoList(PhotoID);
        }
        //专辑照片圈
        public List<Model.PhotoLassoInfo> AlbumLasso(int AlbumID)
        {
            return dal.AlbumLasso(AlbumID);
        }

        //好友专辑
        public List<Model.PhotoLassoInfo> FriendInfoList(int UserID)
        {
            return dal.FriendInfoList(UserID);
        }


        //自己好友专辑
        public List<Model.PhotoLassoInfo> UserInfoList(int UserID,bool isSelf)
        {
            // isSelf is forwarded unchanged, and any difference it makes to the returned list is
            // decided in the data layer.
            return dal.UserInfoList(UserID, isSelf);
        }



    }
}
