-- VelmeRia database schema (SQL Server / T-SQL): the 66 NT_* tables the data layer reads and writes,
-- and the registration procedure NTP_Register (called by 007 user/jihuokanshu.aspx.cs).
-- Run on an empty database. Starting rows: data.sql; first administrator: admin.sql.

CREATE TABLE [NT_Admin] (
    [AdminID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginName] nvarchar(50) NOT NULL DEFAULT (''),
    [TrueName] nvarchar(50) NOT NULL DEFAULT (''),
    [Password] nvarchar(50) NOT NULL DEFAULT (''),
    [State] int NOT NULL DEFAULT (0),
    [LoginTimes] int NOT NULL DEFAULT (0),
    [LastLoginTime] datetime NULL,
    [LastLoginIP] varchar(50) NULL
)
GO
CREATE TABLE [NT_Ads] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [keyword] nvarchar(100) NULL,
    [Content] ntext NULL,
    [ViewTime] int NOT NULL DEFAULT (0),
    [CompanyID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Album] (
    [AlbumID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Title] nvarchar(50) NULL,
    [Description] nvarchar(255) NULL,
    [ImagesCount] int NOT NULL DEFAULT (0),
    [CreateTime] datetime NOT NULL DEFAULT (getdate()),
    [Privacy] int NOT NULL DEFAULT (0),
    [GroupID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Blog] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Title] nvarchar(40) NOT NULL DEFAULT (''),
    [Content] ntext NOT NULL DEFAULT (''),
    [PicPath] nvarchar(255) NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [Privacy] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0),
    [Comments] int NOT NULL DEFAULT (0),
    [Reads] int NOT NULL DEFAULT (0),
    [LastModTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_BLogComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BlogID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(1000) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [IsLock] int NOT NULL DEFAULT (0),
    [CommentID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_BlogDraft] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Title] nvarchar(40) NOT NULL DEFAULT (''),
    [Content] ntext NOT NULL DEFAULT (''),
    [PicPath] nvarchar(255) NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [Privacy] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0),
    [LastModTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [Nt_BookShelf] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ShelfPic] nvarchar(100) NULL,
    [ShelfUrl] nvarchar(100) NULL,
    [ShelfName] nvarchar(100) NULL,
    [ShelfIntro] nvarchar(200) NULL,
    [ShelfType] int NOT NULL DEFAULT (0),
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_CarATC] (
    [HID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HName] nvarchar(100) NOT NULL DEFAULT (''),
    [StartTime] datetime NOT NULL DEFAULT (getdate()),
    [EndTime] datetime NOT NULL DEFAULT (getdate()),
    [GoTime] datetime NOT NULL DEFAULT (getdate()),
    [HDesc] nvarchar(2000) NOT NULL DEFAULT (''),
    [HAppeal] nvarchar(1000) NOT NULL DEFAULT (''),
    [isLock] int NOT NULL DEFAULT (0),
    [isCheck] int NOT NULL DEFAULT (0),
    [CreatTime] datetime NOT NULL DEFAULT (getdate()),
    [CarType] nvarchar(100) NOT NULL DEFAULT (''),
    [PrPrice] nvarchar(20) NOT NULL DEFAULT (''),
    [UserID] nvarchar(200) NOT NULL DEFAULT (''),
    [isRec] int NOT NULL DEFAULT (0),
    [HADDress] nvarchar(100) NOT NULL DEFAULT (''),
    [AssembleTime] datetime NOT NULL DEFAULT (getdate()),
    [CID] int NOT NULL DEFAULT (0),
    [Line] nvarchar(1000) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_CarATCCal] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CName] nvarchar(200) NOT NULL DEFAULT (''),
    [CDesc] nvarchar(200) NOT NULL DEFAULT (''),
    [CSleep] nvarchar(200) NOT NULL DEFAULT (''),
    [Cfood] nvarchar(200) NOT NULL DEFAULT (''),
    [CTr] nvarchar(200) NOT NULL DEFAULT (''),
    [CTrs] nvarchar(200) NOT NULL DEFAULT (''),
    [LogIDS] nvarchar(1000) NOT NULL DEFAULT (''),
    [AlbumID] int NOT NULL DEFAULT (0),
    [MapParam] nvarchar(100) NOT NULL DEFAULT (''),
    [HID] int NOT NULL DEFAULT (0),
    [CID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_CarATCComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Content] nvarchar(200) NOT NULL DEFAULT (''),
    [ATCID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [CreatTime] datetime NOT NULL DEFAULT (getdate()),
    [isLock] int NOT NULL DEFAULT (0),
    [IP] nvarchar(15) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_CarATCMember] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [Islock] int NOT NULL DEFAULT (0),
    [HDesc] nvarchar(200) NOT NULL DEFAULT (''),
    [PNum] nvarchar(50) NOT NULL DEFAULT (''),
    [TEL] nvarchar(30) NOT NULL DEFAULT (''),
    [Mobile] nvarchar(30) NOT NULL DEFAULT (''),
    [LinkMEN] nvarchar(10) NOT NULL DEFAULT (''),
    [CarType] nvarchar(30) NOT NULL DEFAULT (''),
    [CarPro] nvarchar(10) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_CarClub] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [clubName] nvarchar(100) NULL,
    [clubDesc] nvarchar(2000) NULL,
    [clubAnnounce] nvarchar(200) NULL,
    [Province] int NOT NULL DEFAULT (0),
    [City] int NOT NULL DEFAULT (0),
    [privacyFlag] int NOT NULL DEFAULT (0),
    [ischeck] int NOT NULL DEFAULT (0),
    [isLock] int NOT NULL DEFAULT (0),
    [isRec] int NOT NULL DEFAULT (0),
    [CreatTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_CarClubAreaIntro] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AreaName] nvarchar(100) NULL,
    [Intro] ntext NULL
)
GO
CREATE TABLE [NT_CarClubUser] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ClubID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [isAdmin] int NOT NULL DEFAULT (0),
    [State] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Company] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ComPanyName] nvarchar(100) NULL,
    [Intro] ntext NULL,
    [Tel] nvarchar(50) NULL,
    [Contact] nvarchar(50) NULL,
    [Address] nvarchar(200) NULL,
    [Province] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Dict_Area] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ParentID] int NOT NULL DEFAULT (0),
    [Name] nvarchar(50) NOT NULL DEFAULT (''),
    [IsLock] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Dict_MovieSort] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SortName] nvarchar(50) NULL
)
GO
CREATE TABLE [NT_Dict_Vocation] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(50) NOT NULL DEFAULT (''),
    [IsLock] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_DisVote] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [VoteID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Family] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Name] nvarchar(50) NOT NULL DEFAULT (''),
    [Sex] bit NOT NULL DEFAULT (0),
    [Birthday] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Financial] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [ExpenditureOne] int NOT NULL DEFAULT (0),
    [ExpenditureTwo] int NOT NULL DEFAULT (0),
    [Amount] nvarchar(50) NOT NULL DEFAULT (''),
    [Type] int NOT NULL DEFAULT (0),
    [Family] int NOT NULL DEFAULT (0),
    [UseTime] datetime NOT NULL DEFAULT (getdate()),
    [Note] nvarchar(100) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_FinancialType] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [ParentID] int NOT NULL DEFAULT (0),
    [Name] nvarchar(50) NOT NULL DEFAULT (''),
    [Type] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_FootPrint] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [X] nvarchar(50) NOT NULL DEFAULT (''),
    [Y] nvarchar(50) NOT NULL DEFAULT (''),
    [Name] nvarchar(50) NOT NULL DEFAULT (''),
    [Content] nvarchar(2000) NOT NULL DEFAULT (''),
    [ArrivedTime] datetime NOT NULL DEFAULT (getdate()),
    [AddTime] datetime NOT NULL DEFAULT (getdate()),
    [Zoom] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Friend] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [FriendID] int NOT NULL DEFAULT (0),
    [State] int NOT NULL DEFAULT (0),
    [AddTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Greet] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [FriendID] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [IsRead] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_GroupDiscuss] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [BelongTopic] int NOT NULL DEFAULT (0),
    [DiscussType] int NOT NULL DEFAULT (0),
    [Topic] nvarchar(40) NULL,
    [Content] nvarchar(4000) NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NULL,
    [Replys] int NOT NULL DEFAULT (0),
    [ReplyTack] nvarchar(100) NULL,
    [ReplyID] int NULL,
    [SeriesNum] int NULL,
    [State] int NOT NULL DEFAULT (0),
    [TopNum] int NOT NULL DEFAULT (0),
    [LastPoster] int NULL,
    [LastPostTime] datetime NULL,
    [LastPostIP] varchar(15) NULL,
    [LastModifyTime] datetime NULL,
    [LastModifyIP] varchar(15) NULL
)
GO
CREATE TABLE [NT_GroupInvite] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [JoinUserID] int NOT NULL DEFAULT (0),
    [InviteFlag] bit NOT NULL DEFAULT (0),
    [Postscript] nvarchar(255) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NOT NULL DEFAULT (''),
    [Response] int NOT NULL DEFAULT (0),
    [RespTime] datetime NULL,
    [RespIP] varchar(15) NULL
)
GO
CREATE TABLE [NT_GroupMember] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [JoinTime] datetime NOT NULL DEFAULT (getdate()),
    [Grade] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [Nt_GroupType] (
    [GroupID] int NOT NULL PRIMARY KEY,
    [Type] int NULL DEFAULT (0)
)
GO
CREATE TABLE [Nt_GroupVisit] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [VisitTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Help] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SN] nvarchar(20) NOT NULL DEFAULT (''),
    [Title] nvarchar(50) NOT NULL DEFAULT (''),
    [Content] nvarchar(4000) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_Invite] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Email] nvarchar(100) NOT NULL DEFAULT (''),
    [Postscript] nvarchar(255) NOT NULL DEFAULT (''),
    [Code] varchar(50) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [Reply] int NOT NULL DEFAULT (0),
    [ReplyTime] datetime NULL,
    [FriendID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_LeaveWord] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Sender] int NOT NULL DEFAULT (0),
    [Receiver] int NOT NULL DEFAULT (0),
    [Content] nvarchar(200) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [IsLock] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Letter] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Sender] int NOT NULL DEFAULT (0),
    [Receiver] int NOT NULL DEFAULT (0),
    [Title] nvarchar(50) NOT NULL DEFAULT (''),
    [Content] nvarchar(1000) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NOT NULL DEFAULT (''),
    [TopicID] int NOT NULL DEFAULT (0),
    [IsReply] bit NOT NULL DEFAULT (0),
    [LtType] int NOT NULL DEFAULT (0),
    [RelativeID] int NOT NULL DEFAULT (0),
    [isRead] int NOT NULL DEFAULT (0),
    [IsDel] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_MiniBlog] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(1000) NOT NULL DEFAULT (''),
    [mType] nvarchar(50) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] nvarchar(50) NOT NULL DEFAULT (''),
    [IsLock] bit NOT NULL DEFAULT (0),
    [isRec] int NOT NULL DEFAULT (0),
    [Comments] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_MiniBlogComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MiniBlogID] int NOT NULL DEFAULT (0),
    [Commentator] int NOT NULL DEFAULT (0),
    [CommentID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(100) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] nvarchar(15) NOT NULL DEFAULT (''),
    [islock] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Movie] (
    [MovieID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Title] nvarchar(50) NOT NULL DEFAULT (''),
    [Director] nvarchar(255) NOT NULL DEFAULT (''),
    [Billing] nvarchar(255) NOT NULL DEFAULT (''),
    [YearOnShow] int NOT NULL DEFAULT (0),
    [Gut] nvarchar(4000) NOT NULL DEFAULT (''),
    [Comments] int NOT NULL DEFAULT (0),
    [Seen] int NOT NULL DEFAULT (0),
    [Wanna] int NOT NULL DEFAULT (0),
    [Wonna] int NOT NULL DEFAULT (0),
    [Score] int NOT NULL DEFAULT (0),
    [PosterFile] nvarchar(255) NOT NULL DEFAULT (''),
    [zt_dy] nvarchar(50) NOT NULL DEFAULT (''),
    [zt_dy1] nvarchar(50) NOT NULL DEFAULT (''),
    [zt_url] ntext NULL,
    [zt_url1] ntext NULL,
    [IsRec] int NOT NULL DEFAULT (0),
    [AddTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_MovieComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MovieID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [Score] int NOT NULL DEFAULT (0),
    [Comment] nvarchar(255) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_MoviePoster] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MovieID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [PostTime] datetime NULL,
    [PostIP] varchar(15) NULL,
    [FileName] nvarchar(255) NULL
)
GO
CREATE TABLE [NT_MovieSort] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MovieID] int NOT NULL DEFAULT (0),
    [SortID] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NOT NULL DEFAULT (''),
    [CreatorID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_NotePad] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(4000) NOT NULL DEFAULT (''),
    [LastPostTime] datetime NOT NULL DEFAULT (getdate()),
    [LastPostIP] varchar(50) NOT NULL DEFAULT (''),
    [IsLock] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Notice] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Receiver] int NOT NULL DEFAULT (0),
    [Sender] int NOT NULL DEFAULT (0),
    [Content] nvarchar(255) NULL,
    [MsgType] int NOT NULL DEFAULT (0),
    [Correspond] int NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [IsRead] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0),
    [IsDel] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_OnlineUser] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userid] int NOT NULL DEFAULT (0),
    [username] nvarchar(50) NOT NULL DEFAULT (''),
    [lastip] nvarchar(18) NOT NULL DEFAULT (''),
    [lasturl] nvarchar(256) NOT NULL DEFAULT (''),
    [lasttime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Order] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [OrderID] nvarchar(100) NOT NULL DEFAULT (''),
    [Name] nvarchar(100) NOT NULL DEFAULT (''),
    [Description] nvarchar(200) NOT NULL DEFAULT (''),
    [Price] int NOT NULL DEFAULT (0),
    [State] int NOT NULL DEFAULT (0),
    [CreateTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Outbox] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [LetterID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Photo] (
    [PhotoID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AlbumID] int NOT NULL DEFAULT (0),
    [Description] nvarchar(1000) NULL,
    [FilePath] nvarchar(255) NULL,
    [FileSize] int NOT NULL DEFAULT (0),
    [State] int NOT NULL DEFAULT (0),
    [IsCover] bit NOT NULL DEFAULT (0),
    [Comments] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NULL,
    [IsLock] bit NOT NULL DEFAULT (0),
    [PhotoType] int NOT NULL DEFAULT (0),
    [Width] int NOT NULL DEFAULT (0),
    [Height] int NOT NULL DEFAULT (0),
    [UploadUser] int NOT NULL DEFAULT (0),
    [Views] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_PhotoComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PhotoID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(1000) NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] nvarchar(15) NULL,
    [IsLock] bit NOT NULL DEFAULT (0),
    [CommentID] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_PhotoLasso] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PhotoID] int NOT NULL DEFAULT (0),
    [FriendID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [PosX] int NOT NULL DEFAULT (0),
    [PosY] int NOT NULL DEFAULT (0),
    [PosW] int NOT NULL DEFAULT (0),
    [PosH] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NULL,
    [IsLock] bit NOT NULL DEFAULT (0),
    [Description] nvarchar(50) NULL
)
GO
CREATE TABLE [NT_Props] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PropsName] nvarchar(100) NOT NULL DEFAULT (''),
    [Role] nvarchar(200) NOT NULL DEFAULT (''),
    [Integral] int NOT NULL DEFAULT (0),
    [Currency] int NOT NULL DEFAULT (0),
    [Path] nvarchar(100) NOT NULL DEFAULT (''),
    [Total] int NOT NULL DEFAULT (0),
    [Sales] int NOT NULL DEFAULT (0),
    [IsLock] bit NOT NULL DEFAULT (0),
    [Type] int NOT NULL DEFAULT (0),
    [Pvalue] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Request] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Receiver] int NOT NULL DEFAULT (0),
    [Demander] int NOT NULL DEFAULT (0),
    [RequestType] int NOT NULL DEFAULT (0),
    [Content] nvarchar(255) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT (''),
    [ReplyResult] int NOT NULL DEFAULT (0),
    [CorrespondInfo] int NULL
)
GO
CREATE TABLE [NT_Sell_Action] (
    [ActionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [ActionTime] datetime NOT NULL DEFAULT (getdate()),
    [ActionType] nvarchar(100) NOT NULL DEFAULT (''),
    [Ra] int NOT NULL DEFAULT (0),
    [Rb] int NOT NULL DEFAULT (0),
    [Rc] int NOT NULL DEFAULT (0),
    [ChangedName] nvarchar(200) NOT NULL DEFAULT (''),
    [Cash] int NOT NULL DEFAULT (0),
    [RCash] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Sell_Dongzuo] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [aType] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [FriendID] int NOT NULL DEFAULT (0),
    [CreatTime] datetime NOT NULL DEFAULT (getdate()),
    [Content] nvarchar(200) NOT NULL DEFAULT (''),
    [Point] int NOT NULL DEFAULT (0),
    [dType] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Sell_Profit] (
    [ProfitID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Profit] int NOT NULL DEFAULT (0),
    [Date] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [Nt_Sell_Property] (
    [UserID] int NOT NULL PRIMARY KEY,
    [Assets] int NOT NULL DEFAULT (0),
    [Cash] int NOT NULL DEFAULT (0),
    [Worth] int NOT NULL DEFAULT (0),
    [NickName] nvarchar(200) NOT NULL DEFAULT (''),
    [Whos] int NOT NULL DEFAULT (0),
    [Date] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Share] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Title] nvarchar(50) NULL,
    [Description] nvarchar(1000) NULL,
    [ShareType] int NOT NULL DEFAULT (0),
    [URL] nvarchar(200) NULL,
    [CaseID] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NULL,
    [Comments] int NOT NULL DEFAULT (0),
    [Privacy] int NOT NULL DEFAULT (0),
    [FriendIDGroup] nvarchar(500) NOT NULL DEFAULT ('0')
)
GO
CREATE TABLE [NT_ShareComment] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ShareID] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(255) NULL,
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(15) NULL,
    [IsLock] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_SysNotepad] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(200) NULL,
    [PostTime] datetime NULL,
    [PostIP] varchar(15) NULL,
    [ReplyContent] nvarchar(200) NULL,
    [Replier] int NOT NULL DEFAULT (0),
    [ReplyTime] datetime NULL,
    [ReplyIP] varchar(15) NULL
)
GO
CREATE TABLE [NT_ToVote] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [VoteID] int NOT NULL DEFAULT (0),
    [OptionID] ntext NULL,
    [Content] nvarchar(200) NULL
)
GO
CREATE TABLE [NT_User] (
    [UserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Email] nvarchar(100) NOT NULL DEFAULT (''),
    [Password] nvarchar(50) NOT NULL DEFAULT (''),
    [UserName] nvarchar(50) NOT NULL DEFAULT (''),
    [State] int NOT NULL DEFAULT (0),
    [VerifyCode] varchar(11) NOT NULL DEFAULT (''),
    [Province] int NOT NULL DEFAULT (0),
    [City] int NOT NULL DEFAULT (0),
    [Portrait] int NOT NULL DEFAULT (0),
    [integral] int NOT NULL DEFAULT (0),
    [inteyb] int NOT NULL DEFAULT (0),
    [Recommended] int NOT NULL DEFAULT (0),
    [Kid] int NOT NULL DEFAULT (0),
    [RegTime] datetime NOT NULL DEFAULT (getdate()),
    [RegIP] varchar(50) NOT NULL DEFAULT (''),
    [LoginTimes] int NOT NULL DEFAULT (0),
    [LastLoginTime] datetime NOT NULL DEFAULT (getdate()),
    [LastLoginIp] varchar(50) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_UserGroup] (
    [GroupID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupName] nvarchar(15) NULL,
    [UserID] int NOT NULL DEFAULT (0),
    [Members] int NOT NULL DEFAULT (0),
    [Bulletin] nvarchar(255) NULL,
    [NetWork] int NOT NULL DEFAULT (0),
    [Portrait] nvarchar(255) NULL,
    [Publicity] int NOT NULL DEFAULT (0),
    [State] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] nvarchar(15) NULL,
    [Hot] int NULL DEFAULT (0),
    [Ding] int NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_UserInfo] (
    [UserID] int NOT NULL PRIMARY KEY,
    [Sex] int NOT NULL DEFAULT (0),
    [Birthday] datetime NULL,
    [BirthidayDisplay] int NOT NULL DEFAULT (0),
    [Constellation] int NOT NULL DEFAULT (0),
    [HomeProv] int NOT NULL DEFAULT (0),
    [HomeCity] int NOT NULL DEFAULT (0),
    [Vocation] int NOT NULL DEFAULT (0),
    [QQ] nvarchar(50) NOT NULL DEFAULT (''),
    [MSN] nvarchar(100) NOT NULL DEFAULT (''),
    [GTalk] nvarchar(100) NOT NULL DEFAULT (''),
    [Skype] nvarchar(100) NOT NULL DEFAULT (''),
    [Mobile] nvarchar(50) NOT NULL DEFAULT (''),
    [Tel] nvarchar(50) NOT NULL DEFAULT (''),
    [Addr] nvarchar(200) NOT NULL DEFAULT (''),
    [WebSite] nvarchar(200) NOT NULL DEFAULT (''),
    [EmailPrivacy] int NOT NULL DEFAULT (0),
    [MSNPrivacy] int NOT NULL DEFAULT (0),
    [GTalkPrivacy] int NOT NULL DEFAULT (0),
    [QQPrivacy] int NOT NULL DEFAULT (0),
    [SkypePrivacy] int NOT NULL DEFAULT (0),
    [MobilePrivacy] int NOT NULL DEFAULT (0),
    [TelPrivacy] int NOT NULL DEFAULT (0),
    [AddrPrivacy] int NOT NULL DEFAULT (0),
    [WebSitePrivacy] int NOT NULL DEFAULT (0),
    [Favourite] nvarchar(500) NOT NULL DEFAULT (''),
    [FavMusics] nvarchar(500) NOT NULL DEFAULT (''),
    [FavMovies] nvarchar(500) NOT NULL DEFAULT (''),
    [FavCartoons] nvarchar(500) NOT NULL DEFAULT (''),
    [FavGames] nvarchar(500) NOT NULL DEFAULT (''),
    [FavSports] nvarchar(500) NOT NULL DEFAULT (''),
    [FavBooks] nvarchar(500) NOT NULL DEFAULT (''),
    [FavAdages] nvarchar(500) NOT NULL DEFAULT (''),
    [AppreciateMen] nvarchar(500) NOT NULL DEFAULT (''),
    [Presentation] nvarchar(1000) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_UserLog] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [ActionType] int NOT NULL DEFAULT (0),
    [LogTime] datetime NOT NULL DEFAULT (getdate()),
    [LogIP] varchar(50) NOT NULL DEFAULT (''),
    [Description] nvarchar(255) NULL,
    [Remark] nvarchar(255) NULL,
    [CorrespondInfo] int NULL,
    [CorreUserID] int NULL,
    [IsLock] int NOT NULL DEFAULT (0),
    [IsDel] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_UserProps] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [PropsID] int NOT NULL DEFAULT (0),
    [Total] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_UserSetting] (
    [UserID] int NOT NULL PRIMARY KEY,
    [EmailItem] varchar(1000) NOT NULL DEFAULT (''),
    [PrivSpace] int NOT NULL DEFAULT (0),
    [PrivFavourite] int NOT NULL DEFAULT (0),
    [PrivEducate] int NOT NULL DEFAULT (0),
    [PrivLasso] int NOT NULL DEFAULT (0),
    [PrivFriends] int NOT NULL DEFAULT (0),
    [PrivLeaveWord] int NOT NULL DEFAULT (0),
    [PrivMiniBlog] int NOT NULL DEFAULT (0),
    [PrivShare] int NOT NULL DEFAULT (0),
    [PrivMovies] int NOT NULL DEFAULT (0),
    [PrivGroup] int NOT NULL DEFAULT (0),
    [ActUpdateData] bit NOT NULL DEFAULT (1),
    [ActAddFriend] bit NOT NULL DEFAULT (1),
    [ActLeaveWord] bit NOT NULL DEFAULT (1),
    [ActPicComment] bit NOT NULL DEFAULT (1),
    [ActSecede] bit NOT NULL DEFAULT (1),
    [ActDeliver] bit NOT NULL DEFAULT (1),
    [ActLogComment] bit NOT NULL DEFAULT (1),
    [ActMovieComment] bit NOT NULL DEFAULT (1),
    [ActPhotoLasso] bit NOT NULL DEFAULT (1),
    [ActShareComment] bit NOT NULL DEFAULT (1),
    [LastPostTime] datetime NOT NULL DEFAULT (getdate()),
    [LastPostIP] varchar(50) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_visit] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MasterID] int NOT NULL DEFAULT (0),
    [VisitorID] int NOT NULL DEFAULT (0),
    [LastVisitTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_Vote] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Title] nvarchar(100) NOT NULL DEFAULT (''),
    [Intro] nvarchar(1000) NOT NULL DEFAULT (''),
    [Mode] int NOT NULL DEFAULT (0),
    [IsFriend] int NOT NULL DEFAULT (0),
    [AddTime] datetime NOT NULL DEFAULT (getdate()),
    [EndTime] datetime NOT NULL DEFAULT (getdate()),
    [JCnt] int NOT NULL DEFAULT (0),
    [Vcnt] int NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_VoteComm] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [VoteID] int NOT NULL DEFAULT (0),
    [Content] nvarchar(200) NULL,
    [PID] int NOT NULL DEFAULT (0),
    [AddTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_VoteOption] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [VoteID] int NOT NULL DEFAULT (0),
    [OptionName] nvarchar(100) NULL,
    [Cnt] int NOT NULL DEFAULT (0)
)
GO
-- Tables of the user/account classes (004 User.cs, Account.cs): point history, education, career, school and
-- academy dictionaries, games, and the extra e-mail addresses bound to an account.
CREATE TABLE [NT_UserPoint] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Point] int NOT NULL DEFAULT (0),
    [GPoint] int NOT NULL DEFAULT (0),
    [UTF] int NOT NULL DEFAULT (0),
    [Content] nvarchar(100) NOT NULL DEFAULT (''),
    [CreatTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_UserEducation] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [DegreeID] int NOT NULL DEFAULT (0),
    [SchoolID] int NOT NULL DEFAULT (0),
    [AcademyID] int NOT NULL DEFAULT (0),
    [MatriculationYear] int NOT NULL DEFAULT (0),
    [IsLock] int NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_UserCareer] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Company] nvarchar(100) NOT NULL DEFAULT (''),
    [Description] nvarchar(500) NOT NULL DEFAULT (''),
    [JoinYear] int NOT NULL DEFAULT (0),
    [JoinMonth] int NOT NULL DEFAULT (0),
    [LeaveYear] int NULL,
    [LeaveMonth] int NULL,
    [IsStill] bit NOT NULL DEFAULT (0),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_Dict_School] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SchoolName] nvarchar(100) NOT NULL DEFAULT (''),
    [AreaID] int NOT NULL DEFAULT (0),
    [DegreeID] int NOT NULL DEFAULT (0),
    [IsLock] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_Dict_Academy] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SchoolID] int NOT NULL DEFAULT (0),
    [Name] nvarchar(100) NOT NULL DEFAULT (''),
    [IsLock] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [NT_GameClass] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ParentID] int NOT NULL DEFAULT (0),
    [Name] nvarchar(50) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_Game] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ClassID] int NOT NULL DEFAULT (0),
    [flashname] nvarchar(100) NOT NULL DEFAULT (''),
    [flashurl] nvarchar(255) NOT NULL DEFAULT (''),
    [body] nvarchar(4000) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate())
)
GO
CREATE TABLE [NT_UserEmail] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] int NOT NULL DEFAULT (0),
    [Email] nvarchar(100) NOT NULL DEFAULT (''),
    [PostTime] datetime NOT NULL DEFAULT (getdate()),
    [PostIP] varchar(50) NOT NULL DEFAULT ('')
)
GO
-- Registration. RETURN 1 = registered, 2 = e-mail already used, 3 = nickname already used.
-- Adds the NT_User row and the user's NT_UserInfo and NT_UserSetting rows (every privacy set to @PrivDef).
CREATE PROCEDURE NTP_Register
    @Email nvarchar(100),
    @IP varchar(15),
    @Password nvarchar(32),
    @Username nvarchar(50),
    @State int,
    @Province int,
    @City int,
    @NowTime datetime,
    @VerifyCode varchar(11),
    @EmailItem varchar(1000),
    @PrivDef int,
    @Kid int
