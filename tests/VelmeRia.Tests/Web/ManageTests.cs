/*
 * Tests of the /manage back office, each run with a new administrator. Admin() inserts an NT_Admin
 * row over a direct SqlConnection and builds the SnsAdminToken cookie from keys in web.config.
 * Most tests mix page requests with direct SQL, both to seed rows and to look up the ids the pages
 * need. Uid makes names unique per call from the time of day and a shared counter, so tests do not
 * collide on names. Tests that change settings save the config file's text first and restore it,
 * and post the old values back, in finally blocks.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using VelmeRia.Common;
using Xunit;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Back office (/manage) jobs, run as an administrator made through the SQL Server stand-in.
    /// The login captcha can't be read, so the admin cookie is built as ManagePage.SetCookie builds it.
    /// </summary>
    public class ManageTests
    {
        /// <summary>
        /// Repository root from Site. The site's files, web.config and config folder are read and
        /// written under WebRoot.
        /// </summary>
        static readonly string Root = Site.Root;
        static readonly string WebRoot = Path.Combine(Root, "VelmeRia.Web", "src");
        /// <summary>
        /// Shared by all tests; Interlocked.Increment keeps Uid values apart within the same
        /// millisecond.
        /// </summary>
        static int counter;

        static string Uid(string prefix)
        {
            // For example, with prefix "adm" at 14:03:05.123 and the counter at 7, the result is
            // "adm1403051237".
            return prefix + DateTime.Now.ToString("HHmmssfff") + Interlocked.Increment(ref counter);
        }

        static object Sql(string sql, params object[] nameValues)
        {
            // Runs a statement against the velmeria database.
            return SqlIn("velmeria", sql, nameValues);
        }

        /// <summary>
        /// One statement through the SQL Server stand-in; returns the first column of the first row (or null).
        /// </summary>
        static object SqlIn(string db, string sql, params object[] nameValues)
        {
            // Each call opens and disposes its own connection, so no state is kept between
            // statements.
            using (var cn = new SqlConnection("Data Source=127.0.0.1,14330;Initial Catalog=" + db + ";User ID=sa;Password=x"))
            using (var cmd = new SqlCommand(sql, cn))
            {
                // nameValues alternates parameter name and value. An odd count throws
                // IndexOutOfRangeException when the last name has no value.
                for (int i = 0; i < nameValues.Length; i += 2) cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                cn.Open();
                // ExecuteScalar returns null for inserts and for queries with no rows, which is
                // why callers can use the result directly or wrap it in Convert.
                return cmd.ExecuteScalar();
            }
        }

        static int UserId(Browser m)
        {
            // Convert.ToInt32 turns a null result into 0, so an unknown email gives user id 0.
            return Convert.ToInt32(Sql("select UserID from NT_User where Email=@e", "@e", m.Email));
        }

        /// <summary>
        /// A new administrator row, and a browser holding its SnsAdminToken cookie (DES(id|md5|ip), keys from web.config).
        /// </summary>
        static Browser Admin(string password = "mgpw")
        {
            string name = Uid("adm");
            // The hash written to the row is also put into the cookie, and the two must match for
            // the cookie to be accepted.
            string md5 = Input.MD5(password, false);
            // State 0 is the value that leaves the admin able to use the back office. adminList's
            // Recommended action later changes it.
            Sql("insert into NT_Admin (LoginName,TrueName,Password,State,LoginTimes) values (@n,@n,@p,0,0)", "@n", name, "@p", md5);
            // The id is looked up by the unique Uid login name.
            int id = Convert.ToInt32(Sql("select AdminID from NT_Admin where LoginName=@n", "@n", name));
            var b = new Browser { Name = name, Password = password };
            SetAdminCookie(b, id, md5);
            return b;
        }

        static void SetAdminCookie(Browser b, int id, string md5)
        {
            // Collects the key and value of every add element in web.config that has a key
            // attribute. ToDictionary throws if a key appears twice.
            var app = XDocument.Load(Path.Combine(WebRoot, "web.config")).Descendants("add")
                .Where(e => e.Attribute("key") != null).ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            string sep = app["UserSeparator"];
            string token = DES.Encrypt(id + sep + md5 + sep + "127.0.0.1", app["UserKey"], app["UserIV"]);
            // The cookie value holds token= plus a name part, and its path is "/" so that every
            // /manage page receives it.
            b.Cookies.Add(new Uri(Site.BaseUrl), new Cookie("SnsAdminToken", "token=" + token + "&name=x", "/"));
        }

        static bool ToLogin(string page)
        {
            // A manage page that refuses a request answers with a script that sends the top window
            // to /Login.aspx, so the test looks for that text.
            return page.Contains("top.location.href='/Login.aspx'");
        }

        // smallest JPEG (1x1)
        static readonly byte[] Jpeg = Convert.FromBase64String("/9j/4AAQSkZJRgABAQEASABIAAD/2wBDAP//////////////////////////////////////////////////////////////////////////////////////wgALCAABAAEBAREA/8QAFBABAAAAAAAAAAAAAAAAAAAAAP/aAAgBAQABPxA=");

        [Fact]
        public void LoginRefusesWrongCaptchaManageNeedsCookieAndPasswordChanges()
        {
            var guest = new Browser();
            // Requesting the captcha image first makes the login post come from a session that has
            // a code issued.
            guest.Get("/image.aspx");
            // IBtnLogin.x and .y stand for a click on an image button. With a wrong code, login is
            // refused before the name and password are checked.
            Assert.Contains("验证码输入错误", guest.PostBack("/Login.aspx", "TxtName", "x", "TxtPass", "y", "TxtVerify", "wrong", "IBtnLogin.x", "1", "IBtnLogin.y", "1"));
            Assert.True(ToLogin(guest.Get("/manage/user/UserList.aspx")));

            Browser a = Admin("oldpw1");
            Assert.Contains("欢迎进入后台管理", a.Get("/manage/main.aspx"));
            Assert.Contains("旧密码错误", a.PostBack("/manage/admin/modifypwd.aspx", "TxtOldPass", "nope11", "TxtPassword", "newpw1", "TxtConfirm", "newpw1", "BtnSave", "保存"));
            Assert.Contains("密码修改成功", a.PostBack("/manage/admin/modifypwd.aspx", "TxtOldPass", "oldpw1", "TxtPassword", "newpw1", "TxtConfirm", "newpw1", "BtnSave", "保存"));
            // After the change, the cookie still carries the old password's hash and is refused,
            // so the token is checked against the stored password.
            Assert.True(ToLogin(a.Get("/manage/main.aspx")));
        }

        [Fact]
        public void AdminAddsRefusesDuplicateAndLocksAdministrator()
        {
            Browser a = Admin();
            string name = Uid("adn");
            Assert.Contains("操作成功", a.PostBack("/manage/admin/adminEdit.aspx?Type=add", "txtloginName", name, "txtTrueName", "T", "txtPwd", "pw123", "Button1", "保存"));
            // Adding the same login name a second time fails.
            Assert.Contains("操作失败", a.PostBack("/manage/admin/adminEdit.aspx?Type=add", "txtloginName", name, "txtTrueName", "T", "txtPwd", "pw123", "Button1", "保存"));
            int id = Convert.ToInt32(Sql("select AdminID from NT_Admin where LoginName=@n", "@n", name));
            Assert.Contains("value=\"" + name + "\"", a.Get("/manage/admin/adminEdit.aspx?Type=edit&r=" + id));
            string found = a.PostBack("/manage/admin/adminList.aspx", "Key", name, "Button1", "查询");
            // The search shows the new admin but not the searching admin, so the list is filtered
            // by Key.
            Assert.True(found.Contains("<td>" + name + "</td>") && !found.Contains("<td>" + a.Name + "</td>"));
            var other = new Browser();
            // A cookie built for the new admin with the hash of its password.
            SetAdminCookie(other, id, Input.MD5("pw123", false));
            Assert.False(ToLogin(other.Get("/manage/main.aspx")));
            // Recommended with flag=1 is the action that locks the admin; the same cookie is
            // refused afterwards.
            a.Get("/manage/admin/adminList.aspx?Type=Recommended&flag=1&id=" + id);
            Assert.True(ToLogin(other.Get("/manage/main.aspx")));
        }

        [Fact]
        public void LockedMemberCannotLogIn()
        {
            Browser a = Admin(), m = Site.NewMember("lk");
            int id = UserId(m);
            // Without the r parameter, the edit page reports a parameter error.
            Assert.Contains("参数传递错误", a.Get("/manage/user/UserEdit.aspx"));
            // radState 1 sets the member's state to locked, which the list shows as "锁定".
            Assert.Contains("修改会员信息成功", a.PostBack("/manage/user/UserEdit.aspx?r=" + id, "txtName", m.Name, "txtEmail", m.Email, "txtPwd", "",
                "DrpProvince", "1", "DrpCity", "7", "radState", "1", "Button1", "保存"));
            var again = new Browser { Email = m.Email };
            again.Login(m.Password);
            Assert.Contains("ErrorPage.aspx", again.Url.ToString());   // 帐号已经被系统锁定 (the redirect carries the message)
            // No SnsUserToken cookie is set when a locked member tries to log in.
            Assert.Null(again.Cookies.GetCookies(new Uri(Site.BaseUrl))["SnsUserToken"]);
            Assert.Contains("<td>锁定</td>", a.PostBack("/manage/user/UserList.aspx", "Key", m.Name, "Button1", "查询"));
            Assert.DoesNotContain("value=\"" + m.Name + "\"", Admin().Get("/manage/user/UserList.aspx"));   // 另一位管理员不沿用这次查询
        }

        [Fact]
        public void AdminEditsMemberProfilePrivacyAndInterests()
        {
            Browser a = Admin(), m = Site.NewMember("pf");
            // r is "?r=" plus the id; r.Substring(3) strips "?r=" to send the bare id in
            // txtUserID.
            string r = "?r=" + UserId(m);
            a.PostBack("/manage/user/UserBase.aspx" + r, "txtUserID", r.Substring(3), "gender", "0", "txtBrith", "1990-05-06", "birthPrivacy", "1", "zodiac", "3",
                "selVocation", "2", "homeprovince", "2", "SelCity", "10", "txtMSN", "", "txtGTalk", "", "txtQQ", "778899", "txtSkype", "", "txtMobile", "",
                "txtTel", "", "txtAddress", "", "txtHttp", "", "Button1", "保存");
            string profile = a.Get("/manage/user/UserBase.aspx" + r);
            Assert.Contains("value=\"778899\"", profile);
            // The check is limited to the one select element, with Singleline so that . also spans
            // line breaks, so the selected value must belong to that list.
            Assert.Contains("selected=\"selected\" value=\"3\"", Regex.Match(profile, "id=\"zodiac\">(.*?)</select>", RegexOptions.Singleline).Value);
            Assert.Contains("selected=\"selected\" value=\"10\"", Regex.Match(profile, "id=\"SelCity\">(.*?)</select>", RegexOptions.Singleline).Value);
            a.PostBack("/manage/user/UserBasicPrivacy.aspx" + r, "txtUserID", r.Substring(3), "selMobile", "0", "selEmail", "0", "selMSN", "0", "selGTalk", "1",
                "selQQ", "0", "selSkype", "3", "selTel", "0", "selAddress", "0", "selHttp", "0", "Button1", "保存");
            string privacy = a.Get("/manage/user/UserBasicPrivacy.aspx" + r);
            Assert.Contains("selected=\"selected\" value=\"1\"", Regex.Match(privacy, "id=\"selGTalk\">(.*?)</select>", RegexOptions.Singleline).Value);
            Assert.Contains("selected=\"selected\" value=\"3\"", Regex.Match(privacy, "id=\"selSkype\">(.*?)</select>", RegexOptions.Singleline).Value);
            a.PostBack("/manage/user/UserFav.aspx" + r, "txtUserID", r.Substring(3), "Favourite", "mg读书", "FavMusics", "", "FavMovies", "", "FavCartoons", "",
                "FavGames", "", "FavSports", "", "FavBooks", "", "FavAdages", "", "AppreciateMen", "", "Presetation", "", "Button1", "保存");
            Assert.Contains("mg读书", a.Get("/manage/user/UserFav.aspx" + r));
        }

        [Fact]
        public void AdminAddsEditsEducationAndCareer()
        {
            Browser a = Admin(), m = Site.NewMember("ed");
            int id = UserId(m);
            // Education and career records are added with GET query parameters rather than a form
            // post.
            Assert.Contains("添加会员教育信息成功", a.Get("/manage/user/EducationAdd.aspx?Type=Add&r=" + id + "&DegreeID=3&SchoolID=1&AcademyID=8&MatriculationYear=2001"));
            Assert.Contains("北京大学", a.Get("/manage/user/EducationList.aspx?r=" + id));
            Assert.Contains(",经济学院|", a.Post("/user/Space/EducationInfo.aspx", "Type", "Shool", "ShoolID", "1"));   // 院系列表, 无会员登录
            // The school's AreaID is read from the dictionary table, so the check does not rely on
            // a fixed area number.
            Assert.Contains("北京大学", a.Post("/user/Space/ChooseShool.aspx", "Type", "Shool", "AreaID", Sql("select AreaID from NT_Dict_School where ID=1").ToString(), "DegreeID", "3"));
            string company = Uid("co");
            Assert.Contains("添加会员工作信息成功", a.Get("/manage/user/CareerAdd.aspx?Type=Add&r=" + id + "&companyName=" + company + "&FromYear=2003&FromMonth=4&ToYear=2005&ToMonth=6&CheckValue=0&companyDesc=d"));
            int cid = Convert.ToInt32(Sql("select ID from NT_UserCareer where Company=@c", "@c", company));
            Assert.Contains("修改会员工作信息成功", a.Get("/manage/user/CareerEdit.aspx?Type=Edit&r=" + id + "&ID=" + cid + "&companyName=" + company + "X&FromYear=2003&FromMonth=4&ToYear=2005&ToMonth=6&CheckValue=1&companyDesc=d"));
            // An edit with ID=0 matches no record and reports failure.
            Assert.Contains("修改会员工作信息失败", a.Get("/manage/user/CareerEdit.aspx?Type=Edit&r=" + id + "&ID=0&companyName=x&FromYear=2003&FromMonth=4&ToYear=2005&ToMonth=6&CheckValue=1&companyDesc=d"));
            Assert.Contains(company + "X", a.Get("/manage/user/CareerList.aspx?r=" + id));
        }

        [Fact]
        public void AdminLocksBlog()
        {
            Browser a = Admin(), m = Site.NewMember("bl");
            string title = Uid("bt");
            m.PostBack("/user/blog/edit.aspx", "TxtTitle", title, "TxtContent", "hello", "DdlPrvcy", "0", "BtnSave", "发布");
            int id = Convert.ToInt32(Sql("select ID from NT_Blog where Title=@t", "@t", title));
            // A non-numeric id is answered with "0"; a real blog id is answered with "1".
            Assert.Equal("0", a.Post("/manage/blog/blogAjax.aspx", "Option", "Lock", "id", "x"));
            Assert.Equal("1", a.Post("/manage/blog/blogAjax.aspx", "Option", "Lock", "id", id.ToString()));
            // (.|\n)*? spans lines lazily, so the match reaches the first red lock marker after
            // the title.
            Assert.Matches(title + "</td>(.|\\n)*?<font color=\"red\">锁定", a.Get("/manage/blog/List.aspx?Condtion=2&Key=" + title));
        }

        [Fact]
        public void AdminRecommendsAndLocksMiniBlog()
        {
            Browser a = Admin(), m = Site.NewMember("mb");
            string text = Uid("mini");
            // The microblog row is inserted directly, unlocked and not recommended.
            Sql("insert into NT_MiniBlog (UserID,Content,mType,PostIP,IsLock,isRec,Comments) values (@u,@c,'',N'127.0.0.1',0,0,0)", "@u", UserId(m), "@c", text);
            int id = Convert.ToInt32(Sql("select ID from NT_MiniBlog where Content=@c", "@c", text));
            // Listing with isRec=1 and the id is the request that recommends the post, which then
            // shows on the anonymous home page.
            Assert.Contains(text, a.Get("/manage/miniblog/List.aspx?isRec=1&ID=" + id));
            Assert.Contains(text, new Browser().Get("/user/index.aspx"));
            a.Post("/manage/miniblog/miniBlogAjax.aspx", "Option", "Lock", "id", id.ToString());
            // Once locked, the post no longer shows to anonymous visitors.
            Assert.DoesNotContain(text, new Browser().Get("/user/index.aspx"));
        }

        [Fact]
        public void AdminLocksPhotoAndDeletesAlbum()
        {
            Browser a = Admin(), m = Site.NewMember("al");
            string title = Uid("alb");
            Sql("insert into NT_Album (UserID,Title,Description,ImagesCount,Privacy,GroupID) values (@u,@t,'',1,0,0)", "@u", UserId(m), "@t", title);
            int album = Convert.ToInt32(Sql("select AlbumID from NT_Album where Title=@t", "@t", title));
            // FilePath names no real file; the list only needs the database row.
            Sql("insert into NT_Photo (AlbumID,Description,FilePath,FileSize,UploadUser,PostIP) values (@a,@t,'none.jpg',10,@u,'127.0.0.1')", "@a", album, "@t", title, "@u", UserId(m));
            int photo = Convert.ToInt32(Sql("select PhotoID from NT_Photo where AlbumID=@a", "@a", album));
            // Pressing lock with no box ticked just returns the list, which still contains the
            // albumchkedid checkboxes.
            Assert.Contains("albumchkedid", a.PostBack("/manage/Album/PhotoList.aspx", "lockPhoto", "锁定选中照片"));   // 没有勾选: 列表照常
            a.PostBack("/manage/Album/PhotoList.aspx", "albumchkedid", photo.ToString(), "lockPhoto", "锁定选中照片");
            // The row for the title must end with a "否" cell followed by a "是" cell.
            Assert.Matches(title + "</td>(.|\\n)*?<td>否</td>\\s*<td>是</td>", a.Get("/manage/Album/PhotoList.aspx?key=" + title));
            a.PostBack("/manage/Album/AlbumList.aspx", "albumchkedid", album.ToString(), "delAlbum", "删除选中相册");
            Assert.DoesNotContain("<td>" + title + "</td>", a.Get("/manage/Album/AlbumList.aspx?key=" + title));
        }

        [Fact]
        public void AdminRenamesAndDeletesUploadedFile()
        {
            Browser a = Admin();
            string dir = Path.Combine(WebRoot, "uploadImage"), name = Uid("f") + ".txt";
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), "x");
            Assert.Contains(">" + name + "</a>", a.Get("/manage/Album/FileManage.aspx"));
            // Rename is a GET taking the full escaped path and the new bare name; the list then
            // links the new name.
            Assert.Contains(">r" + name + "</a>", a.Get("/manage/Album/FileManage.aspx?action=rename&type=file&name=" + Uri.EscapeDataString(Path.Combine(dir, name)) + "&newname=r" + name));
            Assert.True(File.Exists(Path.Combine(dir, "r" + name)));
            // Each selected entry is posted as path|file.
            a.PostBack("/manage/Album/FileManage.aspx", "Files", Path.Combine(dir, "r" + name) + "|file", "delFile", "删除选中");
            Assert.False(File.Exists(Path.Combine(dir, "r" + name)));
            // 名字带单引号的文件: 重命名的脚本参数照样成立
            string quoted = Uid("f") + "'s.txt";
            File.WriteAllText(Path.Combine(dir, quoted), "x");
            // 没勾选就按删除: 回到列表
            Assert.Contains("','file','" + quoted.Replace("'", "\\u0027") + "')", a.PostBack("/manage/Album/FileManage.aspx", "delFile", "删除选中"));
            // Removes the file with the quoted name, which the test itself created.
            File.Delete(Path.Combine(dir, quoted));
        }

        [Fact]
        public void AdminSetsGroupTypeAndDeletesGroup()
        {
            Browser a = Admin(), m = Site.NewMember("gr");
            string name = Uid("G");
            Sql("insert into NT_UserGroup (GroupName,UserID,Members,Portrait,Publicity,State,PostIP) values (@n,@u,1,'/images/grouppic.jpg',0,0,'127.0.0.1')", "@n", name, "@u", UserId(m));
            int id = Convert.ToInt32(Sql("select GroupID from NT_UserGroup where GroupName=@n", "@n", name));
            // The group starts with type 1. updatetype answers "1", and the list then shows the
            // title for type 3.
            Sql("insert into NT_GroupType (GroupID,Type) values (@g,1)", "@g", id);
            Assert.Equal("1", a.Get("/manage/group/list.aspx?action=updatetype&GroupID=" + id + "&type=3"));
            Assert.Contains("title=\"同学校友\"", a.PostBack("/manage/group/list.aspx", "Key", name, "Button1", "搜索"));
            Assert.Contains("删除群组成功", a.Get("/manage/group/list.aspx?action=del&id=" + id));
            Assert.DoesNotContain(name, a.Get("/manage/group/list.aspx"));
        }

        [Fact]
        public void AdminLocksRecommendsAndDeletesCarClub()
        {
            Browser a = Admin(), m = Site.NewMember("cc");
            string name = Uid("club");
            Sql("insert into NT_CarClub (GroupID,UserID,clubName,clubDesc,clubAnnounce,Province,City) values (0,@u,@n,'d','a',1,7)", "@u", UserId(m), "@n", name);
            int id = Convert.ToInt32(Sql("select id from NT_CarClub where clubName=@n", "@n", name));
            // Without an id, the lock action reports a parameter error.
            Assert.Contains("参数传递错误", a.Get("/manage/car/list.aspx?action=lock"));
            Assert.Contains("锁定车友成功", a.Get("/manage/car/list.aspx?action=lock&id=" + id));
            Assert.Contains("推荐车友成功", a.Get("/manage/car/list.aspx?action=rec&id=" + id));
            // The search row must show the red lock marker and then the red recommend marker after
            // the club name.
            Assert.Matches(name + "</a>(.|\\n)*?<font color=red>锁定</font>(.|\\n)*?<font color=red>推荐</font>", a.PostBack("/manage/car/list.aspx", "Key", name, "Button1", "搜索"));
            Assert.Contains("删除车友成功", a.Get("/manage/car/list.aspx?action=del&id=" + id));
        }

        [Fact]
        public void AdminAddsAndEditsScenicIntro()
        {
            Browser a = Admin();
            string name = Uid("景点");
            Assert.Contains("添加景点信息成功", a.PostBack("/manage/car/IntroAdd.aspx", "AreaName", name, "Intro", "好地方", "Button1", "保存"));
            // A second post with the same name is refused as a duplicate.
            Assert.Contains("景点名称不能与其它的相重复", a.PostBack("/manage/car/IntroAdd.aspx", "AreaName", name, "Intro", "好地方", "Button1", "保存"));
            Assert.Contains("请输入景点名称", a.PostBack("/manage/car/IntroAdd.aspx", "AreaName", "", "Intro", "x", "Button1", "保存"));
            int id = Convert.ToInt32(Sql("select ID from NT_CarClubAreaIntro where AreaName=@n", "@n", name));
            Assert.Contains("修改景点信息成功", a.PostBack("/manage/car/IntroEdit.aspx?id=" + id, "AreaName", name + "2", "Intro", "很好", "Button1", "保存"));
            Assert.Contains(name + "2", a.PostBack("/manage/car/IntroList.aspx", "Key", name, "Button1", "搜索"));
        }

        [Fact]
        public void AdminAddsRecommendsMovieAndManagesPosters()
        {
            Browser a = Admin();
            string title = Uid("mv");
            Assert.Contains("添加电影成功", a.PostFile("/manage/Movie/movieadd.aspx", "upfile", "p.jpg", Jpeg, "Title", title, "Director", "d", "Billing", "b",
                "YearOnShow", "2005", "MovieSort", "1", "zt_dy", "", "zt_url", "", "zt_dy1", "", "zt_url1", "", "Gut", "g", "Button1", "保存"));
            int id = Convert.ToInt32(Sql("select MovieID from NT_Movie where Title=@t", "@t", title));
            // The same bytes with a .txt name are refused, so the file type is judged by the file
            // name.
            Assert.Contains("文件类型不允许", a.PostFile("/manage/Movie/movieedit.aspx?ID=" + id, "upfile", "p.txt", Jpeg, "Title", title, "Director", "d", "Billing", "b", "YearOnShow", "2006", "MovieSort", "1", "Gut", "g", "Button1", "保存"));
            // A post without MovieSort asks for a movie type.
            Assert.Contains("请选择电影类型", a.PostBack("/manage/Movie/movieedit.aspx?ID=" + id, "Title", title, "Director", "d", "Billing", "b", "YearOnShow", "2006", "Gut", "g", "Button1", "保存"));
            Assert.Contains("推荐电影成功", a.Get("/manage/Movie/list.aspx?action=rec&id=" + id));
            Assert.Matches(title + "</td>(.|\\n)*?<font color=red>推荐</font>", a.Get("/manage/Movie/list.aspx"));
            // The poster row is inserted directly with a fixed file path; after setpic, that path
            // is expected on /manage/user/list.aspx.
            Sql("insert into NT_MoviePoster (MovieID,UserID,PostIP,FileName) values (@m,0,'127.0.0.1','/UserFiles/Movie/mgposter.jpg')", "@m", id);
            int poster = Convert.ToInt32(Sql("select ID from NT_MoviePoster where MovieID=@m", "@m", id));
            Assert.Contains("设置电影海报成功", a.Get("/manage/Movie/piclist.aspx?movieid=" + id + "&action=setpic&id=" + poster));
            Assert.Contains("/UserFiles/Movie/mgposter.jpg", a.Get("/manage/user/list.aspx"));
            Assert.Contains("删除电影成功", a.Get("/manage/Movie/list.aspx?action=del&id=" + id));
            // 按片名搜索, 翻到第二页仍是搜到的片子
            Sql("insert into NT_Movie(Title) values(@t)", "@t", title + "z");
            // 21 titles contain title + "k"; the title + "z" one does not match the search key.
            for (int i = 0; i < 21; i++) Sql("insert into NT_Movie(Title) values(@t)", "@t", title + "k" + i + ".");
            // The results run to more than one page, so a link to Page=2 appears.
            Assert.Contains("list.aspx?Page=2", a.PostBack("/manage/Movie/list.aspx", "Key", title + "k", "Button1", "搜索"));
            // Page 2 is fetched without Key, so the search has to be kept from the earlier
            // postback.
            string page2 = a.Get("/manage/Movie/list.aspx?Page=2");
            // All seeded movies are deleted before the asserts, so they are removed whether or not
            // the asserts pass.
            Sql("delete from NT_Movie where Title like @t", "@t", title + "%");
            Assert.Contains(title + "k0.</td>", page2);
            Assert.DoesNotContain(title + "z", page2);
        }

        [Fact]
        public void AdminAddsEditsAndDeletesMovieGenre()
        {
            Browser a = Admin();
            string name = Uid("类");
            Assert.Contains("请输入类别名称", a.PostBack("/manage/Movie/sortadd.aspx", "SortName", "", "Button1", "保存"));
            Assert.Contains("添加成功", a.PostBack("/manage/Movie/sortadd.aspx", "SortName", name, "Button1", "保存"));
            int id = Convert.ToInt32(Sql("select ID from NT_Dict_MovieSort where SortName=@n", "@n", name));
            Assert.Contains("修改成功", a.PostBack("/manage/Movie/sortedit.aspx?id=" + id, "SortName", name + "2", "Button1", "保存"));
            // The renamed genre is offered on the add-movie form.
            Assert.Contains(name + "2", a.Get("/manage/Movie/movieadd.aspx"));
            Assert.Contains("删除电影类型成功", a.Get("/manage/Movie/sortlist.aspx?action=del&id=" + id));
            Assert.DoesNotContain(name, a.Get("/manage/Movie/sortlist.aspx"));
        }

        [Fact]
        public void KeywordAdAppearsForItsKeyword()
        {
            Browser a = Admin();
            string c1 = Uid("商"), c2 = Uid("商"), kw = Uid("kw");
            Assert.Contains("添加商家信息成功", a.PostBack("/manage/Ads/companyadd.aspx", "ComPanyName", c1, "Tel", "1", "Contact", "c", "Address", "a", "Province", "1", "Intro", "i", "Button1", "保存"));
            Assert.Contains("商家名称已重复", a.PostBack("/manage/Ads/companyadd.aspx", "ComPanyName", c1, "Tel", "1", "Contact", "c", "Address", "a", "Province", "1", "Intro", "i", "Button1", "保存"));
            a.PostBack("/manage/Ads/companyadd.aspx", "ComPanyName", c2, "Tel", "1", "Contact", "c", "Address", "a", "Province", "1", "Intro", "i", "Button1", "保存");
            // Both company ids are read back as strings so they can be used in form fields.
            string id1 = Sql("select ID from NT_Company where ComPanyName=@n", "@n", c1).ToString(), id2 = Sql("select ID from NT_Company where ComPanyName=@n", "@n", c2).ToString();
            Assert.Contains(c1, a.Get("/manage/Ads/companylist.aspx"));

            // Company id 0 is refused with "please choose a company".
            Assert.Contains("请选择商家", a.PostBack("/manage/Ads/adsadd.aspx", "keyword", kw, "Content", "x", "Hid_CompanyID", "0", "Button1", "保存"));
            Assert.Contains("添加成功", a.PostBack("/manage/Ads/adsadd.aspx", "keyword", kw, "Content", "ad" + kw, "Hid_CompanyID", id1, "Button1", "保存"));
            // A second company for the same keyword is refused.
            Assert.Contains("此关键字中已包含了此商家", a.PostBack("/manage/Ads/adsadd.aspx", "keyword", kw, "Content", "other", "Hid_CompanyID", id2, "Button1", "保存"));
            // The ad's content is served to anonymous visitors as an li element.
            Assert.Contains("<li>ad" + kw + "</li>", new Browser().Get("/Inc/Ajax/adsbykeywords.aspx?keyword=" + kw));
            string ad = Sql("select ID from NT_Ads where keyword=@k", "@k", kw).ToString();
            Assert.Contains("修改成功", a.PostBack("/manage/Ads/adsedit.aspx?id=" + ad, "keyword", kw, "Content", "new" + kw, "Button1", "保存"));
            Assert.Contains("<li>new" + kw + "</li>", new Browser().Get("/Inc/Ajax/adsbykeywords.aspx?keyword=" + kw));
            a.Get("/manage/Ads/adslist.aspx?action=del&id=" + ad);
            Assert.DoesNotContain(kw, new Browser().Get("/Inc/Ajax/adsbykeywords.aspx?keyword=" + kw));
            a.Get("/manage/Ads/companylist.aspx?action=del&id=" + id2);
            Assert.DoesNotContain(c2, a.Get("/manage/Ads/companylist.aspx"));
        }

        [Fact]
        public void AdminAddsEditsAndLocksProps()
        {
            Browser a = Admin();
            string name = Uid("道具");
            Assert.Contains("添加道具成功", a.PostBack("/manage/Props/PropsAdd.aspx", "txtName", name, "txtRole", "r", "txtIntegral", "10", "txtCurrency", "5", "txtTotal", "100", "selType", "1", "Pvalue", "3", "Button1", "保存"));
            int id = Convert.ToInt32(Sql("select ID from NT_Props where PropsName=@n", "@n", name));
            // Assert.Single requires exactly one value="3" on the add form.
            Assert.Single(Regex.Matches(a.Get("/manage/Props/PropsAdd.aspx"), "value=\"3\""));
            // (?s) lets . match line breaks, and ((?!</tr>).)* stops the match at the end of the
            // row, so "正常" must be in the same row as the name.
            Assert.Matches("(?s)" + name + "</td>((?!</tr>).)*<td>正常</td>", a.Get("/manage/Props/Propslist.aspx?f=1"));
            Assert.Contains("修改道具成功", a.PostBack("/manage/Props/PropsEdit.aspx?ID=" + id, "txtName", name + "2", "txtRole", "r", "txtIntegral", "10", "txtCurrency", "6", "txtTotal", "100", "selType", "2", "Pvalue", "3", "txtPath", "", "Button1", "保存"));
            // Recommended with value=1 locks the item, so the renamed prop then shows "锁定".
            a.Get("/manage/Props/Propslist.aspx?Type=Recommended&value=1&id=" + id);
            Assert.Matches(name + "2</td>(.|\\n)*?<td>锁定</td>", a.Get("/manage/Props/Propslist.aspx?f=1"));
            Assert.Contains("订单列表", a.Get("/manage/Props/OrderList.aspx"));
            Assert.Contains("删除道具成功", a.Get("/manage/Props/Propslist.aspx?Type=del&id=" + id));
        }

        [Fact]
        public void AdminAddsRenamesAndDeletesFinanceCategory()
        {
            Browser a = Admin();
            string name = Uid("支");
            // Categories are added under ParentID=1; the same name a second time is refused.
            Assert.Contains("添加成功", a.Get("/manage/Financial/FinancialType.aspx?Type=Add&name=" + name + "&FType=0&ParentID=1"));
            Assert.Contains("名称已经存在", a.Get("/manage/Financial/FinancialType.aspx?Type=Add&name=" + name + "&FType=0&ParentID=1"));
            int id = Convert.ToInt32(Sql("select ID from NT_FinancialType where Name=@n", "@n", name));
            Assert.Contains("修改成功", a.Get("/manage/Financial/EditFinancialType.aspx?Type=Edit&ID=" + id + "&name=" + name + "2&FType=0"));
            Assert.Contains(name + "2", a.Get("/manage/Financial/FinancialList.aspx?Type=Child&ID=1"));
            a.Get("/manage/Financial/FinancialType.aspx?Type=Add&name=" + name + "子&FType=0&ParentID=" + id);
            // A category that has a child cannot be deleted; deleting the child first makes the
            // parent's delete succeed.
            Assert.Contains("必须删除子类", a.Get("/manage/Financial/FinancialList.aspx?Type=del&id=" + id));
            // The scalar's object value is concatenated straight into the query string.
            a.Get("/manage/Financial/FinancialList.aspx?Type=del&id=" + Sql("select ID from NT_FinancialType where Name=@n", "@n", name + "子"));
            Assert.Contains("删除类型成功", a.Get("/manage/Financial/FinancialList.aspx?Type=del&id=" + id));
        }

        [Fact]
        public void HelpArticleShowsOnHelpPage()
        {
            Browser a = Admin();
            string sn = Uid("h"), title = Uid("帮助");
            Assert.Contains("添加帮助信息成功", a.PostBack("/manage/Help/HelpAdd.aspx", "txtID", sn, "txtTitle", title, "txtContent", "c", "Button1", "保存"));
            Assert.Contains("标题重复", a.PostBack("/manage/Help/HelpAdd.aspx", "txtID", sn, "txtTitle", title, "txtContent", "c", "Button1", "保存"));
            // The help page finds the article by its SN, given as a.
            Assert.Contains(title, new Browser().Get("/help/index.aspx?a=" + sn));
            int id = Convert.ToInt32(Sql("select ID from NT_Help where SN=@s", "@s", sn));
            Assert.Contains("修改帮助信息成功", a.PostBack("/manage/Help/HelpEdit.aspx?ID=" + id + "&SN=" + sn, "txtSN", sn, "txtTitle", title + "2", "txtContent", "c", "Button1", "保存"));
            Assert.Contains(title + "2", new Browser().Get("/help/index.aspx?a=" + sn));
            a.Get("/manage/Help/HelpList.aspx?Type=del&id=" + id);
            Assert.DoesNotContain(title, new Browser().Get("/help/index.aspx?a=" + sn));
        }

        [Fact]
        public void NewRegionShowsOnRegisterUntilLocked()
        {
            Browser a = Admin();
            string name = Uid("区");
            Assert.Contains("添加地区成功", a.Get("/manage/System/AreaAdd.aspx?Type=Add&ParentID=1&name=" + name));
            Assert.Contains("地区名称已经存在", a.Get("/manage/System/AreaAdd.aspx?Type=Add&ParentID=1&name=" + name));
            // The register page lists area names in single quotes.
            Assert.Contains("'" + name + "'", new Browser().Get("/Register.aspx"));
            int id = Convert.ToInt32(Sql("select ID from NT_Dict_Area where Name=@n", "@n", name));
            Assert.Contains("修改地区成功", a.Get("/manage/System/AreaEdit.aspx?Type=Edit&ID=" + id + "&name=" + name + "2"));
            // Lock with value=1 removes the area from the register page.
            a.Get("/manage/System/AreaList.aspx?Type=Lock&value=1&id=" + id);
            Assert.DoesNotContain(name, new Browser().Get("/Register.aspx"));
            // The area with id 1 cannot be deleted.
            Assert.Contains("不能删除", a.Get("/manage/System/AreaList.aspx?Type=del&id=1"));
            Assert.Contains("删除地区成功", a.Get("/manage/System/AreaList.aspx?Type=del&id=" + id));
        }

        [Fact]
        public void NewIndustryShowsInProfileUntilLocked()
        {
            Browser a = Admin(), m = Site.NewMember("vo");
            string name = Uid("业"), profile = "/manage/user/UserBase.aspx?r=" + UserId(m);
            Assert.Contains("操作成功", a.PostBack("/manage/System/VocationAdd.aspx?Flag=0", "txtVocationName", name, "Button1", "保存"));
            Assert.Contains("该行业名称已经存在", a.PostBack("/manage/System/VocationAdd.aspx?Flag=0", "txtVocationName", name, "Button1", "保存"));
            // The admin's profile editing page offers the new industry until it is locked.
            Assert.Contains(name, a.Get(profile));
            int id = Convert.ToInt32(Sql("select ID from NT_Dict_Vocation where Name=@n", "@n", name));
            a.Get("/manage/System/VocationList.aspx?Type=Lock&value=1&id=" + id);
            Assert.DoesNotContain(name, a.Get(profile));
            Assert.Contains("删除行业成功", a.Get("/manage/System/VocationList.aspx?Type=del&id=" + id));
        }

        [Fact]
        public void AdminAddsLocksAndDeletesSpaceTemplate()
        {
            Browser a = Admin();
            string name = Uid("tpl");
            a.PostBack("/manage/System/spaceedit.aspx?r=add", "TName", name, "TPath", "/css/t.css", "TPicture", "/images/t.jpg", "IPoint", "0", "GPoint", "0", "UserNumber", "0", "Button1", "保存");
            int id = Convert.ToInt32(Sql("select ID from NT_SpaceTemplate where TName=@n", "@n", name));
            a.Get("/manage/System/space.aspx?r=islock&id=" + id);
            // A locked template shows the "点击解锁" link in its row.
            Assert.Matches(name + "</td>(.|\\n)*?点击解锁", a.Get("/manage/System/space.aspx"));
            a.Get("/manage/System/space.aspx?r=del&id=" + id);
            Assert.DoesNotContain(name, a.Get("/manage/System/space.aspx"));
        }

        static string RegisterMail(string prefix)
        {
            var b = new Browser { Email = Uid(prefix) + "@example.com" };
            // Registration is posted as a plain form with Register=Submit.
            b.Post("/Register.aspx", "Register", "Submit", "TxtEmail", b.Email, "TxtName", Uid(prefix), "TxtPassword", "pw123456", "SlctProvince", "1", "SlctCity", "7");
            // The mail body as Site returns it for that address.
            string body = Site.MailTo(b.Email);
            // Saved .eml files are taken newest first by file name, and the first one addressed to
            // this email is used.
            string file = Directory.GetFiles(Path.Combine(Root, ".run", "mail"), "*.eml").OrderByDescending(f => f)
                .FirstOrDefault(f => File.ReadAllText(f).Contains("To: " + b.Email));
            // Returns the raw file, so headers such as From can be checked, followed by the body.
            // Returns "" if no file was found.
            return file == null ? "" : File.ReadAllText(file) + body;
        }

        [Fact]
        public void NextMailUsesSmtpSettingAndTemplate()
        {
            Browser a = Admin();
            string config = Path.Combine(WebRoot, "config", "email.config"), original = File.ReadAllText(config);
            string from = Uid("from") + "@localhost", marker = Uid("tpl");
            // The stored register template is kept so that finally can post it back.
            string template = XDocument.Load(config).Descendants("register").First().Value;
            try
            {
                Assert.Contains("邮件服务器设置成功", a.PostBack("/manage/System/SysSmtp.aspx", "txtHost", "127.0.0.1", "txtPort", "2525", "txtFrom", from, "txtUserName", "", "txtPwd", "", "txtSSL", "false", "Button1", "保存"));
                // Type 0 is the template that registration uses, as RegisterMail then shows.
                Assert.Contains("发送邮件内容编辑成功", a.PostBack("/manage/System/SysEmail.aspx?type=0", "selType", "0", "txtContent", "<p>" + marker + " {Url}</p>", "Button1", "保存"));
                Assert.Contains(marker, a.Get("/manage/System/SysEmailLook.aspx?type=0"));
                string mail = RegisterMail("sm");
                Assert.Contains("From: " + from, mail);
                Assert.Contains(marker, mail);
            }
            finally
            {
                // Restores the SMTP settings with the noreply sender, then restores the template,
                // then writes the saved file text back.
                a.PostBack("/manage/System/SysSmtp.aspx", "txtHost", "127.0.0.1", "txtPort", "2525", "txtFrom", "noreply@localhost", "txtUserName", "", "txtPwd", "", "txtSSL", "false", "Button1", "保存");
                a.PostBack("/manage/System/SysEmail.aspx?type=0", "selType", "0", "txtContent", template, "Button1", "保存");
                File.WriteAllText(config, original);
            }
            Assert.Contains("host=\"127.0.0.1\" port=\"2525\"", File.ReadAllText(config));
        }

        [Fact]
        public void InactiveMemberGetsNoticeLetter()
        {
            Browser a = Admin(), m = Site.NewMember("in");
            string config = Path.Combine(WebRoot, "config", "emailset.config"), original = File.ReadAllText(config);
            string letter = XDocument.Load(config).Descendants("letter").First().Value, marker = Uid("miss");
            // A last login 400 days ago is older than the 365-day threshold posted next.
            Sql("update NT_User set LastLoginTime=@t where Email=@e", "@t", DateTime.Now.AddDays(-400), "@e", m.Email);
            try
            {
                Assert.Contains("设置成功", a.PostBack("/manage/System/EmailSet.aspx", "txtContent", "<p>{UserName} " + marker + "</p>", "Button1", "保存"));
                Assert.Contains("发送邮件通知成功", a.PostBack("/manage/System/SendEmail.aspx", "txtDay", "365", "Button1", "发送"));
                // {UserName} in the letter is replaced with the member's name.
                Assert.Contains(m.Name + " " + marker, Site.MailTo(m.Email));
            }
            finally
            {
                a.PostBack("/manage/System/EmailSet.aspx", "txtContent", letter, "Button1", "保存");
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void WordFilterBannedNameAndSwitchCloseRegister()
        {
            Browser a = Admin(), m = Site.NewMember("kw");
            string system = Path.Combine(WebRoot, "config", "system.config"), web = Path.Combine(WebRoot, "web.config");
            string systemText = File.ReadAllText(system), webText = File.ReadAllText(web), word = Uid("bad"), title = Uid("kt");
            try
            {
                Assert.Contains("设置成功", a.PostBack("/manage/System/SysKeyWord.aspx?type=0", "txtKey", word, "Button1", "保存"));
                m.PostBack("/user/blog/edit.aspx", "TxtTitle", title, "TxtContent", "a " + word + " b", "DdlPrvcy", "0", "BtnSave", "发布");
                // The blog content is stored with the filtered word replaced by ***.
                Assert.Equal("a *** b", Sql("select Content from NT_Blog where Title=@t", "@t", title));
                // The banned-name setting is a '|'-separated list; the new name is appended to the
                // default list.
                Assert.Contains("admin|管理员", a.Get("/manage/System/SysKeyWord.aspx?type=1"));
                string banned = Uid("禁名");
                Assert.Contains("设置成功", a.PostBack("/manage/System/SysKeyWord.aspx?type=1", "txtName", "admin|管理员|" + banned, "Button1", "保存"));
                Assert.DoesNotContain("你已经成功注册", new Browser().Post("/Register.aspx", "Register", "Submit", "TxtEmail", Uid("bn") + "@example.com",
                    "TxtName", banned, "TxtPassword", "pw", "SlctProvince", "1", "SlctCity", "7"));

                Assert.Contains("设置成功", a.PostBack("/manage/System/SysKeyWord.aspx?type=2", "radreg", "0", "Button1", "保存"));
                string page = "";
                // The closed-registration notice may not show at once, so the register page is
                // tried up to 30 times, one second apart.
                for (int i = 0; i < 30 && !page.Contains("暂未开放"); i++) { Thread.Sleep(1000); page = new Browser().Get("/Register.aspx"); }
                Assert.Contains("暂未开放", page);
            }
            finally
            {
                a.PostBack("/manage/System/SysKeyWord.aspx?type=0", "txtKey", "", "Button1", "保存");
                a.PostBack("/manage/System/SysKeyWord.aspx?type=1", "txtName", "admin|管理员", "Button1", "保存");
                a.PostBack("/manage/System/SysKeyWord.aspx?type=2", "radreg", "1", "Button1", "保存");
                File.WriteAllText(system, systemText);
                // web.config is written back only if its text changed, since rewriting it makes
                // ASP.NET restart the application.
                if (File.ReadAllText(web) != webText) File.WriteAllText(web, webText);
            }
            // After the restore, RegSwitch must be 1 again.
            Assert.Contains("<add key=\"RegSwitch\" value=\"1\" />", File.ReadAllText(web));
        }

        [Fact]
        public void AdminAnswersFeedback()
        {
            Browser a = Admin(), m = Site.NewMember("fb");
            string text = Uid("反馈"), reply = Uid("回复");
            m.PostBack("/guestbook.aspx", "question", text, "Button1", "提交");
            int id = Convert.ToInt32(Sql("select ID from NT_SysNotepad where Content=@c", "@c", text));
            Assert.Contains(text, a.Get("/manage/System/sysnotepad.aspx"));
            Assert.Contains("请输入回复内容", a.PostBack("/manage/System/sysnotepadedit.aspx?id=" + id, "ReplyContent", "", "Button1", "回复"));
            Assert.Contains("回复成功", a.PostBack("/manage/System/sysnotepadedit.aspx?id=" + id, "ReplyContent", reply, "Button1", "回复"));
            // The member's guestbook page shows the reply with the "管理员回复：" prefix.
            Assert.Contains("管理员回复：" + reply, m.Get("/guestbook.aspx"));
        }

        [Fact]
        public void ImportsBookSiteUsers()
        {
            // The import uid is between 100000 and 899999, taken from the clock's ticks.
            int uid = 100000 + (int)(DateTime.Now.Ticks % 800000);
            string name = "imp" + uid;
            SqlIn("velmeria_import", "insert into jieqi_system_users (uid,uname,email,pass,sex,qq,msn,mobile) values (@i,@n,@e,@p,1,@q,@q,'')",
                "@i", uid, "@n", name, "@e", name + "@book.example", "@p", Input.MD5("bookpw", false), "@q", uid.ToString());
            // An anonymous visitor triggers no import.
            Assert.DoesNotContain("正在导入用户", new Browser().Get("/import_qualalix.aspx?startid=" + uid + "&endid=" + uid));
            Assert.Contains("正在导入用户：" + name, Admin().Get("/import_qualalix.aspx?startid=" + uid + "&endid=" + uid));
            // Imported users get State 5, and the source's QQ and MSN values are both copied (here
            // the uid).
            Assert.Equal(5, Convert.ToInt32(Sql("select State from NT_User where UserName=@n", "@n", name)));
            Assert.Equal(uid.ToString(), Sql("select i.QQ from NT_UserInfo i join NT_User u on u.UserID=i.UserID where u.UserName=@n", "@n", name));
            Assert.Equal(uid.ToString(), Sql("select i.MSN from NT_UserInfo i join NT_User u on u.UserID=i.UserID where u.UserName=@n", "@n", name));
        }
    }
}
