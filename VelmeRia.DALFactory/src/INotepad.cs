using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// INotepad
    /// </summary>
    public interface INotepad
    {
        /// <summary>
        /// 获取一个人的记事本内容
        /// </summary>
        string GetContent(int UserID);

        /// <summary>
        /// 保存记事本
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="Content">内容</param>
        int SaveNote(int UserID, string Content);

        /// <summary>
        /// 记事本详细信息
        /// </summary>
        /// <param name="NoteID">记事本ID</param>
        NotePadInfo GetNoteInfo(int NoteID);

        /// <summary>
        /// 判断是否允许访问
        /// </summary>
        bool Authority(int guest, int masterid);
    }
}
