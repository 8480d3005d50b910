/*
 * Prop records, purchase, use, gifting and order operations, created by DataAccess.CreateProps.
 */
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
	public interface IProps
	{
		DataTable getProps();
		IDataReader getPropsbyId(int ID);
		int DelProps(int ID);
		int LockProps(int ID,int value);
		
		int AddUpdateProps(VelmeRia.Model.PropsInfo Info,int flag);
		DataTable getPropsbyUserID(int ID);
		int getBuyProps(int userID,int integral,int PropsID,int num,bool fg);
		int UseProps(int PropsID,string Name,int UserID,int type);
		int userGift(int userID,string Name,int num,int PropsID);
		/// <summary>
		/// Orders are created with a caller-supplied string OrderID; UpdateOrders finds them by
		/// UserID and that OrderID, while delOrder takes an int Id.
		/// </summary>
		int AddOrders(int UserID,string Name,string Description,int Price,string OrderID);
		int UpdateOrders(int UserID,string OrderID);
		int delOrder(int Id);
        VelmeRia.Model.PropsInfo GetPropsInfo(int ID);
    }
}
