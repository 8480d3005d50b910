/*
 * Admin list of space templates with lock, unlock and delete actions. A non-empty r query value is
 * treated as an action: Page_Load passes the id and a status code to UpdateSpaceTemplateLockStatc,
 * then redirects back to the same page number. Without r, tlist binds one 20-row page of
 * templates. GetLockStatic renders each row's status as a link that toggles the lock, plus the
 * count of users of that template.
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
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Common;
using VelmeRia.Web.UI.Control;

namespace VelmeRia.Web.manage.System
{
    public class space : VelmeRia.Web.UI.Page.ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater RptData;
        protected HtmlGenericControl DivPage;

        Space sp = new Space();
        protected void Page_Load(object sender, EventArgs e)
        {
            string act = Request.QueryString["r"];
            if(act!=string.Empty&&act!=null){
                // Convert.ToInt32 turns a missing id into 0.
                int sid = Convert.ToInt32(Request.QueryString["id"]);
                string pages = "1";
                if(Request.QueryString["page"]!=string.Empty&&Request.QueryString["page"]!=null){
                    pages = Request.QueryString["page"];
                }
                // islock sends 1, unlock 0 and del 2 to the same update call; an r value matching
                // none of them neither redirects nor lists.
                if (act == "islock")
                {
                    sp.UpdateSpaceTemplateLockStatc(sid, 1);
                    Response.Redirect("space.aspx?page="+pages+"");
                }
                if (act == "unlock")
                {
                    sp.UpdateSpaceTemplateLockStatc(sid, 0);
                    Response.Redirect("space.aspx?page="+pages+"");
                }
                if (act == "del")
                {
                    sp.UpdateSpaceTemplateLockStatc(sid, 2);
                    Response.Redirect("space.aspx?page="+pages+"");
                }
            }
            else
            {
                tlist();
            }
        }

        /// <summary>
        /// 列表
        /// </summary>
        protected void tlist()
        {
            int beginIndex = 0, endIndex = 0;

            int pagenumber = 0;

            int pagesize = 20;

            // A missing Page parameter converts to 0 and is passed to GetSpaceTemplateList1
            // unchanged.
            pagenumber = Convert.ToInt32(Request.QueryString["Page"]);

            DataTable datalist = null;

            datalist = sp.GetSpaceTemplateList1(pagenumber, pagesize, out beginIndex, out endIndex);

            if (datalist != null&&datalist.Rows.Count>0)
            {
                RptData.DataSource = datalist;
                RptData.DataBind();
            }

            // beginIndex holds the record count, so the navigator shows past one page.
            if (beginIndex > pagesize)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(pagenumber, endIndex, "space.aspx");
            }
        }

        /// <summary>
        /// 获取锁定状态
        /// </summary>
        /// <param name="sid"></param>
        /// <returns></returns>
        protected string GetLockStatic(object sid)
        {
            string tips = string.Empty;
            // Runs one reader query per call; the reader is closed before returning whether or not
            // a row was found, and no row yields an empty string.
            IDataReader dr = sp.GetSpaceTemplate(Convert.ToInt32(sid.ToString()));
            if (dr.Read())
            {
                // Any isLock value other than "1" counts as unlocked and the link offers r=islock.
                // A value of "1" shows the red locked label with an r=unlock link.
                if (dr["isLock"].ToString() != "1")
                {
                    tips = tips + "<a href=\"space.aspx?r=islock&id=" + sid + "\" title=\"点击锁定\">正常</a>";
                }
                else
                {
                    tips = tips + "<a href=\"space.aspx?r=unlock&id=" + sid + "\" title=\"点击解锁\"><q style=\"color:red;\">锁定</q></a>";
                }
                tips = tips + "<span>" + dr["UserNumber"] + "人使用</span>";
            }
            dr.Close();
            return tips;
        }
    }
}
