/*
 * Declares an interface whose members take integer IDs or a ShareInfo and return counts, strings,
 * a ShareInfo or an IDataReader, so callers depend only on these signatures.
 */
using VelmeRia.Model;
using System.Data;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 接口类
    /// </summary>
    public interface IShare
    {
        int Add(ShareInfo Info);
        int Del(int ID);
        int Del(int ID,int UserID);
        int CommentsCount(int ID);
        void AddComments(int ID);
        ShareInfo Info(int ID);

        int AlbumCount(int ID);
        string AlbumIndexPic(int ID);
        string PhotoURL(int ID);


        //分享点评页面
        IDataReader ShareCommentList(int ID);
        /// <summary>
        /// PostComment and DelComment return void, so a caller gets no count or ID back from them,
        /// unlike Add and Del.
        /// </summary>
        void PostComment(int ID, int UserID, string Content, int isLock);
        void DelComment(int ID, int Userid);

        void AddShareTable(ShareInfo info);
        string GetURLAddress(int Id);


        int GetCaseID(int id);
    }
}
