using System;
using System.Reflection;
using VelmeRia.Config;
namespace VelmeRia.DALFactory
{
    /// <summary>
    /// This class is used to create object for data access
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Read once when the class is first used: the data-access assembly name from the site
        /// configuration, also used as the namespace prefix for every type created here, so
        /// assembly name and root namespace must match.
        /// </summary>
        private static readonly string path = UiConfig.WebDAL;

        #region 将创建数据访问对象的方法定义为静态方法
        /// <summary>
        /// Create object from Friend interface
        /// </summary>
        public static IFriend CreateFriend()
        {
            // Every factory method follows the same pattern: type name is the configured assembly
            // name plus "." plus the class name, e.g. "X" + ".Friend" gives "X.Friend"; a public
            // parameterless constructor is needed.
            string ClassNamespace = path + ".Friend";
            // Assembly.Load throws if no assembly of that name can be found; CreateInstance
            // returns null when the type name is missing, so a renamed class gives a null result
            // here, not an exception.
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // A direct cast: a null instance passes through as null, while a type that does not
            // implement the interface throws InvalidCastException.
            return (IFriend)objType;
        }
        /// <summary>
        /// Create object from UserGroup interface
        /// </summary>
        public static IUserGroup CreateUserGroup()
        {
            string ClassNamespace = path + ".UserGroup";
            // A new instance is made on each call; nothing is cached, so callers own the returned
            // object.
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IUserGroup)objType;
        }
        /// <summary>
        /// Create object from Account interface
        /// </summary>
        public static IAccount CreateAccount()
        {
            string ClassNamespace = path + ".Account";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IAccount)objType;
        }
        /// <summary>
        /// Create object from UserInfo interface
        /// </summary>
        public static IUserInfo CreateUserInfo()
        {
            string ClassNamespace = path + ".UserInfo";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IUserInfo)objType;
        }
        /// <summary>
        /// Create object from UserIndex interface
        /// </summary>
        public static IUserIndex CreateUserIndex()
        {
            string ClassNamespace = path + ".UserIndex";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IUserIndex)objType;
        }
        /// <summary>
        /// Create object from GroupMember interface
        /// </summary>
        public static IGroupMember CreateGroupMember()
        {
            string ClassNamespace = path + ".GroupMember";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IGroupMember)objType;
        }
        /// <summary>
        /// Create object from GroupInvite interface
        /// </summary>
        public static IGroupInvite CreateGroupInvite()
        {
            string ClassNamespace = path + ".GroupInvite";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IGroupInvite)objType;
        }
        /// <summary>
        /// Create object from GroupInvitel interface
        /// </summary>
        public static IGroupInvitel CreateGroupInvitel()
        {
            string ClassNamespace = path + ".GroupInvitel";
            // Only the final "l" sets this apart from GroupInvite; both names must exist as
            // separate classes in the data-access assembly.
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IGroupInvitel)objType;
        }

        /// <summary>
        /// Create object from NotePad interface
        /// </summary>
        public static INotepad CreateNotepad()
        {
            string ClassNamespace = path + ".Notepad";
            // The class name is "Notepad", lower-case "p"; type lookup is case-sensitive, so the
            // implementing class must match this exact spelling.
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (INotepad)objType;
        }

        /// <summary>
        /// Create object from GroupDiscuss interface
        /// </summary>
        public static IGroupDiscuss CreateGroupDiscuss()
        {
            string ClassNamespace = path + ".GroupDiscuss";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IGroupDiscuss)objType;
        }

        /// <summary>
        /// Create object from Letter interface
        /// </summary>
        public static ILetter CreateLetter()
        {
            string ClassNamespace = path + ".Letter";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ILetter)objType;
        }

        /// <summary>
        /// Create Object from FootPrint Interface
        /// </summary>
        public static IFootPrint CreateFootPrint()
        {
            string ClassNamespace = path + ".FootPrint";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IFootPrint)objType;
        }

        /// <summary>
        /// Create Object from IAds Interface
        /// </summary>
        public static IAds CreateAds()
        {
            string ClassNamespace = path + ".Ads";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IAds)objType;
        }

        /// <summary>
        /// Create Object from IShare Interface
        /// </summary>
        public static IShare CreateShare()
        {
            string ClassNamespace = path + ".Share";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IShare)objType;
        }

        /// <summary>
        /// Create Object from IShareComment Interface
        /// </summary>
        public static IShareComment CreateShareComment()
        {
            string ClassNamespace = path + ".ShareComment";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IShareComment)objType;
        }

        /// <summary>
        /// Create Object from ISellFriend Interface
        /// </summary>
        public static ISellFriend CreateSellFriend()
        {
            string ClassNamespace = path + ".SellFriend";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ISellFriend)objType;
        }

        /// <summary>
        /// Create Object from IComment Interface
        /// </summary>
        public static IComment CreateComment()
        {
            string ClassNamespace = path + ".Comment";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IComment)objType;
        }

        /// <summary>
        /// Create Object from IMiniBlog Interface
        /// </summary>
        public static IMiniBlog CreateMiniBlog()
        {
            string ClassNamespace = path + ".MiniBlog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IMiniBlog)objType;
        }


        /// <summary>
        /// Create Object from ILeaveWord Interface
        /// </summary>
        public static ILeaveWord CreateLeaveWord()
        {
            string ClassNamespace = path + ".LeaveWord";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ILeaveWord)objType;
        }

        /// <summary>
        /// Create Object from ISysNotepad Interface
        /// </summary>
        public static ISysNotepad CreateSysNotepad()
        {
            string ClassNamespace = path + ".SysNotepad";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ISysNotepad)objType;
        }

        /// <summary>
        /// Create Object from IVote Interface
        /// </summary>
        public static IVote CreateVote()
        {
            string ClassNamespace = path + ".Vote";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IVote)objType;
        }


        /// <summary>
        /// Create Object from IVoteOption Interface
        /// </summary>
        public static IVoteOption CreateVoteOption()
        {
            string ClassNamespace = path + ".VoteOption";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IVoteOption)objType;
        }

        /// <summary>
        /// Create Object from IVoteComm Interface
        /// </summary>
        public static IVoteComm CreateVoteComm()
        {
            string ClassNamespace = path + ".VoteComm";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IVoteComm)objType;
        }


        /// <summary>
        /// Create Object from ICompany Interface
        /// </summary>
        public static ICompany CreateCompany()
        {
            string ClassNamespace = path + ".Company";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICompany)objType;
        }


        /// <summary>
        /// Create Object from IBookShelf Interface
        /// </summary>
        public static IBookShelf CreateBookShelf()
        {
            string ClassNamespace = path + ".BookShelf";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IBookShelf)objType;
        }

        /// <summary>
        /// Create Object from IBlog Interface
        /// </summary>
        public static IBlog CreateBlog()
        {
            string ClassNamespace = path + ".Blog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IBlog)objType;
        }

        /// <summary>
        /// Create Object from IProps Interface
        /// </summary>
        public static IProps CreateProps()
        {
            string ClassNamespace = path + ".Props";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IProps)objType;
        }

        /// <summary>
        /// Create Object from ISpace Interface
        /// </summary>
        public static ISpace CreateSpace()
        {
            string ClassNamespace = path + ".Space";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ISpace)objType;
        }
        #endregion


        /// <summary>
        /// Create object from Photo interface
        /// </summary>
        public static IPhoto CreatePhoto()
        {
            string ClassNamespace = path + ".Photo";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IPhoto)objType;
        }

        /// <summary>
        /// Create object from Album interface
        /// </summary>
        public static IAlbum CreateAlbum()
        {
            string ClassNamespace = path + ".Album";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IAlbum)objType;
        }

        /// <summary>
        /// Create object from Manager interface
        /// </summary>
        public static IManager CreateManager()
        {
            string ClassNamespace = path + ".Manager";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IManager)objType;
        }

        /// <summary>
        /// Create object from IPhotoLasso interface
        /// </summary>
        public static IPhotoLasso CreatePhotoLasso()
        {
            string ClassNamespace = path + ".PhotoLasso";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IPhotoLasso)objType;
        }

        /// <summary>
        /// Create Object from IPhotoComment Interface
        /// </summary>
        public static IPhotoComment CreatePhotoComment()
        {
            string ClassNamespace = path + ".PhotoComment";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IPhotoComment)objType;
        }

        /// <summary>
        /// Create Object from IMovie Interface
        /// </summary>
        public static IMovie CreateMovie()
        {
            string ClassNamespace = path + ".Movie";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IMovie)objType;
        }


        /// <summary>
        /// Create Object from ICarClub Interface
        /// </summary>
        public static ICarClub CreateCarClub()
        {
            string ClassNamespace = path + ".CarClub";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarClub)objType;
        }

        /// <summary>
        /// Create Object from ICarClubUser Interface
        /// </summary>
        public static ICarClubUser CreateCarClubUser()
        {
            string ClassNamespace = path + ".CarClubUser";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarClubUser)objType;
        }

        /// <summary>
        /// Create Object from ICarClubAreaIntro Interface
        /// </summary>
        public static ICarClubAreaIntro CreateCarClubAreaIntro()
        {
            string ClassNamespace = path + ".CarClubAreaIntro";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarClubAreaIntro)objType;
        }

        /// <summary>
        /// Create Object from IOnlineUser Interface
        /// </summary>
        public static IOnlineUser CreateOnlineUser()
        {
            string ClassNamespace = path + ".OnlineUser";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IOnlineUser)objType;
        }

        /// <summary>
        /// Create Object from IFinancial Interface
        /// </summary>
        public static IFinancial CreateFinancial()
        {
            string ClassNamespace = path + ".Financial";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IFinancial)objType;
        }

        /// <summary>
        /// Create Object from IUtilPage Interface
        /// </summary>
        public static IUtilPage CreateUtilPage()
        {
            string ClassNamespace = path + ".UtilPage";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IUtilPage)objType;
        }

        /// <summary>
        /// Create Object from IDisVote Interface
        /// </summary>
        public static IDisVote CreateDisVote()
        {
            string ClassNamespace = path + ".DisVote";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IDisVote)objType;
        }

        /// <summary>
        /// Create Object from IToVote Interface
        /// </summary>
        public static IToVote CreateToVote()
        {
            string ClassNamespace = path + ".ToVote";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IToVote)objType;
        }

        /// <summary>
        /// Create Object from IUser Interface
        /// </summary>
        public static IUser CreateUser()
        {
            // Unlike the other factories, no leading interface comment fixes what User holds;
            // UserInfo, UserIndex and User are three separate classes.
            string ClassNamespace = path + ".User";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IUser)objType;
        }

        /// <summary>
        /// Create Object from IDict Interface
        /// </summary>
        public static IDict CreateDict()
        {
            string ClassNamespace = path + ".Dict";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IDict)objType;
        }

        /// <summary>
        /// Create Object from IHelp Interface
        /// </summary>
        public static IHelp CreateHelp()
        {
            string ClassNamespace = path + ".Help";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (IHelp)objType;
        }

        /// <summary>
        /// Create Object from ICarATC Interface
        /// </summary>
        public static ICarATC CreateCarATC()
        {
            string ClassNamespace = path + ".CarATC";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarATC)objType;
        }

        /// <summary>
        /// Create Object from ICarATCMember Interface
        /// </summary>
        public static ICarATCMember CreateCarATCMember()
        {
            string ClassNamespace = path + ".CarATCMember";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarATCMember)objType;
        }

        /// <summary>
        /// Create Object from ICarATCCal Interface
        /// </summary>
        public static ICarATCCal CreateCarATCCal()
        {
            string ClassNamespace = path + ".CarATCCal";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarATCCal)objType;
        }

        /// <summary>
        /// Create Object from ICarATCComment Interface
        /// </summary>
        public static ICarATCComment CreateATCComment()
        {
            // The method name drops the "Car" prefix, but the class looked up is still
            // "CarATCComment".
            string ClassNamespace = path + ".CarATCComment";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (ICarATCComment)objType;
        }
    }
}
