/*
 * Wraps a blog data-access object made once in the constructor, passing search, lock and delete
 * calls straight through and returning whatever the data layer returns.
 */
using System.Data;
using VelmeRia.Model;
using VelmeRia.DALFactory;
namespace VelmeRia.Manage
{
	public class Blog
	{
		private IBlog dal;
		public Blog()
		{
			dal = DataAccess.CreateBlog();
		}

        public DataTable Search(int searchCondition, string keyword, int orderType, int pageIndex, int pageSize, out int recordCount, out int pageCount)
        {
            return dal.Search(searchCondition, keyword, orderType, pageIndex, pageSize, out recordCount, out pageCount);
        }

        public int ChangeLock(int userId, int blogId, bool lockSate)
        {
            return dal.ChangeLock(userId, blogId, lockSate);
        }

        public int Delete(int userId, int blogId)
        {
            // The third argument to DelBlog is fixed at true for every call.
            return dal.DelBlog(userId, blogId, true);
        }
	}
}
