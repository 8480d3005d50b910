using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// GroupInvitel
    /// </summary>
    public interface IGroupInvitel
    {
        /// <summary>
        /// 增加小组邀请
        /// </summary>
        /// <param name="Info">实体</param>
        int Add(GroupInviteInfo Info);

        /// <summary>
        /// 小组邀请回复
        /// </summary>
        /// <param name="Info">实体</param>
        int Reponse(GroupInviteInfo Info);
    }
}
