/*
 * A single settable string, SchoolName, null until assigned.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 学校字典
    /// </summary>
    public class DictSchoolInfo
    {
        public string SchoolName { get; set; }
    }
}
