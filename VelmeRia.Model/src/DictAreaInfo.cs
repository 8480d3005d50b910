/*
 * There is no parameterless constructor, so every instance starts with an explicit ID, ParentID
 * and Name, while IsLock stays false until set.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 地区字典 (NT_Dict_Area)
    /// </summary>
    public class DictAreaInfo
    {
        public DictAreaInfo(int ID, int ParentID, string Name)
        {
            this.ID = ID;
            this.ParentID = ParentID;
            this.Name = Name;
        }

        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; }
        public bool IsLock { get; set; }
    }
}
