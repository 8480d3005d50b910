/*
 * Answers an AJAX request with the signed-in user's friends for a group as plain text, "ID,Name"
 * pairs joined by '|', filtered by the Key query value; nothing is written unless GroupID is
 * non-empty, and the body is empty when IsMyGroup rejects the user.
 */
using System;
using System.Collections.Generic;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
	public class GetFriendsForGroup : UserPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Response.CacheControl = "no-cache";
			getFriendList();
		}
		/// <summary>
		/// 获取可邀请的好友列表
		/// </summary>
		protected void getFriendList()
		{
			string GroupID = Request.QueryString["GroupID"];
			string key = Request.QueryString["Key"];
			if (GroupID!=null && GroupID!="")
			{
				UserGroup ug = new UserGroup();
				UserGroupInfo uginfo = new UserGroupInfo();
				//基本信息
				uginfo = ug.Info(Convert.ToInt32(GroupID));
				string friends_File = "";
				//群员信息
				if(ug.IsMyGroup(Convert.ToInt32(GroupID),UserID))
				{
					Friend friend = new Friend();
					//格式如下：ID1,NAME1|ID2,NAME2
					Dictionary<int,string> friends = friend.GetFriendsForGroup(UserID,Convert.ToInt32(GroupID),key);
					foreach (KeyValuePair<int, string> user in friends)
					{	friends_File += user.Key.ToString()+","+user.Value+"|"; }
					//去掉最后 |
					friends_File = friends_File.TrimEnd('|');
				}
				Response.Write(friends_File);
				Response.End();
			}
		}
	}
}
