/*
 * Family-member and financial-record operations, created by DataAccess.CreateFinancial. Several
 * lookups return an IDataReader and others a DataTable. Insert and update share one method per
 * record type, each taking a trailing bool.
 */
using System;
using System.Data;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IFinancial
    /// </summary>
    public interface IFinancial
    {
        /// <summary>
        /// 插入/更新-家庭成员
        /// </summary>
        int InsertUpDateFamily(int ID, int UserID, string Name, int Sex, string Birthday, bool bl);


        /// <summary>
		/// 删除一个家庭
		/// </summary>
        int DelFamily(int ID, int UserID);

        /// <summary>
        /// 获取
        /// </summary>
        IDataReader getFamilyByID(int ID);


        int LockDelFinancial(int ID, int value, int flag);
        DataTable getFinancialType(int ID);
        IDataReader getFinancialByID(int ID);
        int AddUpFinancialType(int ID, int UserID, int ParentID, string Name, int Type, bool bl);
        int DelFinancial(int ID, int UserID);

        /// <summary>
        /// Takes a whole FinancialInfo model, unlike the family and type methods, which take their
        /// fields as separate arguments.
        /// </summary>
        int InsertUpDateFinancial(VelmeRia.Model.FinancialInfo Info, bool bl);
        IDataReader getFinancial(int ID);
        DataTable getFinancialByUserID(int ID, int UserID);


        DataTable getFamilyByUserID(int UserID);
        IDataReader getFinancialDByID(int ID);
    }
}
