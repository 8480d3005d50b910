using VelmeRia.DALFactory;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// GroupInvitel：与 GroupInvite 相同的小组邀请（Add、Reponse），沿用 GroupInvite 的实现
    /// </summary>
    public class GroupInvitel : GroupInvite, IGroupInvitel
    {
    }
}
