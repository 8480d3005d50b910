/*
 * Answers an Ajax request with the child areas of one parent. When Action is Start, getAera reads
 * ParentID and asks Dict.CityList for its children. It then writes their names and their IDs as
 * two comma lists joined by '||' and ends the response.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.BLL.User;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.Inc.Ajax
{
    public partial class GetCity : UserPage
    {
        /// <summary>
        /// 获取地区地区信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string Fun = Request.QueryString["Action"];
            // Only Start is handled; any other or missing Action falls through to normal page
            // rendering.
            switch (Fun)
            {
                case "Start":
                    getAera();
                    break;
            }

        }
        protected void getAera()
        {
            string ParentID = Request.QueryString["ParentID"];
            

            // Response.End stops the request here, so an empty ParentID never reaches
            // Convert.ToInt32.
            if (ParentID == null || ParentID == "") Response.End();
            string names = "";
            string ids = "";
            Dict dict = new Dict();
            
            IList<DictAreaInfo> test = dict.CityList(Convert.ToInt32(ParentID));
            foreach (DictAreaInfo dcf in test)
            {
                names+= dcf.Name+",";
                ids += dcf.ID+",";
            }
            // The loop leaves a trailing comma on each list, which is trimmed here. Example: areas
            // A (ID 1) and B (ID 2) give 'A,B||1,2'. With no children the output is just '||'.
            names = names.TrimEnd(',');

            ids = ids.TrimEnd(',');           
            Response.Write(names + "||" + ids);
            Response.End();
        }
    }
}
