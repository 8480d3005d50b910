using System;
using VelmeRia.Model;
using System.Collections.Generic;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// ISellFriend
    /// </summary>
    public interface ISellFriend
    {
        /// <summary>
        /// 购买朋友
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="BuyUserID">购买者ID</param>
        /// <param name="NickName">购买者昵称</param>
        int BuyFriend(int UserID, int BuyUserID,string NickName,out int pickmoney);

        /// <summary>
        /// 打折出让朋友
        /// </summary>
        /// <param name="UserID">用户ID（被购买者ID）</param>
        /// <param name="BuyUserID">购买者ID</param>
        int DiscountSellFriend(int UserID, int BuyUserID);

        /// <summary>
        /// 直接卖出
        /// </summary>
        /// <param name="UserID">用户ID（被购买者ID）</param>
        /// <param name="BuyUserID">购买者ID</param>
        int DirectSellFriend(int UserID, int BuyUserID);
        
        /// <summary>
        /// 购买朋友
        /// </summary>
        /// <param name="UserID">用户ID（被购买者ID）</param>
        /// <param name="opUserID">操作人ID</param>
        /// <param name="nickname">购买后新定义的昵称</param>
        int ChangeName(int UserID, int opUserID, string nickname);

        /// <summary>
        /// 所有交易
        /// </summary>
        /// <param name="date">日期，如果不控制传入DateTime.MinValue</param>
        List<SellActionInfo> GetAllAction(int UserID,DateTime date, int num);

        /// <summary>
        /// 我参与的交易
        /// </summary>
        /// <param name="date">日期，如果不控制传入DateTime.MinValue</param>
        List<SellActionInfo> GetAction(DateTime date, int UserID, int num);

        /// <summary>
        /// 当前用户的属性
        /// </summary>
        /// <param name="UserID">用户ID</param>
        SellPropertyInfo GetUserProperty(int UserID);

        /// <summary>
        /// 加入游戏
        /// </summary>
        /// <param name="UserID">用户ID</param>
        int JoinGame(int UserID);

        /// <summary>
        /// 登陆游戏
        /// </summary>
        /// <param name="UserID">用户ID</param>
        int LoginGame(int UserID);

        /// <summary>
        /// 历史买过的用户
        /// </summary>
        /// <param name="UserID">用户ID</param>
        List<SellPropertyInfo> HistoryBoughtUser(int UserID, int num);

        /// <summary>
        /// 清空当前用户的昵称
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="opUserID">操作人ID</param>
        int ClearName(int UserID, int opUserID);

        /// <summary>
        /// 当前用户的主人的属性
        /// </summary>
        /// <param name="UserID">用户ID</param>
        SellPropertyInfo GetHostProperty(int UserID);

        /// <summary>
        /// 当前用户的仆人数量（统计购买该用户的用户数）
        /// </summary>
        /// <param name="UserID">用户ID</param>
        int SlaveCount(int UserID);

        /// <summary>
        /// 当前用户的仆人（购买该用户的用户数）
        /// </summary>
        /// <param name="UserID">用户ID</param>
        List<SellPropertyInfo> MySlave(int UserID);
        
        /// <summary>
        /// 晒晒朋友
        /// </summary>
        /// <param name="UserID">用户ID</param>
        List<SellPropertyInfo> MyGameFriend(int UserID);

        /// <summary>
        /// 状态改变之前的交易
        /// </summary>
        /// <param name="UserID">参与者</param>
        /// <param name="date">日期</param>
        List<SellActionInfo> GetBeforeAction(int UserID,DateTime date, int num);

        /// <summary>
        /// 随机取得一个允许扔臭鸡蛋的玩家
        /// </summary>
        /// <param name="UserID">自己ID</param>
        /// <param name="noUserID">非这些用户</param>
        SellPropertyInfo GetRandAllowUser(int UserID, int noUserID);

        /// <summary>
        /// 验证是否能购买该朋友
        /// </summary>
        /// <param name="UserID">被购买朋友</param>
        /// <param name="buyUserID">购买者</param>
        string CheckBuyFriend(int UserID, int buyUserID);

        /// <summary>
        /// 取消出让交易
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="buyUserID">购买者ID</param>
        int ToFree(int UserID, int buyUserID);

        /// <summary>
        /// 主动退出游戏
        /// </summary>
        /// <param name="UserID">用户ID</param>
        int LogoutGame(int UserID);

        /// <summary>
        /// 交易信息
        /// </summary>
        /// <param name="info">实体</param>
        /// <param name="UserID">当前用户，为了取得对方的昵称在这传入自己的ID</param>
        /// <param name="passive">是否被动（即要以第三者的口吻，修改时主人是谁）</param>
        string ParseAction(SellActionInfo info, int UserID, bool passive);

        /// <summary>
        /// 通知的消息
        /// </summary>
        string GetNotice(int ActionID, int UserID);

        /// <summary>
        /// Builds the action text like ParseAction; passive chooses third-person wording.
        /// </summary>
        string ParseActionStr(SellActionInfo info, int UserID, bool passive);

        /// <summary>
        /// Loads one trade action by its ID.
        /// </summary>
        SellActionInfo GetAction(int ActionID);

        /// <summary>
        /// 把自己银行存款转成现金
        /// </summary>
        int IntegralToCash(int UserID, int Intergral);

        /// <summary>
        /// 把自己的现金存入银行
        /// </summary>
        int CashToIntegral(int UserId, int Cash);

        /// <summary>
        /// 系统卡名拥有现金处理
        /// </summary>
        int KMCash(int UserID, int Num);

        /// <summary>
        /// 取得在玩游戏的数量
        /// </summary>
        int GetAZCount(int UserID, int uID,int aType);


        /// <summary>
        /// 根据活动类型添加一条动作信息
        /// </summary>
        /// <param name="UserID">主人用户id</param>
        /// <param name="FriendID">活动操作的发起用户的用户id</param>
        /// <param name="Content">动作信息中的详细说明字符串</param>
        /// <param name="Point">变动的钱数</param>
        /// <param name="ptype">钱的类型(0为存款,1为现金)</param>
        int InserDongZuo(int UserID, int aType, int FriendID, string Content, int Point,int ptype);
    }
}
