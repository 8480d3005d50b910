/*
 * Declares add, delete and lookup members for ShareCommentInfo; the second Del overload also takes
 * a UserID.
 */
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 我要点评专题接口类
    /// </summary>
    public interface IShareComment
    {
        int Add(ShareCommentInfo Info);
        int Del(int ID);
        int Del(int ID,int UserID);
        ShareCommentInfo Info(int ID);
    }
}
