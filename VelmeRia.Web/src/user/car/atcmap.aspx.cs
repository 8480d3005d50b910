/*
 * Builds a JavaScript array literal of map points for the record named by the id query value, then
 * binds the page so its markup can use MapParam. setAtcPoint reads the point list from
 * CarATCCal.InfoList and writes each point as an inner array of map parameter, id, name and
 * description.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;
using System.Text;

namespace VelmeRia.Web.user.car
{
    public class atcmap : VelmeRia.Web.UI.Page.UserPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;

        /// <summary>

        /// key参数

        /// </summary>

        private string id = "";
        protected int ID = 0;

        protected string MapParam = string.Empty;

        CarATCCal cacl = new CarATCCal();

        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];

            // A missing id goes to the error page; a non-numeric id makes int.Parse below throw
            // FormatException.
            if (string.IsNullOrEmpty(id))
            {
                PageError("参数错误", Request.RawUrl);
            }

            ID = int.Parse(id);
            setAtcPoint();
            // Binding runs after setAtcPoint, so binding expressions see the finished MapParam.
            this.DataBind();
        }

        protected void setAtcPoint()
        {
            List<CarATCCalInfo> InfoList = cacl.InfoList(ID);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < InfoList.Count; i++)
            {
                CarATCCalInfo info = InfoList[i];
                // Each text value is escaped for a single-quoted JavaScript string. Carriage
                // returns and line feeds in the description become spaces first.
                sb.Append("new Array('" + HttpUtility.JavaScriptStringEncode(info.MapParam) + "','" + info.ID + "','" + HttpUtility.JavaScriptStringEncode(info.CName) + "','" + HttpUtility.JavaScriptStringEncode(info.CDesc.Replace('\r',' ').Replace('\n',' ')) + "')");

                // A comma goes between items but not after the last. Two points give "new
                // Array(...),new Array(...)".
                if (i < InfoList.Count - 1)
                    sb.Append(",");
            }

            string p = sb.ToString();

            // An empty list leaves MapParam as an empty string rather than an empty array. A
            // single point gives "new Array(new Array(...))", which JavaScript reads as a
            // one-element array, because the argument is not a number.
            if (string.IsNullOrEmpty(p))
            {
                MapParam = p;
            }
            else
            {
                p = "new Array(" + p + ")";
                MapParam = p;
            }
        }
    }
}
