/*
 * Answers AJAX requests about car-club activities. Page_Load picks a handler from the action query
 * value, and each handler writes a short plain-text reply instead of a page. del, recommend,
 * DelComment and VerifiedMember load the activity, comment or member record and check that the
 * current UserID may act on it, as owner, author or admin of the record's club (CID). They then
 * call the business layer and write "0" on success or "1" otherwise. RelatedScenic returns an HTML
 * list instead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.Web.UI;
using VelmeRia.Web.UI.Page;
using VelmeRia.Web.UI.Control;
namespace VelmeRia.Web.Inc.Ajax {
    public class caratcoperator : UserPage {
        protected void Page_Load(object sender, EventArgs e) {
            string action = Request.QueryString["action"];
            // An unknown or missing action matches no case, so the response is empty.
            switch (action) {
                case "del":
                    del();
                    break;
                case "recommend":
                    recommend();
                    break;
                case "delcomment":
                    DelComment();
                    break;
                case "relatedscenic":
                    RelatedScenic();
                    break;
                case "verifiedmember":
                    VerifiedMember();
                    break;
            }

        }
        protected void del() {
            int ATCID = 0;
            try {
                // A missing id makes int.Parse throw ArgumentNullException and a non-numeric one
                // FormatException; both land in the catch and answer "1".
                ATCID = int.Parse(Request.QueryString["id"]);
            } catch {
                Response.Write("1");
                return;
            }
            CarATCInfo ci = new CarATCInfo();
            CarATC bll = new CarATC();
            CarClubUser clbll = new CarClubUser();
            ci = bll.GetInfo(ATCID);
            // Owners listed in the activity's UserID string and admins of the activity's club may
            // delete; anyone else gets "1" before anything is removed.
            if (!checkuser(ci.UserID) && !clbll.isAdmin(UserID, ci.CID)) {
                Response.Write("1");
                return;
            }
            if (bll.Delete(ATCID) > 0) {
                Response.Write("0");
            }
            else {
                Response.Write("1");
            }
        }
        protected void recommend() {
            int ATCID = 0;
            try {
                ATCID = int.Parse(Request.QueryString["id"]);
            } catch {
                Response.Write("1");
                return;
            }
            CarATCInfo ci = new CarATCInfo();
            CarATC bll = new CarATC();
            CarClubUser clbll = new CarClubUser();
            ci = bll.GetInfo(ATCID);
            // Only club admins may recommend; the activity owner gets no special right here,
            // unlike in del.
            if (!clbll.isAdmin(UserID, ci.CID)) {
                Response.Write("1");
                return;
            }
            if (bll.Recommend(ATCID) > 0) {
                Response.Write("0");
            }
            else {
                Response.Write("1");
            }
        }
        protected void DelComment() {
            int ID = 0;
            try {
                ID = int.Parse(Request.QueryString["id"]);
            } catch {
                Response.Write("1");
                return;
            }
            CarATCCommentInfo ci = new CarATCCommentInfo();
            CarATCComment bll = new CarATCComment();
            CarATCInfo ai = new CarATCInfo();
            CarATC abll=new CarATC();
            CarClubUser clbll = new CarClubUser();
            ci = bll.GetInfo(ID);
            // The comment holds no club of its own, so the parent activity is loaded through ATCID
            // to find the CID that isAdmin checks.
            ai = abll.GetInfo(ci.ATCID);
            // Either an admin of that club or the comment's own author may delete it.
            if (!clbll.isAdmin(UserID, ai.CID) && ci.UserID != UserID) {
                Response.Write("1");
                return;
            }
            if (bll.Delete(ID) > 0) {
                Response.Write("0");
            }
            else {
                Response.Write("1");
            }
        }
        protected void RelatedScenic() {
            string pams = Request.QueryString["params"];
            string hid = Request.QueryString["hid"];
            CarATC bll = new CarATC();
            List<CarATCInfo> clist = bll.RelatedScenicATC(pams.Split(','));
            StringBuilder sb = new StringBuilder();
            foreach (CarATCInfo ci in clist) {
                // Skips the activity whose HID equals the hid parameter, compared as strings, so
                // the requesting activity does not list itself.
                if(hid==ci.HID.ToString()){
                    continue;
                }
                // The name is HTML-encoded before it goes into the link text.
                sb.Append("<li><a href=\"/user/car/atc.aspx?id="+ci.HID+"\">" + HttpUtility.HtmlEncode(ci.HName) + "</a></li>");
            }
            string result = sb.ToString();
            if (!string.IsNullOrEmpty(result)) {
                result = "<ul>"+result+"</ul>";
            }
            else {
                // When nothing is left after skipping, a fixed text message is sent instead of an
                // empty list.
                result = "没有相关活动";
            }
            Response.Write(result);
            Response.End();
        }
        protected bool checkuser(string userids) {
            // userids is a comma-separated list; each piece is compared as an exact string with
            // UserID, so "12,34" matches user 34 but " 34" with a leading space would not.
            string[] users = userids.Split(',');
            for (int i = 0; i < users.Length; i++) {
                if (users[i] == UserID.ToString()) return true;
            }
            return false;
        }
        protected void VerifiedMember() {
            int MemberID = 0;
            if (!string.IsNullOrEmpty(Request.QueryString["id"])) {
                MemberID = int.Parse(Request.QueryString["id"]);
            }
            // A missing id leaves MemberID at 0; Response.End then stops the request by throwing
            // ThreadAbortException, so nothing below runs.
            if (MemberID ==0) {
                Response.Write("1");
                Response.End();
            }
            CarATCMember bll = new CarATCMember();
            CarATCMemberInfo info = new CarATCMemberInfo();
            CarClubUser clbll = new CarClubUser();
            CarATCInfo inl = new CarATCInfo();
            CarATC infobll = new CarATC();
            info = bll.GetInfo(MemberID);
            inl = infobll.GetInfo(info.HID);
            // Only an admin of the club that owns the member's activity, found through info.HID,
            // may approve.
            if (!clbll.isAdmin(UserID, inl.CID)) {
                Response.Write("1");
                Response.End();
            }
            // 审核通过: atc.aspx 把 Islock 0 显示为"已审核", 1 为"未审核"; 原写 EnumIsLock.未审核 (1), 审核后仍是未审核
            info.Islock = EnumIsLock.UnLock;
            bll.Update(info);
            Response.Write("0");
            Response.End();
        }
    }
}
