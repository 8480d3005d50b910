/*
 * Loads a member's basic profile for a space page. On first load, the id in query value r selects
 * whose data is read; when r is absent or blank, the current UserID is used. AddFriend looks up
 * the relation only when viewing someone else, and getUserFriend then fills the public name, head
 * image, province and album link fields from the first data row. On postback nothing is reloaded,
 * so those fields keep their defaults.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.Web.UI.Page;

namespace VelmeRia.Web.user.Space
{
    public partial class Spacefriend : UserPage
    {
        BLL.User.User us = new BLL.User.User();
        BLL.User.Friend frd = new BLL.User.Friend();
        BLL.User.Space sp = new BLL.User.Space();

        public string userName = "";
        public string Photo = "";
        public int IsFriend = 0;
        public string photosmall = "";
        public string Province = "";
        public string Strhref = "";
        public int myid = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (Request.QueryString["r"] != null &&
                    Request.QueryString["r"].Trim() != string.Empty)
                    myid = int.Parse(Request.QueryString["r"]);
                else
                    myid = UserID;
                AddFriend();
                getUserFriend();
            }
        }
        protected void AddFriend()
        {
            if (UserID != myid)
            {
                IsFriend = frd.GetRelation(UserID, myid);
            }
        }


        public void getUserFriend()
        {
            DataTable dt = sp.getUserInfo(myid,0);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    userName = dt.Rows[0]["UserName"].ToString();
                    // The same photo value is requested at size 2 for Photo and at size 1 for
                    // photosmall, each keyed by the row's UserID.
                    Photo = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(),
                                            2, int.Parse(dt.Rows[0]["UserID"].ToString()));
                    photosmall = GetSmallHeadPic(dt.Rows[0]["Photo"].ToString(),
                                                 1, int.Parse(dt.Rows[0]["UserID"].ToString()));
                    Strhref = "/User/Album/headAlbum.aspx?r[0]=" + myid + "&r[1]=0";
                    // Province is wrapped in parentheses only when the row holds a non-empty
                    // value; otherwise it stays empty.
                    if (dt.Rows[0]["Province"].ToString()!="")
                    {
                        Province = "(" + dt.Rows[0]["Province"].ToString() + ")";
                    }
                }
            }
        }
    }
}
