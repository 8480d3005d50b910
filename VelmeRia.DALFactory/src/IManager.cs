using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IManager
    /// </summary>
    public interface IManager
    {
        /// <summary>
        /// 管理员登陆验证
        /// </summary>
        EnumLoginState CheckLogin(int adminId, string password);

        /// <summary>
        /// 管理员登陆
        /// </summary>
        EnumLoginState Login(string loginName, string md5Password, out int adminId,
            out string trueName);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <returns>0表示更改失败1表示更改成功2表示原密码不正确 3管理员不存在</returns>
        int ChangePasswrod(int adminId, string oldPassword, string newPassword);
    }
}
