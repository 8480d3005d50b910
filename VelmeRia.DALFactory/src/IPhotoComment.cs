using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IPhotoComment
    /// </summary>
    public interface IPhotoComment
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="Info">IPhotoCommentInfo</param>
        int Add(PhotoCommentInfo Info, int UserID);

        /// <summary>
        /// 删除
        /// </summary>
        int Del(int ID);

        /// <summary>
        /// 删除-包括权限控制(用户或是管理可以删除信息)
        /// </summary>
        /// <param name="UserID">UseID</param>
        int Del(int ID, int UserID);

        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="ID">ID</param>
        PhotoCommentInfo Info(int ID);

        /// <summary>
        /// 相片评论列表
        /// </summary>
        List<PhotoCommentInfo> InfoList(int PhotoID);

        /// <summary>
        /// 评论的列表
        /// </summary>
        List<PhotoCommentInfo> CommentList(int CommentID);
    }
}
