/*
 * Handles AJAX requests for a member's map footprints, choosing add, list or delete from the
 * posted "action" value and calling the FootPrint business class for each. Add and Delete answer
 * with a bare "0" for success or "1" for failure, while Get writes a JavaScript array literal or
 * "null". Get and Delete take the target member from the "userid" query value and fall back to the
 * signed-in UserID, which the base page sets before Page_Load, when that value is missing or not a
 * number. An unrecognised action writes an empty response.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;


namespace VelmeRia.Web.Inc.Ajax
{
    /// <summary>
    /// 足迹操作
    /// </summary>
    public class FootPrintOperator : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request.Form["action"];
            switch (action)
            {
                case "add":
                    Add();
                    break;
                case "get":
                    Get();
                    break;
                case "delete":
                    Delete();
                    break;
            }
        }

        /// <summary>
        /// 插入足跡
        /// </summary>
        protected void Add()
        {
            string x = Request.Form["x"];
            string y = Request.Form["y"];
            string content = Request.Form["desc"];
            string name = Request.Form["name"];
            string arrivedtime = Request.Form["ArrivedTime"];
            string year = Request.Form["year"];
            string month = Request.Form["month"];
            string day = Request.Form["day"];
            //添加缩放度
            string zoom = Request.Form["zoom"];
            DateTime dt = DateTime.MinValue;
            // Both coordinates are required. Without them the reply is "1" and nothing is stored.
            if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y))
            {
                Response.Write("1");
                Response.End();
                return;
            }

            try
            {
                dt = Convert.ToDateTime(arrivedtime);
            }
            catch
            {
            }

            // When ArrivedTime is missing or unparsable, the date is built from year, month and
            // day as offsets from 0001-01-01. For example, 2010/3/15 gives +2009 years
            // (2010-01-01), then +2 months (2010-03-01), then +14 days (2010-03-15). If a later
            // part fails to parse, the earlier steps are kept, so a good year with a missing month
            // gives January 1 of that year. A day past the month's end rolls into the next month.
            if (dt == DateTime.MinValue)
            {
                try
                {
                    dt = dt.AddYears(int.Parse(year) - 1);
                    dt = dt.AddMonths(int.Parse(month) - 1);
                    dt = dt.AddDays(int.Parse(day) - 1);
                }
                catch
                {
                }
            }


            VelmeRia.BLL.User.FootPrint dll = new FootPrint();
            PrintFootInfo info = new PrintFootInfo();
            info.X = x;
            info.Y = y;
            info.Content = content;
            info.Name = name;
            info.UserID = UserID;
            info.AddTime = DateTime.Now;
            info.ArrivedTime = dt;
            // Zoom defaults to 3 and keeps that value when the posted zoom is missing or not an
            // integer.
            info.Zoom = 3;
            try
            {
                info.Zoom = int.Parse(zoom);
            }
            catch
            {
            }

            int result = dll.Add(info);
            if (result > 0)
            {
                Response.Write("0");
                Response.End();
            }
            else
            {
                Response.Write("1");
                Response.End();
            }
        }

        /// <summary>
        /// 获取足跡
        /// </summary>
        protected void Get()
        {
            string url = Request.QueryString["userid"];

            // A missing or non-numeric "userid" leaves this as the signed-in member, so the
            // caller's own footprints are listed.
            int userid = UserID;
            try
            {
                userid = int.Parse(url);
            }
            catch
            {
            }

            VelmeRia.BLL.User.FootPrint dll = new FootPrint();
            List<PrintFootInfo> list = dll.List(userid);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < list.Count; i++)
            {
                PrintFootInfo info = list[i];

                // A stored zoom of 0 is shown as 3, the same default Add uses. Only the in-memory
                // object changes.
                if (info.Zoom == 0)
                    info.Zoom = 3;

                if (i > 0)
                {
                    sb.Append(",");
                }
                //当登陆者的userid 和请求userid 不相同 的话，不返回 pointid
                if (UserID != userid)
                {
                    // For another member's footprints each entry has six elements: x, y, zoom,
                    // name, content and arrival time. The footprint ID is left out.
                    sb.Append("new Array('" + HttpUtility.JavaScriptStringEncode(info.X) + "','" + HttpUtility.JavaScriptStringEncode(info.Y) + "','" + info.Zoom + "','" + HttpUtility.JavaScriptStringEncode(info.Name) + "','" + HttpUtility.JavaScriptStringEncode(info.Content) + "','" + info.ArrivedTime + "')");
                }
                else {
                    // The owner gets a seventh element, the footprint ID, which Delete expects as
                    // its posted "id". Zoom and ArrivedTime are written with ToString under the
                    // current culture rather than string-encoded.
                    sb.Append("new Array('" + HttpUtility.JavaScriptStringEncode(info.X) + "','" + HttpUtility.JavaScriptStringEncode(info.Y) + "','" + info.Zoom + "','" + HttpUtility.JavaScriptStringEncode(info.Name) + "','" + HttpUtility.JavaScriptStringEncode(info.Content) + "','" + info.ArrivedTime + "','" + info.ID + "')");
                }
                
            }

            string s = sb.ToString();
            // An empty list produces an empty builder, so the client receives "null" instead of an
            // empty array.
            if (!string.IsNullOrEmpty(s))
            {
                Response.Write("new Array(" + s + ")");
            }
            else
            {
                Response.Write("null");
            }
        }

        /// <summary>
        /// 删除足跡
        /// </summary>
        private void Delete()
        {
            string url = Request.QueryString["userid"];

            int userid = UserID;
            try
            {
                userid = int.Parse(url);
            }
            catch
            {
            }

            // Deletion is refused with "1" when the query names a member other than the signed-in
            // one.
            if (UserID != userid)
            {
                Response.Write("1");
                Response.End();
                return;
            }
            string footid = Request.Form["id"];

            int id = 0;
            try
            {
                id = int.Parse(footid);
            }
            catch
            {
                Response.Write("1");
                Response.End();
                return;
            }

            VelmeRia.BLL.User.FootPrint dll = new FootPrint();
            // Only an ID found among the signed-in member's own footprints is deleted. Any other
            // ID answers "1" without calling Delete.
            if (!dll.List(UserID).Exists(delegate(PrintFootInfo p) { return p.ID == id; }))
            {
                Response.Write("1");
                Response.End();
                return;
            }
            int a = dll.Delete(id);
            if (a > 0)
            {
                Response.Write("0");
            }
            else
            {
                Response.Write("1");
            }
            Response.End();
        }
    }
}
