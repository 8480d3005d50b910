/*
 * Lets a user named in a car activity's UserID list add a schedule item to it. Page_Load reads the
 * activity ID from ?hid, keeps it in hide_Hid, loads the activity and checks the current user
 * against that list. The submit handler copies the posted fields into a CarATCCalInfo along with
 * the activity's CID, and rejects an empty name or map parameter with a script alert. It then
 * saves the item and redirects to the activity page with a success message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using VelmeRia.Web.UI;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.car
{
    public class CalAdd : VelmeRia.Web.UI.Page.UserPage
    {
       protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
       protected System.Web.UI.HtmlControls.HtmlForm form1;
       protected System.Web.UI.HtmlControls.HtmlInputText name;
       protected System.Web.UI.WebControls.RequiredFieldValidator vvalidator1;
       protected System.Web.UI.HtmlControls.HtmlTextArea desc;
       protected System.Web.UI.HtmlControls.HtmlTextArea sleep;
       protected System.Web.UI.HtmlControls.HtmlTextArea food;
       protected System.Web.UI.HtmlControls.HtmlTextArea tr;
       protected System.Web.UI.HtmlControls.HtmlTextArea trs;
       protected System.Web.UI.HtmlControls.HtmlInputText mapparam;
       protected System.Web.UI.HtmlControls.HtmlInputSubmit Submit1;
       protected System.Web.UI.WebControls.HiddenField hide_Hid;

       private string hid = string.Empty;

       /// <summary>
       /// Loaded again on every request, postbacks included, so the submit handler takes CID from
       /// the activity named by hid.
       /// </summary>
       private  CarATCInfo cai = new CarATCInfo();
       protected void Page_Load(object sender, EventArgs e)
       {
           
           hid = Request.QueryString["hid"];
           if (string.IsNullOrEmpty(hid))
           {
               PageError("参数错误","atc.aspx?id=" + hid);
           }
           hide_Hid.Value = hid;
           CarATC car = new CarATC();
            // A non-numeric hid makes int.Parse throw here.
            cai = car.GetInfo(int.Parse(hid));

           if (!check(cai.UserID))
           {
               PageError("您不是发起活动的人，没有权限", "atc.aspx?id=" + hid);
           }
       }
       protected void Submit1_ServerClick(object sender, EventArgs e)
       {
           if (this.Page.IsValid)
               {
                   VelmeRia.BLL.User.CarATCCal cal_bll = new CarATCCal();
                   VelmeRia.Model.CarATCCalInfo cal_info = new CarATCCalInfo();
                   cal_info.CDesc = Request.Form["desc"];
                   cal_info.Cfood = Request.Form["food"];
                   cal_info.CID = cai.CID;

                   cal_info.CName = Request.Form["name"];
                   cal_info.CSleep = Request.Form["sleep"];
                   cal_info.CTr = Request.Form["tr"];
                   cal_info.CTrs = Request.Form["trs"];
                   cal_info.HID = int.Parse(hid);
                   // A new schedule item starts with an empty LogIDS.
                   cal_info.LogIDS = "";
                   cal_info.MapParam = Request.Form["mapparam"];
                   // Each check writes an alert that sends the browser back one page and then ends
                   // the response, so nothing is saved.
                   if (string.IsNullOrEmpty(cal_info.CName))
                   {
                       Response.Write("<script type=\"text/javascript\">alert(\"日程名称不能为空!\");history.go(-1);</script>");
                       Response.End();
                   }

                   if (string.IsNullOrEmpty(cal_info.MapParam))
                   {
                       Response.Write("<script type=\"text/javascript\">alert(\"地图参数不能为空!\");history.go(-1);</script>");
                       Response.End();
                   }

                   cal_bll.Add(cal_info);
                   // The redirect uses the posted hide_Hid value, not the query-string hid.
                   Response.Redirect("atc.aspx?id=" + Request.Form["hide_Hid"] + "&sucmsg="+ Server.UrlEncode("创建日程成功"));
              }
       }

       /// <summary>
       /// Splits the comma-separated IDs and returns true only when one piece matches the current
       /// user ID exactly; for example, 12,45 matches user 45 but not user 4.
       /// </summary>
       protected bool check(string userids)
       {
           string[] str = userids.Split(',');
           for (int i = 0; i < str.Length; i++)
           {
               if (str[i] == UserID.ToString()) return true;
           }
           return false;
       }
    }
}
