/*
 * Business layer for the friend-buying game, covering trades, slave ownership, nicknames, action
 * logs, game login and point-cash exchange. Each instance gets its ISellFriend data access object
 * from the factory. ParseSlave and the two-argument ParseAction overload do their own work. Every
 * other method passes its arguments to the data layer unchanged and returns its result.
 */
using System;
using System.Collections.Generic;
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
namespace VelmeRia.BLL.User
{
    public class SellFriend
    {
        /// <summary>
        /// The DAL implementation comes from the factory.
        /// </summary>
        private DAL.ISellFriend dal;

        public SellFriend()
        {
            dal = DAL.DataAccess.CreateSellFriend();
        }
        /// <summary>
        /// passive is forwarded as given; the two-argument overload below supplies false.
        /// </summary>
        public string ParseAction(Model.SellActionInfo info, int UserID, bool passive)
        {
            return dal.ParseAction(info, UserID, passive);
        }

        /// <summary>
        /// whos is the owner ID: 0 means free, the caller's own ID means the caller's slave, and
        /// anything else looks up the owner's name.
        /// </summary>
        public string ParseSlave(int whos, int UserID)
        {
            // The checks run in this order, so a caller whose own ID is 0 still gets the free
            // text.
            if (whos == 0)
            {
                return "自由身";
            }
            else if (whos == UserID)
            {
                return "你的奴隶";
            }
            else
            {
                // A new User business object is made on each call that reaches this branch, which
                // means one lookup per owner name.
                VelmeRia.BLL.User.User bUser = new VelmeRia.BLL.User.User();
                // This assumes the owner exists; a null result would throw on Username.
                Model.UserInfo uInfo = bUser.GetUserInfo(whos);
                return uInfo.Username + "的奴隶";
            }
        }

        public string ParseAction(Model.SellActionInfo info, int UserID)
        {
            // A call without the passive flag treats the action as active.
            return ParseAction(info, UserID, false);
        }
        public int BuyFriend(int UserID, int BuyUserID, string NickName,out int pickmoney)
        {
            // pickmoney is filled by the DAL.
            return dal.BuyFriend(UserID, BuyUserID, NickName, out pickmoney);
        }

        public int DiscountSellFriend(int UserID, int BuyUserID)
        {
            return dal.DiscountSellFriend(UserID, BuyUserID);
        }

        public int DirectSellFriend(int UserID, int BuyUserID)
        {
            return dal.DirectSellFriend(UserID, BuyUserID);
        }

        public int ChangeName(int UserID, int opUserID, string nickname)
        {
            return dal.ChangeName(UserID, opUserID, nickname);
        }

        /// <summary>
        /// GetAllAction takes the user ID first and GetAction takes the date first; each forwards
        /// in its own order, so arguments must follow that method's signature.
        /// </summary>
        public List<Model.SellActionInfo> GetAllAction(int UserID, DateTime date, int num)
        {
            return dal.GetAllAction(UserID,date,num);
        }
        public List<Model.SellActionInfo> GetAction(DateTime date, int UserID, int num)
        {
            return dal.GetAction(date, UserID, num);
        }

        public Model.SellPropertyInfo GetUserProperty(int UserID)
        {
            return dal.GetUserProperty(UserID);
        }

        /// <summary>
        /// JoinGame, LoginGame and LogoutGame take only the user ID and return the data layer's
        /// code unchanged.
        /// </summary>
        public int JoinGame(int UserID)
        {
            return dal.JoinGame(UserID);
        }

        public int LoginGame(int UserID)
        {
            return dal.LoginGame(UserID);
        }

        public List<Model.SellPropertyInfo> HistoryBoughtUser(int UserID, int num)
        {
            return dal.HistoryBoughtUser(UserID,num);
        }

        /// <summary>
        /// Like ChangeName, this takes the target user and the acting user as two separate IDs.
        /// </summary>
        public int ClearName(int UserID, int opUserID)
        {
            return dal.ClearName(UserID,opUserID);
        }

        public Model.SellPropertyInfo GetHostProperty(int UserID)
        {
            return dal.GetHostProperty(UserID);
        }

        public int SlaveCount(int UserID)
        {
            return dal.SlaveCount(UserID);
        }


        /// <summary>
        /// Returns the data layer's list as is, with no filtering here.
        /// </summary>
        public List<Model.SellPropertyInfo> MySlave(int UserID)
        {
            return dal.MySlave(UserID);
        }
        public List<Model.SellPropertyInfo> MyGameFriend(int UserID)
        {
            return dal.MyGameFriend(UserID);
        }

        public List<Model.SellActionInfo> GetBeforeAction(int UserID, DateTime date, int num)
        {
            return dal.GetBeforeAction(UserID, date, num);
        }

        public Model.SellPropertyInfo GetRandAllowUser(int UserID, int noUserID)
        {
            // noUserID is passed so the DAL can leave that user out of the random pick.
            return dal.GetRandAllowUser(UserID, noUserID);
        }

        /// <summary>
        /// Returns a string from the DAL rather than a code.
        /// </summary>
        public string CheckBuyFriend(int UserID, int buyUserID)
        {
            return dal.CheckBuyFriend(UserID, buyUserID);
        }

        /// <summary>
        /// buyUserID names the other party; the release itself is done in the data layer.
        /// </summary>
        public int ToFree(int UserID, int buyUserID)
        {
            return dal.ToFree(UserID,buyUserID);
        }

        public int LogoutGame(int UserID)
        {
            return dal.LogoutGame(UserID);
        }

        /// <summary>
        /// ActionID and UserID are forwarded as given; the notice text is built by the data layer.
        /// </summary>
        public string GetNotice(int ActionID, int UserID)
        {
            return dal.GetNotice(ActionID, UserID);
        }

        /// <summary>
        /// ParseActionStr and ParseAction call two different data layer methods with the same
        /// arguments.
        /// </summary>
        public string ParseActionStr(Model.SellActionInfo info, int UserID, bool passive)
        {
            return dal.ParseActionStr(info, UserID, passive);
        }

        /// <summary>
        /// This overload is told apart from GetAction(DateTime, int, int) by its argument count,
        /// and it fetches one action by its ID.
        /// </summary>
        public Model.SellActionInfo GetAction(int ActionID)
        {
            return dal.GetAction(ActionID);
        }

        /// <summary>
        /// Intergral is forwarded as given; the exchange rate and any balance check sit in the data
        /// layer.
        /// </summary>
        public int IntegralToCash(int UserID, int Intergral)
        {
            return dal.IntegralToCash(UserID, Intergral);
        }
        /// <summary>
        /// Takes a cash amount instead of points, and forwards it as given.
        /// </summary>
        public int CashToIntegral(int UserId, int Cash)
        {
            return dal.CashToIntegral(UserId, Cash);
        }

        /// <summary>
        /// The count is computed entirely in the data layer from the two user IDs and aType.
        /// </summary>
        public int GetAZCount(int UserID, int uID, int aType)
        {
            return dal.GetAZCount(UserID,uID,aType);
        }

        public int KMCash(int UserID, int Num)
        {
            return dal.KMCash(UserID,Num);
        }

        /// <summary>
        /// aType, Point and ptype are passed on as they stand; the DAL defines their values.
        /// </summary>
        public int InserDongZuo(int UserID, int aType, int FriendID, string Content, int Point, int ptype)
        {
            return dal.InserDongZuo(UserID, aType, FriendID, Content, Point,ptype);
        }
    }

}
