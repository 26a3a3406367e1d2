using System;

namespace CProto {

/// <summary>
/// Every protocol constant shares this one enum, so many members have the same number, such as
/// RESPONSE_FAIL, OBJACCOUNT and LIFEATT_LEVEL, which are all 1. A value means something only in
/// the field it is read from. ToString or Enum.GetName on a shared value returns one of the
/// matching names, with no rule for which. Enum.IsDefined is true for almost any small number.
/// </summary>
public enum CONSTANT
{
	//网络协议主版本
	Version = 1,	//网络协议主版本
	MinVersion = 1,	//兼容的最低版本
	
	MUST_DO_UPDATE = 1,
	SUGGEST_DO_UPDATE = 2,
	//常用返回值
	RESPONSE_SUCCESS = 0,	//成功
	RESPONSE_FAIL = 1,		//失败
	RESPONSE_FULL = 2,		//背包满
	
	OBJNONE = 0,
	OBJACCOUNT = 1,
	OBJPLAYER = 2,
	OBJMONSTER = 3,
	OBJNPC = 4,
	OBJBUDDY = 5,
	OBJITEM = 6,
	OBJEQUIP = 7,
	OBJTATTOO = 8,
	OBJTRIGGER = 9,

	GEM_GREEN = 0,	//绿色
	GEM_BLUE = 1,	//蓝色
	GEM_PURPLE = 2,	//紫色
	GEM_GOLD = 3,	//金色
	GEM_ORANGE = 4,	//橙色
	GEM_RED = 5,	//红色

	//角色属性类型
	LIFEATT_EXP = 0,	//经验值		
	LIFEATT_LEVEL = 1,		//等级
	LIFEATT_HP = 2,			//体力值
	LIFEATT_HPMAX = 3,		//体力上限
	LIFEATT_SP = 4,			//心智值
	LIFEATT_ANGER	= 5,	//怒气 
	LIFEATT_STRENGTH = 6,	//力量
	LIFEATT_INTELLIGENCE = 7,	//智力
	LIFEATT_SKILL = 8,	//技巧
	LIFEATT_STRENGTH_ADDV = 9,	//力量
	LIFEATT_INTELLIGENCE_ADDV = 10,	//智力
	LIFEATT_SKILL_ADDV = 11,	//技巧
	LIFEATT_STRENGTH_MAX = 12,	//力量
	LIFEATT_INTELLIGENCE_MAX = 13,	//智力
	LIFEATT_SKILL_MAX = 14,	//技巧
	LIFEATT_PHYATT = 15,	//物理伤害	
	LIFEATT_MAGICATT = 16,	//魔法伤害
	LIFEATT_SKILLATT = 17,	//技能伤害
	LIFEATT_PHYDEF	= 18,	//物理穿透
	LIFEATT_MAGICDEF = 19,	//魔法穿透
	LIFEATT_SKILLDEF = 20,	//技能穿透
	LIFEATT_CRIHIT_VALUE = 21,	//暴击伤害
	LIFEATT_CRIHIT_LEVEL = 22,	//暴击概率
	LIFEATT_ACRIHIT_LEVEL = 23,	//专属暴击
	LIFEATT_BLOCK_LEVEL = 24,	//格挡概率
	LIFEATT_ABLOCK_LEVEL = 25,	//禁止格挡
	LIFEATT_MISS_LEVEL = 26,	//闪避概率
	LIFEATT_ACCU_LEVEL = 27,	//精准	
	LIFEATT_BLOCK_VALUE = 28,	//格挡抗性	
	LIFEATT_ATCION_SPEED = 29,	//行动速度	
	LIFEATT_COMBATCAPACITY = 30,	//战斗能力
	LIFEATT_GOLD = 31,		//金币
	LIFEATT_COPPER = 32,	//铜钱
	LIFEATT_SOULCOIN = 33,	//神魂币
	LIFEATT_SOULFORCE = 34,	//神魂值
	LIFEATT_CLOVER = 35,	//四叶草
	LIFEATT_BUDDYTOKEN = 36,	//好友令牌
	LIFEATT_REPUTATION = 37,	//声望
	LIFEATT_CONTRIBUTION = 38,	//贡献
	LIFEATT_SP_MAX = 39,	//心智值上限
	LIFEATT_TURNON_FEATURE = 40, //已开放系统bitmap
	LIFEATT_ROLE_BITMAP = 41,	//角色标记bitmap
	LIFEATT_CHARGE_GOLD	 = 42,//已充值金币量
	LIFEATT_VIP		= 43,		//V头像
	LIFEATT_FIRST_CHARGE = 44,	// 首次充值
	LIFEATT_VIP_GIFT = 45,		// vip 礼包领取情况
	LIFEATT_ARMY_RANK = 46,		// 角色部队副本
	LIFEATT_NEW_REWARD_STEP = 47,		// 角色新手福利
	LIFEATT_MINECOIN	= 48,	//魂晶
	LIFEATT_IS_TEMP_ROLE	= 49, // 测试服临时角色领取标记
	LIFEATT_GANG_ID	= 50, // 角色帮派
	LIFEATT_JULONG  = 51, //举龙功
	LIFEATT_DADI = 52, //大地志
	LIFEATT_FEATS = 53, // 角色军功
	LIFEATT_SEVENDAY_COUNT = 54, // 七日活动个数
	LIFEATT_SEVENDAY_LAST_DATE = 55, // 上次领取七日活动日期
	LIFEATT_SEVENDAY_FIRST = 56, // 七日活动第一次领取优惠开始时间
	LIFEATT_BASE_STRENGTH = 57, // 基础力量
	LIFEATT_BASE_INTELLIGENCE = 58, // 基础智力
	LIFEATT_BASE_SKILL = 59, // 基础技巧
	
	/// <summary>
	/// This is one past the highest index, LIFEATT_BASE_SKILL = 59. An attribute array sized by it
	/// needs a new index below 60, or this count raised along with the new member.
	/// </summary>
	LIFEATT_COUNT = 60,	    //角色属性类型个数

	ACCOUNT_MASK_PHONE = 1,
	ACCOUNT_MASK_GIFT = 2,
	ACCOUNT_MASK_BIND = 3,
	ACCOUNT_MASK_ACTIVE = 4,
	ACCOUNT_MASK_GM = 5,
	//角色标记类型
	ROLE_MASK_BIT_PRACTICE = 0,  // 是否已经用过魔数手册了 
	ROLE_MASK_PHONE_GIFT   = 1,  // 本号是否领取过手机号礼品  
	ROLE_MASK_GIFT         = 2,  // 是否领取过礼品
	ROLE_MASK_NEW_BAG_SIZE_VIP = 3, //新充值传说级卡激活开关
	
	// 任务目标类型
	QUEST_TARGET_KILLMONSTER = 0,	//杀怪
	QUEST_TARGET_USEITEM = 1,	//使用道具
	QUEST_TARGET_GOTOMAP = 2,	//去某地，地牢或者场景
	QUEST_TARGET_TALK = 3,		//交谈
	QUEST_TARGET_HIRESERVANT = 4,	//收佣兵
	QUEST_TARGET_GIFTEXCHANGE = 5,	//开宝箱
	QUEST_TARGET_EXAMINATION = 6,	//谜题
	QUEST_TARGET_RANK = 7,	//军衔
	QUEST_TARGET_EXCHANGE_ITEM = 8,	//道具兑换

