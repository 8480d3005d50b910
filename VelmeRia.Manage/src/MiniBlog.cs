/*
 * Wraps a mini-blog data-access object made once in the constructor; searching, updateMiniRec,
 * locking and deleting each forward their arguments unchanged and return the data layer's result
 * where there is one.
 */
using System.Data;
using VelmeRia.Model;
using VelmeRia.DALFactory;
namespace VelmeRia.Manage
{
	public class MiniBlog
	{
		private IMiniBlog dal;
		public MiniBlog()
		{
			dal = DataAccess.CreateMiniBlog();
		}

		public DataTable Search(int searchCondition, string keyword, int orderType, int pageIndex, int pageSize, out int recordCount, out int pageCount)
		{ 
			return dal.Search(searchCondition, keyword, orderType, pageIndex, pageSize, out recordCount, out pageCount);
		}

		public void updateMiniRec(int ID, int NUM)
		{
			dal.updateMiniRec(ID, NUM);
		}

		public int ChangeLock(int userId, int miniBlogId, bool lockSate)
		{
			return dal.ChangeLock(userId, miniBlogId, lockSate);
		}

		public int Delete(int userId, int miniBlogId)
		{
			// DeleteMini always gets true as its third argument here.
			return dal.DeleteMini(userId, miniBlogId, true);
		}
	}
}
