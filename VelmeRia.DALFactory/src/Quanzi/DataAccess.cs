/*
 * Factory for the Quanzi ranking data class, loaded by reflection from the assembly named by
 * UiConfig.WebDAL.
 */
namespace VelmeRia.DALFactory.Quanzi
{
    using VelmeRia.Config;
    using System.Reflection;

    public sealed class DataAccess
    {

        public DataAccess()
        {
        }
        #region 将创建数据访问对象的方法定义为静态方法
        private static readonly string path = UiConfig.WebDAL;
        /// <summary>
        /// Create object from IRanking interface
        /// </summary>
        public static IRanking CreateRanking()
        {
            // With WebDAL set to X, this loads assembly X and creates type X.Quanzi.Ranking; if
            // that type is absent, CreateInstance yields null and so does the cast.
            string ClassNamespace = path + ".Quanzi.Ranking";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IRanking)objType;
        }
        #endregion
    }
}
