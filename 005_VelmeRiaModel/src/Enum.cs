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
		Normal=5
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
		Decline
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
		ComGame=49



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
		/// The explicit 5 leaves 4 unnamed. A member added after InvalidCode would take 4, and a
		/// second one would quietly share 5 with UnexpectedError.
		/// </summary>
		UnexpectedError = 5,
		/// <summary>
		/// Counts on from UnexpectedError, so this is 6.
		/// </summary>
		EmailMayNotSend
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
        ShareOther = 7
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
        CareCar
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
}
