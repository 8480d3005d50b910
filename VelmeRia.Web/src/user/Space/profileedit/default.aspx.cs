/*
 * A user picks a space template here, with the query value r choosing the mode. "get" checks the
 * template's IPoint and GPoint costs against the user's balances, deducts them and saves the
 * template path into the user's /logs/xml/{UserID}.xml file. "mr" deletes that file. Any other
 * value lists templates 48 per page. GetTPATH reads the same file to mark the template in use, so
 * the three modes share that per-user file as state.
 */
namespace VelmeRia.Web.user.Space.profileedit
{
    using VelmeRia.BLL.User;
    using VelmeRia.Common;
    using VelmeRia.Web.UI.Control;
    using VelmeRia.Web.UI.Page;
    using System;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 首页设置
    /// </summary>
    public class _default : UserPage
    {
        /// <summary>
        /// Receives the pager HTML from tlist, but only when there is more than one page of
        /// templates.
        /// </summary>
        protected HtmlGenericControl DivPage;
        protected Repeater RptData;
        protected HtmlGenericControl pagetitle;
        protected void Page_Load(object sender, EventArgs e)
        {
            string str = base.Request.QueryString["r"];
            if (str == "get")
            {
                Space space = new Space();
                // The id value must be present and numeric; a missing id fails on ToString and a
                // non-numeric one fails in the conversion.
                int id = Convert.ToInt32(base.Request.QueryString["id"].ToString());

                var dt = space.GetSpaceTemplate(id);
                if (dt.Read())
                {
                    string isBG = dt["isBG"].ToString();
                    BLL.User.User user = new BLL.User.User();
                    int num3 = Convert.ToInt32(dt["IPoint"].ToString());
                    int num4 = Convert.ToInt32(dt["GPoint"].ToString());
                    // The balance row gives integral, which is compared with IPoint, and inteyb,
                    // which is compared with GPoint. Either shortfall sends the user back with r=e
                    // and a type naming the short balance.
                    var dt2 = user.GetUserPoint(base.UserID);
                    if (dt2.Read())
                    {
                        if (num3 > Convert.ToInt32(dt2["integral"].ToString()))
                        {
                            // Response.Redirect ends the request by throwing, so the point and
                            // template readers are closed before redirecting or they would stay open.
                            dt2.Close();
                            dt.Close();
                            base.Response.Redirect("setSpacebg.aspx?r=e&type=ipoint&id=" + id + "&isBG=" + isBG + "");
                        }

                        if (num4 > Convert.ToInt32(dt2["inteyb"].ToString()))
                        {
                            dt2.Close();
                            dt.Close();
                            base.Response.Redirect("setSpacebg.aspx?r=e&type=gpoint&id=" + id + "&isBG=" + isBG + "");
                        }
                    }

                    dt2.Close();
                    if ((num4 != 0) || (num3 != 0))
                    {
                        if (num3 != 0)
                        {
                            // The third argument is 0 for the IPoint deduction and 1 for the
                            // GPoint one.
                            user.updateinte(base.UserID, num3, 0, 1, "选择空间模板");
                        }

                        if (num4 != 0)
                        {
                            user.updateinte(base.UserID, num4, 1, 1, "选择空间模板");
                        }
                    }

                    // Flag 0 with a value stores the template's TPath under stylename, and the
                    // next call empties backimg.
                    Public.getXML("/logs/xml/" + base.UserID + ".xml", "stylename", dt["TPath"].ToString(), 0);
                    Public.getXML("/logs/xml/" + base.UserID + ".xml", "backimg", "", 0);
                    dt.Close();
                    base.Response.Redirect("setSpacebg.aspx?id=" + id + "&isBG=" + isBG + "");
                }

                // Reached only when no template row matched id, since every successful path above
                // ends in a redirect.
                dt.Close();
            }
            else if (str == "mr")
            {
                this.getTemplete();
            }
            else
            {
                this.tlist();
            }
        }

        public string GetTPATH(object id, object tpath, object ipoint, object gpoint)
        {
            string str = string.Empty;
            string oldvalue = Public.getXML("/logs/xml/" + base.UserID + ".xml", "stylename", "", 1);
            // Compares against the stored stylename. The template already in use gets a label, and
            // every other template gets a link passing id and both costs to userTemplate.
            if (tpath.ToString() != oldvalue)
            {
                str = str + "<a href=\"javascript://\" onclick=\"javascript:userTemplate('" + id + "','" + ipoint + "','" + gpoint + "')\">使用</a>";
            }
            else
            {
                str = str + "<label class=\"reshow\">使用中</label>";
            }

            return str;
        }

        protected string GetReview(object pic)
        {
            // Every ".jpg" in the value is replaced, so "t1.jpg" becomes "t1_b.jpg".
            return pic.ToString().Replace(".jpg", "_b.jpg");
        }

        protected void tlist()
        {
            Space space = new Space();
            int recordcount = 0;
            int pagecount = 0;
            int no = 0;
            int pageSize = 0x30;
            // A missing Page value converts to 0.
            no = Convert.ToInt32(base.Request.QueryString["Page"]);
            DataTable dataSource = null;
            dataSource = space.GetSpaceTemplateList(no, pageSize, out recordcount, out pagecount, null);
            if (dataSource != null)
            {
                RptData.DataSource = dataSource;
                RptData.DataBind();
            }

            // With 48 records no pager is shown, while 49 records give a pager.
            if (recordcount > pageSize)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(no, pagecount, "default.aspx");
            }
        }

        public void getTemplete()
        {
            // This maps the same path that the "get" mode and GetTPATH use, so deleting it removes
            // the stored stylename.
            string path = System.Web.HttpContext.Current.Server.MapPath("/logs/xml/" + base.UserID + ".xml");
            Public.DelFile(path);
        }
    }
}
