using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for group discussion topics and replies.
    /// </summary>
    public class GroupDiscuss
    {
        private readonly VelmeRia.DALFactory.IGroupDiscuss dal;

        public GroupDiscuss()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateGroupDiscuss();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(GroupDiscussInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        ///  修改
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int Edit(string Content, int UserID, int ID)
        {
            return dal.Edit(Content,UserID,ID);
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
            return dal.Del(ID,UserID);
        }

        /// <summary>
        /// 回帖
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Replay(GroupDiscussInfo Info)
        {
            return dal.Replay(Info);
        }

        /// <summary>
        /// 锁定
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Lock(int ID)
        {
            return dal.Lock(ID);
        }

        /// <summary>
        /// 解除锁定
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int UnLock(int ID)
        {
            return dal.UnLock(ID);
        }

        /// <summary>
        /// 置顶
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Top(int ID)
        {
            return dal.Top(ID);
        }

        /// <summary>
        /// 解除置顶
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int UnTop(int ID)
        {
            return dal.UnTop(ID);
        }

        /// <summary>
        /// 返回一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public GroupDiscussInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        /// <summary>
        /// 返回组建的最新主题
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public GroupDiscussInfo GroupNewTopic(int GroupID)
        {
            return dal.GroupNewTopic(GroupID);
        }
        #endregion 方法
    }
}
