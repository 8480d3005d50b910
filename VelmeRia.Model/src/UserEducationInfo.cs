/*
 * Seven settable properties with no logic; school, academy and degree are stored as integers, each
 * defaulting to 0.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 用户教育信息
    /// </summary>
    public class UserEducationInfo
    {
        public int AcademyID { get; set; }
        public int DegreeID { get; set; }
        public int ID { get; set; }
        public int MatriculationYear { get; set; }
        public string PostIP { get; set; }
        public int SchoolID { get; set; }
        public int UserID { get; set; }
    }
}
