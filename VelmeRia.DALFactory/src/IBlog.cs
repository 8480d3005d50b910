/*
 * Blog post, draft and comment operations, created by DataAccess.CreateBlog, which loads the
 * implementing class by reflection from the configured assembly.
 */
using System.Collections.Generic;
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IBlog
    /// </summary>
    public interface IBlog
    {
        /// <summary>
        /// 发布新日志
        /// </summary>
        int Deliver(BlogInfo info, bool isdraft);

        /// <summary>
        /// 获取一条blog
        /// </summary>
        BlogInfo GetBlog(int blogid, bool isdraft);

        /// <summary>
        /// 编辑新日志
        /// </summary>
        int Edit(BlogInfo info,int draftSate);


        int CommentsBlog(int blogid, int userid, string content);

        int DelComment(int userid, int commentid);

        int DelBlog(int userid, int blogid, bool isAdmin);

        int DeliverDraft(int userid, int draftid);

        int DelDraft(int userid, int draftid);

        /// <summary>
        /// Hands the post and its comments back through out parameters, so callers must declare
        /// both; the int result is separate from them.
        /// </summary>
        int GetAllInfo(int userId, int blogId, bool increaseReads, out BlogInfo blogInf, out List<BlogCommentInfo> comment);

        /// <summary>
        /// Paged: the record and page totals come back through out parameters.
        /// </summary>
        DataTable Search(int searchCondition, string keyword, int orderType, int pageIndex, int pageSize, out int recordCount, out int pageCount);

        int ChangeLock(int userId, int blogId, bool lockSate);
    }
}
