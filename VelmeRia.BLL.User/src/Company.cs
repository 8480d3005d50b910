using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public  class Company
    {
        private ICompany dal;

        public Company()
        {
            // The factory picks the data access implementation once for each Company instance.
            dal = DataAccess.CreateCompany();
        }

        /// <summary>
        /// 公司添加
        /// </summary>
        /// <param name="Info">CompanyInfo对象</param>
        /// <returns>int</returns>
        public int Add(CompanyInfo Info)
        {
            return dal.Add(Info);
        }
        /// <summary>
        /// 公司修改
        /// </summary>
        /// <param name="Info">CompanyInfo对象</param>
        /// <returns></returns>
        public int Edit(CompanyInfo Info)
        {
            return dal.Edit(Info);
        }
        /// <summary>
        /// 删除一个公司
        /// </summary>
        /// <param name="ID">ID</param>
        public void Del(int ID)
        {
            // Unlike Add and Edit, no result is returned, so callers cannot tell whether a row was
            // removed.
            dal.Del(ID);
        }
        /// <summary>
        /// 公司列表
        /// </summary>
        /// <param name="key">关键字搜索</param>
        /// <returns>公司集合</returns>
        public List<CompanyInfo> List(string key)
        {
            // The key is handed to the data layer unchanged for the keyword search.
            return dal.List(key);
        }
        /// <summary>
        /// 获取一个公司信息
        /// </summary>
        /// <param name="ID">公司ID</param>
        /// <returns>CompanyInfo</returns>
        public CompanyInfo Info(int ID)
        {
            return dal.Info(ID);
        }
    }
}
