/*
 * Looks up a group by the groupname query value and redirects to its page, creating the group
 * first when no group of that name exists. Creation requires that the email query value maps to a
 * user ID equal to the signed-in UserID; otherwise PageError is called. A new group starts with
 * one member, the owner's province as its network, a default portrait and state 0.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Web.UI.Page;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
namespace VelmeRia.Web.passport
{
    public partial class group : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            action();
        }

        
        /// <summary>
        /// 添加群组
        /// </summary>
        protected void action()
        {
            UserGroup ug = new UserGroup();
            UserGroupInfo info = new UserGroupInfo();
            string groupName = Request.QueryString["groupname"];
            string email = Request.QueryString["email"];
            int groupID = 0;

            if (ug.ExistGroup(groupName))
            {
                groupID = ug.GetIdByName(groupName);
            }
            else
            {
                VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
                int userid = user.GetIdByEmail(email);
                if (userid == 0 || userid != UserID)
                {
                    PageError("连接错误，没有这个用户", Request.RawUrl);
                }
                UserInfo uinfo = user.GetUserInfo(userid);

                info.GroupName = groupName;
                info.UserID = userid;
                info.Members = 1;
                info.Bulletin = "";
                info.NetWork = uinfo.Province;
                info.Publicity = EnumGroupPrivacy.settingall;
                info.Portrait = "/images/grouppic.jpg";
                info.State = 0;
                info.PostTime = System.DateTime.Now;
                info.PostIP = Public.GetClientIP();

                // When Add returns 0 or less, groupID stays 0 and the redirect goes to GroupID=0.
                if (ug.Add(info) > 0)
                {
                    groupID = ug.GetIdByName(groupName);
                }
            }

            // Both branches reach this redirect; an existing group with ID 12 goes to
            // /user/group/group.aspx?GroupID=12.
            Response.Redirect("/user/group/group.aspx?GroupID=" + groupID + "");
        }

        
       
    }
}
