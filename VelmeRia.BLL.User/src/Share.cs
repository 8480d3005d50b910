/*
 * Business-layer wrapper for shares, their comments, and related album and photo lookups. Each
 * method forwards its arguments unchanged to one IShare data-access object obtained in the
 * constructor and returns that object's result.
 */
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class Share
    {
        /// <summary>
        /// Readonly and assigned once in the constructor; all methods go through this single
        /// instance.
        /// </summary>
        private readonly VelmeRia.DALFactory.IShare dal;

        public Share()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateShare();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(ShareInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Del(int ID)
        {
            return dal.Del(ID);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Del(int ID, int UserID)
        {
            // The overload with UserID passes both IDs to the data layer; the one-argument Del
            // above passes only ID.
            return dal.Del(ID,UserID);
        }

        /// <summary>
        /// 评论数
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int CommentsCount(int ID)
        {
            return dal.CommentsCount(ID);
        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell from this call whether the count changed.
        /// </summary>
        public void AddComments(int ID)
        {
            dal.AddComments(ID);
        }

        public ShareInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        public int AlbumCount(int ID)
        {
            return dal.AlbumCount(ID);
        }

        public string AlbumIndexPic(int ID)
        {
            return dal.AlbumIndexPic(ID);
        }

        public string PhotoURL(int ID)
        {
            return dal.PhotoURL(ID);
        }

        /// <summary>
        /// The returned IDataReader is disposable, so the caller must dispose it after reading the
        /// comments.
        /// </summary>
        public IDataReader ShareCommentList(int ID)
        {
            return dal.ShareCommentList(ID);
        }

        /// <summary>
        /// isLock is an int passed through unchanged, and no allowed values are checked here.
        /// </summary>
        public void PostComment(int ID, int UserID, string Content, int isLock)
        {
            dal.PostComment(ID, UserID, Content, isLock);
        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell from this call whether a comment was removed.
        /// </summary>
        public void DelComment(int ID, int Userid)
        {
            dal.DelComment(ID, Userid);
        }

        /// <summary>
        /// AddShareTable reports no result, unlike Add above, which returns an int.
        /// </summary>
        public void AddShareTable(ShareInfo info)
        {
            dal.AddShareTable(info);
        }
        /// <summary>
        /// 分享哪些地方
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public string GetURLAddress(int Id)
        {
            // The string comes from the data layer as is, with no formatting or checking here.
            return dal.GetURLAddress(Id);
        }

        /// <summary>
        /// 查分享ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetCaseID(int id)
        {
            return dal.GetCaseID(id);
        }
        #endregion 方法
    }
}
