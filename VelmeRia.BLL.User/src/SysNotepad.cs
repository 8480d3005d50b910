using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for system notepad posts and replies.
    /// </summary>
    public class SysNotepad
    {
        private readonly VelmeRia.DALFactory.ISysNotepad dal;
        public SysNotepad()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateSysNotepad();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(SysNotepadInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 回帖
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Reply(SysNotepadInfo Info)
        {
            // Stores a reply to an existing post.
            return dal.Reply(Info);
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
        /// 返回一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public SysNotepadInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        #endregion 方法
    }
}
