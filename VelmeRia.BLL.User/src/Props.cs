/*
 * Business layer for props and top-up orders. Each instance gets its IProps data access object
 * from the factory, and every instance method passes its arguments to it unchanged and returns its
 * result. The one static method, GetTypeName, maps a prop type value to a display name without
 * touching the data layer.
 */
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 道具: 道具管理, 购买, 使用, 赠送和充值订单
    /// </summary>
    public class Props
    {
        /// <summary>
        /// Assigned once in the constructor; readonly keeps the instance on the same data access
        /// object.
        /// </summary>
        private readonly VelmeRia.DALFactory.IProps dal;

        public Props()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateProps();
        }

        #region 方法

        /// <summary>
        /// 道具类型名称
        /// </summary>
        /// <param name="type">EnumPropsType 的值</param>
        /// <returns>类型名称, 未知类型返回空串</returns>
        public static string GetTypeName(int type)
        {
            // The enum members are cast to int so they can serve as case labels for the int
            // parameter.
            switch (type)
            {
                case (int)EnumPropsType.RedEnvelope: return "红包";
                case (int)EnumPropsType.Flowers: return "鲜花";
                case (int)EnumPropsType.EscTax: return "逃税符";
                case (int)EnumPropsType.AddHungry: return "食品";
                case (int)EnumPropsType.AddOil: return "石油";
                case (int)EnumPropsType.Run: return "汽车";
                case (int)EnumPropsType.OilSystem: return "加油机";
                case (int)EnumPropsType.CareCar: return "汽车保养品";
            }
            return string.Empty;
        }

        /// <summary>
        /// 道具信息
        /// </summary>
        public IDataReader getPropsbyId(int ID)
        {
            return dal.getPropsbyId(ID);
        }

        /// <summary>
        /// 删除道具
        /// </summary>
        public int DelProps(int ID)
        {
            return dal.DelProps(ID);
        }

        /// <summary>
        /// 锁定/解锁道具
        /// </summary>
        public int LockProps(int ID, int value)
        {
            return dal.LockProps(ID, value);
        }

        /// <summary>
        /// 添加或修改道具, flag 0 = 添加, 1 = 修改
        /// </summary>
        public int AddUpdateProps(PropsInfo Info, int flag)
        {
            // flag is forwarded as given; values other than 0 and 1 are left to the data layer.
            return dal.AddUpdateProps(Info, flag);
        }

        /// <summary>
        /// 购买道具
        /// </summary>
        public int getBuyProps(int userID, int integral, int PropsID, int num, bool fg)
        {
            // integral, num and fg are passed through untouched; any cost check, and the meaning
            // of the returned value, belong to the data layer.
            return dal.getBuyProps(userID, integral, PropsID, num, fg);
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public int UseProps(int PropsID, string Name, int UserID, int type)
        {
            return dal.UseProps(PropsID, Name, UserID, type);
        }

        /// <summary>
        /// 赠送道具
        /// </summary>
        public int userGift(int userID, string Name, int num, int PropsID)
        {
            return dal.userGift(userID, Name, num, PropsID);
        }

        /// <summary>
        /// 添加充值订单
        /// </summary>
        public int AddOrders(int UserID, string Name, string Description, int Price, string OrderID)
        {
            // The caller supplies OrderID here, and passes the same value with the user ID to
            // UpdateOrders to mark payment.
            return dal.AddOrders(UserID, Name, Description, Price, OrderID);
        }

        /// <summary>
        /// 订单付款完成
        /// </summary>
        public int UpdateOrders(int UserID, string OrderID)
        {
            return dal.UpdateOrders(UserID, OrderID);
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        public int delOrder(int Id)
        {
            return dal.delOrder(Id);
        }
        #endregion 方法
    }
}
