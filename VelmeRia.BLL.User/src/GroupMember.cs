/*
 * Handles group membership (joining, leaving, granting and revoking admin rights, and membership
 * queries) by passing each call straight to an IGroupMember implementation from the DALFactory.
 * Boolean checks such as IsGroupMember and IsGroupAdmin let callers gate other actions, while the
 * list methods return DataTable rows built by the data layer.
 */
using System.Data;
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using VelmeRia.Common;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 群成员
    /// </summary>
    public class GroupMember
    {
        private DAL.IGroupMember dal;
        public GroupMember()
        {
            dal = DAL.DataAccess.CreateGroupMember();
        }
        public int Join(Model.GroupMemberInfo Info)
        {
            return dal.Join(Info);
        }
        public int Out(int UserID, int GroupID)
        {
            return dal.Out(UserID, GroupID);
        }
        /// <summary>
        /// Forwards the three IDs to the data layer in the same order; this class performs no
        /// permission check before doing so.
        /// </summary>
        public int SetAdmin(int GroupUserID, int GroupID, int UserID)
        {
            return dal.SetAdmin(GroupUserID, GroupID, UserID);
        }
        public int DelAdmin(int GroupUserID, int GroupID, int UserID)
        {
            return dal.DelAdmin(GroupUserID, GroupID, UserID);
        }
        public int QuitGroup(int UserID, int GroupID)
        {
            return dal.QuitGroup(UserID, GroupID);
        }
        //等级成员列表
        public DataTable GroupMemberGradeList(int Grade, int GroupID)
        {
            return dal.GroupMemberGradeList(Grade, GroupID);
        }
        public DataTable Top6GroupMemberList(int GroupID)
        {
            return dal.Top6GroupMemberList(GroupID);
        }

        /// <summary>
        /// Returns the data layer's answer directly, so callers can test membership before calling
        /// Join or Out.
        /// </summary>
        public bool IsGroupMember(int UserID, int GroupID)
        {
            return dal.IsGroupMember(UserID, GroupID);
        }

        public bool IsGroupAdmin(int UserID, int GroupID)
        {
            return dal.IsGroupAdmin(UserID, GroupID);
        }
        public DataTable getGroupRequest(int UserID)
        {
            return dal.getGroupRequest(UserID);
        }
        //信息
        public Model.GroupMemberInfo Info(int ID)
        {
            return dal.Info(ID);
        }
    }
}
