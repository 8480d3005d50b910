using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
   /// <summary>
   /// IGroupDiscuss
   /// </summary>
   public interface IGroupDiscuss
    {
        /// <summary>
        /// 增加一个话题
        /// </summary>
        /// <param name="Info">话题实体</param>
        int Add(GroupDiscussInfo Info);

        /// <summary>
        /// 编辑一个话题
        /// </summary>
        /// <param name="Content">话题内容</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="ID">话题ID</param>
        int Edit(string Content, int UserID, int ID);

        /// <summary>
        /// 删除话题
        /// </summary>
        int Del(int ID);

        /// <summary>
        /// 删除话题
        /// </summary>
        int Del(int ID, int UserID);

        /// <summary>
        /// 回复一个话题
        /// </summary>
        /// <param name="Info">话题实体</param>
        int Replay(GroupDiscussInfo Info);

        /// <summary>
        /// 锁定话题
        /// </summary>
        /// <param name="ID">话题ID</param>
        /// <returns>成功返回1 失败返回0 不存在的话题返回-1</returns>
        int Lock(int ID);

        /// <summary>
        /// 解锁话题
        /// </summary>
        /// <param name="ID">话题ID</param>
        /// <returns>成功返回1 失败返回0 不存在的话题返回-1</returns>
        int UnLock(int ID);

        /// <summary>
        /// 置顶话题
        /// </summary>
        /// <param name="ID">话题ID</param>
        /// <returns>成功返回1 失败返回0 不存在的话题返回-1</returns>
        int Top(int ID);

        /// <summary>
        /// 取消置顶话题
        /// </summary>
        /// <param name="ID">话题ID</param>
        /// <returns>成功返回1 失败返回0 不存在的话题返回-1</returns>
        int UnTop(int ID);

        /// <summary>
        /// 话题详细信息
        /// </summary>
        /// <param name="ID">话题ID</param>
        /// 话题信息
        GroupDiscussInfo Info(int ID);

        /// <summary>
        /// 某个话题的最新帖子
        /// </summary>
        /// <param name="GroupID">小组ID</param>
        GroupDiscussInfo GroupNewTopic(int GroupID);


    }
}
