namespace VelmeRia.DALFactory
{
    /// <summary>
    /// ILeaveWord
    /// </summary>
    public interface ILeaveWord
    {
        /// <summary>
        /// Edits a message left by senderId for receiverId.
        /// </summary>
        int Edit(int id, int senderId, int receiverId, string content);

        /// <summary>
        /// userId is checked by the implementation against the message before deleting it.
        /// </summary>
        int Delete(int userId, int id);

        /// <summary>
        /// 判断是否可以查看留言板（主人允许非好友的好友留言）
        /// </summary>
        /// <param name="guestId">导航者ID</param>
        /// <param name="masterId">主人ID</param>
        bool CheckAuthority(int guestId, int masterId);
    }
}
