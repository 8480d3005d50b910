/*
 * Passes administrator login checks and password changes to a data-access object made once in the
 * constructor, returning the data layer's results unchanged.
 */
using VelmeRia.DALFactory;
using VelmeRia.Model;
namespace VelmeRia.Manage
{
	public class Manager
	{
		private IManager dal;
		public Manager()
		{
			dal = DataAccess.CreateManager();
		}

		public EnumLoginState CheckLogin(int adminId,string password)
		{
			return dal.CheckLogin(adminId,password);
		}
        /// <summary>
        /// The data layer fills adminId and trueName through the out parameters.
        /// </summary>
        public EnumLoginState Login(string loginName, string md5Password,out int adminId,out string trueName)
        {
            return dal.Login(loginName, md5Password,out adminId,out trueName);
        }

        public int ChangePasswrod(int adminId, string oldPassword,string newPassword)
        {
            return dal.ChangePasswrod(adminId, oldPassword, newPassword);
        }
	}
}
