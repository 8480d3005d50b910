/*
 * Handles photo comments (adding, deleting, reading one comment, listing a photo's comments and
 * listing replies under a comment) by forwarding every call to an IPhotoComment implementation
 * from the DALFactory.
 */
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 照片留言
    /// </summary>
    public class PhotoComment
    {
        private DAL.IPhotoComment dal;
        public PhotoComment()
        {
            dal = DAL.DataAccess.CreatePhotoComment();
        }

        //添加照片留言
        public int Add(Model.PhotoCommentInfo Info,int UserID)
        {
            return dal.Add(Info,UserID);
        }
        //删除照片留言  带权限
        public int Del(int ID)
        {
            return dal.Del(ID);
        }
        /// <summary>
        /// Del(int) sends only the comment ID, while this overload adds the user ID; the data layer
        /// decides how that ID is applied.
        /// </summary>
        public int Del(int ID, int UserID)
        {
            return dal.Del(ID, UserID);
        }

        //查看照片留言
        public Model.PhotoCommentInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        //照片所有留言
        public List<Model.PhotoCommentInfo> InfoList(int PhotoID)
        {
            return dal.InfoList(PhotoID);
        }

        //留言底下的留言
        public List<Model.PhotoCommentInfo> CommentList(int CommentID)
        {
            return dal.CommentList(CommentID);
        }
    }
}
