using VelmeRia.Model;
using System.Data;
namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 用户信息接口
    /// </summary>
    public interface IUserInfo
    {
        /// <summary>
        /// 检查用户登陆情况并返回结果
        /// </summary>
        DataTable CheckUser(string strUserName, string strPWD);
    }
}
