/*
 * Add, fetch, delete and update operations for CarATCCommentInfo, created by
 * DataAccess.CreateATCComment.
 */
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface ICarATCComment
    {
        int Add(CarATCCommentInfo caratccommentinfo);

        CarATCCommentInfo GetInfo(int ID);

        int Delete(int ID);

        int Update(CarATCCommentInfo caratccommentinfo);
    }
}
