using System.Data;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for help and FAQ entries.
    /// </summary>
    public class Help
    {
        private readonly VelmeRia.DALFactory.IHelp dal;

        public Help()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateHelp();
        }


        /// <summary>
        /// 根据id取得一个帮助信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public DataTable getHelp(string ID)
        {
            // The ID is passed as a string, so the data layer does any parsing.
            return dal.getHelp(ID);
        }

        /// <summary>
        /// 添加或修改帮助
        /// </summary>
        /// <param name="info">帮助、faq info</param>
        /// <returns></returns>
        public int UpdateAdd(VelmeRia.Model.helpInfo info, int flag)
        {
            return dal.UpdateAdd(info, flag);
        }

        /// <summary>
        /// 删除帮助
        /// </summary>
        /// <param name="ID">帮助ID</param>
        /// <returns></returns>
        public int DeleteHelp(int ID)
        {
            return dal.DeleteHelp(ID);
        }
    }
}
