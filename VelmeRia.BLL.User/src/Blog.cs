/*
 * Business-layer access to blog posts, drafts and their comments. Each public method forwards its
 * arguments unchanged to one IBlog data-access object and hands back that object's result, with no
 * checks of its own. The data-access object is created once in the constructor and kept for the
 * instance's lifetime, so every call on the same Blog goes through the same implementation.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class Blog
    {
        /// <summary>
        /// Obtained from the DALFactory at construction. It is readonly, so it cannot be replaced
        /// later and every method below shares it.
        /// </summary>
        private readonly VelmeRia.DALFactory.IBlog dal;

        public Blog()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateBlog();
        }


        /// <summary>
        /// 获取日志的相关数据
        /// </summary>
        /// <param name="blogid">日志id或者草稿id</param>
        /// <param name="isdraft">区分是日志id还是草稿id</param>
        /// <returns></returns>
        public BlogInfo GetBlog(int blogid, bool isdraft)
        {
            // Whether blogid is read as a post ID or a draft ID depends only on the flag passed
            // in; no check is made here that the two agree.
            return dal.GetBlog(blogid,isdraft);
        }


        /// <summary>
        /// 发表一篇日志
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int Deliver(BlogInfo info, bool isdraft)
        {
            return dal.Deliver(info, isdraft);
        }

        /// <summary>
        /// 编辑日志，如果草稿状态为非草稿状态，则编辑为发表，否则仅仅编辑草稿
        /// </summary>
        /// <param name="draftSate">编辑的是0-(日志或之前的草稿)，1-草稿</param>
        /// <returns></returns>
        public int Edit(BlogInfo info, int draftSate)
        {
            return dal.Edit(info, draftSate);
        }

        /// <summary>
        /// 评论特定的日志
        /// </summary>
        /// <returns></returns>
        public int CommentsBlog(int blogid, int userid, string content)
        {
            return dal.CommentsBlog(blogid, userid, content);
        }

        /// <summary>
        /// 删除特定的日志评论
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="commentid">评论ID</param>
        /// <returns></returns>
        public int DelComment(int userid, int commentid)
        {
            return dal.DelComment(userid, commentid);
        }

        /// <summary>
        /// 删除特定的日志
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="blogid"></param>
        /// <returns></returns>
        public int DelBlog(int userid, int blogid)
        {
            // The third argument is fixed at false here, so callers of this method have no way to
            // pass true through this class.
            return dal.DelBlog(userid, blogid, false);
        }


        /// <summary>
        /// 发表特定的草稿
        /// </summary>
        /// <returns>成功返回草稿日志的ID,失败返回0</returns>
        public int DeliverDraft(int userid, int draftid)
        {
            return dal.DeliverDraft(userid, draftid);
        }

        
        /// <summary>
        /// 删除特定的草稿
        /// </summary>
        /// <returns></returns>
        public int DelDraft(int userid, int draftid)
        {
            return dal.DelDraft(userid, draftid);
        }

        public int GetAllInfo(int userId, int blogId, bool increaseReads, out BlogInfo blogInf, out List<BlogCommentInfo> comment)
        {
            // Post, comments and status come back from a single data-layer call. The two out
            // values are whatever that call assigns, and increaseReads is passed through
            // unchanged.
            return dal.GetAllInfo(userId, blogId, increaseReads, out blogInf, out comment);
        }
    }
}
