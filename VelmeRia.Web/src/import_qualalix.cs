/*
 * Admin-only page that copies rows from the jieqi_system_users table into this site's members.
 * Page_Load takes an optional uid range from the startid and endid query values and reads the
 * matching rows, highest uid first. For each row it calls import and writes a progress line.
 * import registers the user through BLL User. Only when Register returns Waitverify does it take
 * the newest user ID, set that member to Normal and write their basic profile fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using VelmeRia.MySQL;
using VelmeRia.Config;
using VelmeRia.Model;



namespace VelmeRia.Web
{
    /// <summary>
    /// 用户数据导入助手 (后台菜单进入, 须以管理员登录)
    /// </summary>
    public class import_qualalix : VelmeRia.Web.UI.Page.ManagePage
    { 
        protected HtmlTitle pagetitle;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Dbhelper dbhelper = Dbhelper.Instance();
            string words = string.Empty;

            // If either value is missing or not an integer, Parse throws, the catch leaves words
            // empty and every row is read. Example: startid=100&endid=200 gives " where uid>=100
            // and uid<=200".
            int startid=0;
            int endid=0;
            try
            {
                startid = int.Parse(Request.QueryString["startid"]);
                endid = int.Parse(Request.QueryString["endid"]);
                words = " where uid>=" + startid + " and uid<=" + endid + "";               
            }
            catch { }

            string sql = "select * from jieqi_system_users " + words+" order by uid desc";
            // The reader stays open for the whole loop and is disposed after the last row.
            MySqlDataReader reader = dbhelper.ExecuteReader(Dbhelper.connStr, sql, null);
            while (reader.Read())
            {
                string username = reader.GetString("uname");
                string email = reader.GetString("email");
                string password = reader.GetString("pass");
                string qq = reader.GetString("qq");
                string msn = reader.GetString("msn");
                string sex = reader.GetString("sex");
                string mobile = reader.GetString("mobile");

                // uid is read as text and parsed back to an int in import to fill Kid.
                string userid = reader.GetString("uid");

                import(username, email, userid, password, qq, msn, sex, mobile);
                Response.Write("正在导入用户：" + username+"<BR />");
                // Flushing after each row sends the progress lines to the browser while the import
                // is still running.
                Response.Flush();
            }
            reader.Dispose(); //关闭连接 
        }


        /// <summary>
        /// 导入用户
        /// </summary>
        /// <param name="username"></param>
        /// <param name="email"></param>
        /// <param name="password"></param>
        protected void import(string username, string email,string userid,string password,string qq,string msn,string sex,string tel)
        {
            VelmeRia.Model.UserInfo userinfo = new VelmeRia.Model.UserInfo();
            userinfo.Username = username;
            userinfo.Email = email;
            userinfo.Password = password;
            userinfo.RegIP = "";
            userinfo.RegTime = DateTime.Now;
            userinfo.State = EnumUserState.Normal;
            userinfo.Kid = int.Parse(userid);

            VelmeRia.BLL.User.User dll = new VelmeRia.BLL.User.User();
            EnumRegister result = dll.Register(userinfo);
            // For any other result the row gets no member ID lookup and no profile data, but
            // Page_Load still prints its progress line.
            if (result != EnumRegister.Waitverify) return;

            // The new member's ID is taken as the highest user ID, so this relies on no other
            // registration happening between Register and this call.
            int uid = dll.GetMaxUserID();
            userinfo = dll.GetUserInfo(uid);
            userinfo.State = EnumUserState.Normal;
            dll.UpdateUser(userinfo, uid);

            //信息
            VelmeRia.Model.UserBasicInfo ub = new UserBasicInfo();
            // A sex value that is not an integer makes int.Parse throw, and the catch then skips
            // the whole basic-info update for that member.
            try
            {
                ub.UserID = uid; // 原先没有设会员ID, 资料写到了 UserID=0 上
                ub.Tel = tel;
                ub.QQ = qq;
                ub.Sex = int.Parse(sex);
                ub.MSN = msn;
                // DateTime.MinValue plus 1899 years gives 1 January 1900.
                ub.Birthday = DateTime.MinValue.AddYears(1899);
                ub.GTalk = "";
                ub.Mobile = "";
                ub.Skype = "";
                ub.Addr = "";
                ub.WebSite = "";
                dll.UpdateUserBase(ub);
            }
            catch { }
        }


    }


}
