/*
 * Edits an existing car club activity identified by hid. Page_Load calls setCai before
 * setClubinfo, because the club is looked up by the activity's CID. It then rejects users not
 * listed in the activity's UserID field and fills the form from the stored values, splitting
 * GoTime and AssembleTime into date, hour and minute boxes. The submit handler writes the posted
 * fields onto the already loaded cai and calls Update. It rebuilds the two times from their three
 * parts as atcadd does.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelmeRia.BLL;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;
using VelmeRia.Manage;

namespace VelmeRia.Web.user.car
{
    public class atcupdate : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl P_Result;
        protected HtmlGenericControl cname;
        protected HtmlGenericControl ERR_MSG;
        protected HiddenField hid_tjjd;
        protected HtmlInputText name;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected HtmlInputText starttime;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected RegularExpressionValidator RegularExpressionValidator10;
        protected HtmlInputText endtime;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected HtmlTextArea desc1;
        protected HtmlTextArea Appeal;
        protected HtmlInputText cartype;
        protected HtmlInputText price;
        protected RegularExpressionValidator RegularExpressionValidator5;
        protected HtmlInputText address;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlInputText AssembleTime;
        protected HtmlInputText AssembleTime1;
        protected HtmlInputText AssembleTime2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RegularExpressionValidator RegularExpressionValidator3;
        protected RegularExpressionValidator RegularExpressionValidator8;
        protected RegularExpressionValidator RegularExpressionValidator9;
        protected HtmlInputText gotime;
        protected HtmlInputText gotime1;
        protected HtmlInputText gotime2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected RegularExpressionValidator RegularExpressionValidator6;
        protected RegularExpressionValidator RegularExpressionValidator7;
        protected HtmlInputSubmit Submit1;
        protected HiddenField Hid_ClubID;

        private string clubid = string.Empty;
        /// <summary>
        /// Query value passed through Input.Filter; setCai parses it as the activity id.
        /// </summary>
        private string hid = string.Empty;
        private CarClubInfo clubinfo = new CarClubInfo();
        private CarATCInfo cai = new CarATCInfo();
        private string errmsg = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            hid = VelmeRia.Common.Input.Filter(Request.QueryString["hid"]);
            errmsg = Request.QueryString["errmsg"];
            if (string.IsNullOrEmpty(hid))
            {
                this.PageError("参数错误", "clubinfo.aspx?id=" + clubid);
            }
            setCai();
            setClubinfo();
            if (!checkuser(cai.UserID))
                this.PageError("您不是活动发起人，不能修改活动", "atc.aspx?id=" + cai.HID);
            initFormdata();
            cname.InnerHtml = "更新车友会<a href=\"clubinfo.aspx?id=" + clubinfo.id + "\">" + HttpUtility.HtmlEncode(clubinfo.clubName) + "</a>活动";
            ERR_MSG.Visible = false;
            if (!string.IsNullOrEmpty(errmsg))
            {
                ERR_MSG.InnerText = errmsg;
                ERR_MSG.Visible = true;
            }    
        }

        protected void setCai()
        {
            CarATC BLL = new VelmeRia.BLL.User.CarATC();
            // int.Parse throws on a non-numeric hid.
            cai = BLL.GetInfo(int.Parse(hid));
        }
        protected void setClubinfo()
        {
            CarClub BLL = new CarClub();
            // Depends on cai being loaded first, because the club is looked up by cai.CID.
            clubinfo = BLL.Info(cai.CID);
        }

        protected void initFormdata()
        {
            name.Value = cai.HName;
            // Dates use the current culture's short format. Hours and minutes are plain numbers,
            // so 14:05 fills the boxes with "14" and "5".
            starttime.Value = cai.StartTime.ToShortDateString();
            endtime.Value = cai.EndTime.ToShortDateString();
            desc1.Value = cai.HDesc;
            Appeal.Value = cai.HAppeal;
            cartype.Value = cai.CarType;
            price.Value = cai.PrPrice;
            gotime.Value = cai.GoTime.ToShortDateString();
            gotime1.Value = cai.GoTime.Hour.ToString();
            gotime2.Value = cai.GoTime.Minute.ToString();
            AssembleTime.Value = cai.AssembleTime.ToShortDateString();
            AssembleTime1.Value = cai.AssembleTime.Hour.ToString();
            AssembleTime2.Value = cai.AssembleTime.Minute.ToString();
            address.Value = cai.HADDress;
            // Passes the stored Line to the page through a hidden field.
            hid_tjjd.Value = cai.Line;
        }

      /// <summary>
      /// Treats userids as a comma-separated list and compares each entry as an exact string. For
      /// example, "12,34" with UserID 34 matches the second entry, but "12, 34" would not match
      /// because of the space.
      /// </summary>
      protected bool checkuser(string userids)
        {
            string[] ss = userids.Split(',');
            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i] == UserID.ToString())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// cai was loaded in Page_Load, so fields not posted here, such as CID, HID and the status
        /// flags, keep their stored values. Reading Request.Form directly means the values
        /// initFormdata put back into the controls during this postback do not change what is
        /// saved.
        /// </summary>
        protected void Submit1_ServerClick1(object sender, EventArgs e)
        {
            try
            {
                cai.HName = Request.Form["name"];
                cai.StartTime = Convert.ToDateTime(Request.Form["starttime"]);
                cai.EndTime = Convert.ToDateTime(Request.Form["endtime"]);
                cai.HDesc = Request.Form["desc1"];
                cai.HAppeal = Request.Form["appeal"];
                cai.CarType = Request.Form["cartype"];
                cai.PrPrice = Request.Form["price"];
                DateTime goTime = Convert.ToDateTime(Request.Form["gotime"]);
                if (!string.IsNullOrEmpty(Request.Form["gotime1"]))
                {
                    goTime = goTime.AddHours(Convert.ToDouble(Request.Form["gotime1"]));
                }

                if (!string.IsNullOrEmpty(Request.Form["gotime2"]))
                {
                    goTime = goTime.AddMinutes(Convert.ToDouble(Request.Form["gotime2"]));
                }
                cai.GoTime = goTime;

                cai.HDesc = Request.Form["desc1"];
                // Combines the date with optional hour and minute offsets; "9" and "15" give 09:15
                // on the posted day.
                DateTime assembleTim = Convert.ToDateTime(Request.Form["assembletime"]);
                if (!string.IsNullOrEmpty(Request.Form["assembletime1"]))
                {
                    assembleTim = assembleTim.AddHours(Convert.ToDouble(Request.Form["assembletime1"]));
                }
                if (!string.IsNullOrEmpty(Request.Form["assembletime2"]))
                {
                    assembleTim = assembleTim.AddMinutes(Convert.ToDouble(Request.Form["assembletime2"]));
                }
                cai.AssembleTime = assembleTim;

                cai.HADDress = Request.Form["address"];
                cai.Line = "";
                // An empty or missing Line redirects to the add page for this club with the
                // no-stops message, and Update is not called.
                if (!string.IsNullOrEmpty(Request.Form["Line"]))
                {
                    string iline = Input.FixCommaStr(Request.Form["Line"]);

                    if (iline == "")
                    {
                        Response.Redirect("atcadd.aspx?clubid=" + clubinfo.id + "&errmsg=" + Server.UrlEncode("您没有输入任何的途经景点!"));
                    }
                    cai.Line = iline;
                }
                else
                {
                    Response.Redirect("atcadd.aspx?clubid=" + clubinfo.id + "&errmsg=" + Server.UrlEncode("您没有输入任何的途经景点!"));
                    Response.End();
                }
               
                CarATC BLL = new CarATC();
                BLL.Update(cai);
            }
            catch
            {
                // Any conversion failure sends the user back to this activity's update page with
                // an invalid-input message.
                Response.Redirect("atcupdate.aspx?hid=" + cai.HID + "&errmsg=" + Server.UrlEncode("您的输入不正确!"));
            }
            // Reached after Update; it goes to the activity's own page with a success message.
            Response.Redirect("atc.aspx?id=" + cai.HID + "&sucmsg=" + Server.UrlEncode("修改活动成功"));
        }
    }
}