	// 任务接受情况
	QUEST_STATUS_SUBMITABLE = 0,	//可提交
	QUEST_STATUS_ACCEPTABLE = 1,	//可接受
	QUEST_STATUS_UNSUBMITABLE = 2,	//不可提交
	QUEST_STATUS_UNACCEPTABLE = 3,	//不可接受	
	/// <summary>
	/// Value 4 is skipped, so a completed quest is 5, not 4.
	/// </summary>
	QUEST_STATUS_SUMMITTED = 5,		//已完成
	
	//任务显示类型
	SHOW_SUBMITABLE = 0,	
	SHOW_ACCEPTABLE = 1,	
	SHOW_UNSUBMITABLE = 2,
	SHOW_NONE = 3,		
	
	//充值 购买类型
	CHARGE_NONE = 0, // 没充值过
	CHARGE_FIRST = 1, // 有首次优惠,且已经充值
	CHARGE_FIRST_AWARD = 2, // 有首次优惠,且已经领取

	//三期 石头兑换
	STONEEXCHANGE_OK = 0,
	STONEEXCHANGE_NOENOUGH = 1,
	STONEEXCHANGE_NOROOM = 2,
	
	//活动找回
	ACTIVITY_REWARD_RECOVER_NOTSTART = 0, // 未开始
	ACTIVITY_REWARD_RECOVER_RUNNING = 1, // 进行中
	ACTIVITY_REWARD_RECOVER_FIN = 2, // 已找回
	
	ACTIVITY_REWARD_RECOVER_RESULT_OK = 0,
	ACTIVITY_REWARD_RECOVER_RESULT_HASGOT = 1,
	ACTIVITY_REWARD_RECOVER_RESULT_BAGFULL = 2,
	ACTIVITY_REWARD_RECOVER_RESULT_NOMONEY = 3,
	ACTIVITY_REWARD_RECOVER_RESULT_ERRID = 4,
	
	MAX_ACCOUNT_LEN = 128,	//用户名最大长度
	MAX_KEY_LEN = 64,	//用户登录密钥最大长度
	MAX_PHONE_LEN = 16,	//用户手机号最大长度
	MAX_INFO_LEN = 32,	//用户信息最大长度
	MAX_TICKET_LEN = 64,	//票据码最大长度
	MAX_UUID_LEN = 64,	//Udid最大长度
	MAX_GIFTCODE_LEN = 64, // 礼包码最大长度
	/// <summary>
	/// Each account may hold at most 3 roles. MAX_ROLELIST_LEN (250) bounds a role list message
	/// instead.
	/// </summary>
	MAX_ROLE_COUNT = 3,	//每个帐户最多3个角色
	MAX_ROLE_NAME_LEN = 128,	//角色名称最大长度
	MAX_ERROR_MSG_LEN = 128,    //客户端错误信息最大长度
	MAX_ROLELIST_LEN = 250, // 最多250条角色记录
	MAX_DUNGEON_RANKLIST_LEN = 5, // 地牢伤害排行榜最大长度

	MAX_BATTLEFIELD_RANKLIST_LEN = 30, // 竞技场排行榜最大长度
	MAX_WORLDBOSS_RANKLIST_LEN = 20, // 世界BOSS排行榜最大长度
	MAX_WORLDBOSS_SETTLELIST_LEN = 100, // 世界BOSS结算列表最大长度
	MAX_TEAMROLE_LEN = 9,	//阵型里的角色数量
	MAX_BARRACKROLE_LEN = 200,	//兵营里角色数量上限
	MAX_BUDDY_CHOOSE_NUM = 3,	//刷新英雄时的最大选择数
	MAX_NORMALSCENENUM_PERPAGE = 32,	//场景地图每屏显示地图数
	MAX_SCENEMAP_SIZE = 256,	//场景地图大小，每个地图必须满足大小小于等于该值
	MAX_AUTOBATTLE_MONSTER_COUNT = 30,	//场景中允许单次战斗的最大怪物数
	MAX_ADJOINMAP_LEN = 8,	//场景地图的最多邻接地图个数
	MAX_SCENENAME_LEN = 64,	//场景名称长度
	MAX_SCENEDESC_LEN = 64,	//场景描述长度
	MAX_BATTLE_ACTION_SIZE = 100,	//战报里的最大动作数
	MAX_BATTLE_MEMBER_SIZE = 18,	//玩家、怪物各方成员最大数量
	MAX_MAPEVENT_LEN = 128,	//地图包裹中的地图事件最大数量
	MAX_FORMATION_LOC_NUM = 9,	//阵型中的英雄最大数
	MAX_FORMATION_SIZE = 10,	//每个玩家可设置的阵型最大数
	//最大阵型角色数
	MAX_FORMATION_FIGHTERS = 5,
	MAX_SEND_PACK_SIZE = 180, // (1024 * 3 - 300) / 16，理论值，一个协议的最大数量。
	MAX_FORMATION_NAME_LEN = 64,	//阵型名称最大长度
	MAX_BAG_SIZE = 60,	//角色道具最大数量
	/// <summary>
	/// Each VIP tier adds 16 slots: 60, 76, 92 and 108.
	/// </summary>
	MAX_BAG_SIZE_VIP4 = 76,	//角色道具最大数量
	MAX_BAG_SIZE_VIP8 = 92,	//角色道具最大数量
	MAX_BAG_SIZE_VIP11 = 108,	//角色道具最大数量
	MAX_TATTOO_CATCH_SOULS = 36,	//部队纹身可装载纹身数上限
	MAX_TATTOO_LEVEL = 10,//纹身等级上限
	MAX_NPCSALE_OBJ_NUM = 64,	//随机商店中随机上架物品数量上限
	MAX_QUEST_LIST_COUNT = 32,	//一个场景的任务上限个数
	MAX_TRADE_HISTORY_NUM = 8,	//交易后退履历里的最大记录数
	MAX_WEAR_SIZE = 10,	//佩戴装备最大数量
	MAX_TATTOOS_SIZE = 10,	//出战纹身最大数量
	MAX_QUEST_ACCEPTED_LEN = 4,	// 已接受任务数量最大长度
	MAX_QUEST_SUMBITED_LEN = 500,//已完成任务数量最大长度
	/// <summary>
	/// Each quest reward carries at most 2 goods.
	/// </summary>
	MAX_AWARD_GOODS_COUNT = 2, // 任务奖励物品最大数量
	MAX_TACTICS_COUNT = 50, // 最大阵营数量
	MAX_ROLE_LEVEL = 120, // 最大等级
	MAX_HYPERLINK_LEN = 300,//超链接buffer长度
	MAX_PK_HISTORY_COUNT = 5, // 竞技场推荐阵型长度
	MAX_TOPRANK_COUNT = 25, // 竞技场前25名记录数
	MAX_PK_ROLELIST_LEN = 5, // PK对手列表长度
	MAX_BUDDY_REFRESH_LEN = 4, // 刷新英雄候选集合大小
	/// <summary>
	/// 0x5000 is 20480 bytes, which is 1024 * 20.
	/// </summary>
	MAX_IAP_RECEIPT_LEN = 0X5000, // 1024 * 20 // 苹果int支付协议回调验证数据最大长度
	//随机任务个数
	RANDOM_QUEST_COUNT = 5,
	BULLETINBOARD = 5, // 活动面板 活动数量
	MAX_ACTIVITY_LEN = 20,		//最大同时可开放的活动数量
	MAX_ACTIVITY_NAME_LEN = 256, //活动名
	MAX_ARMY_RANK_LEN = 50, //军衔buffer
	MAX_NEW_REWARD_LEN = 6, // 新手福利
	MAX_OFFLINE_BAG_LEN = 50, // 一键挂机背包
	MAX_OFFLINE_BAG_ITEM_LEN = 5, // 一键挂机物品数量
	MAX_MSG_DESC_LEN = 512,  // 系统通知buffer
	MAX_VER_LEN = 64,        // 程序版本目录长度
	MAX_FRIEND_LEN = 50,    // 好友数量
	MAX_FRIEND_MOOD = 64, // 好友心情长度
	MAX_FRIEND_NEARBY_PAGE = 20, // 附近的人面板人数
	FIRST_CHARGE_ITEM_LEN = 4,
	SEVENDAYS_GIFT_ITEM_LEN = 4,  // 七日大礼物品数量
	SEVENDAYS_GIFT_MAX_DAYS = 7,
	SEVENDAYS_GIFT_BUDDY_NUM = 2, // 七日大礼三星英雄数量
	MAX_CITYNPC_LEN = 20, //城镇NPC活动数量
	MAX_FIGHTBUFF_LEN = 9, // 战斗中BUFF数量
	MAX_LOTTERY_AWARD_LEN = 3, // 抽卡UI上奖品数量
	MAX_MOSAIC_LEN = 5, // 在战斗过程中，愤怒值快满时显示的角色头像最多个数
	MAX_ENLIVEN_QUEST_LEN = 100,
	MAX_ENLIVEN_AWARD_LEN = 10,
	MAX_SHARE_NAME_LEN = 128,
	MAX_SHARE_OFFICIAL_URL_LEN = 256,
	MAX_SHARE_DECS_LEN = 128,
	MAX_SHARE_PICTURE_URL_LEN = 256,