AS
BEGIN
    DECLARE @UserID int
    IF EXISTS (SELECT [UserID] FROM [NT_User] WHERE [Email] = @Email)
        RETURN 2
    IF EXISTS (SELECT [UserID] FROM [NT_User] WHERE [UserName] = @Username)
        RETURN 3
    IF @City IS NULL
        SET @City = 0
    INSERT INTO [NT_User] ([Email], [Password], [UserName], [State], [VerifyCode], [Province], [City], [Kid], [RegTime], [RegIP], [LastLoginTime], [LastLoginIp])
        VALUES (@Email, @Password, @Username, @State, @VerifyCode, @Province, @City, @Kid, @NowTime, @IP, @NowTime, @IP)
    SELECT @UserID = @@IDENTITY
    INSERT INTO [NT_UserInfo] ([UserID]) VALUES (@UserID)
    INSERT INTO [NT_UserSetting] ([UserID], [EmailItem], [PrivSpace], [PrivFavourite], [PrivEducate], [PrivLasso], [PrivFriends], [PrivLeaveWord], [PrivMiniBlog], [PrivShare], [PrivMovies], [PrivGroup], [LastPostTime], [LastPostIP])
        VALUES (@UserID, @EmailItem, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @PrivDef, @NowTime, @IP)
    RETURN 1
END
GO
-- Tables of the space class (004 Space.cs): the constellation dictionary, space templates, and the space
-- click count that Space.InsertClick keeps per user.
CREATE TABLE [NT_Dict_Constellation] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(20) NOT NULL DEFAULT ('')
)
GO
CREATE TABLE [NT_SpaceTemplate] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TName] nvarchar(50) NOT NULL DEFAULT (''),
    [TPath] nvarchar(255) NOT NULL DEFAULT (''),
    [TPicture] nvarchar(255) NOT NULL DEFAULT (''),
    [CreatTime] datetime NOT NULL DEFAULT (getdate()),
    [IsLock] int NOT NULL DEFAULT (0),
    [IPoint] int NOT NULL DEFAULT (0),
    [GPoint] int NOT NULL DEFAULT (0),
    [isBG] int NOT NULL DEFAULT (0),
    [UserID] int NOT NULL DEFAULT (0),
    [UserNumber] int NOT NULL DEFAULT (0)
)
GO
ALTER TABLE [NT_UserInfo] ADD [Click] int NOT NULL DEFAULT (0)
GO
