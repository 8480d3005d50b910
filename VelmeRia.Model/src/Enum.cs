namespace VelmeRia.Model
{
	/// <summary>
	/// 用户状态
	/// </summary>
	public enum EnumUserState:int
	{
		/// <summary>
		/// 注册
		/// </summary>
		Register=0,
		/// <summary>
		/// 锁定
		/// </summary>
		Lock,
		/// <summary>
		/// 正常
		/// </summary>
		Normal=5,
		/// <summary>
		/// 管理员帐号停用 (NT_Admin.State)
		/// </summary>
		Disabled = 2,
		/// <summary>
		/// 后台用户编辑页的中文名称，按字义取上面的值
		/// </summary>
		未激活 = Register,
		锁定 = Lock,
		正常 = Normal
	}
	/// <summary>
	/// 请求类型
	/// </summary>
	public enum EnumRequestType:int
	{
		/// <summary>
		/// Numbering starts at 1, so a default 0 matches no request type.
		/// </summary>
		MakeFriends=1,
		/// <summary>
		/// 邀请加入群组
		/// </summary>
		InviteGroup=3,
		/// <summary>
		/// 申请加入群组
		/// </summary>
		ApplyGroup=4
	}
	/// <summary>
	/// 回复消息枚举
	/// </summary>
	public enum EnumReply
	{
		/// <summary>
		/// Zero makes NoneReply the default value. Agree is 1 and Decline is 2 by order.
		/// </summary>
		NoneReply=0,
		Agree,
		Decline,
		/// <summary>
		/// 好友请求页使用的名称：接受 = Agree，拒绝 = Decline
		/// </summary>
		Accept = Agree,
		Refuse = Decline
	}
	/// <summary>
	/// 用户行为
	/// </summary>
	public enum EnumUserAction:int
	{
		//登陆
		LogIn=1,
		//注销
		LogOut = 2,
		//建群
		AddGroup = 5,
		//解散群
		ExitGroup = 6,
		//加入群
		JoinGroup = 7,
		//退出群
		OutGroup = 8,
		//取回密码
		RetrievePassword = 9,
		//添加好友
		BeFriends = 10,
		//建立相册
		CreateAlbum = 11,
		//删除相册
		DelAlbum = 12,
		//添加相片
		AddPhoto = 13,
		//删除相片
		DelPhoto = 14,
		//修改头像
		UpdateHead = 15,
		//添加套圈
		AddLasso = 16,
		//删除套圈
		DelLasso = 17,
		//添加分享
		AddShare = 18,
		//删除分享
		DelShare = 19,
		//发表日志
		DeliverBlog = 20,
		//评论
		CommentBlog = 21,
		//添加topic
		AddTopic = 22,
		//转帖
		ReTopic = 23,
		//删除主题
		DelTopic = 24,
		//添加分享评论
		AddShareComm = 25,
		//删除分享评论
		DelShareComm = 27,
		//修改日志
		ModifyBlog = 28,
		//修改姓名
		ChangeName = 29,
		//修改email
		ChangeEmail = 30,
		/// <summary>
		/// 修改地址
		/// </summary>
		ChangeAddr = 31,
		/// <summary>
		/// 修改联系方式
		/// </summary>
		ChangeContact = 32,
		/// <summary>
		/// 修改基本资料
		/// </summary>
		ChangeBasic = 33,
		/// <summary>
		/// 修改爱好特长
		/// </summary>
		ChangeFavor = 34,
		/// <summary>
		/// 留言
		/// </summary>
		MovieComment = 35,
		DelReply = 36,
        /// <summary>
        /// 更改家乡信息
        /// </summary>
		ChangeHome = 37,
		/// <summary>
		/// 分享日志
		/// </summary>
		ShareBlog = 38,
		/// <summary>
		/// 分享相册
		/// </summary>
		ShareAlbum = 39,
		/// <summary>
		/// 分享迷你话
		/// </summary>
		MiniBlog =40,
		/// <summary>
		/// 分享图片
		/// </summary>
		SharePhoto = 41,
		/// <summary>
		/// 分享好友
		/// </summary>
		ShareFriend = 42,
		/// <summary>
		/// 分享视频
		/// </summary>
		ShareViode = 43,
		/// <summary>
		/// 分享网站
		/// </summary>
		ShareWeb = 44,
		/// <summary>
		/// 虚拟财产交易
		/// </summary>
		Financial = 45,
		/// <summary>
		/// 购买好友
		/// </summary>
		BuyFriend = 46,
		/// <summary>
		/// Explicit numbers keep these stored codes fixed whatever order members are listed in.
		/// </summary>
		AddVote=47,
		ToVote=48,
		ComGame=49,
		/// <summary>
		/// 以下名称是代码各处对上面同一行为的其他写法，取同一个值（别名）。
		/// 同一个 switch 里出现的名称必须不同值。
		/// </summary>
		//登陆
		Login = LogIn,
		//注销
		Logout = LogOut,
		Logoff = LogOut,
		//建群
		CreateGroup = AddGroup,
		PostGroup = AddGroup,
		//解散群
		DeleteGroup = ExitGroup,
		DelGroup = ExitGroup,
		//加入群
		JoinInGroup = JoinGroup,
		EnterGroup = JoinGroup,
		//退出群
		DropGroup = OutGroup,
		QuitGroup = OutGroup,
		//取回密码
		RetPassword = RetrievePassword,
		//添加好友
		addFriend = BeFriends,
		AddFriends = BeFriends,
		MakeFriend = BeFriends,
		//添加相片
		UpLoadPhoto = AddPhoto,
		UploadPhoto = AddPhoto,
		PhotoUpload = AddPhoto,
		//删除相片
		DeletePhoto = DelPhoto,
		//修改头像
		UploadNewPortrait = UpdateHead,
		ChangePortrait = UpdateHead,
		ChangeHeadPhoto = UpdateHead,
		changeface = UpdateHead,
		//照片圈人
		照片 = AddLasso,
		Lasso = AddLasso,
		LaAddFriendPhoto = AddLasso,
		TagPhoto = AddLasso,
		CorrespondingUser = AddLasso,
		//删除圈人
		删除圈人 = DelLasso,
		LaDelFriendPhoto = DelLasso,
		//添加分享
		Share = AddShare,
		//删除分享
		系统删除分享 = DelShare,
		//发表日志
		PostBlog = DeliverBlog,
		CreatBlog = DeliverBlog,
		publicblog = DeliverBlog,
		//评论日志
		CommentsBlog = CommentBlog,
		BlogComment = CommentBlog,
		//发表主题
		PublishNewForumArticle = AddTopic,
		Createtopic = AddTopic,
		CreateGroupDisucss = AddTopic,
		PostDiscuss = AddTopic,
		//回复主题
		ReplyToAUser = ReTopic,
		Responsetopic = ReTopic,
		RecoverGroupDisucss = ReTopic,
		ReuturnDiscuss = ReTopic,
		//删除主题
		DelMyTopic = DelTopic,
		//添加分享评论
		AddShareComment = AddShareComm,
		分享评论 = AddShareComm,
		ShareComment = AddShareComm,
		PostShareComment = AddShareComm,
		Comment = AddShareComm,
		//删除分享评论
		ManageDeleteShareComment = DelShareComm,
		分享评论删除 = DelShareComm,
		//修改日志
		EditBlog = ModifyBlog,
		UpdateBlog = ModifyBlog,
		//修改姓名
		updateName = ChangeName,
		//修改所在地/网络
		updateNetWork = ChangeAddr,
		UpdateUserBelong = ChangeAddr,
		//修改联系方式
		contact = ChangeContact,
		UpdateStyleInfo = ChangeContact,
		//修改基本资料
		base_info = ChangeBasic,
		UpdateBaseInfo = ChangeBasic,
		//修改爱好特长
		profile = ChangeFavor,
		UpdateDetailsInfo = ChangeFavor,
		//评论电影
		PostMovieComment = MovieComment,
		ViewedMovie = MovieComment,
		//删除回复
		DelMyReply = DelReply,
		//更改家乡
		updateHometown = ChangeHome,
		UpdateHomeName = ChangeHome,
		//分享日志
		分享日志 = ShareBlog,
		shareBlog = ShareBlog,
		BlogShare = ShareBlog,
		//分享相册
		分享相册 = ShareAlbum,
		AlbumShare = ShareAlbum,
		//心情日记
		SaveMini = MiniBlog,
		MinblogShare = MiniBlog,
		//分享相片
		分享相片 = SharePhoto,
		PhotoShare = SharePhoto,
		//分享好友
		分享朋友 = ShareFriend,
		UserShare = ShareFriend,
		//分享视频
		分享视频 = ShareViode,
		VideoShare = ShareViode,
		//分享网页
		分享网页 = ShareWeb,
		HtmlShare = ShareWeb,
		LinkCentre = ShareWeb,
		//理财流水帐
		编辑好友租金 = Financial,
		AddFinancial = Financial,
		//买卖好友
		买卖好友 = BuyFriend,
		Selling = BuyFriend,
		Albuminvitation = BuyFriend,
		//新增投票
		UserCreateVote = AddVote,
		VotePost = AddVote,
		//参与投票
		User_VoteIn = ToVote,
		UserPlayVote = ToVote,
		votepost = ToVote,
		/// <summary>
		/// 以下行为在上面没有对应项，从 50 起编号；数值存于 NT_UserLog.ActionType，不可改动。
		/// </summary>
		//收藏
		AddFavorites = 50,
		//创建聚会
		CreateParty = 51,
		//参加聚会
		joinparty = 52,
		//分享图片(动态页)
		SharePic = 53,
		//加入群(首页动态)
		RecoverGroup = 54,
		//修改相册
		UpdateAlbum = 55,
		//修改相片
		UpdatePhoto = 56,
		//操作群组主题
		OperateGroupDisucss = 57,
		//删除日志
		DeleteBlog = 58,
		//空间链接
		SpaceLink = 59,
		//修改学校信息
		UpdateSchoolInfo = 60,
		//消息
		MsgBox = 61,
		//应用消息
		AppMessage = 62,
		//删除好友
		DeleteFriend = 63,
		//回复分享评论
		ReturnShareComment = 64,
		//下载文件
		DownloadFile = 65,
		//访问
		UserVisit = 66,
		//送花
		SendFlower = 67,
		//砸蛋
		SendEgg = 68,
		//问答
		Interlocution = 69,
		//设置相册封面
		SetPhotoCover = 70,
		//群内主题
		CreateInTopic = 71,
		//群外主题
		CreateOutTopic = 72,
		//评论群外主题
		CMTOutTopic = 73,
		//查看主题
		ViewTopic = 74,
		//群相册
		PhotoCreate = 75,
		//系统删除分享单条动态
		系统删除分享单条动态 = 76
	}
	/// <summary>
	/// 注册返回
	/// </summary>
	public enum EnumRegister:int
	{
		/// <summary>
		/// Values 0 to 3 come from order, so inserting a member above InvalidCode renumbers stored
		/// results.
		/// </summary>
		Succeed=0,
		EmailRepeat,
		RegInviteCode,
		InvalidCode,
		/// <summary>
		/// The explicit 5 skips 4, which Waitverify below takes explicitly. A member added after
		/// InvalidCode without a value would also take 4, and a second one would share 5 with
		/// UnexpectedError.
		/// </summary>
		UnexpectedError = 5,
		/// <summary>
		/// Counts on from UnexpectedError, so this is 6.
		/// </summary>
		EmailMayNotSend,
		/// <summary>
		/// 已注册，等待邮件确认（注册页、接口、导入、邀请注册各用一个名称）
		/// </summary>
		Waitverify = 4,
		Emailcode = Waitverify,
		USER_SENDEMAIL_OK = Waitverify,
		/// <summary>
		/// 被邀请的邮箱已经注册
		/// </summary>
		InviteEmail_Exists = 7,
		/// <summary>
		/// 以下为其他页面对上面结果的写法（同值别名）
		/// </summary>
		Success = Succeed,
		OK = Succeed,
		PassedEmail = EmailRepeat,
		Email_Exists = EmailRepeat,
		USER_NAME_EXIST = EmailRepeat,
		InviteCode_Error = InvalidCode
	}
	/// <summary>
	/// 分享类型，对应为了数据库DICT_SHARETYPE表中的固定类型
	/// </summary>
	public enum EnumShareType:int
	{ 
		/// <summary>
		/// 网页
		/// </summary>
		ShareWeb = 1,
        /// <summary>
        /// 相片
        /// </summary>
        SharePhoto = 2,
        /// <summary>
        /// 相册
        /// </summary>
        ShareAlbum = 3,
        /// <summary>
        /// 日志
        /// </summary>
        ShareBlog = 4,
        /// <summary>
        /// 视频
        /// </summary>
        ShareViode = 5,
        /// <summary>
        /// 朋友
        /// </summary>
        ShareFriend = 6,
        /// <summary>
        /// 其他分享
        /// </summary>
        ShareOther = 7,
        /// <summary>
        /// 数据层按中文名称区分的同值写法
        /// </summary>
        网页 = ShareWeb,
        相片 = SharePhoto,
        相册 = ShareAlbum,
        日志 = ShareBlog,
        视频 = ShareViode,
        好友 = ShareFriend,
        /// <summary>
        /// 网址分享
        /// </summary>
        Url = ShareWeb,
        /// <summary>
        /// 转发分享时页面把原分享的 (int)ShareType 作为类型码 "1".."7" 传回，
        /// ShareOperator 依次映射到以下名称，所以取值与类型码相同
        /// </summary>
        Pure = 1,
        Profile = 2,
        Users = 3,
        Case = 4,
        Groups = 5,
        Spaces = 6,
        SpaceAlbum = 7
    }
	/// <summary>
	/// 房子道具类型，0:红包    1:花     2:除税器    3:加饱     4:加油     5:快跑
	/// </summary>
	public enum EnumPropsType
	{
		/// <summary>
		/// Values follow position from 0 to 7, so OilSystem is 6 and CareCar is 7. Reordering or
		/// inserting members changes the stored values.
		/// </summary>
		RedEnvelope,
		Flowers,
		EscTax,
		AddHungry,
		AddOil,
		Run,
        OilSystem,
        CareCar,
        /// <summary>
        /// 后台道具页使用的名称，与上面按中文名称一一对应
        /// </summary>
        redpacket = RedEnvelope,
        flower = Flowers,
        tax = EscTax,
        food = AddHungry,
        oil = AddOil,
        car = Run,
        machine = OilSystem,
        cosmetics = CareCar
	}
    /// <summary>
    /// 学历
    /// </summary>
    public enum EnumStudyGrade
    {
        /// <summary>
        /// 初中
        /// </summary>
        JuniorHigh = 1,
        /// <summary>
        /// 高中
        /// </summary>
        SeniorHigh,
        /// <summary>
        /// 大学
        /// </summary>
        College,
        /// <summary>
        /// 硕士
        /// </summary>
        Master,
        /// <summary>
        /// 博士
        /// </summary>
        Doctor
    }
	/// <summary>
	/// 管理员操作类型（仅作 AdminLog 的参数类型）
	/// </summary>
	public enum EnumAdminAction
	{
	}
	/// <summary>
	/// 车友会加入权限，存于 NT_CarClub.privacyFlag
	/// </summary>
	public enum EnumCarClubPrivacy
	{
		/// <summary>
		/// 公开，直接加入
		/// </summary>
		Public = 0,
		/// <summary>
		/// 需申请加入
		/// </summary>
		Private = 1,
		/// <summary>
		/// 拒绝任何人加入
		/// </summary>
		Lock = 2
	}
	/// <summary>
	/// 好友邀请方式；邀请注册页回传 mode=2 表示网址邀请
	/// </summary>
	public enum EnumFriendInviteMode
	{
		邮箱邀请 = 1,
		网址邀请 = 2
	}
	/// <summary>
	/// 群成员级别，存于 NT_GroupMember.Grade：0群主，1管理员，2成员，3黑名单
	/// （车友会建群写 0，加入写 2；成员列表按 Grade 升序并排除 3）
	/// </summary>
	public enum EnumGroupGrade
	{
		/// <summary>
		/// 群主
		/// </summary>
		groupcaptain = 0,
		Manager = groupcaptain,
		/// <summary>
		/// 管理员
		/// </summary>
		Admin = 1,
		/// <summary>
		/// 普通成员
		/// </summary>
		User = 2,
		Normal = User,
		NormalMember = User,
		/// <summary>
		/// 黑名单
		/// </summary>
		Blacklist = 3
	}
	/// <summary>
	/// 群组公开程度，存于 NT_UserGroup.Publicity
	/// </summary>
	public enum EnumGroupPrivacy
	{
		/// <summary>
		/// 公开
		/// </summary>
		Public = 0,
		settingall = Public,
		/// <summary>
		/// 半公开（需管理员审核）
		/// </summary>
		ManageAudit = 1,
		SemiPublic = ManageAudit,
		/// <summary>
		/// 私密
		/// </summary>
		Private = 2
	}
	/// <summary>
	/// 锁定标记：0 未锁定，1 锁定（库中为 bit 或 int）。各处用不同名称，同义者同值
	/// </summary>
	public enum EnumIsLock
	{
		/// <summary>
		/// 未锁定/正常
		/// </summary>
		UnLock = 0,
		UNLOCK = UnLock,
		No = UnLock,
		False = UnLock,
		Normal = UnLock,
		Open = UnLock,
		否 = UnLock,
		正常 = UnLock,
		/// <summary>
		/// 锁定/屏蔽
		/// </summary>
		Lock = 1,
		Yes = Lock,
		True = Lock,
		是 = Lock,
		锁定 = Lock,
		屏蔽 = Lock,
		/// <summary>
		/// 活动报名未审核（活动页把 Islock 1 显示为“未审核”）
		/// </summary>
		未审核 = Lock
	}
	/// <summary>
	/// 登录结果。后台、登录页、接口页各用一套名称，同义者同值
	/// </summary>
	public enum EnumLoginState
	{
		/// <summary>
		/// 帐号或密码错误（后台）
		/// </summary>
		Error = 0,
		/// <summary>
		/// 登录成功
		/// </summary>
		OK = 1,
		Success = OK,
		登录成功 = OK,
		ManagerLogin = OK,
		/// <summary>
		/// 密码错误
		/// </summary>
		PassWordErr = 2,
		密码错误 = PassWordErr,
		/// <summary>
		/// 会员不存在
		/// </summary>
		NoUser = 3,
		UserEmailNotExists = NoUser,
		会员不存在 = NoUser,
		/// <summary>
		/// 帐号被锁定
		/// </summary>
		Lock = 4,
		KILLED = Lock,
		账号被锁定 = Lock,
		/// <summary>
		/// 帐号停用（后台）
		/// </summary>
		Disabled = 5
	}
	/// <summary>
	/// 通知类型，存于 NT_Notice.MsgType；数据层写入名与通知页显示名同义者同值
	/// </summary>
	public enum EnumNotifyType
	{
		/// <summary>
		/// 同意成为好友
		/// </summary>
		FriendConfirm = 1,
		/// <summary>
		/// 评论了日志
		/// </summary>
		NewTrack = 2,
		CommentBlog = NewTrack,
		/// <summary>
		/// 确认好友描述
		/// </summary>
		FriendDescConfirm = 3,
		/// <summary>
		/// 在照片中圈了自己
		/// </summary>
		MarkInPhoto = 4,
		圈属于你 = MarkInPhoto,
		/// <summary>
		/// 在照片中把你圈了出来
		/// </summary>
		MarkOutPhoto = 5,
		圈了出来 = MarkOutPhoto,
		/// <summary>
		/// 留言板留言
		/// </summary>
		PostInWall = 6,
		/// <summary>
		/// 评论了相片
		/// </summary>
		PhotoMessage = 7,
		photo = PhotoMessage,
		/// <summary>
		/// 设置成群管理员
		/// </summary>
		GroupAdmin = 8,
		SetAdmin = GroupAdmin,
		/// <summary>
		/// 评论了心情日记
		/// </summary>
		MiniBlog = 9,
		Diary = MiniBlog,
		TA评论日记 = MiniBlog,
		/// <summary>
		/// 回复了群组主题
		/// </summary>
		GroupDiscuss = 10,
		GotAReplyOfYourTopic = GroupDiscuss,
		/// <summary>
		/// 赠送道具
		/// </summary>
		GiveProps = 11,
		GiftProps = GiveProps,
		/// <summary>
		/// 买卖好友
		/// </summary>
		BuyFriend = 12,
		买卖好友 = BuyFriend,
		/// <summary>
		/// 参与了投票
		/// </summary>
		ToVote = 13,
		System_Follow = ToVote
	}
	/// <summary>
	/// 删除相册时清理的通知类型（与 EnumNotifyType.PhotoMessage 同值：相片评论通知，Correspond 为 PhotoID）
	/// </summary>
	public enum EnumNotice
	{
		laAlbumcomment = 7
	}
	/// <summary>
	/// 删除相片时清理的通知类型（与 EnumNotifyType.PhotoMessage 同值：Correspond 为该 PhotoID 的通知）
	/// </summary>
	public enum EnumNoticeType
	{
		UploadNewPhoto = 7
	}
	/// <summary>
	/// 删除群组时清理的通知类型（与 EnumNotifyType.GroupAdmin 同值：Correspond 为 GroupID）
	/// </summary>
	public enum MessageType
	{
		Group = 8
	}
	/// <summary>
	/// 隐私设置，存于各表 Privacy 列：0全站，1同网络及好友，2仅好友，3仅自己
	/// （相册、日志页面按 "0".."3" 提交；空间页 CheckSpace(int) 同此编号）。各页名称不同，同义者同值
	/// </summary>
	public enum EnumPrivacy
	{
		/// <summary>
		/// 全站可见
		/// </summary>
		show_all = 0,
		All = show_all,
		settingall = show_all,
		/// <summary>
		/// 相同网络用户及好友可见
		/// </summary>
		show_netfriendto = 1,
		NetFriend = show_netfriendto,
		NetUser = show_netfriendto,
		SameCollege = show_netfriendto,
		settingnetwork = show_netfriendto,
		PassFriendVisit = show_netfriendto,
		注册用户 = show_netfriendto,
		/// <summary>
		/// 仅好友可见
		/// </summary>
		show_friendto = 2,
		Friend = show_friendto,
		settingfriend = show_friendto,
		FriendOnly = show_friendto,
		FriendVisit = show_friendto,
		好友 = show_friendto,
		朋友 = show_friendto,
		/// <summary>
		/// 仅自己可见
		/// </summary>
		show_forbirdden = 3,
		Private = show_forbirdden,
		Hidden = show_forbirdden,
		Self = show_forbirdden,
		settingself = show_forbirdden,
		ShareSelf = show_forbirdden,
		OnesVisit = show_forbirdden,
		仅自己 = show_forbirdden
	}
	/// <summary>
	/// 页面隐私类型
	/// </summary>
	public enum EnumPrivacyType
	{
		/// <summary>
		/// 仅好友（与 EnumPrivacy.Friend 同值）
		/// </summary>
		OnlyFriend = 2
	}
	/// <summary>
	/// 系统请求类型，与 EnumRequestType 同存于 NT_Request.RequestType
	/// </summary>
	public enum EnumSysRequest
	{
		/// <summary>
		/// 邀请加入群组 (EnumRequestType.InviteGroup)
		/// </summary>
		InviteJoinGroup = 3,
		/// <summary>
		/// 申请加入群组 (EnumRequestType.ApplyGroup)
		/// </summary>
		JoinGroupRequest = 4
	}
	/// <summary>
	/// 用户积分：数值为 updateinte 增减的分数
	/// </summary>
	public enum EnumUserInte
	{
		/// <summary>
		/// 创建群，与创建相册同分
		/// </summary>
		创建群 = 5
	}
	/// <summary>
	/// SQL 条件模糊匹配方式（Util.GetStr：1左模糊，2右模糊，3左右模糊）
	/// </summary>
	public enum SqlBlur
	{
		Both = 3
	}
}
