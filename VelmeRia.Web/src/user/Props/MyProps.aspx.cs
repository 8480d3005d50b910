/*
 * Lists the current user's props and also answers form posts that give or use a prop. On the first
 * GET, BindData fills RptData with a 20-row page from UtilPage.GetPage, filtered by the user's id
 * through the @ID parameter, and adds pager links. UseProps runs on every request and acts only
 * when the form field Type is "Give" or "Use". In those cases it writes a short text reply and
 * ends the response, so such requests never render the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.BLL.User;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.Web.UI.Control;


namespace VelmeRia.Web.user.Props
{
    public partial class MyProps : VelmeRia.Web.UI.Page.UserPage
    {
        VelmeRia.BLL.User.Props pr = new VelmeRia.BLL.User.Props();
        public string gName = string.Empty;
        public string SiteName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                gName = UiConfig.gName;
                SiteName = UiConfig.SiteName;
                BindData();
            }
            // This runs on GET as well; with no posted Type neither branch matches and the page
            // renders normally.
            UseProps();
        }

       
        protected void BindData()
        {
            int RecordCount = 0, PageCount = 0, PageIndex = 0;
            PageIndex = Convert.ToInt32(Request.QueryString["Page"]);
            VelmeRia.Model.SqlConditionInfo condition = new VelmeRia.Model.SqlConditionInfo("@ID", UserID, TypeCode.Int32);         
            DataTable dt = UtilPage.GetPage("MyProps_aspx", PageIndex, 20, out RecordCount, out PageCount,condition);
            int num=  dt.Rows.Count;
            RptData.DataSource = dt;
            RptData.DataBind();
            if (RecordCount > 20)
            {
                DivPage.InnerHtml = PageNavigator.Pagination(PageIndex, PageCount, "MyProps.aspx");
            }
        }
        public void UseProps()
        {
            // A missing or non-numeric form field makes int.Parse throw; the empty catch absorbs
            // it, so no reply text is written and the request goes on to render the page.
            try
            {
                string type = Request.Form["Type"];
                int num = 0;
                if (type == "Give")
                {
                    string restr = Request.Form["UserName"];
                    // A gift needs a target name that is not the current user's own, and userGift
                    // is called only after both checks pass.
                    if ((restr == string.Empty) || (restr == null))
                    {
                        Response.Write("请填写赠送的目标用户姓名!");
                    }
                    else if (restr == UserName)
                    {
                        Response.Write("赠送的目标用户不能是自己!");
                    }
                    else
                    {
                        num = pr.userGift(UserID, Request.Form["UserName"], int.Parse(Request.Form["num"]), int.Parse(Request.Form["PropsID"]));
                        // The result of userGift is mapped to replies: 1 is success and sends "1"
                        // to the client, 2 reports an unknown user name, and anything else reports
                        // a failure.
                        if (num == 1)
                        {
                            Response.Write("1");
                        }
                        else if (num == 2)
                        {
                            Response.Write("此用户名不存在，请重新输入！");
                        }
                        else
                        {
                            Response.Write("赠送失败！");
                        }
                    }
                    Response.End();
                }
                else if (type == "Use")
                {
                    //添加谁使用此道具的信息
                    string restr = Request.Form["UserName"];
                    // With no target name, the prop is used on the current user.
                    if ((restr == string.Empty) || (restr == null))
                    {
                        restr = UserName;
                    }
                    // Only type 0 reaches pr.UseProps; type 1 and any other value set num to 3,
                    // which replies that this prop's use is not yet open.
                    switch (int.Parse(Request.Form["ProPsType"]))
                    {
                        case 0: //普通道具
                            num = pr.UseProps(int.Parse(Request.Form["PropsID"]), restr, UserID, int.Parse(Request.Form["ProPsType"]));
                            break;
                        case 1:
                            num = 3;
                            break;
                        default:
                            num = 3;
                            break;
                    }
                    if (num == 1)
                    {
                        Response.Write("1");
                    }
                    else if (num == 2)
                    {
                        Response.Write("此用户名不存在，请重新输入！");
                    }
                    else if (num == 3)
                    {
                        Response.Write("此道具使用功能暂时没开通！");
                    }
                    else
                    {
                        Response.Write("使用失败！");
                    }
                    Response.End();
                }
            }
            catch 
            {
                 
            }
        }
}
}
