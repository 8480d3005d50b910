/*
 * Creates a new car club activity. Page_Load requires a clubid, checks that the user is a member
 * of that club and has been approved, and loads the club. It also shows any errmsg passed back on
 * the query string. Page_Load runs on postbacks too, so clubinfo is loaded before the submit
 * handler reads clubinfo.id. The handler builds a CarATCInfo from the posted fields, joining
 * separate date, hour and minute inputs into the assembly and departure times, and saves it. Bad
 * input redirects back here with an error; success goes to the club's activity list.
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
    public class atcadd : UserPage
    {
        protected HtmlGenericControl pagetitle;
        protected HtmlForm form1;
        protected HtmlGenericControl P_Result;
        protected HtmlGenericControl cname;
        protected HtmlGenericControl ERR_MSG;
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

        /// <summary>
        /// Raw clubid from the query string; it is reused in every redirect back to this page.
        /// </summary>
        private string clubid = string.Empty;
        private CarClubInfo clubinfo = new CarClubInfo();
        private string errmsg = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            clubid = Request.QueryString["clubid"];
            errmsg = Request.QueryString["errmsg"];
            // A missing clubid goes to PageError before any numeric conversion is attempted.
            if (string.IsNullOrEmpty(clubid))
            {
                this.PageError("参数错误", "clubinfo.aspx?id=" + clubid);
            }

            CarClubUser BLLu = new CarClubUser();
            // Convert.ToInt32 throws on a non-numeric clubid. The membership check runs before the
            // approval check.
            if (!BLLu.isClubUser(UserID, Convert.ToInt32(clubid)))
                this.PageError("您不是这个车友会的成员，不能发起活动", "clubinfo.aspx?id=" + clubid);
            if (!BLLu.IsAdopt(UserID, Convert.ToInt32(clubid)))
                this.PageError("您还没有经过审核，不能发起活动", "clubinfo.aspx?id=" + clubid);

            // Carries the club id through the form; the submit handler parses it back into BI.HID.
            Hid_ClubID.Value = clubid;

            CarClub BLL = new CarClub();
            clubinfo = BLL.Info(Convert.ToInt32(clubid));
             
            // The club name is HTML-encoded before it is placed into the heading markup.
            cname.InnerHtml = "添加车友会<a href=\"clubinfo.aspx?id=" + clubinfo.id + "\">" + HttpUtility.HtmlEncode(clubinfo.clubName) +"</a>活动";
            ERR_MSG.Visible = false;
            if (!string.IsNullOrEmpty(errmsg))
            {
                ERR_MSG.InnerText = errmsg;
                ERR_MSG.Visible = true;
            }
        }

        protected void Submit1_ServerClick1(object sender, EventArgs e)
        {
            CarATCInfo BI = new CarATCInfo();
            try
            {
                DateTime assembleTim=Convert.ToDateTime(Request.Form["assembletime"]);
                if (!string.IsNullOrEmpty(Request.Form["assembletime1"]))
                {
                    assembleTim=assembleTim.AddHours(Convert.ToDouble(Request.Form["assembletime1"]));
                }
                if (!string.IsNullOrEmpty(Request.Form["assembletime2"]))
                {
                    assembleTim = assembleTim.AddMinutes(Convert.ToDouble(Request.Form["assembletime2"]));
                }
                BI.AssembleTime = assembleTim;
                BI.CarType = Request.Form["cartype"];
                BI.CID = clubinfo.id;
                BI.CreatTime = DateTime.Now;
                BI.EndTime = Convert.ToDateTime(Request.Form["endtime"]);
                // Departure time is assembled the same way from gotime, gotime1 and gotime2.
                DateTime goTim = Convert.ToDateTime(Request.Form["gotime"]);
                if (!string.IsNullOrEmpty(Request.Form["gotime1"]))
                {
                    goTim = goTim.AddHours(Convert.ToDouble(Request.Form["gotime1"]));
                }
                if (!string.IsNullOrEmpty(Request.Form["gotime2"]))
                {
                    goTim = goTim.AddMinutes(Convert.ToDouble(Request.Form["gotime2"]));
                }
                BI.GoTime = goTim;
                BI.HADDress = Request.Form["address"];
                BI.HAppeal = Request.Form["appeal"];
                BI.HDesc = Request.Form["desc1"];
                BI.HName = Request.Form["name"];
                // Reset here so that a missing cartype field is stored as an empty string rather
                // than null.
                BI.CarType = "";
                if(!string.IsNullOrEmpty(Request.Form["cartype"]))
                BI.CarType = Request.Form["cartype"] ;
                // New activities start with isCheck, isLock and isRec all set to 0.
                BI.isCheck = 0;
                BI.isLock = 0;
                BI.isRec = 0;
                BI.PrPrice = Request.Form["price"];
                BI.StartTime = Convert.ToDateTime(Request.Form["starttime"]);
                // Stored as text. atcupdate's checkuser later splits this field on commas to find
                // the owner.
                BI.UserID = UserID.ToString();
                // A missing or non-numeric hidden club id throws and lands in the catch below.
                BI.HID = int.Parse(Request.Form["Hid_ClubID"]);

                BI.Line = "";
                // Line is required. A missing field, or one that Input.FixCommaStr reduces to an
                // empty string, redirects back with the message that no stops were entered.
                if (!string.IsNullOrEmpty(Request.Form["Line"]))
                {
                    string iline = Input.FixCommaStr(Request.Form["Line"]);

                    if (iline == "")
                    {
                        Response.Redirect("atcadd.aspx?clubid=" + clubid + "&errmsg=" + Server.UrlEncode("您没有输入任何的途经景点!"));
                    }
                    BI.Line = iline;
                }
                else
                { 
                    Response.Redirect ("atcadd.aspx?clubid="+clubid +"&errmsg="+Server.UrlEncode ("您没有输入任何的途经景点!"));
                    Response.End();
                }

                CarATC BLL = new CarATC();
                BLL.Add(BI);
            }
            catch
            {
                Response.Redirect("atcadd.aspx?clubid=" + clubid + "&errmsg=" + Server.UrlEncode("您的输入不正确!"));
            }
            // Reached after a successful Add; it goes to the activity list of the club loaded in
            // Page_Load.
            Response.Redirect("atclist.aspx?id=" + clubinfo.id + "&sucmsg=" + Server.UrlEncode("添加活动成功"));
        }
    }
}
