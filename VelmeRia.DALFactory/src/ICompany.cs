using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// ICompany
    /// </summary>
    public interface ICompany
    {
        /// <summary>
        /// 增加一个公司
        /// </summary>
        /// <param name="Info">公司实体</param>
        int Add(CompanyInfo Info);

        /// <summary>
        /// 编辑公司
        /// </summary>
        /// <param name="Info">公司实体</param>
        int Edit(CompanyInfo Info);

        /// <summary>
        /// 删除公司
        /// </summary>
        void Del(int ID);

        /// <summary>
        /// 企业列表
        /// </summary>
        List<CompanyInfo> List(string key);

        /// <summary>
        /// 公司详细信息
        /// </summary>
        /// <param name="ID">公司ID</param>
        CompanyInfo Info(int ID);
    }
}
