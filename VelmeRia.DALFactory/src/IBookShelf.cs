using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IBookShelf
    /// </summary>
    public interface IBookShelf
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="Info">IBookShelfInfo</param>
        int Add(BookShelfInfo Info);
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="Info">IBookShelfInfo</param>
        int Edit(BookShelfInfo Info);

        /// <summary>
        /// 删除
        /// </summary>
        int Del(int ID, int GroupID);

        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="ID">ID</param>
        BookShelfInfo Info(int ID);
    }
}
