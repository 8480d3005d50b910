using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for share comments.
    /// </summary>
    public class ShareComment
    {
        private readonly VelmeRia.DALFactory.IShareComment dal;

        public ShareComment()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateShareComment();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(ShareCommentInfo Info)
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
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int Del(int ID, int UserID)
        {
            return dal.Del(ID, UserID);
        }

        /// <summary>
        /// 返回一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ShareCommentInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        #endregion 方法
    }
}
