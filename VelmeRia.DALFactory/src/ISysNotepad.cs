/*
 * Declares add, reply, delete and lookup by ID; Add and Reply both take a SysNotepadInfo.
 */
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 站务动态接口类
    /// </summary>
    public interface ISysNotepad
    {
        int Add(SysNotepadInfo Info);
        int Reply(SysNotepadInfo Info);
        int Del(int ID);
        SysNotepadInfo Info(int ID);
    }
}
