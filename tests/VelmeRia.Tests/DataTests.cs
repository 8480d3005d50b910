/*
 * xUnit tests for the data layer reached through the DataAccess factories and DbHelper, run
 * against the live database. They check the codes that ads return for insert, duplicate, edit and
 * delete, and album ownership on delete. They also check that a SQL error reaches the caller, that
 * a rolled-back transaction leaves no row, and that repeated answers from one member count once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using Xunit;

namespace VelmeRia.Tests
{
    /// <summary>
    /// The data layer as the site creates it (DataAccess, DbHelper) against the started database.
    /// </summary>
    public class DataTests
    {
        public DataTests()
        {
            // the site runs under zh-CN (web.config): the data layer writes dates into SQL in that culture
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
            // A DbBase is created before each test and then discarded, so only its construction
            // matters here.
            new VelmeRia.DALSQLServer.DbBase();
        }

        [Fact]
        public void AdsRoundTripThroughFactory()
        {
            IAds ads = DataAccess.CreateAds();
            // A keyword built from the clock ticks keeps the key unique per run; a second Add with
            // the same keyword must return -1.
            string key = "k" + DateTime.Now.Ticks;
            // The apostrophe in the content checks that the quote survives the round trip
            // unchanged.
            AdsInfo info = new AdsInfo { keyword = key, Content = "内容 O'Neil", CompanyID = 1 };
            Assert.Equal(1, ads.Add(info));
            Assert.Equal(-1, ads.Add(new AdsInfo { keyword = key, Content = "x", CompanyID = 2 }));
            AdsInfo found = ads.List(key)[0];
            Assert.Equal("内容 O'Neil", ads.Info(found.ID).Content);
            found.Content = "改";
            Assert.Equal(1, ads.Edit(found));
            Assert.Equal("改", ads.Info(found.ID).Content);
            ads.Del(found.ID);
            Assert.Empty(ads.List(key));
        }

        [Fact]
        public void AlbumInsertReturnsIdentityInsideTransaction()
        {
            IAlbum albums = DataAccess.CreateAlbum();
            // A member id taken from the clock lies between 1000000 and 100999999 (ticks mod
            // 100000000, plus 1000000).
            int user = (int)(DateTime.Now.Ticks % 100000000) + 1000000;
            Assert.True(albums.Add(new AlbumInfo { UserID = user, Title = "相册", Description = "d", CreateTime = DateTime.Now, Privacy = EnumPrivacy.All }) > 0);
            int id = albums.LastAlbumID(user);
            Assert.Equal("相册", albums.Info(id).Title);
            // Deleting with another member's id returns -1 and keeps the album; after the owner
            // deletes it, Info returns an object whose AlbumID is 0.
            Assert.Equal(-1, albums.Del(id, user + 1));
            albums.Del(id, user);
            Assert.Equal(0, albums.Info(id).AlbumID);
        }

        [Fact]
        public void FailingStatementReachesCallerAndRollbackUndoes()
        {
            // An insert into a table that does not exist must surface as SqlException instead of
            // being swallowed.
            Assert.Throws<SqlException>(() => DbHelper.ExecuteNonQuery(CommandType.Text, "Insert Into [NT_NoSuchTable]([ID]) Values(1)"));
            string key = "t" + DateTime.Now.Ticks;
            using (SqlConnection cn = new SqlConnection(VelmeRia.Config.DBConfig.CnString))
            {
                cn.Open();
                // The insert runs inside this test's own transaction through the overload that
                // takes it, and the rollback must leave no ad with that keyword.
                SqlTransaction tr = cn.BeginTransaction();
                DbHelper.ExecuteNonQuery(tr, CommandType.Text, "Insert Into [NT_Ads]([keyword],[Content],[ViewTime],[CompanyID]) Values(@k,'',0,0)", new SqlParameter("@k", key));
                tr.Rollback();
            }
            Assert.Empty(DataAccess.CreateAds().List(key));
        }

        [Fact]
        public void RepeatCommentOnlyAnswerCountsMemberOnce()
        {
            int user = (int)(DateTime.Now.Ticks % 100000000) + 1000000;
            // The vote row is inserted with a different owner id and its id is read back through
            // @@IDENTITY in the same batch.
            object id = DbHelper.ExecuteScalar(CommandType.Text, "Insert Into [NT_Vote]([UserID],[Title]) Values(@u,'v');Select @@IDENTITY", new SqlParameter("@u", user + 1));
            IToVote votes = DataAccess.CreateToVote();
            // Two answers with no option from the same member must leave JCnt at 1.
            votes.Add(new ToVoteInfo { UserID = user, VoteID = Convert.ToInt32(id), OptionID = "", Content = "一" });
            votes.Add(new ToVoteInfo { UserID = user, VoteID = Convert.ToInt32(id), OptionID = "", Content = "二" });
            Assert.Equal(1, Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "Select [JCnt] From [NT_Vote] Where [ID]=@id", new SqlParameter("@id", id))));
        }
    }
}
