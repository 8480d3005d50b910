/*
 * Records group invitations and the responses to them by passing GroupInviteInfo models to an
 * IGroupInvite implementation from the DALFactory.
 */
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using VelmeRia.Common;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 群邀请
    /// </summary>
    public class GroupInvite
    {
        private DAL.IGroupInvite dal;
        public GroupInvite()
        {
            dal = DAL.DataAccess.CreateGroupInvite();
        }
        public int Add(Model.GroupInviteInfo Info)
        {
            return dal.Add(Info);
        }
        public int Reponse(Model.GroupInviteInfo Info)
        {
            return dal.Reponse(Info);
        }
    }
}
