using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
	/// <summary>
	/// ILetter
	/// </summary>
	public interface ILetter
	{
        /// <summary>
		/// 增加一个
		/// </summary>
		/// <param name="Info">ILetterInfo</param>
		int Add(LetterInfo Info);
        /// <summary>
        /// 删除站内信
        /// </summary>
        /// <param name="dType">0发件箱1收件箱</param>
        /// <param name="LetterID">站内信ID</param>
        /// <param name="UserID">用户ID</param>
        int Del(int dType, int LetterID, int UserID);

        /// <summary>
		/// 回复
		/// </summary>
		/// <param name="Info">ILetterInfo</param>
		int Reply(LetterInfo Info);

        /// <summary>
		/// 读信
		/// </summary>
        int Read(int LetterID, int UserID);

        /// <summary>
        /// Updates the user's new-mail notice state.
        /// </summary>
        void UpdateNoticeMode(int UserID);

        /// <summary>
        /// 获取对话内容
        /// </summary>
        /// <param name="isMy">true = 收件箱</param>
        string getNewReContent(int LetterID, bool isMy, int UserID);

        /// <summary>
        /// Counts new replies in the conversation for this user.
        /// </summary>
        int getNewReCNT(int LetterID, int UserID);

        /// <summary>
        /// Counts the letters in the user's inbox.
        /// </summary>
        int InBoxCount(int UserID);

        /// <summary>
		/// 详细信息
		/// </summary>
		/// <param name="ID">ID</param>
		LetterInfo Info(int ID);
        
	}
}
