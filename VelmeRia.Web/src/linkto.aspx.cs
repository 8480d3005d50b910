/*
 * Turns a share link into a redirect. The type query value picks the target page, Id goes into
 * that page's query string, and Response.Redirect sends the browser there.
 */
using System;
using System.Web;
using VelmeRia.Web.UI.Page;

public partial class user_share_LinkTo : VelmeRia.Web.UI.Page.UserPage
{
    private VelmeRia.BLL.User.Share sd = new VelmeRia.BLL.User.Share();

    protected void Page_Load(object sender, EventArgs e)
    {
        string Id = Request.QueryString["Id"];
        string type = Request.QueryString["type"];
        string userid = Request.QueryString["userid"];
        // Id, type and userid must all be present and non-empty, but userid is only checked here
        // and plays no part in building the target.
        if (Id == null || Id == string.Empty || type == null || type == string.Empty  || userid == null || userid == string.Empty)
        {
            PageError("错误的参数", "javascript:history.back();");
        }
        string Url = string.Empty;
        //type 1=>分享 2=>相片 3=>相冊 4=>日志 5=>視頻
        switch (type)
        {
            case "1":
                // Type 1 goes straight to the address GetURLAddress returns. Convert.ToInt32
                // throws FormatException when Id is not an integer, both here and for type 6.
                Response.Redirect(sd.GetURLAddress(Convert.ToInt32(Id)));
                break;
            case "2":
                Url = "/user/Album/PhotoView.aspx?r[0]=" + Id + "&r[1]=";
                break;
            case "3":
                Url = "/user/Album/Albumview.aspx?r[1]=" + Id + "";
                break;
            case "4":
                Url = "/user/blog/article.aspx?r=" + Id + "";
                break;
            case "5":
                Url = "视频";
                break;
            case "6":
                Url = "/user/space/?r=" + sd.GetCaseID(Convert.ToInt32(Id)) + "";
                break;
            default:
                Url =  "其他";
                break;
        }
        Response.Redirect(Url); 
    }
}
