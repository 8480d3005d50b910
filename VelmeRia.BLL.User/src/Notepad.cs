/*
 * Business-layer wrapper for a user's notepad: reading and saving content, fetching a note, and
 * checking access. Each call goes unchanged to one INotepad data-access object created in the
 * constructor.
 */
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Notepad 的摘要说明
    /// </summary>
    public class Notepad
    {
        private readonly VelmeRia.DALFactory.INotepad dal;

        public Notepad()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateNotepad();
        }

        /// <summary>
        /// 获取日志内容
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string GetContent(int UserID)
        {
            return dal.GetContent(UserID);
        }

        /// <summary>
        ///保存日志
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Content"></param>
        /// <returns></returns>
        public int SaveNote(int UserID, string Content)
        {
            return dal.SaveNote(UserID, Content);
        }

        public NotePadInfo GetNoteInfo(int NoteID)
        {
            return dal.GetNoteInfo(NoteID);
        }

        /// <summary>
        /// Argument order is guest first, then masterid, and the data layer receives them in that
        /// order; the bool is returned as is.
        /// </summary>
        public bool Authority(int guest, int masterid)
        {
            return dal.Authority(guest,masterid);
        }
      
    }
}
