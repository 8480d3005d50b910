/*
 * Returns an HTML fragment for one game. It reads the game row for the ID query value through
 * User.GetGameInfo. It then builds a title bar with a close link, an embedded Flash player sized
 * 600 by 440, and the row's body text, writes the fragment and ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class player : UserPage
    {
        /// <summary>
        /// Business object used to read the game row; a new one comes with each page instance.
        /// </summary>
        User us = new User();
        protected void Page_Load(object sender, EventArgs e)
        {
            string gameid = Request.QueryString["ID"];
            string str = string.Empty;
            IDataReader dr = us.GetGameInfo(Convert.ToInt32(gameid));
            // When no row matches, str stays empty, so the response body is empty.
            if (dr.Read())
            {
                str = str + "<div style=\"width:100%;text-align:right;font-weight:bold;float:left;clear:both;margin-top:3px;\" ><span style=\"padding-left:80px;height:30px;float:left;color:Red;font-size:14px;font-weight:bold;\">游戏：" + HttpUtility.HtmlEncode(dr["flashname"].ToString()) + "</span><span style=\"float:right;\"><a href=\"javascript://\" onclick=\"javascript:closediv($('game_idwindow'));\">关闭</a></span></div>";

                str += "<div class=\"gamecontent\">";
                str += "<embed src='" + HttpUtility.HtmlEncode(dr["flashurl"].ToString()) + "' quality=high pluginspage='http://www.macromedia.com/shockwave/download/index.cgi?P1_Prod_Version=ShockwaveFlash' type='application/x-shockwave-flash' width='600' height='440' wmode=transparent></embed>\r\n";
                str += "<div style=\"padding:5px;clear:both;\">" + dr["body"].ToString() + "</div>";
                str += "</div>";
            }
            // The reader is closed before writing; Response.End afterwards stops any further page
            // output.
            dr.Close();
            Response.Write(str);
            Response.End();
        }
    }
}
