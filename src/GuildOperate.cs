public enum GuildOperate
{
	GetGuildList,			// 获取部落列表
	GetGuildMemberList,		// 获取部落成员
	JoinGuild,				// 加入某个部落
	LeaveGuild,				// 离开某个部落
	CreateGuild,			// 创建一个部落
	DismissGuild,			// 解散一个部落
	SetGuildInfo,			// 设置一个部落信息
	FindGuild,				// 查找某个部落
	KickNumber,				// 踢出某一成员
	UpdateMemberJob,		// 更新部落职务
	SearchGuild,			// 搜索部落
	GetPlayerList,			// 随机获取玩家
	GetCanJoinGuildList,	// 查看能加入部落列表
	GetInvitePlayerList,	// 查看已邀请玩家列表
	GetTopEmpiresAwardsDetail,	// 获取积分玩家信息
	GetStarPrice,			//获取星星价格
	BuyStar,				//购买星星
}
