/*
 * Reads and writes rows of the NT_CarATCMember table through DALProfile.DbHelper, using
 * parameterized text SQL. Add and Update both take their parameters from getParameters, which maps
 * one CarATCMemberInfo onto one parameter per column. GetInfo and InfoList read columns by
 * position, so each select list must keep the order that the ordinal reads expect. Rows can be
 * deleted by ID or by a UserID and HID pair, and IsMember tests whether such a pair exists.
 */
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 数据访问类:CarATCMember
	/// </summary>
	public class CarATCMember:DbBase,ICarATCMember
	{
		public int Add(VelmeRia.Model.CarATCMemberInfo ATCMemberInfo)
		{
			SqlParameter[] parameters = getParameters(ATCMemberInfo);
            string sql = "insert into NT_CarATCMember(HID,UserID,Islock,HDesc,PNum,TEL,Mobile,LinkMEN,CarType,CarPro) values(@HID,@UserID,@Islock,@HDesc,@PNum,@TEL,@Mobile,@LinkMEN,@CarType,@CarPro)";
            
			int result =  DALProfile.DbHelper.ExecuteNonQuery(CommandType.Text,sql,parameters);
			return result;
		}
		public VelmeRia.Model.CarATCMemberInfo GetInfo(int ID)
		{
			VelmeRia.Model.CarATCMemberInfo model=new VelmeRia.Model.CarATCMemberInfo();
			SqlParameter para_1 = new SqlParameter("@ID",SqlDbType.Int,4);
            para_1.Value = ID;
            string sql = "select ID,HID,UserID,Islock,HDesc,PNum,TEL,Mobile,LinkMEN,CarType,CarPro from NT_CarATCMember where ID=@ID";
			
			// Only the first row is read, and with an ID filter at most one row is expected. When
			// no row matches, the method returns null instead of an empty model.
			using (IDataReader dr =DALProfile.DbHelper.ExecuteReader(CommandType.Text,sql,para_1))
			if(dr.Read())
			{			
				// The ordinals 0 to 10 follow the select list above. Every column must be
				// non-NULL, because GetInt32 and GetString throw on DBNull.
				model.ID = dr.GetInt32(0);
				model.HID = dr.GetInt32(1);
				model.UserID = dr.GetInt32(2);
				// The stored integer is cast straight to EnumIsLock, so a value with no named
				// member still passes through unchecked.
				model.Islock = (VelmeRia.Model.EnumIsLock)dr.GetInt32(3);
				model.HDesc = dr.GetString(4);
				model.PNum = dr.GetString(5);
				model.TEL = dr.GetString(6);
				model.Mobile = dr.GetString(7);
				model.LinkMEN = dr.GetString(8);
				model.CarType = dr.GetString(9);
				model.CarPro = dr.GetString(10);
			}
			else
			{
				model=null;
			}
			return model;
		}
		/// <summary>
		/// Returns an empty list, not null, when no row has the given HID. Each row becomes a new
		/// model in reader order.
		/// </summary>
		public System.Collections.Generic.List<VelmeRia.Model.CarATCMemberInfo> InfoList(int hid)
		{
			System.Collections.Generic.List<VelmeRia.Model.CarATCMemberInfo> cm = new System.Collections.Generic.List<VelmeRia.Model.CarATCMemberInfo>();
			SqlParameter para_1 = new SqlParameter("@HID",SqlDbType.Int,4);
            para_1.Value = hid;
            string sql = "select ID,HID,UserID,Islock,HDesc,PNum,TEL,Mobile,LinkMEN,CarType,CarPro from NT_CarATCMember where HID=@HID";
			
			using (IDataReader dr =DALProfile.DbHelper.ExecuteReader(CommandType.Text,sql,para_1))
			while(dr.Read())
			{			
				VelmeRia.Model.CarATCMemberInfo model=new VelmeRia.Model.CarATCMemberInfo();
				model.ID = dr.GetInt32(0);
				model.HID = dr.GetInt32(1);
				model.UserID = dr.GetInt32(2);
				model.Islock = (VelmeRia.Model.EnumIsLock)dr.GetInt32(3);
				model.HDesc = dr.GetString(4);
				model.PNum = dr.GetString(5);
				model.TEL = dr.GetString(6);
				model.Mobile = dr.GetString(7);
				model.LinkMEN = dr.GetString(8);
				model.CarType = dr.GetString(9);
				model.CarPro = dr.GetString(10);
				cm.Add(model);
			}
			return cm;
		}
		/// <summary>
		/// Removes every row that matches both UserID and HID, so duplicate pairs go together. The
		/// return value is the affected count from ExecuteNonQuery.
		/// </summary>
		public int Delete(int UserID,int HID)
		{
			SqlParameter para_1 = new SqlParameter("@UserID",SqlDbType.Int,4);
            para_1.Value = UserID;
            SqlParameter para_2 = new SqlParameter("@HID",SqlDbType.Int,4);
            para_2.Value = HID;
            string sql = "delete from NT_CarATCMember where UserID=@UserID and HID=@HID ";
			
			return DALProfile.DbHelper.ExecuteNonQuery(CommandType.Text,sql,para_1,para_2);
		}
		public int Delete(int ID)
		{
			SqlParameter para_1 = new SqlParameter("@ID",SqlDbType.Int,4);
            para_1.Value = ID;
            string sql = "delete from NT_CarATCMember where ID=@ID";
			
			return DALProfile.DbHelper.ExecuteNonQuery(CommandType.Text,sql,para_1);
		}
		/// <summary>
		/// The row is located by the model's ID, and all other columns are overwritten from the
		/// model. If no row has that ID, nothing changes.
		/// </summary>
		public int Update(VelmeRia.Model.CarATCMemberInfo ATCMemberInfo)
		{
			SqlParameter[] parameters = getParameters(ATCMemberInfo);
            string sql = "update NT_CarATCMember set HID=@HID,UserID=@UserID,Islock=@Islock,HDesc=@HDesc,PNum=@PNum,TEL=@TEL,Mobile=@Mobile,LinkMEN=@LinkMEN,CarType=@CarType,CarPro=@CarPro where ID=@ID";
			
			int result =  DALProfile.DbHelper.ExecuteNonQuery(CommandType.Text,sql,parameters);
			return result;
		}
		/// <summary>
		/// Only the existence of a first row matters, and the selected columns are never read. The
		/// reader is disposed before the result is returned.
		/// </summary>
		public bool IsMember(int userid,int hid)
		{
			SqlParameter para_1 = new SqlParameter("@userid",SqlDbType.Int,4);
            para_1.Value = userid;
            SqlParameter para_2 = new SqlParameter("@hid",SqlDbType.Int,4);
            para_2.Value = hid;
            string sql = "select * from NT_CarATCMember where userid=@userid and hid=@hid";
			
			IDataReader dr=DALProfile.DbHelper.ExecuteReader(CommandType.Text,sql,para_1,para_2);
            bool result = false;
			if(dr.Read())
				result=true;
			dr.Dispose();
			return result;
		}
		/// <summary>
		/// 创建一个公共函数来生成参数数组   
		/// </summary>
		private SqlParameter[] getParameters(VelmeRia.Model.CarATCMemberInfo Info)
		{
			// The values are assigned below by array index, so this order must stay aligned with
			// those assignments. The size on each NVarChar parameter sets its declared length, for
			// example 10 for @LinkMEN.
			SqlParameter[] parameters = new SqlParameter[]{
						new SqlParameter("@ID", SqlDbType.Int,4),
						new SqlParameter("@HID", SqlDbType.Int,4),
						new SqlParameter("@UserID", SqlDbType.Int,4),
						new SqlParameter("@Islock", SqlDbType.Int,4),
						new SqlParameter("@HDesc", SqlDbType.NVarChar,200),
						new SqlParameter("@PNum", SqlDbType.NVarChar,50),
						new SqlParameter("@TEL", SqlDbType.NVarChar,30),
						new SqlParameter("@Mobile", SqlDbType.NVarChar,30),
						new SqlParameter("@LinkMEN", SqlDbType.NVarChar,10),
						new SqlParameter("@CarType", SqlDbType.NVarChar,30),
						new SqlParameter("@CarPro", SqlDbType.NVarChar,10)
						};
			parameters[0].Value = Info.ID;
			parameters[1].Value = Info.HID;
			parameters[2].Value = Info.UserID;
			// The enum is converted to its integer so that it matches the SqlDbType.Int parameter
			// and the int that GetInfo casts back.
			parameters[3].Value = (int)Info.Islock;
			parameters[4].Value = Info.HDesc;
			parameters[5].Value = Info.PNum;
			parameters[6].Value = Info.TEL;
			parameters[7].Value = Info.Mobile;
			parameters[8].Value = Info.LinkMEN;
			parameters[9].Value = Info.CarType;
			parameters[10].Value = Info.CarPro;
			return parameters;
		}

	}
}
