/*
 * Comment operations keyed by an item id plus a Type string, created by DataAccess.CreateComment;
 * GetCommentList hands back an IDataReader, not a filled table.
 */
using System;
using System.Data;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IComment
    /// </summary>
    public interface IComment
    {
       IDataReader GetCommentList(int id,string Type);
       int GetCommentCount(int id, string Type);
       void DelComment(int UserID, int id, string Type);
       int AddComment(int UserID, string Type, int InfoID, string Content, int CommentID);
    }
}
