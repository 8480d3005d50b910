using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for bookshelf entries.
    /// </summary>
    public class BookShelf
    {
        private readonly VelmeRia.DALFactory.IBookShelf dal;

        public BookShelf()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateBookShelf();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(BookShelfInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Edit(BookShelfInfo Info)
        {
            return dal.Edit(Info);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Del(int ID, int GroupID)
        {
            return dal.Del(ID,GroupID);
        }

        /// <summary>
        /// 返回一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public BookShelfInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        #endregion 方法
    }
}
