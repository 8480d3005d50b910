using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public class CarClubAreaIntro
    {
        private ICarClubAreaIntro dal;

        public CarClubAreaIntro()
        {
            // The factory picks the data access implementation once for each instance.
            dal = DataAccess.CreateCarClubAreaIntro();
        }

        /// <summary>
        /// 添加汽车俱乐部介绍
        /// </summary>
        /// <param name="Info">CarClubAreaIntroInfo对象</param>
        /// <returns>int</returns>
        public int Add(CarClubAreaIntroInfo Info) {
            return dal.Add(Info);
        }
        /// <summary>
        /// 修改汽车俱乐部介绍
        /// </summary>
        /// <param name="Info">CarClubAreaIntroInfo对象</param>
        /// <returns>int</returns>
        public int Edit(CarClubAreaIntroInfo Info) {
            return dal.Edit(Info);
        }
        /// <summary>
        /// 删除一个汽车俱乐部
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public int Del(int ID)
        {
            // Returns the data layer's result directly; no files are removed here.
            return dal.Del(ID);
        }
        /// <summary>
        /// 汽车俱乐部列表
        /// </summary>
        /// <returns>俱乐部集合</returns>
        public List<CarClubAreaIntroInfo> List()
        {
            // Takes no filter and returns every club introduction.
            return dal.List();
        }
        /// <summary>
        /// 获取一个汽车俱乐部信息
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>CarClubAreaIntroInfo</returns>
        public CarClubAreaIntroInfo Info(int ID)
        {
            return dal.Info(ID);
        }
    }
}
