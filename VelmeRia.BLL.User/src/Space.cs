using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.BLL.User
{
    public class Space
    {
        private ISpace dal;

        public Space()
        {
            // The factory picks the data access implementation once for each Space instance.
            dal = DataAccess.CreateSpace();
        }

        /// <summary>
        /// 取出用户信息
        /// </summary>
        /// <param name="Id">用户ID</param>
        /// <param name="flag">标识类型</param>
        /// <returns>table</returns>
        public DataTable getUserInfo(int Id, int flag)
        {
            // flag chooses which part of the user's profile is returned.
            return dal.getUserInfo(Id,flag);
        }
        /// <summary>
        /// 取出星座
        /// </summary>
        /// <returns>table</returns>
        public DataTable getConstellation(int flag)
        {
            return dal.getConstellation(flag);
        }
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <returns>int</returns>
        public int UpdateUserInfo(UserBasicInfo Info,int ID,int flag)
        {
            // flag tells the data layer which group of profile fields to update.
            return dal.UpdateUserInfo(Info,ID,flag);
        }
        /// <summary>
        /// 修改用户信息权限
        /// </summary>
        /// <returns></returns>
        public int UpdatePrivacy(string StrName,int k,int UserID)
        {
            // StrName names the privacy field and k is its new value.
            return dal.UpdatePrivacy(StrName, k, UserID);
        }

        /// <summary>
        /// 修改、删除个人信息
        /// </summary>
        /// <param name="ID">用户ID</param>
        /// <param name="flag">删除项flag</param>
        /// <returns></returns>
        public int DelInfo(int ID,int flag)
        {
            // flag chooses which personal item is deleted.
            return dal.DelInfo(ID, flag);
        }
        /// <summary>
        /// 取出学校
        /// </summary>
        /// <returns></returns>
        public DataTable getShool(int AreaId,int DegreeID)
        {
            // Schools are filtered by area and by education level.
            return dal.getShool(AreaId,DegreeID);
        }
        /// <summary>
        /// 搜索学校
        /// </summary>
        /// <param name="shoolName"></param>
        /// <returns></returns>
        public DataTable searchShool(string shoolName,int AreaId,int DegreeID)
        {
            return dal.searchShool(shoolName, AreaId, DegreeID);
        }

        /// <summary>
        /// 添加用户教育信息
        /// </summary>
        /// <param name="Info">UserEducationInfo对象</param>
        /// <param name="ID">用户ID</param>
        /// <returns>int</returns>
        public int AddEducationInfo(UserEducationInfo Info,int ID)
        {            
            return dal.AddEducationInfo(Info,ID);
        }
        /// <summary>
        /// 添加用户工作信息
        /// </summary>
        /// <param name="Info">UserCareerInfo对象</param>
        /// <param name="ID">用户ID</param>
        /// <returns>int</returns>
        public int AddCareerInfo(UserCareerInfo Info,int ID)
        {
            return dal.AddCareerInfo(Info, ID);
        }

        /// <summary>
        /// 留言
        /// </summary>
        /// <param name="myid">留言用户ID</param>
        /// <param name="userId">主人ID</param>
        /// <param name="content">留言内容</param>
        /// <param name="IP">用户IP</param>
        /// <returns>int</returns>
        public int LeaveWords(int myid,int userId,string content,string IP)
        {
            // The poster's IP is stored with the message.
            return dal.LeaveWords(myid, userId, content, IP);
        }
        /// <summary>
        /// 检查这个用户是否客人的有权限查看
        /// </summary>
        /// <param name="privacy">权限</param>
        /// <param name="guest">访问的空间ID</param>
        /// <param name="host">主人的ID</param>
        /// <returns>bool</returns>
        public bool CheckPar(int privacy, int guest, int host)
        {
            // The check runs in the data layer using the privacy level and both user IDs.
            return dal.CheckPar(privacy, guest, host);
        }
        /// <summary>
        /// 添加一个访问记录
        /// </summary>
        /// <param name="MasterID">主人ID</param>
        /// <param name="VisitorID">访问用户ID</param>
        /// <returns>int</returns>
        public int InserVisit(int MasterID,int VisitorID)
        {
            // Records that VisitorID visited MasterID's space.
            return dal.InserVisit(MasterID, VisitorID);
        }
        /// <summary>
        /// 检查两个用户是否是好友
        /// </summary>
        /// <param name="myId">用户ID</param>
        /// <param name="Friend">好友ID</param>
        /// <returns>bool</returns>
        public bool CheckSameNet(int myId, int Friend)
        {
            return dal.CheckSameNet(myId, Friend);
        }
        /// <summary>
        /// 添加和修改职业
        /// </summary>
        /// <param name="ID">职业ID</param>
        /// <param name="VocationName">职业名称</param>
        /// <param name="flag">是否已经存在，如果为1则不存在则为0存在</param>
        /// <returns>int</returns>
        public int UpdateAddVocation(int ID, string VocationName, int flag)
        {
            // flag 1 adds a new vocation and 0 updates an existing one, as the parameter note
            // says.
            return dal.UpdateAddVocation(ID, VocationName, flag);
        }
        /// <summary>
        /// 锁定/解锁 职业
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="value">锁定:1 解锁:0</param>
        /// <param name="flag">标识</param>
        /// <returns>int</returns>
        public int LockDelVocation(int ID, int value, int flag)
        {
            // value 1 locks and 0 unlocks; flag is passed through to the data layer.
            return dal.LockDelVocation(ID, value, flag);
        }
        /// <summary>
        /// 获取头像或形象照
        /// </summary>
        /// <param name="type">0:头像,1:形象照</param>
        /// <param name="userID">用户ID</param>
        /// <param name="time">编辑时间</param>
        /// <returns>目录</returns>
        public DataTable getPhoto(int type, int userID, DateTime time)
        {
            // type 0 returns the portrait and 1 returns the image photo, limited by the edit time
            // given.
            return dal.getPhoto(type, userID, time);
        }
        /// <summary>
        /// 删除用户户口信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="time">编辑时间</param>
        /// <param name="type">类型</param>
        /// <param name="userid">用户ID</param>
        /// <returns>int</returns>
        public int DelUserInfo(int ID, string time, int type, int userid)
        {
            // time is passed as a string, not a DateTime, so its format must match what the data
            // layer expects.
            return dal.DelUserInfo(ID, time, type, userid);
        }

        #region 空间模板

        /// <summary>
        /// 得到空间模板列表 用分页存储过程
        /// </summary>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <param name="SqlCondition"></param>
        /// <param name="RecordCount"></param>
        /// <param name="PageCount"></param>
        /// <returns>模板列表</returns>
       public DataTable GetSpaceTemplateList(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
       {
           // Paging goes through a stored procedure, and the totals come back through the out
           // parameters.
           return dal.GetSpaceTemplateList(PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
       }

       /// <summary>
       /// 对得到空间模板列表 用分页存储过程
       /// </summary>
       /// <param name="PageIndex"></param>
       /// <param name="PageSize"></param>
       /// <param name="SqlCondition"></param>
       /// <param name="RecordCount"></param>
       /// <param name="PageCount"></param>
       /// <returns>模板列表</returns>
       public DataTable GetSpaceTemplateList1(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
       {
           return dal.GetSpaceTemplateList1(PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
       }

       /// <summary>
       /// 获取模板
       /// </summary>
       /// <param name="TID"></param>
       /// <returns>模板</returns>
       public IDataReader GetSpaceTemplate(int TID)
       {
           // Returns an open reader, so the caller is responsible for closing it.
           return dal.GetSpaceTemplate(TID);
       }

       /// <summary>
       /// 修改模板的锁定状态
       /// </summary>
       /// <param name="ID">模板ID</param>
       /// <param name="num">锁定状态</param>
       public void UpdateSpaceTemplateLockStatc(int ID, int num)
       {
           // num is the new lock state.
           dal.UpdateSpaceTemplateLockStatc(ID, num);
       }

       /// <summary>
       /// 插入点击访问的次数
       /// </summary>
       /// <param name="UserID">用户ID</param>
       /// <param name="times">次数</param>
       /// <returns>int</returns>
       public int InsertClick(int UserID, int times)
       {
           return dal.InsertClick(UserID, times);
       }

       /// <summary>
       /// 得到空间模板数据
       /// </summary>
       /// <param name="ID">空间模板ID</param>
       /// <returns>空间模板数据</returns>
       public IDataReader getSpaceTemplateInfo(int ID)
       {
           // Returns an open reader that the caller must close.
           return dal.getSpaceTemplateInfo(ID);
       }

       /// <summary>
       /// 保持一个空间模板设置
       /// </summary> 
       /// <param name="tname">模板名</param>
       /// <param name="tpath">模板的文件路径</param>
       /// <param name="tpicture">模板的缩略图</param>
       /// <param name="creattime">创建时间</param>
       /// <param name="islock">是否锁定 0：未锁定 1：锁定 </param>
       /// <param name="ipoint">添加该模板所需要的积分</param>
       /// <param name="gpoint">添加该模板所需要的吉点</param>
       /// <param name="isBG">是否是背景 0：是 1：否</param>
       public void USpaceTemplate(int ID, string TName, string TPath, string TPicture, DateTime CreatTime, int IsLock, int IPoint, int GPoint, int isBG, int UserID, int UserNumber)
       {
           // All values are forwarded unchanged; isBG 0 means background, as the parameter note
           // says.
           dal.USpaceTemplate( ID, TName,  TPath,  TPicture,  CreatTime,  IsLock,  IPoint,  GPoint,  isBG,  UserID,  UserNumber);
       }

       #endregion


    }
}
