/*
 * Business-layer wrapper for letters between users: adding, replying, reading, deleting and
 * counting. One ILetter data-access object, obtained in the constructor, receives each call with
 * its arguments unchanged.
 */
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class Letter
    {
        private readonly VelmeRia.DALFactory.ILetter dal;

        public Letter()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateLetter();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">详细信息实体</param>
        /// <returns></returns>
        public int Add(LetterInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// dType is passed through as given; no allowed values are checked at this level.
        /// </summary>
        public int Del(int dType, int LetterID, int UserID)
        {
            return dal.Del(dType,LetterID,UserID);
        }

        public int Reply(LetterInfo Info)
        {
            return dal.Reply(Info);
        }

        /// <summary>
        /// Returns nothing, so callers get no indication here of whether the update took effect.
        /// </summary>
        public void UpdateNoticeMode(int UserID)
        {
            dal.UpdateNoticeMode(UserID);
        }

        public int Read(int LetterID, int UserID)
        {
           return dal.Read(LetterID,UserID);
        }

        /// <summary>
        /// isMy and UserID are forwarded unchanged; the string is the data layer's result.
        /// </summary>
        public string getNewReContent(int LetterID, bool isMy, int UserID)
        {
            return dal.getNewReContent(LetterID, isMy, UserID);
        }

        public int getNewReCNT(int LetterID, int UserID)
        {
            return dal.getNewReCNT(LetterID, UserID);
        }

        public int InBoxCount(int UserID)
        {
            return dal.InBoxCount(UserID);
        }

        public LetterInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        #endregion 方法
    }
}