	/***** 定义返回结果(SC Result) *****/
	LOGINRESULT_SUCCESS = 0,
	LOGINRESULT_FAILED = 1,
	
	//返回结果
	SC_SUCCESS		= 0,	//成功	
	SC_ERROR_DB		= 100,	//数据库错误
	SC_ERROR_SYS	= 101,	//系统内部错误
	SC_ERROR_ACCEPT = 201, //任务不可完成
	SC_ERROR_SUBMIT = 202, //未完成,不可提交
	
	// 属性，物品，ITEM 颜色定义
	SC_COLOR_GREEN = 0,  //绿色属性/白色物品
	SC_COLOR_BLUE  = 1,	 //蓝色属性/绿色物品
	SC_COLOR_PURPLE  = 2, //紫色属性/蓝色物品
	SC_COLOR_GOLDEN = 3, //金色属性/紫色物品
	SC_COLOR_GOD = 4,	 //极品属性/橙色物品
	/// <summary>
	/// GOD and ORANGE are two names for 4. The count of 7 covers the distinct values 0 to 6, not
	/// the number of names.
	/// </summary>
	SC_COLOR_ORANGE = 4,	 //极品属性/橙色物品
	SC_COLOR_BLOOD = 5,// 红色属性（用于怒气右键里的噩梦祭典小瓶属性）
	SC_COLOR_SAN = 6,	 //紫红色属性
	SC_COLOR_COUNT = 7,
	
	//排行榜类型（后台产生的排行）
	SC_RANK_RESULT_FIGHT		= 0,	//战斗力排行
	SC_RANK_RESULT_FORGE		= 1,	//锻造排行 （根据锻造完成度排）
	SC_RANK_RESULT_STAR			= 2,	//升星度排行（根据升星完成度排）
	SC_RANK_RESULT_ATTR			= 3,	//洗属性排行 （根据洗属性完成度排）
	SC_RANK_RESULT_PRESTIGE		= 4,	//声望排行
	SC_RANK_RESULT_BUDDY			= 5,	//英雄个数排行
	SC_RANK_RESULT_TATTO      = 6,  // 纹身总数排行
	SC_RANK_RESULT_EQUIP      = 7,  // 装备总数排行
	SC_RANK_RESULT_LEVEL      = 8,  // 等级排行
	
	//排行榜同步类型（逻辑服产生的排行）
	SC_RANK_SYN_BEGIN			= 0,	//第一次打开排行榜界面
	SC_RANK_SYN_GETGFIT = 1, // 领取了排行榜奖励
	SC_RANK_SYN_STEP = 2, // 上下页操作
	/// <summary>
	/// Value 3 is unassigned, and UPGRADE jumps to 4.
	/// </summary>
	SC_RANK_SYN_UPGRADE	= 4,	

	//退出原因 （服务器断开连接时候发送给客户端的原因）
	SC_ALOGOUT_BROKEN_NOSEND	= 0,	//服务器未发送退出原因，由网络断开引起退出
	SC_ALOGOUT_USER_ACTIVE			= 1,	//用户主动退出
	SC_ALOGOUT_SERVER_MAINTENANCE	= 2,	//服务器维护
	SC_ALOGOUT_TIMEOUT				= 3,	//闲置过久
	SC_ALOGOUT_INVALID_OPERATION	= 4,	//非法操作
	SC_ALOGOUT_ANOTHER_LOGIN 		= 5, // 用户在另外一个地方登陆
	SC_ALOGOUT_GM_KICK		        = 6, // GM踢人

	//角色登录类型(客户端登录之后收到的消息类型)
	SC_NEW_ROLE						= 1, //新建人物
	SC_EXIST_ROLE					= 0, //已有人物
	
	//创建角色时角色名称不合规的类型
	SC_ROLENAME_INVALID				= 1, //角色名无效
	SC_ROLENAME_REPEAT				= 2, //角色名重复
	
	//角色职业
	SC_ROLE_JOB_A					= 1,	//A职业
	SC_ROLE_JOB_B					= 2,	//B职业
	SC_ROLE_JOB_C					= 3,	//C职业

