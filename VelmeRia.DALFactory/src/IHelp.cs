/*
 * Help-entry read, save and delete operations, created by DataAccess.CreateHelp.
 */
using System.Data;
namespace VelmeRia.DALFactory
{
	/// <summary>
	/// IHelp 的摘要说明。
	/// </summary>
	public interface IHelp
	{
		DataTable getHelp(string ID);
		int UpdateAdd(VelmeRia.Model.helpInfo info,int flag);
		int DeleteHelp(int ID);
	}
}
