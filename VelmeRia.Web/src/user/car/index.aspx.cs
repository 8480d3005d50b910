/*
 * Builds the car section's user landing page. On first load it turns the area dictionary into
 * province option markup and a JavaScript array-literal list of cities, then on every request
 * fills six repeaters with recommended clubs, recent photos, recent topics, the user's clubs, new
 * clubs and today's top blogs. The protected helper methods take loosely typed values so the page
 * markup's binding expressions can format each repeater row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.Web.UI.Page;
using VelmeRia.Model;
using VelmeRia.BLL.User;
using VelmeRia.Common;

namespace VelmeRia.Web.user.car
{
    public class index : UserPage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl pagetitle;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater reclub;
        protected System.Web.UI.WebControls.Repeater newphotos;
        protected System.Web.UI.WebControls.Repeater newLOG;
        protected System.Web.UI.WebControls.Repeater myClub;
        protected System.Web.UI.WebControls.Repeater newClub;
        protected System.Web.UI.WebControls.Repeater newAtc;
        /// <summary>
        /// Both strings start empty on each request and are only filled when the request is not a
        /// postback.
        /// </summary>
        protected string province = string.Empty;
        protected string cityarray = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Dict dict = new Dict();
                IList<DictAreaInfo> list = dict.GetArea();
                foreach (DictAreaInfo area in list)
                {
                    // Areas with ParentID 0 become province options; every other area is added as
                    // a city entry keyed by its parent.
                    if (area.ParentID.Equals(0))
                    {
                        province += "<option value=\"" + area.ID + "\">" + area.Name + "</option>";
                    }
                    else
                    {
                        // The comma goes only between entries, so two cities give "new
                        // Array('1','5','A'),new Array('1','6','B')".
                        if (!cityarray.Equals(string.Empty))
                            cityarray += ",";
                        cityarray += "new Array('" + area.ParentID + "','" + area.ID + "','" + area.Name + "')";
                    }
                }
                // Page.DataBind runs before the repeaters have data sources, so the area strings
                // are bound here. Each set method below binds its own repeater afterwards, and
                // those calls also run on postbacks.
                DataBind();
            }
            //设置新照片                                                                                                                                
            setNewAlbum();
            //设置最新话题
            setNewAtc();
            //设置我加入的俱乐部
            setMyClub();
            //设置最新俱乐部                                                                                                                              
            setNewClub();
            //设置当天热门博客                                                                                                                               
            setNewLog();
            //设置推荐的俱乐部
            setRecClub();
        }
        /// <summary>
        /// 设置推荐的会所
        /// </summary>
        protected void setRecClub()
        {
            CarClub cc = new CarClub();
            List<CarClubInfo> li = cc.RecommendClubList();
            DataTable dt = new DataTable();
            dt.Columns.Add("pic", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("link", typeof(string));
            dt.Columns.Add("desc", typeof(string));
            for (int i = 0; i < li.Count; i++)
            {
                // Stops after four rows, so seven recommended clubs still yield only indices 0 to
                // 3.
                if (i == 4)
                {
                    break;
                }
                CarClubInfo cci = li[i];
                DataRow dr = dt.NewRow();
                // The picture is fetched with a separate call for each club row.
                dr["pic"] = cc.GetClubPic(cci.id);
                dr["name"] = cci.clubName;
                dr["link"] = "clubinfo.aspx?id=" + cci.id;
                dr["desc"] = cci.clubDesc;
                dt.Rows.Add(dr);
            }
            reclub.DataSource = dt;
            reclub.DataBind();
        }
        //设置最近的相片
        protected void setNewAlbum()
        {
            CarClub cc = new CarClub();
            List<PhotoInfo> li = cc.NewPhotos(8);
            newphotos.DataSource = li;
            newphotos.DataBind();
        }
        //如果名称为空，则显示无名称
        protected string filterName(object name)
        {
            // Convert.ToString turns null into an empty string, so both null and "" get the
            // placeholder text.
            string name1 = Convert.ToString(name);
            if (string.IsNullOrEmpty(name1))
            {
                return "没有名称";
            }
            return name1;
        }
        //设置最热的博客
        protected void setNewLog()
        {
            CarATCCal cac = new CarATCCal();
            // The daily ranking comes back as one comma-separated string of blog IDs.
            string topDayBlog = cac.GetCalBlog(0); //获取当天排行
            string[] log = topDayBlog.Split(',');
            // This sorts the IDs as strings, not numbers, then reverses them. For example,
            // "3,10,9" sorts to 10, 3, 9 and reverses to 9, 3, 10.
            Array.Sort<string>(log);
            Array.Reverse(log);
            List<BlogInfo> li = new List<BlogInfo>();
            for (int i = 0; i < log.Length; i++)
            {
                // At most 30 entries are tried. Entries that fail to load still count toward the
                // 30.
                if (i == 30)
                {
                    break;
                }
                // A parse failure or an exception from GetBlog skips that entry. An empty ranking
                // string splits into one empty item, which fails to parse and leaves the list
                // empty.
                try
                {
                    int j = int.Parse(log[i]);
                    Blog blog = new Blog();
                    BlogInfo bi = blog.GetBlog(j, false);
                    li.Add(bi);
                }
                catch
                {
                }
            }
            newLOG.DataSource = li;
            newLOG.DataBind();
        }
        //获取用户的用户地区
        protected string getarea(object userid)
        {
            User user = new User();
            // The bound user ID is converted to int, the user's city ID is looked up, and that ID
            // is then mapped to its area name.
            int city = user.GetUserCity(Convert.ToInt32(userid));
            Dict dict = new Dict();
            return dict.GetAreaName(city);
        }
        //用用户ID获取用户信息
        protected UserInfo getUserInfo(object userid)
        {
            User user = new User();
            UserInfo ui = user.GetUserInfo(Convert.ToInt32(userid));
            return ui;
        }
        //博客内容剪切
        protected string fixBlogContent(object content)
        {
            string contenta = Convert.ToString(content);
            string textstr = string.Empty;
            string imgUrl = string.Empty;
            // splitImgAndText fills both ref values, but only the text part is used here.
            Input.splitImgAndText(contenta, ref imgUrl, ref textstr);
            // Text over 50 characters is cut to 47 plus "...", so 60 characters become 50. Text of
            // exactly 50 characters is returned unchanged.
            if (textstr.Length > 50)
            {
                return textstr.Substring(0, 47) + "...";
            }
            return textstr;
        }
        //评论数处理
        protected string blogCommentsCount(object comments)
        {
            // Convert.ToInt32 of null gives 0, so a missing count shows the no-comments text. A
            // count of 3 gives "3条评论".
            int a = Convert.ToInt32(comments);
            if (a == 0)
            {
                return "没有评论";
            }
            else
            {
                return a + "条评论";
            }
        }
        //设置最近的话题
        protected void setNewAtc()
        {
            CarATC cac = new CarATC();
            List<CarATCInfo> li = cac.NewAtc(5);
            newAtc.DataSource = li;
            newAtc.DataBind();
        }
        //设置最近的俱乐部
        protected void setNewClub()
        {
            CarClub cc = new CarClub();
            List<CarClubInfo> li = cc.NewClub(10);
            newClub.DataSource = li;
            newClub.DataBind();
        }
        //设置用户加入的俱乐部
        protected void setMyClub()
        {
            CarClub cc = new CarClub();
            // UserID comes from the UserPage base class, and 10 is passed through to MyClub
            // together with it.
            List<CarClubInfo> li = cc.MyClub(UserID, 10);
            myClub.DataSource = li;
            myClub.DataBind();
        }
    }
}