	// 游戏账号类型
	SC_ACCOUNT_TYPE_DRAVEVAN   = 0,
	SC_ACCOUNT_TYPE_TEMP   = 1, // 临时账号
	SC_ACCOUNT_TYPE_QQ     = 2, // QQ帐号
	SC_ACCOUNT_TYPE_APPLE  = 3, // AppStore账号
	SC_ACCOUNT_TYPE_91     = 4, // 91
	SC_ACCOUNT_TYPE_PP       = 5,
	SC_ACCOUNT_TYPE_MELVERO  = 6,
	SC_ACCOUNT_TYPE_360	 = 7,
	SC_ACCOUNT_TYPE_DUOKU  = 8,
	SC_ACCOUNT_TYPE_DANGLE = 9,
	SC_ACCOUNT_TYPE_XIAOMI = 10,
	SC_ACCOUNT_TYPE_OPPO   = 11,
	SC_ACCOUNT_TYPE_ANZHI  = 12,
	SC_ACCOUNT_TYPE_UC	   = 13,
	SC_ACCOUNT_TYPE_WANDOUJIA = 14,
	SC_ACCOUNT_TYPE_FACEBOOK = 15,
	SC_ACCOUNT_TYPE_TONGBU = 16,
	SC_ACCOUNT_TYPE_SINA   = 17,
	SC_ACCOUNT_TYPE_GFAN   = 18,
	SC_ACCOUNT_TYPE_17173  = 19,
	SC_ACCOUNT_TYPE_BAOBAO = 20,
	SC_ACCOUNT_TYPE_BAOBAO_TMP = 21,
	SC_ACCOUNT_TYPE_GPLAY = 22,
	SC_ACCOUNT_TYPE_DIANJIN = 23,
	SC_ACCOUNT_TYPE_CHANGWAN = 24,
	SC_ACCOUNT_TYPE_BAIDU = 25,
	SC_ACCOUNT_TYPE_KUAIYONG = 26,
	SC_ACCOUNT_TYPE_ELMERO = 27,
	SC_ACCOUNT_TYPE_NAVER = 28,
	SC_ACCOUNT_TYPE_Android_91 = 29,
	SC_ACCOUNT_TYPE_RUIGAO = 30, // 瑞高
	SC_ACCOUNT_TYPE_DJJ      = 33, // 电金钱
	SC_ACCOUNT_TYPE_NGame    = 34, // NGame
	SC_ACCOUNT_TYPE_HUAWEI   = 36, // 华为
	SC_ACCOUNT_TYPE_FORTUMO  = 37, // Fortumo
	SC_ACCOUNT_TYPE_91_DIANJIN  = 38, // DziGames
	SC_ACCOUNT_TYPE_KT   = 39, // KT
	SC_ACCOUNT_TYPE_LG   = 40, // LG
	SC_ACCOUNT_TYPE_YINGYONGBAO  = 42, // 应用宝
	SC_ACCOUNT_TYPE_LANVANIA  = 43, // LANVANIA
	SC_ACCOUNT_TYPE_LANVANIA_IOS = 44,  // LANVANIA_IOS
    /// <summary>
    /// Values 31, 32, 35, 41 and 45 to 48 are not assigned in this group.
    /// </summary>
    SC_ACCOUNT_TYPE_LINE = 49, //android line
    SC_ACCOUNT_TYPE_LINE_IOS = 50, //ios line

// 临时账号是多合一账号系统的通行证
	ACCOUNT_INDEX_SOURCE = 0,     // 渠道类型（注册时来源）
	ACCOUNT_INDEX_TYPE = 1,     // 极光账号类型
	//暂时弃用, 兼容 发布 一期版本
	TYPE_DRAVEVAN_TEMP = 0,
	TYPE_DRAVEVAN_NORMAL = 1,
	TYPE_91_TEMP = 2,
	TYPE_91_NORMAL = 3,
	
	// 装备合成 结果
	SC_ASSEMBLE_RESULT_SUCCESS			= 0,	//合成成功
	SC_ASSEMBLE_RESULT_ERROR			= 1,	//未知错误
	SC_ASSEMBLE_RESULT_LACKOF_GOLD		= 2,	//金币不足
	SC_ASSEMBLE_RESULT_LACKOF_MATERIAL	= 3,	//材料不足
	SC_ASSEMBLE_RESULT_ASSAMBLE_INVALID = 4,	//配方无效

	// 道具使用结果
	SC_USE_SUCCESS			= 0,	//使用成功
	SC_USE_FAIL             = 1,	//使用失败
	SC_BLOOD_USE_SUCCESS    = 2,	//噩梦牺牲成功
	SC_BLOOD_USE_FAIL       = 3, //噩梦祭典失败
	SC_USE_BAGFULL          = 4, // 使用道具的结果（背包满）

	/// <summary>
	/// This is 1, the same value that several result groups use for a generic failure.
	/// </summary>
	SC_CONTAINER_FULL_FAILED = 1, //容器已满导致失败
	
	
	// 锻造返回结果
	SC_FORGE_RESULT_SUCCESS		= 0,	//成功
	SC_FORGE_RESULT_FAILED		= 1,	//失败
	SC_FORGE_MAKE_SUCC_TRUE = 0, // 锻造结果成功
	SC_FORGE_MAKE_SUCC_FALSE = 1, // 锻造结果失败
	
	// 纹身升级返回结果
	SC_TATTOO_UPGRADE_SUCCESS			= 0,	//纹身升级成功
	SC_TATTOO_UPGRADE_SOULFORCE         = 1,	//神魂值不足
	SC_TATTOO_UPGRADE_FAILED			= 2,	//纹身升级失败		
	
	//各容器初始界面大小
	CONTAINER_BAG_INIT_SIZE = 20,
	CONTAINER_TATTOO_BAG_INIT_SIZE = 5,
	CONTAINER_TATTOO_BAG_MAX_SIZE = 20,
	
	// 销毁
	SC_DESTROY_RESULT_SUCC		= 0,	//成功
	SC_DESTROY_RESULT_FAIL		= 1,	//失败	
	
	// 礼品码领取情况
	SC_GIFT_REPEAT = 1, // 重复领取  
	SC_GIFT_CONTAINER_FULL = 2, // 容器满领取失败
	
	SC_NEW_AWARD_END = 0, // 新首胜奖励结束
	SC_NEW_AWARD_NEXT = 1, // 还有下一个首胜奖励
	SC_NEW_AWARD_FULL = 2, // 容器满 除该物品外 其他物品领取成功
	
	// 地图战斗结果
	SC_FIGHT_RESULT_WIN      = 1,
	SC_FIGHT_RESULT_LOSE     = 0,
	
	// 战斗跳过结果
	SC_FIGHT_SKIP_RESULT_SUCC = 0,
	SC_FIGHT_SKIP_RESULT_ITEM_INVALID = 1,
	SC_FIGHT_SKIP_RESULT_CRYSTAL = 2,
	SC_FIGHT_SKIP_RESULT_USE_TYPE_INVALID = 3,

	// 推送消息定义  客户端 消息推送不显示图标 ！= -1 推送图标 -1就行  不要在重新定义其他数字了
	PUSH_MESSAGE_BUDDY           = 1, // 英雄
	PUSH_MESSAGE_SKY             = 2, // 通天塔
	PUSH_MESSAGE_EQUIP = 3, //装备
	PUSH_MESSAGE_GIFT = 4, //每日迎宾好礼
	PUSH_MESSAGE_RANK = 5, //军衔
	PUSH_MESSAGE_ASSAMBLE = 6, //合成
	PUSH_MESSAGE_REWARD = 7, //活动奖励通知
	PUSH_MESSAGE_ACTIVITY = 8, //活动通知
	PUSH_MESSAGE_ARENA = 9, //竞技场被挑战通知
PUSH_MESSAGE_FRIEND = 10, // 交友
PUSH_MESSAGE_GANG = 11, // 帮派
	PUSH_MESSAGE_GANGBID = 12, // 占领神兽结束
	PUSH_MESSAGE_ROB = 15, // 帮派打劫成功

	// 挂机 模式类型
	SC_PRACTICE_USE		= 0,	// 可以使用
	SC_PRACTICE_NOUSE	= 1,	// 不可以使用
	
	PRACTICE_MODE_A = 0, // 普通
	PRACTICE_MODE_B = 1, // 老虎机模式
	PRACTICE_MODE_C = 2, // 转盘模式
	PRACTICE_MODE_D = 3, // 一元召唤A
	PRACTICE_MODE_E = 4, // 十元召唤B
	PRACTICE_MODE_F = 5, // 魔数手册挂机

	ERR_PRACT_MODE = 1, // 客户端挂机模式错误
	ERR_PRACT_ATTOUT_MAX = 2, // 属性超过上限并且新的属性比原属性差
	ERR_PRACT_NOT_ENOUGH_GOLD = 3, // 挂机金币不足
	ERR_PRACT_NOT_ENOUGH_ITEM = 4, // 挂机道具不足
	
