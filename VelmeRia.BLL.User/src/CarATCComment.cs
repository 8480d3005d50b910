/*
 * CarATCComment hands Add, GetInfo, Delete and Update directly to an ICarATCComment object from
 * DataAccess.CreateATCComment, created once per instance, and returns the data layer's results
 * unchanged.
 */
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public class CarATCComment
    {
         private ICarATCComment dal;

         public CarATCComment()
        {
            dal = DataAccess.CreateATCComment();
        }

         public int Add(CarATCCommentInfo comment)
         {
             return dal.Add(comment);
         }

         public CarATCCommentInfo GetInfo(int ID)
         {
             return dal.GetInfo(ID);
         }

         public int Delete(int ID)
         {
             return dal.Delete(ID);
         }

         public int Update(CarATCCommentInfo caratccommentinfo)
         {
             return dal.Update(caratccommentinfo);
         }
    }
}
