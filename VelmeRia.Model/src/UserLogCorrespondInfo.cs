/*
 * Pairs an integer with a string array; the constructor stores the array reference as passed,
 * without copying it.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 动态的关联对象：ID 与查出的名称等信息
    /// </summary>
    public class UserLogCorrespondInfo
    {
        public UserLogCorrespondInfo(int ID, string[] Info)
        {
            this.ID = ID;
            this.Info = Info;
        }

        public int ID { get; set; }
        public string[] Info { get; set; }
    }
}