	NEW_PRACTICE_MODE_A = 6, // L1挂机
	NEW_PRACTICE_MODE_B = 7, // L2挂机
	NEW_PRACTICE_MODE_C = 8, // L3挂机
	NEW_PRACTICE_MODE_D = 9, // L4挂机
	
	// 角色性别
	SEX_FEMALE = 0,// 女性
	SEX_MALE   = 1,// 男性

	/// <summary>
	/// The trigger is half the cap, 100 of 200.
	/// </summary>
	ANGER_TRIGGER = 100,	//怒气触发值
	ANGER_LIMIT   = 200,	//怒气上限

	FIGHT_HIT_RESULT_IMMUNITY = 1,	//免疫
	FIGHT_HIT_RESULT_DODGE    = 2,	//闪避
	FIGHT_HIT_RESULT_KNOCK    = 3,	//暴击
	FIGHT_HIT_RESULT_BLOCK    = 4,	//格挡
	FIGHT_HIT_RESULT_COMMON   = 5,	//普通命中

	FIGHT_ACTIONTYPE_SKILL     = 1,	//使用技能
	FIGHT_ACTIONTYPE_DELBUFF   = 2,	//状态回合结束
	FIGHT_ACTIONTYPE_BUFFDAMAGE = 3, //状态伤害
	
	FIGHT_RESULTTYPE_SKILL      = 1,	//技能结果
	FIGHT_RESULTTYPE_ADDBUFF    = 2,	//挂状态
	FIGHT_RESULTTYPE_HELPER     = 3,	//僚机倍击
	FIGHT_RESULTTYPE_PUNCH      = 4,	//反击
	FIGHT_RESULTTYPE_COUNTER    = 5,	//连击
	
	/**** 定义返回结果(/BUDDY Result) ****/
	BUDDY_REFRESH_NORMAL  = 0, //刷新普通英雄, 需要1000铜钱，免费vip可用免费刷新
	BUDDY_REFRESH_3X      = 1, //刷新3星英雄, 需要10000铜钱
	BUDDY_REFRESH_10X     = 2, //刷新3+星英雄, 需要200000铜钱
	BUDDY_REFRESH_GOLDEN  = 3, //刷新4星英雄, 需要20个四叶草

	/// <summary>
	/// Success is 1 here, not 0 as in most result groups, and 0 is not assigned.
	/// </summary>
	BUDDY_RECRUIT_SUCCESS     = 1,  //成功
	BUDDY_RECRUIT_FAILED      = 2, //失败
	BUDDY_RECRUIT_FAILED_LEVEL = 3, //等级不够

	BUDDY_REFRESH_SUCCESS     = 1,  //成功
	BUDDY_REFRESH_FAILED      = 2, //失败
	

	BAG = 1,
	WEAR = 2,
	TATTOO = 3,
	TATTOOBAG = 4,
	
	TRADE_SHOP_SUPERMARKET = 0,	// 普通商店
	TRADE_SHOP_BLACKMARKET = 1,	// 黑市
	TRADE_SHOP_TATTOOMARKET  = 2,	// 纹身商店
	TRADE_SHOP_MINEMARKET  = 3, // 魂晶商店
	TRADE_SHOP_GANG = 4,		// 帮派超市
		
	/// <summary>
	/// This counts the shop types 0 to 4. REPURCHASE = 6 sits past it, so a range bounded by TOTAL
	/// never includes repurchase.
	/// </summary>
	TRADE_SHOP_TOTAL = 5, // don't care

	TRADE_SHOP_REPURCHASE = 6, // 回购（这属于玩家操作）
	
	GANGMAP_STAT_PEACE = 0, 	// 和平期
	GANGMAP_STAT_BATTLE  = 1,	// 战斗期
	GANGMAP_STAT_REST   = 2,	// 休息期
	
	TRADE_SHOP_OPEN = 0,	// 商店开放
	TRADE_SHOP_CLOSE = 1,	// 商店关闭
	
	GANG_BUFF_BATTLE_EXP = 1, // 帮派BUFF类型 战斗经验
	GANG_BUFF_DAILYQUEST_EXP = 2, // 帮派BUFF类型 任务经验
	
	TRADE_FORBIDDEN = 0, // 无
	TRADE_CURR_COPPER = 1, // 铜钱
	TRADE_CURR_MERIT        = 2,   // 功勋
	TRADE_CURR_GOLD         = 3,   // 金币
	TRADE_CURR_SOULCOIN       = 4, // 神魂币
	TRADE_CURR_MINECOIN		= 5, // 魂晶
	TRADE_CURR_DADI		= 6, // 大地志
	
	TRADE_RESULT_SUCCESS = 0,	// 购买完成
	TRADE_RESULT_MARKET_CLOSED = 1, // 商店关闭
	TRADE_RESULT_LACK_MONEY = 2,// 购买资源不够
	TRADE_RESULT_FULL_PACK = 3, // 背包满
	TRADE_RESULT_PACK_ERROR = 4, // 物品不存在
	TRADE_RESULT_HISTORY_ERROR = 5, // 后退数量不够
	TRADE_RESULT_SERVER_ERROR = 6, // 交易出错
	TRADE_RESULT_OUT_BUY_LIMIT = 7, // 超过限制
	
	// 纹身信息
	TATTOO_INFO_SOULS = 0,
	TATTOO_INFO_CATCH_SOUL = 1,
	TATTOO_INFO_DROP_SOUL = 2,
	TATTOO_INFO_CONVERT_SOULS = 3,
	TATTOO_INFO_CONVERT_TATTOO = 4,
	TATTOO_INFO_HIRE = 5,
	
	/// <summary>
	/// ADD puts the new object at the end of the full set, so the set's order is insertion order.
	/// </summary>
	ADD_OBJ    = 1,  //位于全集的末尾
	DEL_OBJ    = 2,
	UPDATE_OBJ = 3,
	/// <summary>
	/// The first parameter names the object type to clear, for example OBJITEM.
	/// </summary>
	CLEAR_ALL = 4,   //清空对象, 参数1指明对象类型
	
	FORMATION_INFO_REASON_ROLE   = 0, //GS激活玩家共享阵型
	FORMATION_INFO_REASON_OPEN   = 1,	//新开出一个阵型
	FORMATION_INFO_REASON_UPGRADE   = 2,	//输赢导致现有阵型升级
	FORMATION_INFO_REASON_APPLY   = 3,	//使用共享阵型
	FORMATION_INFO_REASON_MODIFY = 4,	//配置出战英雄
	
	LINKMAPMODE_PVE = 0,
	LINKMAPMODE_PVP = 1,
	
	//场景类型
	SCENETYPE_NULL = 0,
	SCENETYPE_CITY = 1,
	SCENETYPE_DUNGEON = 2,
	SCENETYPE_PVPDUNGEON = 3, // pvp得地牢

	PLAY_MAINCITY = 0, // 主城
	PLAY_DUNGEON_NORMAL = 1, // 普通副本
	PLAY_DUNGEON_ELITE = 2, // 精英副本 
	PLAY_DUNGEON_TREASURE = 3, // 宝藏副本
	PLAY_DUNGEON_ARMYRANK = 4, // 军衔副本
	PLAY_DUNGEON_NEWBIE = 5, // 新手副本 

