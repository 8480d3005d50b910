/*
 * Admin list of car clubs with keyword search, paging and per-club actions. Each request,
 * postbacks included, first runs Operate. Operate applies an action from the query string (del,
 * lock, unlock, rec or unrec) to the club id and shows a result notice. LoadList then binds one
 * 20-row page. Helper methods called per row look up the member count, post count and area name,
 * and turn the lock and recommend flags into labels.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.manage.car
{
    public class list : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater Rpt_ClubList;
        protected TextBox Key;
        protected Button Button1;
        protected HtmlGenericControl DivPage;

        /// <summary>
        /// Lookup objects shared by the per-row helpers; each helper call makes its own query for
        /// that row.
        /// </summary>
        CarClubUser clubuser = new CarClubUser();
        CarATC atc = new CarATC();
        VelmeRia.BLL.User.Dict dict = new VelmeRia.BLL.User.Dict();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both run on every request, so on a postback LoadList runs here before Button1_Click.
            Operate();
            LoadList();
        }

        /// <summary>
        /// 列表查询及分页
        /// </summary>
        protected void LoadList()
        {
            int recordCount, pageCount;
            int pageNum = 0;
            pageNum = Convert.ToInt32(Request.QueryString["Page"]);
            DataTable dt = null;

            // The keyword query is used only while the box has text; unlike the user and vocation
            // lists, no key is remembered across requests.
            if (Key.Text.Trim() != "")
            {
                SqlConditionInfo keyinfo = new SqlConditionInfo("@key", Key.Text, TypeCode.String);
                keyinfo.Blur = 3;
                dt = UtilPage.GetPage("carclublist_key_aspx", pageNum, 20, out recordCount, out pageCount,keyinfo);
            }
            else
            {
                dt = UtilPage.GetPage("carclublist_aspx", pageNum, 20, out recordCount, out pageCount, null);
            }

            if (dt != null)
            {
                Rpt_ClubList.DataSource = dt;
                Rpt_ClubList.DataBind();
            }

            // Navigator links are written only when records exceed the 20-row page size.
            if (recordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pageNum, pageCount, "list.aspx");
            }
        }

        protected void Operate()
        {
            string action = Request.QueryString["action"];
            string id;
            if (action != null && action != "")
            {
                id = Request.QueryString["id"];
                // Every action needs an id; a missing or empty one gets the parameter-error
                // notice.
                if (id == null || id == "") PageError("参数传递错误!", "list.aspx");
                CarClub bll = new CarClub();
                // Each action maps to one CarClub call that returns 1 on success; any other return
                // gets the failure notice, and an unknown action matches no case and does nothing.
                switch (action)
                {
                    case "del":
                        if (bll.Del(Convert.ToInt32(id)) == 1)
                        {
                            PageRight("删除车友成功!", "list.aspx");
                        } else {
                            PageError("删除车友失败!", "list.aspx");
                        }
                        break;
                    case "lock":
                        if (bll.Lock(Convert.ToInt32(id)) == 1)
                        {
                            PageRight("锁定车友成功!", "list.aspx");
                        }
                        else
                        {
                            PageError("锁定车友失败!", "list.aspx");
                        }
                        break;
                    case "unlock":
                        if (bll.UnLock(Convert.ToInt32(id)) == 1)
                        {
                            PageRight("解锁车友成功!", "list.aspx");
                        }
                        else
                        {
                            PageError("解锁车友失败!", "list.aspx");
                        }
                        break;
                    case "rec":
                        if (bll.Rec(Convert.ToInt32(id)) == 1)
                        {
                            PageRight("推荐车友成功!", "list.aspx");
                        }
                        else
                        {
                            PageError("推荐车友失败!", "list.aspx");
                        }
                        break;
                    case "unrec":
                        if (bll.UnRec(Convert.ToInt32(id)) == 1)
                        {
                            PageRight("取消推荐车友成功!", "list.aspx");
                        }
                        else
                        {
                            PageError("取消推荐车友失败!", "list.aspx");
                        }
                        break;
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) LoadList();
        }

        /// <summary>
        /// 会员数量
        /// </summary>
        /// <param name="ClubID"></param>
        /// <returns></returns>
        protected string getMemberCnt(object ClubID)
        {
            // Convert.ToInt32 accepts the bound value as a boxed number or numeric string, and a
            // null becomes 0.
            return clubuser.Count(Convert.ToInt32(ClubID)).ToString();
        }

        /// <summary>
        /// 发帖数量
        /// </summary>
        /// <param name="ClubID"></param>
        /// <returns></returns>
        protected string getAtcCnt(object ClubID)
        {
            return atc.Count(Convert.ToInt32(ClubID)).ToString();
        }

        /// <summary>
        /// 地区
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected string getAera(object id)
        {
            return dict.GetAreaName(Convert.ToInt32(id));
        }

        /// <summary>
        /// 锁定状态
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string getisLock(object type)
        {
            string str = "<font color=red>锁定</font>";
            // Only a value whose text is "0" shows as normal; any other value, including an empty
            // one, shows the red locked label.
            if (type.ToString() == "0")
                str = "正常";
            return str;
        }

        protected string getisrec(object type)
        {
            string str = "<font color=red>推荐</font>";
            // Same rule as getisLock: "0" shows no, and anything else shows the red recommended
            // label.
            if (type.ToString() == "0")
                str = "否";
            return str;
        }
    }
}
