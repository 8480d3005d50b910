using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public class LeaveWord
    {
         private ILeaveWord dal;

        public LeaveWord()
        {
            // The factory picks the data access implementation once for each instance.
            dal = DataAccess.CreateLeaveWord();
        }
        /// <summary>
        /// 修改留言
        /// </summary>
        /// <param name="id">留言ID</param>
        /// <param name="senderId">发布留言ID</param>
        /// <param name="receiverId">接收留言ID</param>
        /// <param name="content">留言内容</param>
        /// <returns>int</returns>         
        public int Edit(int id, int senderId, int receiverId, string content)
        {
            // Sender and receiver are passed in so the data layer can match the message to both
            // parties.
            return dal.Edit(id, senderId, receiverId, content);
        }
        /// <summary>
        /// 检查留言的用户的权限是否可以删除留言
        /// </summary>
        /// <param name="guestId">留言人ID</param>
        /// <param name="masterId">主人ID</param>
        /// <returns>bool</returns>
        public bool CheckAuthority(int guestId, int masterId)
        {
            // Returns whether the guest may delete messages in the host's guestbook.
            return dal.CheckAuthority(guestId, masterId);
        }

        /// <summary>
        /// 删除编辑留言记录
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="id">留言ID</param>
        /// <returns>int</returns>
        public int Delete(int userId, int id)
        {
            // userId is passed with the message ID so the delete can be limited to that user.
            return dal.Delete(userId, id);
        }              
    }
}