	/// <summary>
	/// PvP plays start at 101 and PvE plays run from 0 to 5, so the two ranges never overlap.
	/// </summary>
	PLAY_DUNGEON_PVP_BATTLE = 101, // 竞技场
	PLAY_DUNGEON_PVP_CRYSTAL = 102, // 水晶之路
	PLAY_DUNGEON_PVP_WORLDBOSS = 103, // 世界boss
	PLAY_DUNGEON_PVP_GANGBOSS = 104, // 帮派boss
	PLAY_DUNGEON_PVP_LORDBOSS = 105, //领主战
	
	//倒计时
	COUNTDOWNTYPE_UNKNOWN = 0,                  //无效倒计时
	COUNTDOWNTYPE_ACTIVITY_RUN = 1,             //活动开始倒计时
	COUNTDOWNTYPE_ACTIVITY_SHUTDOWN = 2,        //活动结束倒计时
	COUNTDOWNTYPE_ACTIVITY_REVIVE = 3,          //恢复开启倒计时
	COUNTDOWNTYPE_ACTIVITY_RESUME = 4,          //活动继续倒计时
	COUNTDOWNTYPE_ACTIVITY_PAUSE = 5,           //活动暂停倒计时

	//活动状态
	ACTIVITYSTATE_UNREALSTART = 0,              //活动未开始状态
	ACTIVITYSTATE_REALSTART = 1,                //活动进行状态
	ACTIVITYSTATE_BOSSKILLED = 2,               //Boss被打败（水晶，世界BOSS）
	ACTIVITYSTATE_SUSPEND = 3,                  //活动暂停
	
	//副本状态
	DUNGEONSTATE_READY = 0,                     //副本未开启
	DUNGEONSTATE_RUN = 1,                       //副本开启
	DUNGEONSTATE_SUSPEND = 2,                   //副本暂停
	DUNGEONSTATE_SHUTDOWN = 3,                  //副本关闭

	//地牢子状态
	DUNGEONSTATE_SUB_NORMAL = 0,                //普通状态
	/// <summary>
	/// LOOKER marks a spectator inside an arena dungeon and sits beside the main dungeon state.
	/// </summary>
	DUNGEONSTATE_SUB_LOOKER = 1,                //竞技场观战子状态

	//地牢刷新
	DUNGEONREFRESH_STATE = 0,                   //地牢状态刷新
	DUNGEONREFRESH_NOTIFY = 1,                  //副本活动状态切换通知（开启，关闭）
	DUNGEONREFRESH_COUNTDOWN = 2,               //副本活动倒计时刷新（开启，关闭，暂停，继续）
	DUNGEONREFRESH_TREASURE_EXTRA = 3,          //刷新宝藏副本得额外宝箱
	DUNGEONREFRESH_PVPSTREAK = 4,               //刷新竞技场连杀次数
	DUNGEONREFRESH_HPRECOVER = 5,               //刷新竞技场恢复血量值
	DUNGEONREFRESH_PVE_TREASURE = 6,            //刷新PVE宝箱榜通告
	DUNGEONREFRESH_PVP_CRYSTAL = 7,             //刷新PVP水晶伤害排名
	DUNGEONREFRESH_PVP_WORLDBOSS = 8,           //刷新PVP世界BOSS伤害排名
	DUNGEONREFRESH_PVP_GANGBOSS = 9,            //刷新PVP帮派BOSS伤害排名
	DUNGEONREFRESH_PVP_BATTLEFIELD = 10,            //刷新PVP战场伤害排名
	DUNGEONREFRESH_PVP_LORDBOSS = 11,		// 刷新PVP领主战伤害排名
	
	
	/// <summary>
	/// These jump to 50, which leaves 12 to 49 free for more ranking refreshes.
	/// </summary>
	DUNGEONREFRESH_CHANGE_OWNER = 50,           //刷新地牢属主
	DUNGEONREFRESH_REVERSE_DAMAGE = 51,         //刷新世界BOSS累计伤害

	//领主战刷新
	BATTLEFIELDEFRESH_SETTLE = 0,               //领主战结算
	BATTLEFIELDEFRESH_PROVISION = 1,            //领主战补给时间到
	BATTLEFIELDEFRESH_PVP = 2,                  //领主战战斗时刷新
	BATTLEFIELDEFRESH_PVF = 3,                  //领主驿站收到攻击的反馈
	BATTLEFIELDEFRESH_FORTRESSSTATE = 4,        //驿站战状态时通告
	BATTLEFIELDEFRESH_FORTRESSTRANSFER = 5,     //领主驿站属主转移通告
	BATTLEFIELDEFRESH_CASTLESTATE = 6,          //城池战状态时通告
	BATTLEFIELDEFRESH_CASTLETRANSFER = 7,       //城池属主转移通告

	//设施状态
	FACILITYSTATE_NORMAL = 0,       //正常
	FACILITYSTATE_DAMAGE = 1,       //损坏
	FACILITYSTATE_DESTROY = 2,      //摧毁


	//场景跳转返回参数
	WARPRESULT_SUCCESS = 0,                     //成功
	WARPRESULT_INVALIDENTRY = 1,                //无效入口ID
	WARPRESULT_NAMAP = 2,                       //挂机状态下无法跳转

	//自动战斗
	AUTOBATTLE_ACTION_START = 0,                //开始自动战斗
	AUTOBATTLE_ACTION_STOP = 1,                 //停止自动战斗
	AUTOBATTLE_ACTION_QUERY_GAIN = 2,           //查询自动战斗收益（有战斗中的怪结算，没有的取缓存资产)
	AUTOBATTLE_ACTION_QUERY_MONSTERS = 3,       //查询自动战斗当前遭遇战战况（怪物数组）
	AUTOBATTLE_ACTION_ACCELERATE = 4,           //加速自动战斗战斗
	AUTOBATTLE_ACTION_FINISH = 5,               //结算一场战斗获得

	AUTOBATTLE_RESULT_SUCCESS = 0,              //成功
	AUTOBATTLE_RESULT_FAILED = 1,               //失败

	//聊天频道
	CHAT_CHANNEL_WORLD              = 1,//世界
	CHAT_CHANNEL_PERSON             = 2,//私聊
	CHAT_CHANNEL_FEEDBACK           = 3,//反馈
	CHAT_CHANNEL_GANG               = 4,//帮派

	//聊天消息类型
	CHAT_MESSAGE_TYPE_PERSON         = 1,//角色之间的聊天，发送给客户端后，客户端进行频道过滤
	CHAT_MESSAGE_TYPE_SYSTEM         = 2,//系统消息，可为模块结果反馈等客户端通知，逻辑服之间的传递，客户端进行频道过滤
	CHAT_MESSAGE_TYPE_SYSTEM_ONLINE  = 3,//系统在线公告，逻辑服发送给客户端，客户端进行频道过滤
	CHAT_MESSAGE_TYPE_FEEDBACK       = 4,//背景反馈的聊天广播，逻辑服之间的传递，不发送客户端
	CHAT_MESSAGE_TYPE_GM             = 5,//GM的公告，逻辑服发送给客户端，客户端进行频道过滤
	/// <summary>
	/// Values 6 to 9 are unassigned, and the trumpet type is 10.
	/// </summary>
	CHAT_MESSAGE_TYPE_TRUMPET        = 10,//喇叭
	
