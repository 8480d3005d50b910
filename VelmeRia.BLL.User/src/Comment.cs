/*
 * Business-layer wrapper for comments addressed by an item id plus a Type string. Every method
 * forwards to one IComment data-access object created in the constructor.
 */
using System;
using System.Data;

namespace VelmeRia.BLL.User
{
    /// <summary>
    ///comment 的摘要说明
    /// </summary>
    public class Comment
    {
        private readonly VelmeRia.DALFactory.IComment dal;

        public Comment()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateComment();
        }


        /// <summary>
        /// IDataReader is disposable, so the caller is responsible for disposing the reader once it
        /// has read the rows.
        /// </summary>
        public IDataReader GetCommentList(int id, string Type)
        {
            return dal.GetCommentList(id, Type);
        }

        public int GetCommentCount(int id, string Type)
        {
            return dal.GetCommentCount(id, Type);
        }

        public void DelComment(int UserID, int id, string Type)
        {
           dal.DelComment(UserID, id, Type);
        }

        /// <summary>
        /// The five arguments are passed in this same order to the data layer.
        /// </summary>
        public int AddComment(int UserID, string Type, int InfoID, string Content,int CommentID)
        {
            return dal.AddComment(UserID, Type, InfoID, Content,CommentID); 
        }
    }
}
