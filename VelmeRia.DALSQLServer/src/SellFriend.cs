/*
 * Implements the SQL Server data access for a friend-trading game. Each player has an
 * Nt_Sell_Property row holding Cash, Assets, Worth, an owner id in Whos and a nickname that the
 * owner sets. Mutating methods open their own connection and transaction and adjust these rows
 * with UPDATE statements. They then record the event through ActionLog, which writes
 * NT_Sell_Action and calls UserLog and Notify, and, for money changes, through ActionProfit, which
 * keeps one running profit row per user per day. Read methods map NT_Sell_Action and
 * Nt_Sell_Property rows into SellActionInfo and SellPropertyInfo objects, and ParseActionStr turns
 * an action into HTML from SellFriendConfig templates. CheckBuyFriend returns either "success" or
 * an HTML refusal, while BuyFriend itself only compares the buyer's cash with the target's Worth.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

using System.Collections.Generic;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;


namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 数据访问类:SellFriend
    /// </summary>
    public class SellFriend : DbBase, ISellFriend
    {

        #region newfunctions

        /// <summary>
        /// 购买好友
        /// </summary>
        /// <returns></returns>  
        public int BuyFriend(int UserID, int BuyUserID, string NickName, out int pickmoney)
        {
            // Opens a connection and a transaction of its own, and every write below runs on
            // trans. The buyer, target and previous-owner updates, the pick-up bonus and both logs
            // therefore commit together. A SqlException rolls them all back and is rethrown, and
            // finally closes the connection. The other mutating methods repeat this shape.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                // The out parameter is set to 0 up front, so the path where no purchase happens
                // still hands back a value.
                pickmoney = 0;
                int Result = 0;

                //获得买的Worth
                SellPropertyInfo Info = GetUserProperty(BuyUserID);

                //查询买家的现金
                SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("BuyUserID",SqlDbType.Int,4),
                              new SqlParameter("NickName",SqlDbType.NVarChar,200)};


                // One parameter array serves all three statements, and each statement uses only
                // the names it references. A null nickname is stored as an empty string.
                Pmts[0].Value = UserID;
                Pmts[1].Value = BuyUserID;
                Pmts[2].Value = NickName ?? "";

                string sqlcmd = "select Cash from Nt_Sell_Property where UserID=@UserID";

                // The buyer's Cash is read inside the transaction. The target's Worth was read
                // earlier by GetUserProperty through a separate DbHelper call, not through trans.
                int MyCash = (int)DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, Pmts);

                // The purchase happens only when the buyer's Cash is strictly greater than the
                // target's Worth. Otherwise no row changes, the empty transaction commits, and 0
                // is returned with pickmoney 0.
                if (MyCash > Info.Worth)
                {
                    // Worked example with Worth 1000, Rate 0.1 and TaxRate 0.05: Buffer is 100 and
                    // TaxR is 50. FK is 1050, paid by the buyer, SK is 1100, the target's new
                    // Worth, and MyP is 50. The int casts truncate toward zero.
                    int Buffer = (int)(Info.Worth * SellFriendConfig.Rate);
                    int TaxR = (int)(Info.Worth * SellFriendConfig.TaxRate);
                    int FK = Info.Worth + TaxR;
                    int SK = Info.Worth + Buffer;
                    int MyP = Buffer - TaxR;



                    // The buyer's Cash drops by FK while Assets rises only by MyP, so in the
                    // example Cash falls by 1050 and Assets rises by 50.
                    sqlcmd = "Update Nt_Sell_Property set Cash=Cash-" + FK + ",Assets=Assets+" + MyP + " where UserID=@UserID";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                    // Transfers ownership: the target's Whos becomes the buyer, its Worth rises to
                    // SK, and its NickName is replaced by the one supplied.
                    sqlcmd = "Update Nt_Sell_Property set Whos=@UserID,Worth=" + SK + ",NickName=@NickName where UserID=@BuyUserID";

                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);


                    // Info.Whos was captured before the previous update, so it still names the
                    // previous owner, who is credited the old Worth in Cash. When Whos was 0, this
                    // update targets UserID 0.
                    sqlcmd = "Update Nt_Sell_Property set Cash=Cash+" + Info.Worth + " where UserID=" + Info.Whos + "";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);

                    // May add a random bonus to the buyer inside the same transaction. The amount,
                    // often 0, is handed back through pickmoney.
                    pickmoney = PickUpMoney(trans, UserID, BuyUserID);

                    // Ra is the buyer, Rb the bought player and Rc the previous owner.
                    // CheckBuyFriend counts purchases by Rb, and HistoryBoughtUser reads Rc. Cash
                    // holds the price paid and RCash the net gain MyP.
                    SellActionInfo Action = new SellActionInfo();
                    Action.UserID = UserID;
                    Action.ActionTime = DateTime.Now;
                    Action.ActionType = "BuyFriend";
                    Action.Cash = Info.Worth;
                    Action.ChangedName = NickName;
                    Action.Ra = UserID;
                    Action.Rb = BuyUserID;
                    Action.Rc = Info.Whos;
                    Action.RCash = MyP;

                    // Result becomes the new ActionID returned by ActionLog, so a successful
                    // purchase returns that id rather than a row count.
                    Result = ActionLog(trans, Action);

                    // The day's profit entry records the gross Buffer, not the after-tax MyP; in
                    // the example that is 100.
                    SellProfitInfo Profit = new SellProfitInfo();
                    Profit.Date = DateTime.Now;
                    Profit.Profit = Buffer;
                    Profit.UserID = UserID;

                    ActionProfit(trans, Profit);
                }

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 降价收购
        /// </summary>
        /// <returns></returns>  
        public int DiscountSellFriend(int UserID, int BuyUserID)
        {
            // Lowers a player's Worth and charges the drop to both parties in one transaction.
            // Ownership of BuyUserID by UserID is not queried here.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int Result = 0;

                //获得买的Worth
                SellPropertyInfo Info = GetUserProperty(BuyUserID);

                SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("BuyUserID",SqlDbType.Int,4)};


                Pmts[0].Value = UserID;
                Pmts[1].Value = BuyUserID;

                string sqlcmd = string.Empty;

                // Worked example with Worth 1000 and Discount 0.8: Re is 800, which becomes the
                // new Worth, and Af is 200, the drop.
                int Re = (int)(Info.Worth * SellFriendConfig.Discount);
                int Af = (Info.Worth - Re);
                // The acting user's Assets fall by Af; Cash is left as it is.
                sqlcmd = "Update Nt_Sell_Property set Assets=Assets-" + Af + " where UserID=@UserID";
                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                // The discounted player's Worth is set to Re and its own Assets also fall by Af.
                // Whos is not touched, so ownership stays.
                sqlcmd = "Update Nt_Sell_Property set Worth=" + Re + ",Assets=Assets-" + Af + " where UserID=@BuyUserID";
                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);


                // Logged with Cash and RCash 0 and no Rc, so the rendered text shows no amounts.
                SellActionInfo Action = new SellActionInfo();
                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "DiscountSell";
                Action.Cash = 0;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = BuyUserID;
                Action.Rc = 0;
                Action.RCash = 0;

                Result = ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                // The profit is negative: in the example the day's profit row goes down by 200.
                Profit.Profit = -Af;
                Profit.UserID = UserID;

                // Result ends as the row count from ActionProfit, not the ActionID.
                Result = ActionProfit(trans, Profit);

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 直接拿走股票
        /// </summary>
        /// <returns></returns>  
        public int DirectSellFriend(int UserID, int BuyUserID)
        {
            // Releases a player for cash in one transaction: the owner gains the difference
            // between the old and new Worth, and the player becomes free.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int Result = 0;

                //获得买的Worth
                SellPropertyInfo Info = GetUserProperty(BuyUserID);

                SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("BuyUserID",SqlDbType.Int,4)};


                Pmts[0].Value = UserID;
                Pmts[1].Value = BuyUserID;

                string sqlcmd = string.Empty;

                // Worked example with Worth 1000 and Direct 0.7: Re is 700 and Af is 300. The
                // owner's Cash and Assets each rise by 300, the player's Worth becomes 700, and
                // the player's Assets fall by 300.
                int Re = (int)(Info.Worth * SellFriendConfig.Direct);
                int Af = (Info.Worth - Re);
                sqlcmd = "Update Nt_Sell_Property set Assets=Assets+" + Af + ",Cash=Cash+" + Af + " where UserID=@UserID";
                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                // Whos=0 frees the player in the same statement that lowers its Worth.
                sqlcmd = "Update Nt_Sell_Property set Worth=" + Re + ",Assets=Assets-" + Af + ",Whos=0 where UserID=@BuyUserID";
                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);


                // Logged under the type DiscountSell, so the same template as DiscountSellFriend
                // renders it. RCash is set to Af for the earned-cash placeholder.
                SellActionInfo Action = new SellActionInfo();
                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "DiscountSell";
                Action.Cash = 0;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = BuyUserID;
                Action.Rc = 0;
                Action.RCash = Af;
                // The ActionID is discarded here; Result is later taken from ActionProfit.
                ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                Profit.Profit = Af;
                Profit.UserID = UserID;

                Result = ActionProfit(trans, Profit);

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 改变对方的昵称
        /// </summary>
        /// <returns></returns>  
        public int ChangeName(int UserID, int opUserID, string nickname)
        {
            // Renames a player the caller owns. The count query is the ownership test; when it is
            // 0, nothing is written and 0 is returned after an empty commit.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int Result = 0;

                SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("opUserID",SqlDbType.Int,4),
                              new SqlParameter("NickName",SqlDbType.NVarChar,200)};


                Pmts[0].Value = UserID;
                Pmts[1].Value = opUserID;
                // The nickname is passed as given, with no null fallback as in BuyFriend.
                Pmts[2].Value = nickname;
                string sqlcmd = string.Empty;

                sqlcmd = "Select Count(*) from Nt_Sell_Property Where UserID=@opUserID and Whos=@UserID";

                int isOK = (int)DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, Pmts);
                if (isOK > 0)
                {

                    // Result is the row count of this update; the ActionID from ActionLog is not
                    // kept.
                    sqlcmd = "Update Nt_Sell_Property set NickName=@NickName where UserID=@opUserID";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                    // ChangedName carries the new nickname so that ParseActionStr can show it
                    // escaped.
                    SellActionInfo Action = new SellActionInfo();
                    Action.UserID = UserID;
                    Action.ActionTime = DateTime.Now;
                    Action.ActionType = "ChangeNickName";
                    Action.Cash = 0;
                    Action.ChangedName = nickname;
                    Action.Ra = UserID;
                    Action.Rb = opUserID;
                    Action.Rc = 0;
                    Action.RCash = 0;

                    ActionLog(trans, Action);
                }

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 获得某天所有好友动作
        /// </summary> 
        /// <returns></returns> 
        public List<SellActionInfo> GetAllAction(int UserID, DateTime date, int num)
        {
            // Returns the actions of one calendar day that involve UserID or any of its NT_Friend
            // entries, highest ActionID first.
            List<SellActionInfo> NewList = new List<SellActionInfo>();

            SqlParameter[] Pmts ={
                              new SqlParameter("@UserID",SqlDbType.Int,4),
                              new SqlParameter("@Date",SqlDbType.DateTime,8),
                              new SqlParameter("@Num",SqlDbType.Int,4)};


            Pmts[0].Value = UserID;
            Pmts[1].Value = date;
            Pmts[2].Value = num;

            // The join with NT_Friend produces one row per matching friend, so distinct removes
            // repeated actions. Results are capped at num.
            string strSql = "Select distinct top (@Num)  ActionID,a.UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash from NT_Sell_Action a, NT_Friend b where b.userid=@UserID and (a.Ra=b.FriendID or a.Rb=b.FriendID or a.Rc=b.FriendID or Ra=@UserID or Rb=@UserID or Rc=@UserID ) and datediff(d,actiontime,@Date)=0 order by ActionID desc";

            // In the query, datediff(d, actiontime, @Date)=0 keeps rows on the same calendar date
            // as @Date, whatever the time of day. Because the join requires b.userid=@UserID, a
            // user with no NT_Friend rows gets nothing, not even their own actions.
            IDataReader sdr = DbHelper.ExecuteReader(CommandType.Text, strSql, Pmts);
            while (sdr.Read())
            {
                SellActionInfo Action = new SellActionInfo();
                Action.ActionID = sdr.GetInt32(0);
                Action.UserID = sdr.GetInt32(1);
                Action.ActionTime = sdr.GetDateTime(2);
                Action.ActionType = sdr.GetString(3);
                // Columns Ra through RCash may be NULL. Such fields keep whatever SellActionInfo
                // gives them on construction.
                if (!sdr.IsDBNull(4)) Action.Ra = sdr.GetInt32(4);
                if (!sdr.IsDBNull(5)) Action.Rb = sdr.GetInt32(5);
                if (!sdr.IsDBNull(6)) Action.Rc = sdr.GetInt32(6);

                if (!sdr.IsDBNull(7)) Action.ChangedName = sdr.GetString(7);
                if (!sdr.IsDBNull(8)) Action.Cash = sdr.GetInt32(8);
                if (!sdr.IsDBNull(9)) Action.RCash = sdr.GetInt32(9);

                NewList.Add(Action);
            }
            sdr.Dispose();
            return NewList;
        }

        /// <summary>
        /// 得到某用户最新发生的动作记录
        /// </summary>
        /// <returns></returns>  
        public List<SellActionInfo> GetAction(DateTime date, int UserID, int num)
        {
            // Lists up to num actions on the calendar day of date in which UserID appears as Ra,
            // Rb or Rc, newest ActionTime first. Friends' actions are not included.
            List<SellActionInfo> NewList = new List<SellActionInfo>();

            SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("Date",SqlDbType.DateTime,8)};


            Pmts[0].Value = UserID;
            Pmts[1].Value = date;

            // num is placed into TOP as literal text, and the day is matched by comparing year,
            // month and day separately.
            string strsql = "Select top " + num + " ActionID,UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash from NT_Sell_Action where  (Ra=@UserID or Rb=@UserID or Rc=@UserID)  and year(ActionTime)=Year(@Date) and month(ActionTime)=month(@Date) and day(ActionTime)=day(@Date) order by ActionTime desc";

            IDataReader sdr = DbHelper.ExecuteReader(CommandType.Text, strsql, Pmts);
            while (sdr.Read())
            {
                SellActionInfo Action = new SellActionInfo();
                Action.ActionID = sdr.GetInt32(0);
                Action.UserID = sdr.GetInt32(1);
                Action.ActionTime = sdr.GetDateTime(2);
                Action.ActionType = sdr.GetString(3);
                if (!sdr.IsDBNull(4)) Action.Ra = sdr.GetInt32(4);
                if (!sdr.IsDBNull(5)) Action.Rb = sdr.GetInt32(5);
                if (!sdr.IsDBNull(6)) Action.Rc = sdr.GetInt32(6);

                if (!sdr.IsDBNull(7)) Action.ChangedName = sdr.GetString(7);
                if (!sdr.IsDBNull(8)) Action.Cash = sdr.GetInt32(8);
                if (!sdr.IsDBNull(9)) Action.RCash = sdr.GetInt32(9);

                NewList.Add(Action);
            }
            sdr.Dispose();
            return NewList;
        }

        /// <summary>
        /// 按用户ID 查询对应股票
        /// </summary>
        /// <returns></returns> 
        public SellPropertyInfo GetUserProperty(int UserID)
        {
            // When no Nt_Sell_Property row exists, the freshly constructed info is returned
            // unfilled. BuyFriend and CheckBuyFriend then work with its initial values.
            SellPropertyInfo info = new SellPropertyInfo();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property where UserID=@UserID";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);

            if (read.Read())
            {
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                // NickName is the only column checked for NULL, which becomes an empty string.
                // Whos and Date are read as non-null.
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
            }
            read.Dispose();
            return info;
        }

        /// <summary>
        /// 加入股市
        /// </summary>
        /// <returns></returns>  
        public int JoinGame(int UserID)
        {
            // Creates a player's property row and logs the join. When the row already exists, 0 is
            // returned.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {

                string sqlcmd = "Select count(*) from Nt_Sell_Property where UserID=" + UserID + "";

                // The early return happens inside try, before any write or commit; finally still
                // closes the connection.
                if ((int)DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, null) > 0)
                {
                    return 0;
                }


                SellPropertyInfo Info = new SellPropertyInfo();
                // Starting Assets count both the cash and the starting Worth. With JoinCash 1000
                // and JoinWorth 500, the row starts with Cash 1000, Worth 500, Assets 1500 and
                // Whos 0 (free).
                Info.Assets = SellFriendConfig.JoinCash + SellFriendConfig.JoinWorth;
                Info.Cash = SellFriendConfig.JoinCash;
                Info.Date = DateTime.Now;
                Info.NickName = "";
                Info.UserID = UserID;
                Info.Whos = 0;
                Info.Worth = SellFriendConfig.JoinWorth;

                SqlParameter[] Pmts = getPropertyParameters(Info);

                sqlcmd = "INSERT INTO [Nt_Sell_Property](UserID,[Assets],[Cash],[Worth],[NickName],[Whos],[Date])     VALUES(@UserID,@Assets,@Cash,@Worth,@NickName,@Whos,@Date)";
                int Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                SellActionInfo Action = new SellActionInfo();

                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "JoinGame";
                Action.Cash = SellFriendConfig.JoinCash;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = 0;
                Action.Rc = 0;
                Action.RCash = SellFriendConfig.JoinCash;

                // Because the ActionType is JoinGame, ActionLog also notifies every friend of the
                // new player.
                Result = ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                // The join grant is booked as that day's profit, and Result ends as ActionProfit's
                // row count.
                Profit.Profit = SellFriendConfig.JoinCash;
                Profit.UserID = UserID;

                Result = ActionProfit(trans, Profit);

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 登陆股市
        /// </summary>
        /// <returns></returns>  
        public int LoginGame(int UserID)
        {
            // Grants LoginCash at most once per DivLoginTime minutes, judged from the LoginGame
            // rows already in NT_Sell_Action.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {

                int Result = 0;

                // datediff(n, ...) counts minutes. With DivLoginTime 60, a LoginGame action logged
                // 30 minutes ago makes the count 1, and the method returns 0 without writing.
                string sqlcmd = "select count(*) from NT_Sell_Action where ActionType='LoginGame' and UserID="+UserID+" and datediff(n,ActionTime,GetDate())<"+SellFriendConfig.DivLoginTime+"";

                // This count runs through the DbHelper overload that takes no transaction.
                if ((int)DbHelper.ExecuteScalar(CommandType.Text, sqlcmd, null) > 0)
                {
                    return Result;
                }

                // Cash and Assets are each raised by LoginCash in two separate updates within the
                // transaction.
                sqlcmd = "Update [Nt_Sell_Property] set [Cash]=[Cash]+" + SellFriendConfig.LoginCash + " where UserID=" + UserID + "";

                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);

                sqlcmd = "Update [Nt_Sell_Property] set [Assets]=[Assets]+" + SellFriendConfig.LoginCash + " where UserID=" + UserID + "";

                Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);


                SellActionInfo Action = new SellActionInfo();

                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "LoginGame";
                Action.Cash = SellFriendConfig.LoginCash;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = 0;
                Action.Rc = 0;
                Action.RCash = SellFriendConfig.LoginCash;

                // The LoginGame row written here is what the count above finds on the next call,
                // starting the next waiting window.
                Result = ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                Profit.Profit = SellFriendConfig.LoginCash;
                Profit.UserID = UserID;

                // Result ends as ActionProfit's row count.
                Result = ActionProfit(trans, Profit);

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// Lists up to num players who appear as Rb in actions where UserID was Rc and who are not
        /// currently owned by UserID. Among the logs written in this class, only BuyFriend sets a
        /// nonzero Rc (the previous owner), so these are players bought away from UserID.
        /// </summary>
        public List<SellPropertyInfo> HistoryBoughtUser(int UserID,int num)
        {
            List<SellPropertyInfo> ss = new List<SellPropertyInfo>();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select top "+num+" UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property where UserID in (Select Rb From NT_Sell_Action where Rc=@UserID)  and Whos<>@UserID";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);

            while (read.Read())
            {
                SellPropertyInfo info = new SellPropertyInfo();
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
                ss.Add(info);
            }
            read.Dispose();
            return ss;
        
        }

        /// <summary>
        /// 按用户ID 查询对应股票
        /// </summary>
        /// <returns></returns> 
        public List<SellPropertyInfo> MyGameFriend(int UserID)
        {
            // Returns at most 20 of UserID's NT_Friend entries that have a property row. The query
            // has no ORDER BY, so there is no set order.
            List<SellPropertyInfo> ss = new List<SellPropertyInfo>();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select top 20 UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property where UserID in (Select FriendID From NT_Friend Where UserID=@UserID)";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);
            
            while (read.Read())
            {
                SellPropertyInfo info = new SellPropertyInfo();
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
                ss.Add(info);
            }
            read.Dispose();
            return ss;
        }



        /// <summary>
        /// 得到某用户之前发生的动作记录
        /// </summary>
        /// <returns></returns>  
        public List<SellActionInfo> GetBeforeAction(int UserID,DateTime date,int num)
        {
            // Gathers up to num actions strictly between date minus 2 days and date. They involve
            // UserID directly or any of its friends through the EXISTS test, so a user without
            // friends still sees their own actions.
            List<SellActionInfo> NewList = new List<SellActionInfo>();

            SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("Date",SqlDbType.DateTime,4)};


            Pmts[0].Value = UserID;
            Pmts[1].Value = date;

            // With no ORDER BY, SQL Server decides which num rows come back and in what order.
            string strsql = "Select top " + num + " ActionID,UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash from NT_Sell_Action a where   ActionTime<@Date and ActionTime>dateadd(d,-2,@Date) and (Ra=@UserID or Rb=@UserID or Rc=@UserID or exists (Select FriendID From NT_Friend Where UserID=@UserID and FriendID in(a.Ra,a.Rb,a.Rc)))";

            IDataReader sdr = DbHelper.ExecuteReader(CommandType.Text, strsql, Pmts);
            while (sdr.Read())
            {
                SellActionInfo Action = new SellActionInfo();
                Action.ActionID = sdr.GetInt32(0);
                Action.UserID = sdr.GetInt32(1);
                Action.ActionTime = sdr.GetDateTime(2);
                Action.ActionType = sdr.GetString(3);
                if (!sdr.IsDBNull(4)) Action.Ra = sdr.GetInt32(4);
                if (!sdr.IsDBNull(5)) Action.Rb = sdr.GetInt32(5);
                if (!sdr.IsDBNull(6)) Action.Rc = sdr.GetInt32(6);

                if (!sdr.IsDBNull(7)) Action.ChangedName = sdr.GetString(7);
                if (!sdr.IsDBNull(8)) Action.Cash = sdr.GetInt32(8);
                if (!sdr.IsDBNull(9)) Action.RCash = sdr.GetInt32(9);

                NewList.Add(Action);
            }
            sdr.Dispose();
            return NewList;
        }

        /// <summary>
        /// 购买时检查
        /// </summary>
        /// <returns></returns>  
        public string CheckBuyFriend(int UserID, int buyUserID)
        {

            // Applies the purchase rules in order (self, daily limit, already owned, friendship,
            // cash) and returns the first refusal as an HTML message, or the literal "success".
            if (UserID == buyUserID) return "您不能买自己做奴隶。";

            User user = new User();
            VelmeRia.Model.UserInfo Info1 = user.GetUserInfo(UserID);
            VelmeRia.Model.UserInfo Info2 = user.GetUserInfo(buyUserID);

            // Counts today's BuyFriend actions whose Rb is the target, comparing year, month and
            // day with the server's getdate().
            string sqlcmd = "select Count(*) from NT_Sell_Action where ActionType='BuyFriend' and Rb=" + buyUserID + " and year(ActionTime)=year(getdate()) and month(ActionTime)=month(getdate()) and day(ActionTime)=day(getdate())  ";

            int num = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcmd, null);

            // A refusal needs the count to exceed Stop. With Stop 10, a target already bought 10
            // times today can be bought once more and is refused after that.
            if (num > SellFriendConfig.Stop)
            {
                
                return "<a href=\"/user/space?r=" + Info2.UserID + "\">" + Info2.Username + "</a>已经涨停，请改天再买。";
            }

            // A target that UserID already owns cannot be bought again by UserID.
            if (isMyGameFriend(UserID, buyUserID))
            {
                return "<a href=\"/user/space?r=" + Info2.UserID + "\">" + Info2.Username + "</a>已经是你的奴隶，根据游戏规则，你不能再次买他做奴隶。";
            }

            Friend friend = new Friend();

            // Only friends can be bought; Friend.IsFriends decides this.
            bool bl=friend.IsFriends(UserID, buyUserID);

            if (!bl)
            {

                return "<a href=\"/user/space?r=" + Info2.UserID + "\">" + Info2.Username + "</a>不是你的好友，根据游戏规则，你不能买他做奴隶。";
            }

            SellPropertyInfo Info3 = GetUserProperty(UserID);
            SellPropertyInfo Info4 = GetUserProperty(buyUserID);

            // The required cash is Worth plus tax. Worth 1000 and TaxRate 0.05 refuse a buyer with
            // Cash below 1050. BuyFriend itself only requires Cash greater than Worth.
            if (Info4.Worth + Info4.Worth * SellFriendConfig.TaxRate > Info3.Cash)
            {

                return "您的现金不足。<BR />邀请一个朋友加入"
                    + VelmeRia.Config.UiConfig.SiteName
                    + "将<a href=\"/user/friend/invite.aspx\">获赠最多 ¥4,000</a>，现在就去邀请朋友！";
            }
            
            return "success";
        }

        /// <summary>
        /// True when buyUserID's property row names UserID as its owner in Whos.
        /// </summary>
        private bool isMyGameFriend(int UserID, int buyUserID)
        {
            string sqlcmd = "select count(*) from NT_Sell_Property where UserID=" + buyUserID + " and whos=" + UserID + "";
            int num = (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcmd, null);
            if (num > 0) return true;
            return false;
        }

        /// <summary>
        /// Gives the buyer a random bonus with a one-in-five chance: Next(5) yields 0 to 4, and
        /// only 3 triggers it.
        /// </summary>
        private int PickUpMoney(SqlTransaction trans, int UserID, int BuyUserID)
        {
            Random ra = new Random();
            int i = ra.Next(5);

            int value = 0;

            if (i == 3)
            {
                // Next(3, 10) yields 3 to 9, so the bonus is 30% to 90% of PickMoney. For example,
                // PickMoney 500 with a draw of 7 gives 350.
                value = (int)(SellFriendConfig.PickMoney * ra.Next(3, 10) / 10);

                string sqlcmd = "Update NT_Sell_Property set Cash=Cash+" + value + ",Assets=Assets+" + value + " where UserID=" + UserID + "";

                // A null trans sends the update through the overload without a transaction;
                // BuyFriend always passes its own.
                if (trans == null)
                {
                    DbHelper.ExecuteNonQuery(CommandType.Text, sqlcmd, null);
                }
                else
                {
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);
                }

                SellActionInfo Action = new SellActionInfo();
                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "PickUpMoney";
                Action.Cash = value;
                Action.ChangedName = "";
                // Here Ra is the bought player and Rb the buyer, the reverse of the BuyFriend log.
                Action.Ra = BuyUserID;
                Action.Rb = UserID;
                Action.Rc = 0;
                Action.RCash = value;
                ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                Profit.Profit = value;
                Profit.UserID = UserID;

                ActionProfit(trans, Profit); 
            }

            // Returns 0 when no bonus was drawn.
            return value;

        }

        /// <summary>
        /// 还自由
        /// </summary>
        /// <returns></returns> 
        public int ToFree(int UserID, int buyUserID)
        {
            // Frees buyUserID and lowers UserID's Assets by the freed player's Worth in one
            // transaction. Ownership is not queried here.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {

                // Whos is cleared before Worth is read; the order does not change the Worth read,
                // since only Whos is updated.
                string sqlcmd = "Update Nt_sell_property set Whos=0 where UserID=" + buyUserID + " ";

                DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);

                sqlcmd = "select Worth from Nt_sell_property where UserID=" + buyUserID + "";

                // Worth is read on the same transaction, after the Whos update.
                int worth = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, null));

                // Example: freeing a player worth 800 lowers the owner's Assets by 800 and records
                // -800 profit; Cash is left as it is.
                sqlcmd = "Update Nt_sell_property set Assets=Assets-" + worth + " where UserID=" + UserID + " ";

                int Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, null);

                SellActionInfo Action = new SellActionInfo();

                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "ToFree";
                Action.Cash = 0;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = buyUserID;
                Action.Rc = 0;
                Action.RCash = 0;

                ActionLog(trans, Action);

                SellProfitInfo Profit = new SellProfitInfo();
                Profit.Date = DateTime.Now;
                Profit.Profit = -worth;
                Profit.UserID = UserID;

                ActionProfit(trans, Profit);

                trans.Commit();

                // Returns the row count of the owner's Assets update.
                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 动作log
        /// </summary>
        /// <returns></returns> 
        int ActionLog(SqlTransaction trans, SellActionInfo info)
        {
            // Inserts one NT_Sell_Action row, returns its id and reports the action to UserLog and
            // Notify. A null trans selects the overloads without a transaction.
            SqlParameter[] Pmts = getActionParameters(info);


            // The batch ends with Select @@Identity, so ExecuteScalar yields the new ActionID.
            string sqlcmd = "insert into NT_Sell_Action(UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash) values(@UserID,@ActionTime,@ActionType,@Ra,@Rb,@Rc,@ChangedName,@Cash,@RCash);Select @@Identity";

            int actionid = trans == null ? Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sqlcmd, Pmts)) : Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, Pmts));

            // UserLog is keyed to info.UserID, and Notify goes from Ra to Rb, so actions with Rb 0
            // pass 0 as the target.
            UserLog(trans, EnumUserAction.买卖好友, info.UserID, "", actionid);

            Notify(trans, EnumNotifyType.买卖好友, info.Ra, info.Rb, "", actionid);

            // For a JoinGame action, every friend of Ra is notified as well. A failure for one
            // friend is swallowed so the remaining friends are still notified.
            if (info.ActionType == "JoinGame")
            {
                sqlcmd = "select FriendID from NT_Friend where UserID=" + info.Ra + "";

                // The friend list is read through the reader overload that takes no transaction.
                IDataReader sdr = DbHelper.ExecuteReader(CommandType.Text, sqlcmd, null);
                while (sdr.Read())
                {
                    try
                    {
                        Notify(trans, EnumNotifyType.买卖好友, info.Ra, (int)sdr[0], "", actionid);
                    }
                    catch { }

                }
                sdr.Dispose();
            }

            return actionid;
        }

        /// <summary>
        /// 动作profit
        /// </summary>
        /// <returns></returns> 
        int ActionProfit(SqlTransaction trans, SellProfitInfo info)
        {
            // Keeps one NT_Sell_Profit row per user per calendar day: the first call of the day
            // inserts it and later calls add to it. For example, +50 and then -200 on the same day
            // leave Profit at -150.
            SqlParameter[] Pmts = getProfitParameters(info);

            string sqlcmd = "Select count(*) from NT_Sell_Profit where UserID=@UserID  and year([Date])=Year(@Date) and month([Date])=month(@Date) and day([Date])=day(@Date) ";

            // The count and the write use the same parameters and the same choice of trans, so the
            // check sees rows written earlier in the same transaction.
            int isHave = trans == null ? (int)DbHelper.ExecuteScalar(CommandType.Text, sqlcmd, Pmts) : (int)DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, Pmts);

            if (isHave > 0)
            {
                sqlcmd = "Update NT_Sell_Profit set Profit=Profit+@Profit where UserID=@UserID  and year([Date])=Year(@Date) and month([Date])=month(@Date) and day([Date])=day(@Date) ";
            }
            else
            {
                sqlcmd = "Insert into NT_Sell_Profit(UserID,Profit,[Date]) values(@UserID,@Profit,@Date)";
            }

            // Returns the affected row count, which several callers pass on as their result.
            return trans == null ? DbHelper.ExecuteNonQuery(CommandType.Text, sqlcmd, Pmts) : DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);
        }

        /// <summary>
        /// 清除好友别名
        /// </summary>
        /// <returns></returns>  
        public int ClearName(int UserID, int opUserID)
        {
            // Uses the same ownership gate as ChangeName but writes an empty nickname and logs
            // ClearNickName with no name.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int Result = 0;

                SqlParameter[] Pmts ={
                              new SqlParameter("UserID",SqlDbType.Int,4),
                              new SqlParameter("opUserID",SqlDbType.Int,4),
                              new SqlParameter("NickName",SqlDbType.NVarChar,200)};


                Pmts[0].Value = UserID;
                Pmts[1].Value = opUserID;
                Pmts[2].Value = "";
                string sqlcmd = string.Empty;

                // The clear goes ahead only when the caller owns opUserID. Otherwise 0 is
                // returned.
                sqlcmd = "Select Count(*) from Nt_Sell_Property Where UserID=@opUserID and Whos=@UserID";

                int isOK = (int)DbHelper.ExecuteScalar(trans, CommandType.Text, sqlcmd, Pmts);
                if (isOK > 0)
                {
                    sqlcmd = "Update Nt_Sell_Property set NickName=@NickName where UserID=@opUserID";
                    // Result is the row count of the update, and stays 0 when the gate fails.
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, sqlcmd, Pmts);

                    SellActionInfo Action = new SellActionInfo();
                    Action.UserID = UserID;
                    Action.ActionTime = DateTime.Now;
                    Action.ActionType = "ClearNickName";
                    Action.Cash = 0;
                    Action.ChangedName = "";
                    Action.Ra = UserID;
                    Action.Rb = opUserID;
                    Action.Rc = 0;
                    Action.RCash = 0;

                    ActionLog(trans, Action);
                }
                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }



        /// <summary>
        /// 根据用户ID连续查找主人
        /// </summary> 
        /// <returns></returns> 
        public SellPropertyInfo GetHostProperty(int UserID)
        {
            // Fetches the owner's row in one query through a subquery on Whos; only one level is
            // followed. A free player (Whos 0) or a missing player gives an unfilled info, unless
            // a row for UserID 0 exists.
            SellPropertyInfo info = new SellPropertyInfo();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property where UserID=(Select Whos from Nt_Sell_Property where UserID=@UserID)";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);

            if (read.Read())
            {
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
            }
            read.Dispose();
            return info;
        }

        /// <summary>
        /// 根据用户ID统计奴隶数
        /// </summary> 
        /// <returns></returns> 
        public int SlaveCount(int UserID)
        {
            // Counts the property rows whose Whos is UserID, the same rows that MySlave lists.
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select Count(*) from Nt_Sell_Property where Whos=@UserID";

            return (int)DbHelper.ExecuteScalar(CommandType.Text, strsql, name);

        }

        /// <summary>
        /// 根据用户ID查找奴隶
        /// </summary> 
        /// <returns></returns> 
        public List<SellPropertyInfo> MySlave(int UserID)
        {
            // Returns every player owned by UserID, with no limit and no set order.
            List<SellPropertyInfo> ss = new List<SellPropertyInfo>();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property where Whos=@UserID";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);

            while (read.Read())
            {
                SellPropertyInfo info = new SellPropertyInfo();
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
                ss.Add(info);
            }
            read.Dispose();
            return ss;
        }

        /// <summary>
        /// 随机列出股票
        /// </summary> 
        /// <returns></returns>
        public SellPropertyInfo GetRandAllowUser(int UserID, int noUserID)
        {
            // Picks one random friend with a property row, excluding UserID itself and noUserID.
            // ORDER BY NewID() shuffles the rows before TOP 1. Returns an unfilled info when no
            // friend qualifies.
            SellPropertyInfo info = new SellPropertyInfo();
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            string strsql = "select top 1 A.UserID,Assets,Cash,Worth,NickName,Whos,[Date] from Nt_Sell_Property A,Nt_Friend B where A.UserID=B.FriendID and B.UserID=@UserID and A.UserID<>@UserID and A.UserID<>" + noUserID + " order by NewID()";

            IDataReader read = DbHelper.ExecuteReader(CommandType.Text, strsql, name);

            if (read.Read())
            {
                info.UserID = read.GetInt32(0);
                info.Assets = read.GetInt32(1);
                info.Cash = read.GetInt32(2);
                info.Worth = read.GetInt32(3);
                info.NickName = read.IsDBNull(4) ? "" : read.GetString(4);
                info.Whos = read.GetInt32(5);
                info.Date = read.GetDateTime(6);
            }
            read.Dispose();

            return info;
        }


        /// <summary>
        /// 发放邀请奖励现金    
        /// </summary>
        /// <returns></returns>
        public void GetInviteMoney(int UserID)
        {
            SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
            name.Value = UserID;

            // InviteMoney draws a new random value on every read, so it is read once into money
            // and Cash and Assets get the same amount.
            int money = InviteMoney;
            string strsql = "Update Nt_Sell_Property set Cash=Cash+"+money+",Assets=Assets+"+money+" where UserID=@UserID";

            // Runs without a transaction and writes no action or profit log.
            DbHelper.ExecuteNonQuery(CommandType.Text, strsql, name);
        }
        /// <summary>
        /// 退出股市
        /// </summary>
        /// <returns></returns>  
        public int LogoutGame(int UserID)
        {
            // Deletes the player's property row and logs LogoutGame. The delete goes through the
            // overload without a transaction, while the log uses trans.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                
                SqlParameter name = new SqlParameter("UserID", SqlDbType.Int, 4);
                name.Value = UserID;

                string strsql = "Delete from Nt_Sell_Property where UserID=@UserID";

                // Result is the number of rows deleted, 0 when the player had no row.
                int Result = DbHelper.ExecuteNonQuery(CommandType.Text, strsql, name);

                SellActionInfo Action = new SellActionInfo();

                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                Action.ActionType = "LogoutGame";
                Action.Cash = 0;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = 0;
                Action.Rc = 0;
                Action.RCash = 0;

                // Rb is 0, so Notify is given 0 as its target.
                ActionLog(trans, Action);

                trans.Commit();

                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
        /// <summary>
        /// Renders the text of one action for a viewer, loading it on this method's own connection.
        /// Any SqlException gives an empty string.
        /// </summary>
        public string GetNotice(int ActionID, int UserID)
        {

            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            try
            {
                
                // An unknown ActionID gives an unfilled action; if its ActionType is null or
                // empty, ParseActionStr returns an empty string.
                SellActionInfo Action = GetAction(cn,ActionID);

                // The viewer counts as passive unless they are the actor Ra; passive selects the R
                // template in ParseActionStr.
                bool passive = UserID != Action.Ra ? true : false;

                string str = ParseActionStr(Action, UserID, passive);

                return str;
            }
            catch (SqlException)
            {

                return "";
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }

        }

        private int InviteMoney
        {
            get
            {
                // Each read of this property draws afresh, so a caller reads it once. Next(5, 10)
                // returns 5..9, giving 50% to 90% of the configured InviteMoney. For example, 1000
                // with a draw of 6 gives 600.
                Random ra = new Random();
                int i = ra.Next(5, 10);
                float y = i / 10f;
                int value = (int)(SellFriendConfig.InviteMoney * y);

                return value;
            }
        }
        
        /// <summary>
        /// 发放邀请奖励现金（根据Email）    
        /// </summary>
        /// <returns></returns>
        public void GetInviteMoney(string email)
        {
            // Gives the same reward as the id overload, but finds the player through Nt_User.Email
            // in a subquery. An email with no match updates no row.
            SqlParameter name = new SqlParameter("email", SqlDbType.NVarChar, 200);
            name.Value = email;

            int money = InviteMoney;
            string strsql = "Update Nt_Sell_Property set Cash=Cash+" + money + ",Assets=Assets+" + money + " where UserID=(Select UserID from Nt_User where Email=@email)";

            DbHelper.ExecuteNonQuery(CommandType.Text, strsql, name);
        }

        /// <summary>
        /// 根据用户ID兑换现金
        /// </summary> 
        /// <returns></returns>
        public int IntegralToCash(int UserID, int Intergral)
        {
            // Converts points from NT_User.integral into game cash in one transaction.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int Info = 0, Result = 0;

                string strsql = "select integral from NT_User where UserID=" + UserID + "";
                Info = (int)DbHelper.ExecuteScalar(trans, CommandType.Text, strsql, null);
                // The balance must be strictly greater than the amount, so a balance of exactly
                // 500 cannot convert 500. Otherwise nothing changes and 0 is returned after
                // commit.
                if (Info > Intergral)
                {
                    strsql = "Update NT_User set integral=integral-" + Intergral + " where UserID=" + UserID + "";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strsql, null);
                    // Cash is points divided by Convert_Cash_Rate, truncated: with a rate of 10,
                    // 500 points give 50. Both Cash and Assets rise by that amount.
                    int Cash = (int)(Intergral * (1f/SellFriendConfig.Convert_Cash_Rate));
                    strsql = "Update Nt_Sell_Property set Cash=Cash+" + Cash + ",Assets=Assets+" + Cash + " where UserID=" + UserID + "";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strsql, null);
                }
                trans.Commit();
                // Result is the row count of the last update, or 0 when the balance check failed.
                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 根据用户ID兑换积分
        /// </summary> 
        /// <returns></returns>
        public int CashToIntegral(int UserId, int Cash)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                int MyCash = 0, Result = 0;
                string strsql = "Select Cash from Nt_Sell_Property where UserID=" + UserId + "";
                MyCash = (int)DbHelper.ExecuteScalar(trans, CommandType.Text, strsql, null);
                // Cash must strictly exceed the amount to convert; otherwise 0 is returned and
                // nothing is written.
                if (MyCash > Cash)
                {
                    strsql = "Update Nt_Sell_Property set Cash=Cash-" + Cash + ",Assets=Assets-" + Cash + " where UserID=" + UserId + "";
                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strsql, null);

                    // This is the reverse rate. For example, with a rate of 10, 50 cash becomes
                    // 500 points. Cash and Assets are both reduced.
                    int MyIntergral = (int)(Cash * SellFriendConfig.Convert_Cash_Rate);

                    strsql = "Update Nt_User set integral=integral+" + MyIntergral + " where UserID=" + UserId + "";

                    Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strsql, null);

                }

                trans.Commit();
                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 获得Action  参数
        /// </summary>
        /// <param name="Info">Info</param> 
        /// <returns></returns>
        SqlParameter[] getActionParameters(SellActionInfo Info)
        {
            // Parameter names must match the @ names in ActionLog's insert, and the indexes below
            // fix which property fills each one.
            SqlParameter[] Pmts ={
                              new SqlParameter("@ActionID",SqlDbType.Int,4),
                              new SqlParameter("@UserID",SqlDbType.Int,4),
                              new SqlParameter("@ActionTime",SqlDbType.DateTime,8),
                              new SqlParameter("@ActionType",SqlDbType.NVarChar,100),
                              new SqlParameter("@Ra",SqlDbType.Int,4),
                              new SqlParameter("@Rb",SqlDbType.Int,4),
                              new SqlParameter("@Rc",SqlDbType.Int,4),
                              new SqlParameter("@ChangedName",SqlDbType.NVarChar,200),
                              new SqlParameter("@Cash",SqlDbType.Int,4),
                              new SqlParameter("@RCash",SqlDbType.Int,4)};

            Pmts[0].Value = Info.ActionID;
            Pmts[1].Value = Info.UserID;
            Pmts[2].Value = Info.ActionTime;
            Pmts[3].Value = Info.ActionType;
            Pmts[4].Value = Info.Ra;
            Pmts[5].Value = Info.Rb;
            Pmts[6].Value = Info.Rc;
            Pmts[7].Value = Info.ChangedName;
            Pmts[8].Value = Info.Cash;
            Pmts[9].Value = Info.RCash;

            return Pmts;
        }

        /// <summary>
        /// 获得Property  参数
        /// </summary>
        /// <param name="Info">Info</param> 
        /// <returns></returns>
        SqlParameter[] getPropertyParameters(SellPropertyInfo Info)
        {
            // Feeds JoinGame's INSERT; the names must match its VALUES list.
            SqlParameter[] Pmts ={
                              new SqlParameter("@UserID",SqlDbType.Int,4),
                              new SqlParameter("@Assets",SqlDbType.Int,4),
                              new SqlParameter("@Cash",SqlDbType.Int,4),
                              new SqlParameter("@Worth",SqlDbType.Int,4),
                              new SqlParameter("@NickName",SqlDbType.NVarChar,200),
                              new SqlParameter("@Whos",SqlDbType.NVarChar,200),
                              new SqlParameter("@Date",SqlDbType.DateTime,8)};


            Pmts[0].Value = Info.UserID;
            Pmts[1].Value = Info.Assets;
            Pmts[2].Value = Info.Cash;
            Pmts[3].Value = Info.Worth;
            Pmts[4].Value = Info.NickName;
            Pmts[5].Value = Info.Whos;
            Pmts[6].Value = Info.Date;

            return Pmts;
        }

        /// <summary>
        /// 获得Profit  参数
        /// </summary>
        /// <param name="Info">Info</param> 
        /// <returns></returns>
        SqlParameter[] getProfitParameters(SellProfitInfo Info)
        {
            // Shared by ActionProfit's count, update and insert, which reference @UserID, @Profit
            // and @Date.
            SqlParameter[] Pmts ={
                              new SqlParameter("@ProfitID",SqlDbType.Int,4),
                              new SqlParameter("@UserID",SqlDbType.Int,4),
                              new SqlParameter("@Profit",SqlDbType.Int,4),
                              new SqlParameter("@Date",SqlDbType.DateTime,8)};


            Pmts[0].Value = Info.ProfitID;
            Pmts[1].Value = Info.UserID;
            Pmts[2].Value = Info.Profit;
            Pmts[3].Value = Info.Date;

            return Pmts;
        }



        /// <summary>
        /// Wraps the rendered text in a list item whose CSS class is the action type, for example
        /// class BuyFriend.
        /// </summary>
        public string ParseAction(SellActionInfo info, int UserID,bool passive)
        {
            string str = ParseActionStr(info, UserID, passive);
            str = "<li class=\"" + info.ActionType + "\"><p>"+str+"</p></li>";
            return str;
        }
        
        public string ParseActionStr(SellActionInfo info, int UserID,bool passive)
        {
            // An action without a type renders as an empty string.
            if (string.IsNullOrEmpty(info.ActionType)) return "";


            // passive picks the receiver's template from GetRValue; otherwise the actor's template
            // comes from GetValue.
            string strval = passive ? SellFriendConfig.GetRValue(info.ActionType) : SellFriendConfig.GetValue(info.ActionType);


            try
            {
                // ZhemoFriend templates hold two variants separated by a '|': the second is used
                // when Cash is positive, the first when Cash is 0. A template without a '|' throws
                // on [1], which is swallowed, leaving it whole; negative Cash also keeps it whole.
                if (info.Cash > 0 && info.ActionType.IndexOf("ZhemoFriend")>-1)
                    strval = strval.Split('|')[1];
                else if (info.Cash == 0 && info.ActionType.IndexOf("ZhemoFriend") > -1)
                    strval = strval.Split('|')[0];
            }
            catch
            { }

            // Each placeholder token is replaced in turn; a token that is absent from the template
            // changes nothing.
            strval = strval.Replace("[动作时间]", info.ActionTime.ToString());

            // Ra, Rb and Rc become profile links through useridToLink, where 0 becomes empty and
            // the viewer's own id becomes the second-person word.
            strval = strval.Replace("[操作者]", useridToLink(info.Ra, UserID));
            strval = strval.Replace("[被操作者]", useridToLink(info.Rb, UserID));
            strval = strval.Replace("[从操作者]", useridToLink(info.Rc, UserID));
            // The changed nickname is XML-escaped before it is placed inside the HTML span.
            strval = strval.Replace("[更改的昵称]", "<span class=\"red\">" + System.Security.SecurityElement.Escape(info.ChangedName) + "</span>");

            // The action cash is shown only when positive; zero or negative amounts blank the
            // token.
            if (info.Cash > 0)
            {
                strval = strval.Replace("[动作现金]", "<span class=\"green\">" + VelmeRia.Common.Public.ParseMoney(info.Cash) + "</span>");
            }
            else
            {
                strval = strval.Replace("[动作现金]", "");
            }

            // Earned cash is always shown, even when RCash is 0.
            strval = strval.Replace("[赚取现金]", "<span class=\"green\">" + VelmeRia.Common.Public.ParseMoney(info.RCash) + "</span>");

            // Only the actor's view gets a random prefix from GetRndStr, added in front after all
            // the replacements.
            if (!passive)
            {
                strval = SellFriendConfig.GetRndStr(info.ActionType) + strval;
            }
            // For BuyFriend, every occurrence of that literal phrase is removed from the finished
            // text.
            if (info.ActionType == "BuyFriend")
            {
                strval = strval.Replace("从  手中", "");
            }
            return strval;
        }


        /// <summary>
        /// Describes who owns a player. whos 0 gives the free text, the viewer's own id gives the
        /// own-slave text, and any other id looks up that user's name.
        /// </summary>
        public string ParseSlave(int whos, int UserID)
        {
            if (whos == 0) return "自由身";
            if (whos == UserID) return "你的奴隶";


            User user = new User();
            VelmeRia.Model.UserInfo userinfo=user.GetUserInfo(whos);

            return userinfo.Username + "的奴隶";
        }


        /// <summary>
        /// Builds an anchor to the buyfriend user page for an id, and returns an empty string for
        /// 0. The user record is fetched even for the viewer, whose link shows the second-person
        /// word instead of a name.
        /// </summary>
        static string useridToLink(int UserID, int CurrentUser)
        {
            if (UserID == 0) return "";

            string url = "/user/buyfriend/user.aspx?r=" + UserID;
            string username = string.Empty;
            string href = string.Empty;
            User user = new User();
            VelmeRia.Model.UserInfo userinfo = user.GetUserInfo(UserID);

            if (UserID == CurrentUser)
            {
                username = "你";
            }
            else
            {
                username = userinfo.Username;
            }

            href = "<a href="+url+">"+username+"</a>";


            return href;
        }


        /// <summary>
        /// 得到ActionID对应的动作记录
        /// </summary>
        /// <returns></returns>  
        public SellActionInfo GetAction(SqlConnection cn,int ActionID)
        {
            // Reads one action on the caller's open connection, as GetNotice does. An unknown id
            // returns an unfilled SellActionInfo.
            SellActionInfo Action = new SellActionInfo();

            SqlParameter[] Pmts ={
                              new SqlParameter("ActionID",SqlDbType.Int,4)};


            Pmts[0].Value = ActionID;

            string strsql = "Select  ActionID,UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash from NT_Sell_Action where  ActionID=@ActionID ";

            IDataReader sdr = DbHelper.ExecuteReader(cn, CommandType.Text, strsql, Pmts);
            if (sdr.Read())
            {
                Action.ActionID = sdr.GetInt32(0);
                Action.UserID = sdr.GetInt32(1);
                Action.ActionTime = sdr.GetDateTime(2);
                Action.ActionType = sdr.GetString(3);
                if (!sdr.IsDBNull(4)) Action.Ra = sdr.GetInt32(4);
                if (!sdr.IsDBNull(5)) Action.Rb = sdr.GetInt32(5);
                if (!sdr.IsDBNull(6)) Action.Rc = sdr.GetInt32(6);

                if (!sdr.IsDBNull(7)) Action.ChangedName = sdr.GetString(7);
                if (!sdr.IsDBNull(8)) Action.Cash = sdr.GetInt32(8);
                if (!sdr.IsDBNull(9)) Action.RCash = sdr.GetInt32(9);


            }
            sdr.Dispose();
            return Action;
        }


        /// <summary>
        /// 得到某用户ActionID发生的动作记录
        /// </summary>
        /// <returns></returns>  
        public SellActionInfo GetAction(int ActionID)
        {
            // Uses the same mapping as the connection overload but goes through DbHelper's own
            // connection.
            SellActionInfo Action=new SellActionInfo();

            SqlParameter[] Pmts ={
                              new SqlParameter("ActionID",SqlDbType.Int,4)};


            Pmts[0].Value = ActionID;

            string strsql = "Select  ActionID,UserID,ActionTime,ActionType,Ra,Rb,Rc,ChangedName,Cash,RCash from NT_Sell_Action where  ActionID=@ActionID ";

            IDataReader sdr = DbHelper.ExecuteReader(CommandType.Text, strsql, Pmts);
            if (sdr.Read())
            {
                Action.ActionID = sdr.GetInt32(0);
                Action.UserID = sdr.GetInt32(1);
                Action.ActionTime = sdr.GetDateTime(2);
                Action.ActionType = sdr.GetString(3);
                if (!sdr.IsDBNull(4)) Action.Ra = sdr.GetInt32(4);
                if (!sdr.IsDBNull(5)) Action.Rb = sdr.GetInt32(5);
                if (!sdr.IsDBNull(6)) Action.Rc = sdr.GetInt32(6);

                if (!sdr.IsDBNull(7)) Action.ChangedName = sdr.GetString(7);
                if (!sdr.IsDBNull(8)) Action.Cash = sdr.GetInt32(8);
                if (!sdr.IsDBNull(9)) Action.RCash = sdr.GetInt32(9);
               

            }
            sdr.Dispose();
            return Action;
        }

        /// <summary>
        /// 获得当天动作次数 
        /// </summary>
        /// <returns></returns> 
        public int GetAZCount(int UserID, int uID, int aType)
        {

            // Counts today's NT_Sell_Dongzuo rows for this user, friend and aType. Style 120
            // formats dates as yyyy-mm-dd hh:mi:ss, so the first 10 characters compare the date
            // alone with the server's getDate().
            SqlParameter[] para = new SqlParameter[3];
            para[0] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            para[0].Value = UserID;

            para[1] = new SqlParameter("@uID", SqlDbType.Int, 4);
            para[1].Value = uID;

            para[2] = new SqlParameter("@aType", SqlDbType.Int, 4);
            para[2].Value = aType;
            string strsql = "select count(id) from NT_Sell_Dongzuo where UserID=@UserID and FriendID=@uID and Convert(varchar(10),CreatTime,120) = Convert(varchar(10),getDate(),120) and aType=@aType";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strsql, para));
        }

        /// <summary>
        /// 扣除用户现金
        /// </summary>
        /// <returns></returns>
        public int KMCash(int UserID, int Num)
        {
            // Subtracts Num from Cash and Assets alike.
            string sql = "update Nt_Sell_Property SET Cash=Cash-" + Num + ",Assets=Assets-" + Num + " where UserID=" + UserID + "";
            // No action or profit is logged. For example, Num 100 lowers both Cash and Assets by
            // 100.
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, null);
        }

        /// <summary>
        /// 添加股票动作
        /// </summary>
        /// <returns></returns>
        public int InserDongZuo(int  UserID, int aType,int FriendID,string Content,int Point,int ptype)
        {
            // Records a friend interaction as an NT_Sell_Action entry for the feed and then an
            // NT_Sell_Dongzuo row, which GetAZCount counts. Both writes are in one transaction.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                SqlParameter[] pr = new SqlParameter[6];
                pr[0] = new SqlParameter("@UserID", SqlDbType.Int, 4);
                pr[0].Value = UserID;

                pr[1] = new SqlParameter("@FriendID", SqlDbType.Int, 4);
                pr[1].Value = FriendID;

                pr[2] = new SqlParameter("@aType", SqlDbType.Int, 4);
                pr[2].Value = aType;

                pr[3] = new SqlParameter("@Content", SqlDbType.NVarChar,200);
                pr[3].Value = Content;

                pr[4] = new SqlParameter("@Point", SqlDbType.Int, 4);
                pr[4].Value = Point;


                pr[5] = new SqlParameter("@ptype", SqlDbType.Int, 4);
                pr[5].Value = ptype;

                SellActionInfo Action = new SellActionInfo();
                Action.UserID = UserID;
                Action.ActionTime = DateTime.Now;
                // aType 0 gives the type AnfuFriend plus ptype, and any other value gives
                // ZhemoFriend plus ptype; for example, ptype 3 gives ZhemoFriend3. ParseActionStr
                // finds ZhemoFriend by substring.
                if (aType == 0)
                {
                    Action.ActionType = "AnfuFriend" + ptype;
                }
                else
                {
                    Action.ActionType = "ZhemoFriend" + ptype;
                }
                // Point is stored as the action's Cash, which decides which ZhemoFriend template
                // variant ParseActionStr shows.
                Action.Cash = Point;
                Action.ChangedName = "";
                Action.Ra = UserID;
                Action.Rb = FriendID;
                Action.Rc = 0;
                Action.RCash = 0;
                Action.PType = Convert.ToInt32(ptype);
                ActionLog(trans, Action);

                // CreatTime is written as DateTime.Now converted to text in the current culture's
                // format, and GetAZCount compares its date part with the server's date.
                string strsql = "insert into NT_Sell_Dongzuo(aType,UserID,FriendID,CreatTime,Content,Point,dType) VALUES(@aType,@UserID,@FriendID,'" + DateTime.Now + "',@Content,@Point,@ptype)";
                int Result = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strsql, pr);
                trans.Commit();
                // Returns the row count of the NT_Sell_Dongzuo insert.
                return Result;
            }
            catch (SqlException e)
            {
                trans.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
        #endregion
    }
}
