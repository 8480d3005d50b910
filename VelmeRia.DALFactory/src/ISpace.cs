/*
 * Declares a wide contract whose members return DataTable, IDataReader, int or bool values,
 * covering user records, schools, messages, visits, photos and space templates. Several members
 * take an int flag that picks a variant, and the interface itself gives no meaning to its values.
 * Callers see only these signatures, so the implementing class can change without touching them.
 */
using System.Data;
using VelmeRia.Model;
using System;
namespace VelmeRia.DALFactory
{
    public interface ISpace
    {
         
        System.Data.DataTable getUserInfo(int Id,int flag);
        System.Data.DataTable getConstellation(int flag);
        int UpdateUserInfo(VelmeRia.Model.UserBasicInfo Info,int ID,int flag);
        int UpdatePrivacy(string StrName, int k,int UserID);
        int DelInfo(int ID,int flag);
        System.Data.DataTable getShool(int AreaId,int DegreeID);
        System.Data.DataTable searchShool(string shoolName, int AreaId, int DegreeID);
        int AddEducationInfo(VelmeRia.Model.UserEducationInfo Info,int ID);
        int AddCareerInfo(VelmeRia.Model.UserCareerInfo Info, int ID);

        int LeaveWords(int myid, int userId, string content, string IP);

        bool CheckPar(int privacy, int guest, int host);
        int InserVisit(int MasterID, int VisitorID);
        bool CheckSameNet(int myId, int Friend);

        int UpdateAddVocation(int ID, string VocationName,int flag);
        int LockDelVocation(int ID, int value, int flag);


        System.Data.DataTable getPhoto(int type, int userID, DateTime time);
        int DelUserInfo(int ID, string time, int type, int userid);


        /// <summary>
        /// Paged query: PageIndex and PageSize pick the page, RecordCount and PageCount come back
        /// through out parameters, and params lets callers pass zero or more SqlConditionInfo
        /// filters.
        /// </summary>
        System.Data.DataTable GetSpaceTemplateList(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params VelmeRia.Model.SqlConditionInfo[] SqlCondition);
        /// <summary>
        /// Same signature as GetSpaceTemplateList, so a caller is bound to one or the other only by
        /// the name it calls.
        /// </summary>
        System.Data.DataTable GetSpaceTemplateList1(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params VelmeRia.Model.SqlConditionInfo[] SqlCondition);
        /// <summary>
        /// Returns an IDataReader, which is IDisposable, so the caller should dispose it after
        /// reading.
        /// </summary>
        System.Data.IDataReader GetSpaceTemplate(int TID);
        void UpdateSpaceTemplateLockStatc(int ID, int num);
        int InsertClick(int UserID, int times);

        System.Data.IDataReader getSpaceTemplateInfo(int ID);

        /// <summary>
        /// Takes each value as a separate positional argument, so callers must keep this exact
        /// order, especially among the many adjacent int parameters.
        /// </summary>
        void USpaceTemplate(int ID, string TName, string TPath, string TPicture, DateTime CreatTime, int IsLock, int IPoint, int GPoint, int isBG, int UserID,int UserNumber);
    }

}
