/*
 * Carries out car club membership actions over AJAX. op reads the action Type, the club id and the
 * target user id from the query string, and it acts only when the signed-in user is an admin of
 * that club. The two admin-role actions answer with a new pair of HTML links whose onclick
 * handlers call CarStartOp with the opposite actions, so the page can swap that member's controls
 * in place. Other actions, unknown Types and non-admin callers get an empty response.
 */
using System;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;

namespace VelmeRia.Web.Inc.Ajax
{
    public class CarOpAjax : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            op();
        }

        protected void op()
        {
            string Type = Request.QueryString["Type"];
            string clubid = Request.QueryString["clubid"];
            string userid = Request.QueryString["userid"];
            int cid = Convert.ToInt32(clubid);
            int uid = Convert.ToInt32(userid);
            string strHtml = "";

            CarClubUser cub = new CarClubUser();
            // The check uses the caller's own UserID against club cid, not the userid taken from
            // the query.
            if (cub.isAdmin(UserID, cid))
            {
                VelmeRia.BLL.User.User user = new VelmeRia.BLL.User.User();
                UserInfo ui = new UserInfo();
                switch (Type)
                {
                    case "DelCarMem":
                        cub.Del(uid, cid);
                        break;

                    case "DelCarAdmin":
                        cub.DelAdmin(uid, cid);
                        ui = user.GetUserInfo(uid);

                        // The username is HTML-encoded, then encoded for the single-quoted Confirm
                        // string, then attribute-encoded for the double-quoted onclick. After a
                        // demotion the links offer delete and promote.
                        strHtml = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要删除 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ui.Username))) + " 吗？</li></ul>','确定',function(){CarStartOp('DelCarMem'," + cid + "," + uid + ")})\">删除</a> | <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>升级 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ui.Username))) + " 为管理员吗？</li></ul>','确定',function(){CarStartOp('SetCarAdmin'," + cid + "," + uid + ")})\">设为管理员</a>";

                        break;

                    case "SetCarAdmin":
                        cub.SetAdmin(uid, cid);

                        ui = user.GetUserInfo(uid);
                        // This mirrors the DelCarAdmin markup. After a promotion the second link
                        // offers demotion through DelCarAdmin.
                        strHtml = "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要删除 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ui.Username))) + " 吗？</li></ul>','确定',function(){CarStartOp('DelCarMem'," + cid + "," + uid + ")})\">删除</a> | <a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>取消 " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ui.Username))) + " 的管理员身份吗？</li></ul>','确定',function(){CarStartOp('DelCarAdmin'," + cid + "," + uid + ")})\">删除管理员</a>";
                        break;

                    case "AdoptMem":
                        cub.Adopt(uid, cid);
                        break;
                }

            }



            Response.Write(strHtml);
            // Ending the response here keeps any page markup from following the fragment.
            Response.End();
        }

    }
}
