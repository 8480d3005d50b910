namespace VelmeRia.Model
{
    /// <summary>
    /// 院系字典
    /// </summary>
    public class DictAcademyInfo
    {
        public string Name { get; set; }
    }
}
