/*
 * Handles a user's bookkeeping (family members, financial categories and financial records),
 * creating or updating, deleting, locking and reading each through an IFinancial implementation
 * made by the DALFactory in the constructor. Several read methods hand back an IDataReader
 * straight from the data layer, so the calling page owns it and must close it; the others return
 * DataTable. The insert-or-update methods take a bool that selects the path in the data layer
 * rather than here.
 */
using System;
using System.Data;
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 财政
    /// 添加记账等
    /// 2007/9/28 10:54:30
    /// </summary>
    public class Financial
    {

        private DAL.IFinancial dal;
        public Financial()
        {
            dal=DAL.DataAccess.CreateFinancial();
        }
        /// <summary>
        /// 添加修改家庭成员
        /// </summary>
        /// <param name="ID">家庭成员ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="Name">家庭成员姓名</param>
        /// <param name="Sex">性别（0男，1女）</param>
        /// <param name="Birthday">生日</param>
        /// <returns></returns>
        public int InsertUpDateFamily(int ID, int UserID, string Name, int Sex, string Birthday, bool bl)
        {
            // The trailing bl flag is forwarded as is and, together with ID, decides in the data
            // layer whether a row is added or changed.
            return dal.InsertUpDateFamily(ID, UserID, Name, Sex, Birthday, bl);
        }

        /// <summary>
        /// 删除家庭成员
        /// </summary>
        /// <param name="ID">要删除的成员ID</param>
        /// <param name="UserID">当前用户ID, 只删除自己的成员</param>
        /// <returns>1为成功，为0失败</returns>
        public int DelFamily(int ID, int UserID)
        {
            return dal.DelFamily(ID, UserID);
        }
        /// <summary>
        /// 按ID查看家庭成员
        /// </summary>
        /// <param name="ID">家庭成员ID</param>
        /// <returns>IDataReader</returns>
        public IDataReader getFamilyByID(int ID)
        {
            // The reader is returned without being read or closed here, so the caller must dispose
            // of it.
            return dal.getFamilyByID(ID);
        }
        /// <summary>
        /// 锁定或解锁财政记录
        /// </summary>
        /// <param name="ID">要锁定的财政ID</param>
        /// <param name="value">1锁定</param>
        /// <param name="flag">flag为0为锁定，为1为解锁</param>
        /// <returns></returns>
        public int LockDelFinancial(int ID, int value, int flag)
        {
            // Both value and flag are forwarded unchanged, so the lock or unlock choice and the
            // stored value are interpreted only by the data layer.
            return dal.LockDelFinancial(ID, value, flag);
        }
        /// <summary>
        /// 取得财政类别
        /// </summary>
        /// <param name="ID">用户ID</param>
        /// <returns>DataTable</returns>
        public DataTable getFinancialType(int ID)
        {
            return dal.getFinancialType(ID);
        }
        public IDataReader getFinancialByID(int ID)
        {
            return dal.getFinancialByID(ID);
        }
        /// <summary>
        /// Follows the same insert-or-update pattern as InsertUpDateFamily: ID, parent, name and
        /// type go down together with the bl flag that chooses the path.
        /// </summary>
        public int AddUpFinancialType(int ID, int UserID, int ParentID, string Name, int Type, bool bl)
        {
            return dal.AddUpFinancialType(ID, UserID, ParentID, Name, Type, bl);
        }
        public int DelFinancial(int ID, int UserID)
        {
            return dal.DelFinancial(ID, UserID);
        }
        public int InsertUpDateFinancial(Model.FinancialInfo Info, bool bl)
        {
            // Takes the whole FinancialInfo model plus the bl flag; no field is checked before the
            // call.
            return dal.InsertUpDateFinancial(Info, bl);
        }
        public IDataReader getFinancial(int ID)
        {
            return dal.getFinancial(ID);
        }

        //我的记账
        public System.Data.DataTable getFinancialByUserID(int ID, int UserID)
        {
            return dal.getFinancialByUserID(ID, UserID);
        }
        public System.Data.DataTable getFamilyByUserID(int UserID)
        {
            return dal.getFamilyByUserID(UserID);
        }
        //编辑记账
        public IDataReader getFinancialDByID(int ID)
        {
            return dal.getFinancialDByID(ID);
        }
    }
}