	// 福利类型
	BENEFIT_DAILY_AWARD = 1,
	BENEFIT_LOGIN_AWARD = 2,
	BENEFIT_TREASURE_AWARD = 3,
	BENEFIT_CHARGE_AWARD = 4,
	BENEFIT_GANG_AWARD = 5,
	BENEFIT_SEVENDAYS_AWARD = 6, // 七日大礼

	BENEFIT_AWARD_UNAVAILABLE = 0, // 不可领
	BENEFIT_AWARD_AVAILABLE = 1, 	// 可领取
	BENEFIT_AWARD_ACQUIRED = 2, // 已领取 

	// 移动类型
	MOVETYPE_CLIENT_MANUAL            = 0,//客户端手动
	MOVETYPE_CLIENT_AUTO              = 1,//客户端自动
	MOVETYPE_SERVER_AI                = 2,//服务器AI
	MOVETYPE_SERVER_FORCE             = 3,//服务器随机跳转
	MOVETYPE_SERVER_HIDE              = 4,//服务器强制跳转并隐藏

	//地图事件类型
	MAPEVENT_NULL                     = 0,//空事件，未定义事件
	MAPEVENT_MONSTER                  = 1,//遭遇战
	MAPEVENT_TREASURE                 = 2,//拾东西
	MAPEVENT_DESTINATION              = 3,//目的地
	MAPEVENT_NPC                      = 4,//NPC
	MAPEVENT_CONDUCT                  = 5,//规则
	MAPEVENT_TALKTONPC                = 6,//NPC对话
	MAPEVENT_HIRESERVANT              = 7,//收佣兵
	MAPEVENT_GIFTEXCHANGE             = 8,//礼包兑换
	MAPEVENT_COMMANDS                 = 9,//命令
	MAPEVENT_PLAYER                   = 10,//他人
	MAPEVENT_OFFPLAYER                = 11,//离线玩家
	MAPEVENT_EXAMINATION              = 12,//谜题
	MAPEVENT_RANKCONFER               = 13,//军衔授予
	MAPEVENT_BAGCHANGED               = 14,//背包变化消息

	/// <summary>
	/// AIRSHIP shares the value 4 with MAPEVENT_NPC. A map event with value 4 cannot show which of
	/// the two was meant.
	/// </summary>
	MAPEVENT_MARK_AIRSHIP             = 4,//站点
	/// <summary>
	/// Marker values start at 100, above the plain event types 0 to 14, except for AIRSHIP.
	/// </summary>
	MAPEVENT_MARK_WARP                = 100,	//传送机
	MAPEVENT_MARK_PVPAIRSHIP          = 101,//领主战飞艇
	MAPEVENT_MARK_PVPCASTLE           = 102,//领主战城池
	MAPEVENT_MARK_PVPFORTRESS         = 103,//领主战驿站
	MAPEVENT_MARK_PVPPROVISION        = 104,//领主战资源点
	MAPEVENT_MARK_PVPLUMBER           = 105,//领主战抽油机
	MAPEVENT_MARK_PVPTREBUCHET        = 106,//领主战驿站几侧投石机

	//地图事件执行结果
	MAPEVENTRESULT_UNKNOWN            = 0,//事件未执行
	MAPEVENTRESULT_SUCCESS            = 1,//事件执行成功
	MAPEVENTRESULT_FAIL               = 2,//事件执行失败
	MAPEVENTRESULT_OWNED              = 3,//事件地图被本人已占领
	MAPEVENTRESULT_OWNFAIL            = 4,//本人占领失败
	MAPEVENTRESULT_NOVIGOR            = 5,//零点后刷新才能占领
	MAPEVENTRESULT_LACKCOND           = 6,//不满足事件所需条件
	MAPEVENTRESULT_DEFER              = 7,//延时处理

	//事件更新字段标志（可组合）
	EVENTUPDATE_NODE                  = 1,//地图事件节点类型
	EVENTUPDATE_PARAM                 = 2,//地图事件自定义参数
	EVENTUPDATE_BINDID                = 4,//归属者ID
	EVENTUPDATE_EXTRA                 = 8,//动态数据
	/// <summary>
	/// ACTIVATE takes bit 7 (128), which leaves 16, 32 and 64 unused between it and EXTRA.
	/// </summary>
	EVENTUPDATE_ACTIVATE              = 128,//地图事件激活标记

	//怪物类型
	MONSTERTYPE_RASCAL                = 0,//小怪
	MONSTERTYPE_BOSS                  = 1,//BOSS
	MONSTERTYPE_BOSS_CHIEF            = 2,//头目
	//怪物形态
	MONSTESHAPE_LIFE                  = 0,//生物
	MONSTESHAPE_FACILITY              = 1,//设施
	MONSTESHAPE_TRAP                  = 2,//陷阱

	//地图NPC类型
	MAPNPCTYPE_UNKNOWN                = 0,//地图NPC类型------未知
	MAPNPCTYPE_UI                     = 1,//地图NPC类型------点击打开UI
	MAPNPCTYPE_WARP                   = 2,//地图NPC类型------传送回主城

	/// <summary>
	/// This is bit 0 of a simple role's attribute bitmap.
	/// </summary>
	SIMPLEROLE_ATTRBITMAP_VIP         = 0,//角色attrbitmap字段----vip标记

	NEW_REWARD_TPYE_ITEM		= 1, // 新手福利道具奖励
	NEW_REWARD_TPYE_VALUE		= 2, // 新手福利道具礼包编号
	
	//进入地图玩法返回值
	ENTERACTIVITYRES_OK               = 0,//进入成功
	ENTERACTIVITYRES_CLOSE            = 1,//地图关闭
	ENTERACTIVITYRES_NOTEXIST         = 2,//地图不存在
	ENTERACTIVITYRES_ALREADYIN        = 3,//已经在地图中
	ENTERACTIVITYRES_PVEOK            = 4,//副本达成条件
	ENTERACTIVITYRES_LEVELCONSTRAINT  = 5,//等级限制
	ENTERACTIVITYRES_BOSSKILLED       = 6,//BOSS被击杀
	ENTERACTIVITYRES_GANGBOSSHITCOUNT = 7,//帮派BOSS次数用完
	ENTERACTIVITYRES_NOGANG           = 8,//没有帮派信息
	ENTERACTIVITYRES_CANNOTENTERROOM  = 9,//不能进入副本（包括刷铜钱和刷功勋）
	
	//关系列表类型
	RELATIONLIST_FRIEND               = 0,//好友列表
	RELATIONLIST_ENEMY                = 1,//仇人列表
	RELATIONLIST_BLACK                = 2,//黑名单列表
	RELATIONLIST_NONE                 = 3,//无列表

	//关系类型
	FRIENDTYPE_STRANGER               = 0,//陌生人
	FRIENDTYPE_MUTUAL                 = 1,//互相好友
	FRIENDTYPE_MONO                   = 2,//单向好友

	//关系操作类型
	RELATIONOP_ADDFRIEND              = 0,//请求添加好友
	RELATIONOP_DELFRIEND              = 1,//删除好友
	RELATIONOP_ADDBLACK               = 2,//添加黑名单
	RELATIONOP_DELBLACK               = 3,//删除黑名单
	RELATIONOP_ADDENEMY               = 4,//添加仇人
	RELATIONOP_DELENEMY               = 5,//删除仇人

	//关系更新
	RELATIONUPDATE_ADD                = 0,//新增
	RELATIONUPDATE_DEL                = 1,//删除
	RELATIONUPDATE_CHANGE             = 2,//修改

