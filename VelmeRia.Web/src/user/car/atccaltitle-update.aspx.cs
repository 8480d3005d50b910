/*
 * Edits one schedule entry named by the "calid" query value. Page_Load loads the entry with
 * setCaci and then its activity with setCai. That order is needed because setCai reads caci.HID.
 * It then sends users who are not in the activity's initiator list to PageError, and fills the
 * form from the stored entry. On submit, posted values overwrite caci. An empty name or map
 * parameter writes an alert that goes back in history; otherwise the entry is updated and the
 * browser is redirected to the activity's schedule list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.Model;
using VelmeRia.BLL.User;

namespace VelmeRia.Web.user.car
{
    public partial class CalUpdate : VelmeRia.Web.UI.Page.UserPage
    {
        private string calid = string.Empty;
        private CarATCCalInfo caci = new CarATCCalInfo();
        private CarATCInfo cai = new CarATCInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            calid = VelmeRia.Common.Input.Filter(Request.QueryString["calid"]);
            if (String.IsNullOrEmpty(calid)) PageError("参数错误", Request.RawUrl);
            setCaci();
            setCai();
            if (!check(cai.UserID)) PageError("您不是活动发起人，不能创建日程", "atccal.aspx?hid=" + cai.HID);
            init();
        }
        protected bool check(string userids)
        {
            string[] arr = userids.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == UserID.ToString()) return true;
            }
            return false;
        }
        protected void setCai()
        {
            CarATC d = new CarATC();
            cai = d.GetInfo(caci.HID);
        }
        protected void setCaci()
        {
            int calidInt = Int32.Parse(calid);
            CarATCCal a = new CarATCCal();
            caci = a.GetInfo(calidInt);
        }
        protected void init()
        {
            name.Value = caci.CName;
            desc.Value = caci.CDesc;
            sleep.Value = caci.CSleep;
            tr.Value = caci.CTr;
            trs.Value = caci.CTrs;
            mapparam.Value = caci.MapParam;
            hid_calid.Value = caci.ID.ToString();
        }
        /// <summary>
        /// init also runs on postbacks and resets the controls to stored values, so this handler
        /// reads new values from Request.Form.
        /// </summary>
        protected void Submit1_ServerClick(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                caci.CName = Request.Form["name"];
                caci.CDesc = Request.Form["desc"];
                caci.CSleep = Request.Form["sleep"];
                caci.CTr = Request.Form["tr"];
                caci.CTrs = Request.Form["trs"];
                // HID keeps the loaded value and supplies the redirect target.
                caci.ID = Int32.Parse(calid);
                caci.MapParam = Request.Form["mapparam"];
                if (String.IsNullOrEmpty(caci.CName))
                {
                    Response.Write("<script type=\"text/javascript\">alert(\"日程名称不能为空!\");history.go(-1);</script>");
                    Response.End();
                }
                else if (String.IsNullOrEmpty(caci.MapParam))
                {
                    Response.Write("<script type=\"text/javascript\">alert(\"地图参数不能为空!\");history.go(-1);</script>");
                    Response.End();
                }
                else
                {
                    CarATCCal cc = new CarATCCal();
                    cc.Update(caci);
                    Response.Redirect("atccal.aspx?hid=" + caci.HID + "&sucmsg=" + Server.UrlEncode("更新日程信息成功"));
                }
            }
        }
    }
}
