/*
 * Shows a car club to the current user and handles joining and leaving it. Page_Load loads the
 * club named by the id query value into clubinfo and the result of caruser.Count into cnt; every
 * later method reads these two fields, so they are set before anything else runs. Operate acts on
 * the action query value and ends with a redirect after a successful join or any exit, so getInfo
 * and setMyAlbum only render the page on other requests. getInfo fills the text, the operations
 * menu, the paged activity list and the member and admin lists, and setMyAlbum lays out the club's
 * albums.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using VelmeRia.Web.UI.Page;


namespace VelmeRia.Web.user.car
{
    public partial class club : VelmeRia.Web.UI.Page.UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.CacheControl = "no-cache";
            string ClubID1 = Request.QueryString["id"];
            if (ClubID1 == null || ClubID1 == "") PageError("参数传递错误!", "clublist.aspx");
            clubid = Convert.ToInt32(ClubID1);
            clubinfo = carclub.Info(clubid);

            // A locked club is sent to PageError before Operate runs.
            if (clubinfo.isLock == VelmeRia.Model.EnumIsLock.Lock) PageError("此车友会已被锁定!", "clublist.aspx");

            // cnt is needed by LoadOp and by Operate's exit rule, so it is computed before both.
            cnt = caruser.Count(clubid);

            Operate();
            getInfo();
            setMyAlbum();
            this.atcadd.HRef = "atcadd.aspx?clubid=" + clubid;
        }


        public VelmeRia.BLL.User.CarClub carclub = new VelmeRia.BLL.User.CarClub();
        public VelmeRia.Model.CarClubInfo clubinfo = new VelmeRia.Model.CarClubInfo();
        public VelmeRia.BLL.User.CarClubUser caruser = new VelmeRia.BLL.User.CarClubUser();

        int clubid = 0;
        int cnt = 0;

        protected void getInfo()
        {
            Lit_name.Text = HttpUtility.HtmlEncode(clubinfo.clubName);
            Lit_clubAnnounce.Text = VelmeRia.Common.Input.HtmlEncode(clubinfo.clubAnnounce);
            Li_clubDesc.Text = VelmeRia.Common.Input.HtmlDecode(clubinfo.clubDesc);
            Lit_UCnt.Text = cnt.ToString();
            A_AllMember.HRef = "memberlist.aspx?id=" + clubid;

            this.atcadd.HRef = "atcadd.aspx?clubid=" + clubid;
            LoadOp();
            LoadAtcList();
            LoadMemberList();
            LoadAdminList();
        }

        protected void LoadOp()
        {
            // Every visitor gets the activity list and a discussion link to the group page for the
            // club's GroupID.
            string oplist = "<li><a href=\"atclist.aspx?id=" + clubid + "\">查看所有活动</a></li>";
            oplist += "<li><a href=\"/user/group/group.aspx?GroupID=" + clubinfo.GroupID + "\">讨论区</a></li>";
            if (caruser.isAdmin(UserID, clubid))
            {
                oplist += "<li><a href=\"step1.aspx?id=" + clubid + "\">设置车友会</a></li>";
                oplist += "<li><a href=\"step2.aspx?id=" + clubid + "\">管理成员</a></li>";
                // An admin gets the exit link only when cnt is 1.
                if (cnt == 1)
                    oplist += "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要退出此车友会吗？</li></ul>','退出',function (){self.location='?action=exit&id=" + clubid + "';})\">退出此车友会</a></li>";
            }
            else
            {
                if (caruser.isClubUser(UserID, clubid))
                {
                    // A member who is not an admin sees a pending note until IsAdopt is true, and
                    // the exit link after that.
                    if (!caruser.IsAdopt(UserID, clubid))
                    {
                        oplist += "<li>等待审核中</li>";
                    }
                    else
                        oplist += "<a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要退出此车友会吗？</li></ul>','退出',function (){self.location='?action=exit&id=" + clubid + "';})\">退出此车友会</a></li>";
                }
                else
                {
                    // For non-members, Public and Private both link to ?action=join and differ
                    // only in wording. Lock adds nothing, so no join link appears.
                    switch (clubinfo.privacyFlag)
                    {
                        case VelmeRia.Model.EnumCarClubPrivacy.Public:
                            oplist += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要直接加入此车友会吗？</li></ul>','加入',function (){self.location='?action=join&id=" + clubid + "';})\">直接加入</a></li></li>";
                            break;
                        case VelmeRia.Model.EnumCarClubPrivacy.Private:
                            oplist += "<li><a href=\"javascript:void(0);\" onclick=\"javascript:Confirm(this,'<ul><li>确定要申请加入此车友会吗？</li></ul>','加入',function (){self.location='?action=join&id=" + clubid + "';})\">申请加入</a></li>";
                            break;
                        case VelmeRia.Model.EnumCarClubPrivacy.Lock:
                            break;
                    }
                }
            }
            ul_Op.InnerHtml = oplist;

        }

        protected void LoadAtcList()
        {
            DivPage.Visible = false;

            int TotalFlag = 0;
            int PageCount = 0;
            int page = 0;
            page = Convert.ToInt32(Request.QueryString["Page"]);

            VelmeRia.Model.SqlConditionInfo UserSqlCondition = new VelmeRia.Model.SqlConditionInfo("@ClubID", clubid, TypeCode.Int32);

            DataTable ListDT = VelmeRia.BLL.User.UtilPage.GetPage("atclist2_aspx", page, 20, out TotalFlag, out PageCount
                , UserSqlCondition
);

            if (ListDT != null)
            {
                Rpt_AtcList.DataSource = ListDT;
                Rpt_AtcList.DataBind();
                // Once DataBind has run, the repeater has built its items, so the table can be
                // cleared and disposed; the member and admin lists below do the same.
                ListDT.Clear();
                ListDT.Dispose();
            }

            // Only more than 20 activities bring up the navigator. Lit_Cnt below shows the full
            // total, not the number of rows on this page.
            if (TotalFlag > 20)
            {
                DivPage.Visible = true;
                DivPage.InnerHtml = VelmeRia.Web.UI.Control.PageNavigator.Pagination(page, PageCount, "clubinfo.aspx?id=" + clubid); // 原为 atclist2.aspx, 站内无此页; 本页按 Page 分页
            }

            Lit_Cnt.Text = TotalFlag.ToString();

        }

        protected void LoadMemberList()
        {
            DataTable MemberDT = caruser.UserList(clubid);
            if (MemberDT != null)
            {
                Rpt_MemberList.DataSource = MemberDT;
                Rpt_MemberList.DataBind();
                MemberDT.Clear();
                MemberDT.Dispose();
            }
        }

        protected void LoadAdminList()
        {
            DataTable AdminDT = caruser.AdminList(clubid);
            if (AdminDT != null)
            {
                Rpt_ClubAdminList.DataSource = AdminDT;
                Rpt_ClubAdminList.DataBind();
                AdminDT.Clear();
                AdminDT.Dispose();
            }
        }


        //--------------------------

        protected string getHead(object FilePath, object userid)
        {
            // The cast unboxes, so userid must hold an int.
            return this.GetSmallHeadPic(FilePath,1,(int)userid);
        }

        protected string getGradeName(object UID)
        {
            string a = "";
            // Only the club's creator, clubinfo.UserID, gets a label; everyone else gets an empty
            // string.
            if (clubinfo.UserID == Convert.ToInt32(UID))
                a = "创建者";
            return a;
        }

        //相冊
        protected string getAlbum(object albumid)
        {
            // A null albumid yields an empty cell.
            if (albumid == null)
                return "";
            else
            {
                int albid = Convert.ToInt32(albumid);
                VelmeRia.BLL.User.Album AB = new VelmeRia.BLL.User.Album();
                VelmeRia.Model.AlbumInfo AI = new VelmeRia.Model.AlbumInfo();
                AI = AB.Info(albid);
                StringBuilder r = new StringBuilder();
                // The fragment links the cover picture, taken from CoverPath and passed through
                // GetSmallPic, to the album view with the ID as r[1].
                r.Append("<p class=\"image\">\n");
                r.Append("                            <a href=\"../album/AlbumView.aspx?r[1]=" + albid + "\">\n");
                r.Append("                                <img alt=\"" + AI.Title + "\" title=\"" + AI.Title + "\" src=\"" + this.GetSmallPic(AB.CoverPath(albid),1) + "\" /></a></p>\n");
                return r.ToString();
            }
        }

        protected void setMyAlbum()
        {
            VelmeRia.BLL.User.CarATCCal atccal = new VelmeRia.BLL.User.CarATCCal();
            System.Data.DataTable AlbumDT = atccal.AlbumList(Convert.ToInt32(clubid), 5);
            System.Data.DataTable retAlbumDT = new System.Data.DataTable();
            // Each album becomes one HTML fragment in the single string column d, which the
            // DataList shows three per row.
            retAlbumDT.Columns.Add("d", typeof(string));
            for (int i = 0; i < AlbumDT.Rows.Count; i++)
            {
                System.Data.DataRow nr = retAlbumDT.NewRow();
                nr["d"] = getAlbum(AlbumDT.Rows[i]["AlbumID"]);
                retAlbumDT.Rows.Add(nr);
            }
            myalbum.DataSource = retAlbumDT;
            myalbum.RepeatColumns = 3;
            // Vertical order fills columns top to bottom. Five albums make 2 rows, with albums 1-2
            // in the first column, 3-4 in the second and 5 in the third.
            myalbum.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            myalbum.DataBind();
            retAlbumDT.Dispose();
        }
        //--------------------------

        protected void Operate()
        {
            // Only 'join' and 'exit' do anything; other or missing values fall through to the
            // normal display.
            string action = Request.QueryString["action"];
            int Flag = 0;
            if (action != null && action != "")
            {

                VelmeRia.Model.CarClubUserInfo clubuser;
                switch (action)
                {
                    case "join":
                        if (clubinfo.privacyFlag == VelmeRia.Model.EnumCarClubPrivacy.Lock)
                            PageError("此车友会拒绝任何人加入", "clubinfo.aspx?id=" + clubid);

                        clubuser = new VelmeRia.Model.CarClubUserInfo();
                        clubuser.ID = 0;
                        clubuser.UserID = UserID;
                        clubuser.ClubID = clubid;
                        clubuser.isAdmin = 0;
                        // A Private club stores the new member with State 1, and a Public one with
                        // State 0.
                        if (clubinfo.privacyFlag == VelmeRia.Model.EnumCarClubPrivacy.Private)
                            clubuser.State = 1;
                        else
                            clubuser.State = 0;
                        Flag = caruser.Add(clubuser);
                        // Only Flag 1 counts as joined and reloads the club page; any other value
                        // goes to PageError.
                        if (Flag == 1)
                            Response.Redirect("clubinfo.aspx?id=" + clubid);
                        else
                            PageError("加入车友会失败!", "clublist.aspx");
                        break;
                    case "exit":
                        // A non-creator, or the creator while cnt is not 1, leaves through
                        // caruser.Del. Only the creator with cnt 1 calls carclub.Del for the club
                        // instead; for example, the creator with cnt 3 just leaves.
                        if (clubinfo.UserID != UserID || (clubinfo.UserID == UserID && cnt != 1))
                            Flag = caruser.Del(UserID, clubid);
                        else
                            Flag = carclub.Del(clubid, UserID);

                        Response.Redirect("clublist.aspx");
                        break;
                }
            }
        }

    }
}