	//关系操作返回值
	RELATIONOPRESULT_OK               = 0,//操作成功
	RELATIONOPRESULT_INBALCK          = 1,//已经在黑名单中
	RELATIONOPRESULT_INENEMY          = 2,//已经在仇人列表中
	RELATIONOPRESULT_INFRIEND         = 3,//已经在好友列表中
	RELATIONOPRESULT_NOTEXIST         = 4,//操作的角色不存在
	RELATIONOPRESULT_FULL             = 5,//列表满员
	RELATIONOPRESULT_CANADDSELF       = 6,//无法添加本人
	
	//关系查询返回结果
	RELATIONQUERYRESULT_OK            = 0,//成功
	RELATIONQUERYRESULT_FAILED        = 1,//失败

	//邀请类型
	RELATION_INVITATION_WARP          = 0,

        // 忽略回应
        RELATION_RE_IGNORE                = 0,

        // 接受
        RELATION_RE_ACCEPT                = 1,

        // 拒绝
        RELATION_RE_DENY                  = 2,

	// 设置帮派战 jingjia
	GANGBID_OK			=  0,
	/// <summary>
	/// These names are spelled GANGBIG while the success code is GANGBID_OK. Match the spelling
	/// exactly when referencing them.
	/// </summary>
	GANGBIG_HAVEBID		=  1,
	GANGBIG_LACKBID		=  2,
	GANGBIG_LACK_LEVEL	=  3,
	GANGBIG_FORBIDDEN	=  4,
	GANGBIG_OVERLIMIT	=  5,
	
	// 附近的人
	RELATIONGETNEAR_OK = 0,
	RELATIONGETNEAR_PAGENUMERR = 1,
	
	//首次充值
	FIRST_CHARGE_ITEM_NULL = 0, // 未知
	FIRST_CHARGE_ITEM_GOT = 1,	// 已经领取
	FIRST_CHARGE_ITEM_SUCC = 2,	// 领取成功
	FIRST_CHARGE_ITEM_CONTAINER_FULL = 3,// 背包满 领取失败
	FIRST_CHARGE_ITEM_BUDDY_FULL = 4,	// 英雄已满 领取失败
	
	SEVENDAYSGIFT_NOT_AVAILABLE = 0, //七日大礼不可用
	SEVENDAYSGIFT_AVAILABLE = 1, // 七日大礼可用
	
	SEVENDAYSGIFT_OK = 0,   // 成功
	SEVENDAYSGIFT_BAG_FULL = 1, // 失去 背包满
	SEVENDAYSGIFT_ERROR = 2,    // 失败 
	SEVENDAYSGIFT_OVER = 3,     // 失败 过期了 
	
	EC_LOTTERY_CHANGE_SUCC = 0,
	EC_LOTTERY_CHANGE_QUESTID = 1,
	EC_LOTTERY_CHANGE_PROB_ITEM = 2,
	EC_LOTTERY_CHANGE_MAX_VALUE = 3,
	EC_LOTTERY_CHANGE_CRYSTAL_NOT_ENOUGH = 4,
	
	EC_ENLIVEN_QUERY_SUCC = 0,
	
	EC_ENLIVEN_QUEST_COMPLETE = 0,
	/// <summary>
	/// Failures here use 10001 and above, well clear of the small result codes elsewhere, while
	/// success stays 0.
	/// </summary>
	EC_ENLIVEN_QUEST_UNCOMPLETE = 10001,

	EC_ENLIVEN_AWARD_SUCC = 0,
	EC_ENLIVEN_AWARD_FAIL = 10002,
	EC_ENLIVEN_AWARD_REPEAT = 10003,
	EC_ENLIVEN_AWARD_ID_ILL = 10004,
	EC_ENLIVEN_AWARD_ENLIVENVALUE_LESS = 10005,

	//打磨返回结果
	REFINE_OK = 0,
	REFINE_ERR = 1,
	REFINE_NOENOUGH = 2,
	
	// 活动奖励
	ACTIVITYBOARD_REWARD_OK = 0, // 活动奖励成功
	ACTIVITYBOARD_REWARD_ERR = 1,
	ACTIVITYBOARD_BAG_FULL = 2,  // 背包满

	ACTIVITYBOARD_BTN_OK = 0, // 活动按钮可点击
	ACTIVITYBOARD_BTN_NO = 1, // 活动未开始 按钮不可点击
	ACTIVITYBOARD_BTN_HAVE = 2, // 活动已经结束 按钮不可点击
	
	ACTIVITYBOARD_TYPE_DESC = 0, // 活动描述
	ACTIVITYBOARD_TYPE_GOAL = 1, // 活动目标
	ACTIVITYBOARD_TYPE_REWARD = 2, // 活动奖励
	
	ACTIVITYBOARD_REWARD_Multiple = 0, // 多重奖励
	ACTIVITYBOARD_REWARD_Single = 1, // 就一重奖励

	MIRACLE_TYPE_WING = 0, // 翅膀界面
	MIRACLE_TYPE_PET = 1, // 宠物界面
	
	MIRACLE_OP_CURR_GOLD = 1, // 金币
	MIRACLE_OP_CURR_ITEM = 2, // 道具
	MIRACLE_OP_CURR_COPPER = 3, //铜钱
	
	MIRACLE_OP_RESULT_UNKNOWN = 0,
	MIRACLE_OP_RESULT_LACKGOLD = 1,
	MIRACLE_OP_RESULT_LACKITEM = 2,
	MIRACLE_OP_RESULT_LACKCOPPER = 3,
	MIRACLE_OP_WING_RESULT_STRENGTH_SUCC       = 4,
	MIRACLE_OP_WING_RESULT_STRENGTH_LUCKY      = 5,
	MIRACLE_OP_WING_RESULT_UPGRADE_SUCC        = 6,
	MIRACLE_OP_WING_RESULT_UPGRADE_LUCKY       = 7,
	MIRACLE_OP_PET_RESULT_RENAME_SUCC          = 8,
	MIRACLE_OP_PET_RESULT_RENAME_INVALID       = 9,
	// 渠道帐号类型 (GameAccount.nType)
	ACC_TYPE_MELVERO = 6, ACC_TYPE_QH360 = 7, ACC_TYPE_DUOKU_NEW = 8, ACC_TYPE_DOWNJOY = 9, ACC_TYPE_XIAOMI = 10,
	ACC_TYPE_WANDOUJIA = 11, ACC_TYPE_ANZHI = 12, ACC_TYPE_UC = 13, ACC_TYPE_TB = 14, ACC_TYPE_ANZHI2 = 16,
	ACC_TYPE_SINA = 17, ACC_TYPE_DJ = 19, ACC_TYPE_NINEONE = 21, ACC_TYPE_OPPO = 22, ACC_TYPE_NAVER = 23,
	ACC_TYPE_CW = 24, ACC_TYPE_BAIDU = 25, ACC_TYPE_KUAIYONG = 26, ACC_TYPE_ELMERO = 27, ACC_TYPE_FORTUMO = 28,
	ACC_TYPE_KT = 29, ACC_TYPE_RUIGAO = 30, ACC_TYPE_LG = 31, ACC_TYPE_YINGYONGBAO = 32, ACC_TYPE_DUOWANKA = 33,
	ACC_TYPE_LANVANIA = 35, ACC_TYPE_HW = 36, ACC_TYPE_LANVANIA_IOS = 37, ACC_TYPE_DJ91 = 38,
	
}	

}
