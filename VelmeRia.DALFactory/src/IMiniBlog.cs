using System.Collections.Generic;
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IMiniBlog
    /// </summary>
    public interface IMiniBlog
    {
        /// <summary>
        /// 增加一条资讯
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="content">唠叨内容</param>
        /// <param name="MType">类型“我C我”</param>
        int SaveMini(int userId, string content, string MType);

        /// <summary>
        /// 删除一条资讯
        /// </summary>
        /// <param name="miniId">唠叨Id号</param>
        /// <param name="userId">用户Id号</param>
        int DeleteMini(int userId, int miniId, bool isAdmin);

        /// <summary>
        /// 获取一条唠叨的信息
        /// </summary>
        /// <param name="MiniID">唠叨Id号</param>
        MiniBlogInfo GetMiniInfo(int MiniID);


        /// <summary>
        /// 逻辑判断该访问者是否可以看导航者的唠叨 
        /// </summary>
        bool CheckAuthority(int hostId, int guestId);

        /// <summary>
        /// 好友间取得最近的一条唠叨
        /// </summary>
        MiniBlogInfo GetLastInfo(int vistor, int owner);

        /// <summary>
        /// The caller must close the returned reader so its connection is released.
        /// </summary>
        IDataReader GetMiniComment(int Mid);
		
        /// <summary>
        /// Number of comments on the given mini-blog entry.
        /// </summary>
        int GetMiniCount(int mid);

        /// <summary>
        /// CommentID non-zero means a reply to an existing comment.
        /// </summary>
        void SaveMiniComment(int mid, string Content, int UserID, int CommentID);

        void DelMiniComent(int bid);
        
        /// <summary>
        /// Returns at most Num recent entries.
        /// </summary>
        List<MiniBlogInfo> List(int Num);

        DataTable Search(int searchCondition, string keyword, int orderType, int pageIndex, int pageSize, out int recordCount, out int pageCount);

        /// <summary>
        /// Sets the recommend value of the entry to NUM.
        /// </summary>
        void updateMiniRec(int ID, int NUM);

        /// <summary>
        /// lockSate true locks the entry, false unlocks it.
        /// </summary>
        int ChangeLock(int userId, int miniBlogId, bool lockSate);
    }
}
