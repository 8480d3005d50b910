/*
 * Runs end-to-end tests of the site's blog, mood posts, albums, photos and shares through Browser
 * sessions for three shared members, checking both the HTML and Ajax replies and the database rows
 * the Sql helper reads back. The small helpers at the top post the same forms as the pages do,
 * then look up the new row's ID, which later requests and asserts use. The Owner, Friend and
 * Stranger accounts are created once and reused by every test. So each test tags the titles it
 * creates with Stamp() and looks rows up by that title or by max(ID) for its own user, album or
 * photo.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;
using static VelmeRia.Tests.Web.Site;

namespace VelmeRia.Tests.Web
{
    /// <summary>
    /// Blog, mini-blog, albums and photos, shares, as an owner, a friend and a stranger.
    /// </summary>
    public class BlogAlbumTests
    {
        /// <summary>
        /// Static, so all tests in the class share the same three accounts; Lazy builds them on
        /// first use, with Owner and Friend made friends before any test reads them. The array
        /// order sets the index each property below reads.
        /// </summary>
        static readonly Lazy<Browser[]> people = new Lazy<Browser[]>(() =>
        {
            Browser owner = Site.NewMember("bo"), friend = Site.NewMember("bf"), stranger = Site.NewMember("bs");
            MakeFriends(owner, friend);
            return new[] { owner, friend, stranger };
        });

        static Browser Owner { get { return people.Value[0]; } }
        static Browser Friend { get { return people.Value[1]; } }
        static Browser Stranger { get { return people.Value[2]; } }

        /// <summary>A 16x12 red PNG.</summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAMCAIAAADkharWAAAAFUlEQVR4nGP4z8BAEiJN9aiGEaQBAHHwv0EgkUlmAAAAAElFTkSuQmCC");

        static string NewBlog(Browser b, string title, string privacy)
        {
            return b.PostBack("/user/blog/edit.aspx", "TxtTitle", title, "TxtContent", "正文" + title, "DdlPrvcy", privacy, "BtnSave", "发布");
        }

        /// <summary>
        /// Finds the new album as the user's highest AlbumID, so if the post were refused it would
        /// return the user's previous newest album instead.
        /// </summary>
        static int NewAlbum(Browser b, string title, string privacy)
        {
            b.Post("/user/Album/AlbumNew.aspx", "title", title, "desc", "说明", "attr", privacy);
            return Convert.ToInt32(Sql("select max(AlbumID) from NT_Album where UserID=@p0", Id(b)));
        }

        static string Upload(Browser b, int album, string fileName, byte[] bytes)
        {
            // The album ID and the uploader's own user ID go in the query string, and the file
            // goes as the multipart field "file1"; the reply page is returned for callers to
            // check.
            return b.PostFile("/user/Album/photoAdd.aspx?r=" + album + "&u=" + Id(b), "file1", fileName, bytes);
        }

        /// <summary>
        /// Returns the highest PhotoID in the album, which is the one just uploaded as long as the
        /// upload was accepted.
        /// </summary>
        static int NewPhoto(Browser b, int album)
        {
            Upload(b, album, "a.png", Png);
            return Convert.ToInt32(Sql("select max(PhotoID) from NT_Photo where AlbumID=@p0", album));
        }

        /// <summary>PhotoView lets members without a head photo see a few photos of others, then resets: ask again once.</summary>
        static string ViewPhoto(Browser b, int photo)
        {
            string page = b.Get("/user/Album/PhotoView.aspx?r[0]=" + photo);
            // Retries only once: if the second reply is the limit page again, it is returned
            // unchanged and the caller's content asserts fail.
            return page.Contains("只能查看") ? b.Get("/user/Album/PhotoView.aspx?r[0]=" + photo) : page;
        }

        [Fact]
        public void WriteEditDeleteBlog()
        {
            string t = "日志" + Stamp();
            // With both title and content empty the save is refused, so the valid post below is
            // the only one created under t.
            Assert.Contains("标题和内容不能都为空", Owner.PostBack("/user/blog/edit.aspx", "TxtTitle", "", "TxtContent", "", "BtnSave", "发布"));
            Assert.Contains(t, NewBlog(Owner, t, "0"));
            int id = Convert.ToInt32(Sql("select ID from NT_Blog where Title=@p0", t));
            // Posting with ?r=id edits the existing row rather than creating a new one; privacy
            // becomes "2", which the stranger check below relies on.
            Assert.Contains(t + "改", Owner.PostBack("/user/blog/edit.aspx?r=" + id, "TxtTitle", t + "改", "TxtContent", "新", "DdlPrvcy", "2", "BtnSave", "发布"));
            Assert.Contains(t + "改", Owner.Get("/user/blog/myblog.aspx"));
            Assert.Contains("没有查看该日志的权限", Stranger.Get("/user/blog/article.aspx?r=" + id));
            // BtnDel on the edit page deletes the post, and the reply page must no longer list the
            // title.
            Assert.DoesNotContain(t, Owner.PostBack("/user/blog/edit.aspx?r=" + id, "BtnDel", "删除"));
        }

        [Fact]
        public void Drafts()
        {
            string t = "草稿" + Stamp();
            // BtnDraft writes to NT_BlogDraft, not NT_Blog, so the ID is read from that table.
            Assert.Contains("已保存到", Owner.PostBack("/user/blog/edit.aspx", "TxtTitle", t, "TxtContent", "未完", "DdlPrvcy", "0", "BtnDraft", "存为草稿"));
            int id = Convert.ToInt32(Sql("select ID from NT_BlogDraft where Title=@p0", t));
            Assert.Contains(t, Owner.Get("/user/blog/draft.aspx"));
            // With a=draft the draft ID becomes the source of the published post; the reply must
            // show the title as an article heading, and the draft list must then lose it.
            Assert.Contains("<h3>" + t, Owner.PostBack("/user/blog/edit.aspx?r=" + id + "&a=draft", "TxtTitle", t, "TxtContent", "写完", "DdlPrvcy", "0", "BtnSave", "发布"));
            Assert.DoesNotContain(t, Owner.Get("/user/blog/draft.aspx"));
            Owner.PostBack("/user/blog/edit.aspx", "TxtTitle", t + "2", "TxtContent", "x", "DdlPrvcy", "0", "BtnDraft", "存为草稿");
            string id2 = Sql("select ID from NT_BlogDraft where Title=@p0", t + "2").ToString();
            // The draft list's Ajax delete replies "1" on success.
            Assert.Equal("1", Owner.Post("/user/blog/draft.aspx", "Option", "Delete", "ID", id2));
            Assert.DoesNotContain(t + "2", Owner.Get("/user/blog/draft.aspx"));
        }

        [Fact]
        public void ReadAndCommentFriendOnlyPost()
        {
            string t = "好友日志" + Stamp();
            NewBlog(Owner, t, "2");
            string url = "/user/blog/article.aspx?r=" + Sql("select ID from NT_Blog where Title=@p0", t);
            Assert.Contains("写得好" + t, Friend.Post(url, "Comment", "Submit", "TxtComment", "写得好" + t));
            Assert.Contains("没有查看该日志的权限", Stranger.Get(url));
            string comment = Sql("select max(ID) from NT_BLogComment where Content=@p0", "写得好" + t).ToString();
            // The stranger's delete runs first, while the comment still exists, so its "0" shows a
            // refusal and not a missing row; the owner then deletes it with "1".
            Assert.Equal("0", Stranger.Post(url, "Option", "DelComment", "ID", comment));
            Assert.Equal("1", Owner.Post(url, "Option", "DelComment", "ID", comment));
            Assert.DoesNotContain("写得好" + t, Owner.Get(url));
        }

        [Fact]
        public void BrowseMineUsersAndFriendsPosts()
        {
            string t = "浏览" + Stamp();
            NewBlog(Owner, t, "0");
            Assert.Contains(t, Owner.Get("/user/blog/myblog.aspx?a=archive"));
            // A privacy "0" post appears in the friend's feed of friends' posts but not in the
            // stranger's, yet the stranger can still read it on the owner's own blog page.
            Assert.Contains(t, Friend.Get("/user/blog/frdblog.aspx"));
            Assert.DoesNotContain(t, Stranger.Get("/user/blog/frdblog.aspx"));
            Assert.Contains(t, Stranger.Get("/user/blog/userblog.aspx?r=" + Id(Owner)));
        }

        [Fact]
        public void PostMoodAndSeeFriendsMoods()
        {
            string t = "心情" + Stamp();
            // A mood with empty content is refused with an error on the page.
            Assert.Contains("心情日记必须填写", Owner.Post("/user/blog/mymini.aspx", "Action", "Submit", "TxtContent", ""));
            Assert.Contains(t, Owner.Post("/user/blog/mymini.aspx", "Action", "Submit", "TxtContent", t, "mType", "心情"));
            Assert.Contains(t, Friend.Get("/user/blog/recentmini.aspx"));
            Assert.DoesNotContain(t, Stranger.Get("/user/blog/recentmini.aspx"));
        }

        [Fact]
        public void CommentOnMoods()
        {
            string t = "评心情" + Stamp();
            Owner.Post("/user/blog/mymini.aspx", "Action", "Submit", "TxtContent", t);
            string mid = Sql("select max(ID) from NT_MiniBlog where UserID=@p0", Id(Owner)).ToString();
            // Calling show without mid is answered with a parameter error.
            Assert.Contains("参数错误", Friend.Get("/Inc/Ajax/MiniComment.aspx?action=show"));
            // The comment is added through two endpoints; this first reply is not asserted, and
            // the list check below shows whether it was saved.
            Friend.Get("/Inc/Ajax/MiniComment.aspx?action=Save&mid=" + mid + "&content=" + Uri.EscapeDataString("赞" + t));
            Assert.Equal("Success", Friend.Get("/Inc/Ajax/comment.aspx?action=add&type=mini&id=" + mid + "&commentid=0&content=" + Uri.EscapeDataString("好" + t)));
            string list = Owner.Get("/Inc/Ajax/MiniComment.aspx?action=show&mid=" + mid);
            Assert.Contains("赞" + t, list);
            Assert.Contains("好" + t, list);
            // Two comments were added above, one per endpoint, so the owner's mood page must show
            // a reply count of 2.
            Assert.Contains("回复(2)", Owner.Get("/user/blog/mymini.aspx"));
        }

        [Fact]
        public void CreateAlbum()
        {
            string t = "相册" + Stamp();
            NewAlbum(Owner, t, "0");
            Assert.Contains(t, Owner.Get("/user/Album/photos.aspx"));
            NewAlbum(Owner, t + "<i>", "0");
            // The title's angle brackets must come back HTML-encoded inside the link text, not as
            // a live tag.
            Assert.Contains(">" + t + "&lt;i&gt;</a>", Owner.Get("/user/Album/photos.aspx"));
            Assert.Contains("相册的名称不能为空", Owner.Post("/user/Album/AlbumNew.aspx", "title", "", "desc", "", "attr", "0"));
            Owner.Post("/user/Album/AlbumAdd.aspx", "title", t + "b", "desc", "", "attr", "0");
            // The album made through AlbumAdd.aspx must then appear in that page's select list,
            // with its AlbumID as the option value.
            Assert.Contains("<option value=\"" + Sql("select AlbumID from NT_Album where Title=@p0", t + "b") + "\">" + t + "b", Owner.Get("/user/Album/AlbumAdd.aspx"));
            // 别人的相册列表翻到第二页, 仍是他的相册
            Browser o = Site.NewMember("ap");
            // Rows go straight into NT_Album for the new member o; the test then follows the
            // second-page link as the stranger and checks that it still lists o's albums.
            for (int i = 0; i < 21; i++) Sql("insert into NT_Album(UserID,Title) values(@p0,@p1)", Id(o), "翻页" + i + t);
            string next = SecondPageLink(Stranger.Get("/user/Album/photos.aspx?r=" + Id(o)));
            Assert.Contains("翻页0" + t, Stranger.Get("/user/Album/" + next));
        }

        [Fact]
        public void EditAndDeleteAlbum()
        {
            string t = "改相册" + Stamp();
            int album = NewAlbum(Owner, t, "0");
            string edit = "/user/Album/AlbumEdit.aspx?r=" + album;
            Assert.Contains("相册的名称不能为空", Owner.PostBack(edit, "title", "", "desc", "", "attr", "0"));
            Assert.Contains(t + "新", Owner.PostBack(edit, "title", t + "新", "desc", "", "attr", "2"));
            Assert.Equal(2, Convert.ToInt32(Sql("select Privacy from NT_Album where AlbumID=@p0", album)));
            // The stranger's delete is refused first; the owner's reply then contains photos.aspx,
            // and the album is gone from the list.
            Assert.Contains("删除失败", Stranger.Get("/Inc/Ajax/AlbumOperator.aspx?action=del&r=" + album));
            Assert.Contains("photos.aspx", Owner.Get("/Inc/Ajax/AlbumOperator.aspx?action=del&r=" + album));
            Assert.DoesNotContain(t, Owner.Get("/user/Album/photos.aspx"));
        }

        [Fact]
        public void UploadPhotos()
        {
            int album = NewAlbum(Owner, "上传" + Stamp(), "0");
            // A .txt upload is refused on its extension, so the album still has no photo row.
            Assert.Contains("扩展名不被允许", Upload(Owner, album, "a.txt", new byte[] { 65, 66 }));
            string page = Upload(Owner, album, "a.png", Png);
            // Reads FilePath without max or order; the album is new and the .txt was refused, so
            // the PNG row is the only one.
            string file = Sql("select FilePath from NT_Photo where AlbumID=@p0", album).ToString();
            Assert.Contains("/upload/photo/2/" + file, page);
            // A new HttpClient carries none of the member's cookies, so this checks that the
            // stored file under /upload/photo/6/ can be fetched anonymously.
            Assert.Equal(HttpStatusCode.OK, new HttpClient().GetAsync(Site.Url("/upload/photo/6/" + file)).Result.StatusCode);
        }

        [Fact]
        public void EditPhotos()
        {
            int album = NewAlbum(Owner, "编辑" + Stamp(), "0");
            int p1 = NewPhoto(Owner, album), p2 = NewPhoto(Owner, album);
            // formphotoids lists the edited IDs comma-separated; each caption[id] field sets that
            // photo's Description, and coverid picks the album cover.
            Owner.PostBack("/user/Album/PhotoEdit.aspx?r=" + album, "formphotoids", p1 + "," + p2,
                "caption[" + p1 + "]", "红一", "caption[" + p2 + "]", "红二", "coverid", p2.ToString());
            Assert.Equal("红二", Sql("select Description from NT_Photo where PhotoID=@p0", p2));
            Assert.True(Convert.ToBoolean(Sql("select IsCover from NT_Photo where PhotoID=@p0", p2)));
            Assert.Contains("删除失败", Stranger.Get("/Inc/Ajax/photooperator.aspx?action=del&r=" + p1));
            // Points are read after the stranger's refused delete and before the owner's delete,
            // so the difference covers just that one deletion.
            int points = Convert.ToInt32(Sql("select integral from NT_User where UserID=@p0", Id(Owner)));
            Owner.Get("/Inc/Ajax/photooperator.aspx?action=del&r=" + p1);
            // The photo is already gone, so a second delete by the owner fails too.
            Assert.Contains("删除失败", Owner.Get("/Inc/Ajax/photooperator.aspx?action=del&r=" + p1));
            // One deletion lowers integral by exactly 2 and the failed retry changes nothing, e.g.
            // 100 before, 98 after.
            Assert.Equal(points - 2, Convert.ToInt32(Sql("select integral from NT_User where UserID=@p0", Id(Owner))));
            Assert.DoesNotContain("caption[" + p1 + "]", Owner.Get("/user/Album/PhotoEdit.aspx?r=" + album));
        }

        [Fact]
        public void BrowseFriendOnlyAlbum()
        {
            string t = "好友相册" + Stamp();
            int album = NewAlbum(Owner, t, "2");
            NewPhoto(Owner, album);
            string view = "/user/Album/Albumview.aspx?r[1]=" + album;
            // r[1] carries the album ID; the friend gets photo elements, while the stranger gets
            // the friends-only prompt and none.
            Assert.Contains("class=\"photo\"", Friend.Get(view));
            Assert.Contains(t, Friend.Get("/user/Album/photos.aspx?a=all"));
            string other = Stranger.Get(view);
            Assert.Contains("为好友后可查看", other);
            Assert.DoesNotContain("class=\"photo\"", other);
        }

        [Fact]
        public void ViewPhotoAndComment()
        {
            int photo = NewPhoto(Owner, NewAlbum(Owner, "评论" + Stamp(), "0"));
            string c = "好看" + Stamp();
            Friend.Post("/user/Album/PhotoCommentAdd.aspx?r=" + photo, "body", c);
            // Viewed through ViewPhoto, because the stranger may hit the per-member photo view
            // limit.
            string view = ViewPhoto(Stranger, photo);
            Assert.Contains(c, view);
            Assert.Contains("/user/Space/?r=" + Id(Owner) + "\"><img", view);   // 主人的头像链到主人的空间
            Assert.Contains("评论内容为空失败", Friend.Post("/Inc/Ajax/photooperator.aspx?action=commentadd", "PhotoID", photo.ToString(), "Content", ""));
            // The empty comment above was refused, so the highest ID on this photo is the friend's
            // comment.
            string id = Sql("select max(ID) from NT_PhotoComment where PhotoID=@p0", photo).ToString();
            // The friend may not reply to their own comment; the owner's reply then shows in that
            // comment's reply list.
            Assert.Contains("不能回复自己的评论", Friend.Post("/Inc/Ajax/photooperator.aspx?action=recomment", "CommentID", id, "Content", "x"));
            Owner.Post("/Inc/Ajax/photooperator.aspx?action=recomment", "CommentID", id, "Content", "谢" + c);
            Assert.Contains("谢" + c, Owner.Get("/Inc/Ajax/photooperator.aspx?action=commentlist&commentid=" + id));
        }

        [Fact]
        public void TagPeopleInPhotos()
        {
            int photo = NewPhoto(Owner, NewAlbum(Owner, "圈人" + Stamp(), "0"));
            // The tagging box must offer the owner's friend by name.
            Assert.Contains(Friend.Name, Owner.Get("/Inc/Ajax/photooperator.aspx?action=quanquanbox&r=" + photo + "&x=0&y=0&w=50&h=50"));
            // x, y, w and h give the tag box on the photo and n the tagged member; the reply "1"
            // means the tag was stored.
            Assert.Equal("1", Owner.Get("/Inc/Ajax/photooperator.aspx?action=quan&r=" + photo + "&x=1&y=2&w=30&h=40&n=" + Id(Friend)));
            Assert.Contains("PhotoView.aspx?r[0]=" + photo, Owner.Get("/user/Album/tphotos.aspx"));
            string tags = Friend.Get("/user/Album/tphotos.aspx?r=" + Id(Friend));
            Assert.Contains("别人相册中的照片", tags);
            Assert.Contains("PhotoView.aspx?r[0]=" + photo, tags);
            Assert.Contains("只有好友才能查看", Stranger.Get("/user/Album/tphotos.aspx?r=" + Id(Friend)));
            // 被圈好友的名字中的尖括号照字显示
            Browser n = Site.NewMember("qn");
            MakeFriends(Owner, n);
            // n renames itself with angle brackets, so the tag link text on the photo page must
            // show them encoded.
            n.Post("/user/Account/AccountSet.aspx", "Type", "Name", "newName", n.Name + "<i>");
            Owner.Get("/Inc/Ajax/photooperator.aspx?action=quan&r=" + photo + "&x=1&y=2&w=30&h=40&n=" + Id(n));
            Assert.Contains(">" + n.Name + "&lt;i&gt;</a>", ViewPhoto(Stranger, photo));
            // 删去一个圈: 这个圈的动态隐去, 另一个圈的还在
            string lasso = Sql("select ID from NT_PhotoLasso where PhotoID=@p0 and FriendID=@p1", photo, Id(Friend)).ToString();
            Assert.Contains("删除成功", Owner.Get("/Inc/Ajax/photooperator.aspx?action=plsodel&r=" + lasso));
            string logLock = "select IsLock from NT_UserLog where ActionType=16 and CorrespondInfo=@p0 and CorreUserID=@p1";
            // After the delete, the log rows for the friend's tag have IsLock 1, while n's stay 0.
            Assert.Equal(1, Convert.ToInt32(Sql(logLock, photo, Id(Friend))));
            Assert.Equal(0, Convert.ToInt32(Sql(logLock, photo, Id(n))));
        }

        [Fact]
        public void MemberWithoutHeadPhotoSeesTenPhotosOfOthers()
        {
            Browser o = Site.NewMember("pv"), x = Site.NewMember("pv"), y = Site.NewMember("pv");
            int album = NewAlbum(o, "看图" + Stamp(), "0");
            var photos = new List<int>();
            for (int i = 0; i < 11; i++) photos.Add(NewPhoto(o, album));
            // The owner's own 11 photos never show the limit notice, so views of one's own photos
            // do not count.
            foreach (int p in photos) Assert.DoesNotContain("只能查看", o.Get("/user/Album/PhotoView.aspx?r[0]=" + p));   // 自己的不计数
            // 别人的照片每人看 10 张 (web.config 的 PhotoNum), 各人各算
            for (int i = 0; i < 10; i++) Assert.DoesNotContain("只能查看", x.Get("/user/Album/PhotoView.aspx?r[0]=" + photos[i]));
            // y's view of the 11th photo passes while x has used 10, showing the count is kept per
            // viewer.
            Assert.DoesNotContain("只能查看", y.Get("/user/Album/PhotoView.aspx?r[0]=" + photos[10]));
            Assert.Contains("只能查看10张相片", x.Get("/user/Album/PhotoView.aspx?r[0]=" + photos[10]));
        }

        [Fact]
        public void ShareALink()
        {
            string t = "网站" + Stamp();
            // A non-numeric Hid_UserID yields the user-not-found reply.
            Assert.Contains("找不到用户", Owner.Get("/user/share/PostShareComment.aspx?postaction=add&postType=0&Hid_UserID=x&shareurl=a.com&Title=t&tcontent=c"));
            Assert.Contains("分享成功", Owner.Get("/user/share/PostShareComment.aspx?postaction=add&postType=1&Hid_UserID=&shareurl=www.example.com&tcontent=c&Title=" + Uri.EscapeDataString(t)));
            Assert.Contains(t, Owner.Get("/user/share/index.aspx"));
            Assert.Contains(t, Friend.Get("/user/share/ShareCommonality.aspx?type=1&Id=0&url=http://www.example.com&content=c&title=" + Uri.EscapeDataString(t)));
            Assert.Equal("SaveSharesuccess", Friend.Get("/Inc/Ajax/ShareOperator.aspx?action=add&ShareType=1&ShareUrl=www.example.com&shareID=0&scontent=c&stitle=" + Uri.EscapeDataString(t + "转")));
            Assert.Contains(t + "转", Friend.Get("/user/share/index.aspx"));
            Friend.Get("/Inc/Ajax/ShareOperator.aspx?action=add&ShareType=1&ShareUrl=https://www.example.com/a&shareID=0&scontent=c&stitle=" + Uri.EscapeDataString(t + "s"));
            // The https address is stored exactly as sent, not rewritten.
            Assert.Equal("https://www.example.com/a", Sql("select URL from NT_Share where Title=@p0", t + "s"));
            // 编号过三万二千的会员也能分享
            Assert.Equal("SaveSharesuccess", Friend.Get("/Inc/Ajax/ShareOperator.aspx?action=add&ShareType=3&shareID=40000&scontent=c&stitle=" + Uri.EscapeDataString(t + "u")));
            // 40000 is above 32767, the top of a signed 16-bit integer, and must read back
            // unchanged from CaseID.
            Assert.Equal(40000, Convert.ToInt32(Sql("select CaseID from NT_Share where Title=@p0", t + "u")));
            // The test row is deleted at once after the check.
            Sql("delete from NT_Share where Title=@p0", t + "u");
            // 分享相片: 动态里的评论链接打开这张相片
            int album = NewAlbum(Owner, t, "0"), photo = NewPhoto(Owner, album);
            Assert.Equal("SaveSharesuccess", Owner.Get("/Inc/Ajax/ShareOperator.aspx?action=add&ShareType=2&shareID=" + photo + "&scontent=c&stitle=" + Uri.EscapeDataString(t + "p")));
            string link = "PhotoView.aspx?r[0]=" + photo + "&r[1]=" + album + "\">";
            // The array holds three feed replies, made in order: two feed pages, then the reply to
            // deleting the first log whose ID the regex takes from the ActionType=11 feed. Each
            // must carry the photo link followed by the comment count and the comment link.
            foreach (string feed in new[] { Owner.Get("/user/Space/FeedType.aspx?ActionType=41"), Owner.Get("/user/Space/FeedList.aspx"),
                Owner.Post("/Inc/Ajax/Dynamic.aspx", "Type", "DelLog", "ID", Regex.Match(Owner.Get("/user/Space/FeedType.aspx?ActionType=11"), "DelUserLog\\((\\d+),").Groups[1].Value,
                    "time", "", "Actiontype", "0", "r", "", "username", Owner.Name, "Province", "", "flag", "false") })
            {
                Assert.Contains(link + "0 个评论", feed);
                Assert.Contains(link + "发表评论", feed);
            }
        }

        [Fact]
        public void BrowseOpenCommentDeleteShares()
        {
            string t = "分享" + Stamp();
            // The share target is a real file on the site, so LinkTo's redirect can be followed to
            // a page that exists.
            string target = Site.BaseUrl + "/css/base.css";
            Owner.Get("/user/share/PostShareComment.aspx?postaction=add&postType=1&Hid_UserID=&tcontent=c&shareurl=" + Uri.EscapeDataString(target) + "&Title=" + Uri.EscapeDataString(t));
            string id = Sql("select ID from NT_Share where Title=@p0", t).ToString();
            Assert.Contains(t, Friend.Get("/user/share/index.aspx?r=0"));
            Assert.DoesNotContain(t, Stranger.Get("/user/share/index.aspx?r=0"));
            Friend.Get("/user/share/LinkTo.aspx?Id=" + id + "&type=1&userid=" + Id(Owner));
            // Friend.Url is the address the browser ended on, so this checks LinkTo redirected to
            // the shared URL.
            Assert.Equal(target, Friend.Url.ToString());
            Assert.Contains("不错" + t, Friend.Get("/user/share/showCommentForm.aspx?action=Post&Id=" + id + "&ContentDesc=" + Uri.EscapeDataString("不错" + t)));
            Assert.Contains("1</span>个评论", Owner.Get("/user/share/index.aspx"));
            // The friend's delete request uses the friend's own uid; the owner's share must
            // survive it.
            Friend.Get("/user/share/index.aspx?action=del&Id=" + id + "&uid=" + Id(Friend));
            Assert.Contains(t, Owner.Get("/user/share/index.aspx"));
            Assert.Equal("成功！", Owner.Get("/user/share/index.aspx?action=del&Id=" + id + "&uid=" + Id(Owner)));
            Assert.DoesNotContain(t, Owner.Get("/user/share/index.aspx"));
        }
    }
}
