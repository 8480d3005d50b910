/*
 * Pairs a user number with a name; the only constructor requires both, so the class has no
 * parameterless constructor.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 动态中的用户（ID 与姓名）
    /// </summary>
    public class UserCurtInfo
    {
        public UserCurtInfo(int UserID, string UserName)
        {
            this.UserID = UserID;
            this.UserName = UserName;
        }

        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}
