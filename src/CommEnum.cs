/*
 * Groups the program's shared numeric codes under one class. It holds a lazily built lookup of 26
 * integer packet ids, each mapped to true, and a set of nested enums. The enum members name
 * integer codes for activities, battle kinds, tasks, guild actions and states, shops, ranks, VIP
 * functions and similar game data. The dictionary is created on the first read of
 * FilterPacketIdMap, and the same instance is handed back on every later read, so no call order is
 * needed. Because the enums are nested, outside code names them as CommEnum.ENUM_X. Several enums
 * give one number to more than one name, or hold limits and counts instead of ids, and are read by
 * casting to int.
 */
using System.Collections.Generic;

public class CommEnum
{
	/// <summary>
	/// Backing cache for FilterPacketIdMap. It is null until the first read of the property builds
	/// it.
	/// </summary>
	private static Dictionary<int, bool> m_FilterPacketIdMap = null;
	/// <summary>
	/// Only membership carries meaning, since every stored value is true. Callers test with
	/// ContainsKey or TryGetValue; reading an absent id through the indexer throws
	/// KeyNotFoundException instead of returning false.
	/// </summary>
	public static Dictionary<int, bool> FilterPacketIdMap
	{
		get
		{
			// Later reads return the cached dictionary, so all callers share one instance. Any
			// entry one caller adds or removes is seen by every later caller.
			if (m_FilterPacketIdMap != null) { return m_FilterPacketIdMap; }

			// The map is filled by indexer assignment rather than Add, so repeating an id would
			// overwrite its entry instead of throwing. The 26 ids below are all distinct and lie
			// between 4008 and 4183.
			m_FilterPacketIdMap = new Dictionary<int, bool>();
			m_FilterPacketIdMap[4122] = true;
			m_FilterPacketIdMap[4008] = true;
			m_FilterPacketIdMap[4015] = true;
			m_FilterPacketIdMap[4081] = true;
			m_FilterPacketIdMap[4131] = true;
			m_FilterPacketIdMap[4057] = true;
			m_FilterPacketIdMap[4058] = true;
			m_FilterPacketIdMap[4017] = true;
			m_FilterPacketIdMap[4018] = true;
			m_FilterPacketIdMap[4019] = true;
			m_FilterPacketIdMap[4020] = true;
			m_FilterPacketIdMap[4021] = true;
			m_FilterPacketIdMap[4022] = true;
			m_FilterPacketIdMap[4023] = true;
			m_FilterPacketIdMap[4024] = true;
			m_FilterPacketIdMap[4073] = true;
			m_FilterPacketIdMap[4146] = true;
			m_FilterPacketIdMap[4082] = true;
			m_FilterPacketIdMap[4138] = true;
			m_FilterPacketIdMap[4145] = true;
			m_FilterPacketIdMap[4168] = true;
			m_FilterPacketIdMap[4175] = true;
			m_FilterPacketIdMap[4183] = true;
			m_FilterPacketIdMap[4068] = true;
			m_FilterPacketIdMap[4120] = true;
			m_FilterPacketIdMap[4086] = true;
            // The ids are inserted in no numeric order; insertion order has no effect on lookups.
            return m_FilterPacketIdMap;
        }
    }


    /// <summary>
    /// 活动ID
    /// </summary>
    public enum ENUM_ATYID
    {
        /// <summary>
        /// Members run 1 through 48 with no gaps, so an int in that range casts to a named member.
        /// default(ENUM_ATYID) is 0, which has no name, and casting any other int yields an unnamed
        /// value without error unless it is checked with Enum.IsDefined.
        /// </summary>
        ATYID_CHECK_IN = 1,                 /*每日签到*/
        ATYID_RES_DOUBLE = 2,               /*资源翻倍*/
        ATYID_LIMIT_FIRST_PAY = 3,          /*限时首充*/
        ATYID_PAY_CHECK_IN = 4,             /*活动签到*/
        ATYID_FESTIVAL = 5,                 /*节日*/
        ATYID_PAY_RETURN = 6,               /*充值回馈*/
        ATYID_CONSUME_TOTAL = 7,            /*消耗水晶累计*/
        ATYID_CONSUME_TIMES_RUSH = 8,       /*扫荡消费返还*/
        ATYID_CONSUME_TIMES_SEARCH = 9,     /*金币寻宝消费返还*/
        ATYID_CONSUME_TIMES_BUY_GOLD = 10,   /*水晶购买金币消费返还*/
        ATYID_CONSUME_TIMES_REFRESH_SHOP = 11,/*消费刷新商店*/
        ATYID_CONSUME_TIMES_CHANGLE_TIMES = 12,/*争霸赛挑战次数*/
        ATYID_WEEK_GUILD_CHECK_IN = 13,     /*公会签到*/
        ATYID_WEEK_GUILD_GIVE = 14,         /*公会贡献*/
        ATYID_WEEK_CHAT = 15,               /*世界聊天*/
        ATYID_WEEK_REFRESH_SHOP = 16,        /*刷新商店*/
        ATYID_WEEK_DAILY_CHECK_IN = 17,     /*每日签到*/
        ATYID_WEEK_MELT = 18,               /*熔炼*/
        ATYID_WEEK_RUSH = 19,               /*扫荡*/
        ATYID_WEEK_BOSS = 20,               /*Boss挑战*/
        ATYID_WEEK_ARENA = 21,              /*争霸赛*/
        /// <summary>
        /// The five Mencrany members share one comment and differ only by value, 22 through 26, one
        /// step per level name.
        /// </summary>
        ATYID_Mencrany_LV_ONE = 22,         /*雇佣兵招募*/
        ATYID_Mencrany_LV_TWO = 23,         /*雇佣兵招募*/
        ATYID_Mencrany_LV_THREE = 24,       /*雇佣兵招募*/
        ATYID_Mencrany_LV_FOUR = 25,        /*雇佣兵招募*/
        ATYID_Mencrany_LV_FIVE = 26,        /*雇佣兵招募*/
        ATYID_RES_MELT = 27,                /*熔炼之神*/
        ATYID_FESTIVAL_CHRIS = 28,          /*圣诞节日活动*/
        ATYID_FESTIVAL_A = 29,              /*节日签到＋充值活动*/
        ATYID_FESTIVAL_B = 30,              /*节日充值活动*/
        ATYID_FESTIVAL_C = 31,              /*节日终极活动*/
        ATYID_LEVEL_RANK = 32,              /*战士排行榜活动*/
        ATYID_ARENA_RANK = 33,              /*战力排行榜*/
        ATYID_CHARGE_CHECK_IN = 34,         /*节日充值签到*/
        ATYID_RES_EQUIP = 35,               /*装备注灵*/
        ATYID_ROLE_LEVEL = 36,              /*战士阶段*/
        ATYID_FIRST_PAY = 37,               /*限时限量首充*/
        ATYID_PAY_LOTTERY = 38,             /*累计充值老虎机*/
        ATYID_CONSUME_LOTTERY = 39,         /*累计消费老虎机*/
        ATYID_HELL_BUY_HALF = 40,  	        /*特惠购买一半关卡*/
        ATYID_LUCK_NINE = 41,               /*幸运玩家*/
        ATYID_STONE = 42,                   /*宝石合成*/
        ATYID_JUST_SHOW = 43,               /*活动展示*/
        ATYID_DIAMOND_POOL = 44, 	        /*充值水晶池*/
        ATYID_TASK_KING = 45,               /*任务王者*/
        ATYID_RECHARGE_REWARD = 46,         /*累计充值达成领取*/
        ATYID_LIMITE_SHOP = 47,             /*国庆限时商店*/
        ATYID_YAOYIYAO = 48,                /*摇摇乐*/
    }

    public enum ENUM_ATYSTATE
    {
        /// <summary>
        /// CLOSE is 0, so an unset ENUM_ATYSTATE field reads as closed.
        /// </summary>
        ATYSTATE_CLOSE = 0,
        ATYSTATE_NORMAL = 1,
        /// <summary>
        /// REWARD and READY share the value 2, so they compare equal. A switch may list only one of
        /// them as a case label, and ToString on 2 may return either name.
        /// </summary>
        ATYSTATE_REWARD = 2,
        ATYSTATE_READY = 2,
        ATYSTATE_WAIT = 3,
        ATYSTATE_PAUSE = 4
    }

    public enum ENUM_ATYTASK
    {
        /// <summary>
        /// The three task states are 0, 1 and 2, with GOING as the value of an unset field.
        /// </summary>
        ATYTASK_GOING = 0,
        ATYTASK_REWARD = 1,
        ATYTASK_COMPLETED = 2
    }

    /// <summary>
    /// 战斗类型
    /// </summary>
    public enum ENUM_BTLTYPE
    {
        /// <summary>
        /// Values fall in three bands: 1–4 for the PVE names, 51–54 for the PVP names and 101 for
        /// the simulator. Casting any int that falls between these bands gives an unnamed value.
        /// </summary>
        BTLTYPE_PVE_COMMON = 1,
        BTLTYPE_PVE_ELITE = 2,
        BTLTYPE_PVE_HELL = 3,
        BTLTYPE_PVE_GUILDCOPY = 4,
        BTLTYPE_PVP_ARENA = 51,
        BTLTYPE_PVP_VALLEY = 52,
        BTLTYPE_PVP_MINE = 53,
        BTLTYPE_PVP_SUIT = 54,
        BTLTYPE_SIMULATOR = 101,
    }

    /// <summary>
    /// 冻结类型
    /// </summary>
    public enum ENUM_DEFAULT
    {
        /// <summary>
        /// This is the only member, so the enum serves as a named integer constant read by casting
        /// to int.
        /// </summary>
        DEFAULT_MONTH_CARD_FIRST_DIAMOND = 300, // 凡月卡本周购买[10], 一次性获得的水晶
    }

    /// <summary>
    /// 每日任务枚举
    /// </summary>
    public enum ENUM_DIALYTASK
    {
        /// <summary>
        /// Codes run 1–14 without gaps; default(ENUM_DIALYTASK) is the unnamed 0.
        /// </summary>
        DIALYTASK_GUILD_CHECKIN = 1,  /*工会签到*/
        DIALYTASK_GUILD_DONATION = 2,  /*工会贡献*/
        DIALYTASK_WORLD_CHAT = 3,  /*世界聊天*/
        DIALYTASK_DIALY_CHECKIN = 4,  /*每日签到*/
        DIALYTASK_MELT = 5,  /*熔炼*/
        DIALYTASK_RUSH = 6,  /*资源副本扫荡*/
        DIALYTASK_BOSS = 7,  /*Boss挑战*/
        DIALYTASK_ARENA_CHALLENGE = 8,  /*竞技场挑战*/
        DIALYTASK_HELL = 9,  /*地狱难度挑战*/
        DIALYTASK_SUIT_SHARD = 10, /*打造碎片*/
        DIALYTASK_LOTTERY = 11, /*金币寻宝*/
        DIALYTASK_MINE = 12, /*夺宝奇兵*/
        DIALYTASK_STRENGTHEN = 13, /*生灵强化*/
        DIALYTASK_REFRESH_EQUIP = 14, /*装备洗练*/
    }

    /// <summary>
    /// 翅膀处理状态
    /// </summary>
    public enum ENUM_FEATHER
    {
        /// <summary>
        /// States start at 1, so 0 is not a named state.
        /// </summary>
        FEATHER_STATE_REQUEST = 1,   //请求帮助
        FEATHER_STATE_REPLY = 2,     //邮件回复
        FEATHER_STATE_RECEIVE = 3,   //收邮件
    }

    /// <summary>
    /// 首次转职大礼包
    /// </summary>
    public enum ENUM_FIRSTGIFT
    {
        /// <summary>
        /// AWARD is 0 and therefore the value of an unset field; COMPELETED is 1.
        /// </summary>
        FIRSTGIFT_AWARD = 0,
        FIRSTGIFT_COMPELETED = 1,
    }


    public enum ENUM_FUNC
    {
        //主界面
        FUNC_ID_MAIN_SCENE_ENTRANCE = 1001,//山顶楼阁
        FUNC_ID_ARENA_ENTRANCE = 1010,//排位赛
        FUNC_ID_HONOR_SHOP_ENTRANCE = 1011,//神秘商店
        FUNC_ID_FRIEND_ENTRANCE = 1020,//好友
        FUNC_ID_EQUIP_MOD_ENTRANCE = 1030,//装备修改
        FUNC_ID_EQUIP_MELT_ENTRANCE = 1040,//装备熔炼
        FUNC_ID_TOWER_ENTRANCE = 1050,//地下城
        FUNC_ID_NORMAL_SHOP_ENTRANCE = 1060,//世界商店
        FUNC_ID_GUILD_ENTRANCE = 1070,//分舵
        FUNC_ID_TASK_ENTRANCE = 1080,//悬赏令
        FUNC_ID_MAIL_ENTRANCE = 1090,//邮件
        FUNC_ID_RANK_ENTRANCE = 1100,//排行榜
        /// <summary>
        /// Subtracting 1100 gives the matching ENUM_RANK id only for the first four rank entries.
        /// FUNC_ID_RANK_LV is 1105 while RANK_ID_LV is 6, and FUNC_ID_RANK_ARENA is 1106 while
        /// RANK_ID_ARENA is 5.
        /// </summary>
        FUNC_ID_RANK_BTSCORE = 1101,//战力排行
        FUNC_ID_RANK_WARRIOR = 1102,//力量排行
        FUNC_ID_RANK_RANGER = 1103,//敏捷排行
        FUNC_ID_RANK_MAGE = 1104,//智力排行
        FUNC_ID_RANK_LV = 1105,//等级排行
        FUNC_ID_RANK_ARENA = 1106,//排位赛排行
        FUNC_ID_RANK_GUILD = 1107,//公会排行
        FUNC_ID_BULLETIN_ENTRANCE = 1110,//公告
        FUNC_ID_MOREFUNC_ENTRANCE = 1120,//莫拉巴
        FUNC_ID_CHARGE_ENTRANCE = 1130,//充值
        FUNC_ID_BUY_GOLD_ENTRANCE = 1140,//点击购买金币
        FUNC_ID_VIP_ENTRANCE = 1150,//vip
        FUNC_ID_LIMITED_TIME_SALE = 1160,//限时特惠
        //战斗
        FUNC_ID_BATTLE_ENTRANCE = 2001,//战斗
        FUNC_ID_BATTLE_SETTING = 2002,//战斗设置
        FUNC_ID_BATTLE_MAP = 2003,//关卡地图
        FUNC_ID_BATTLE_ELITE = 2004,//精英关
        FUNC_ID_BATTLE_CHAT = 2005,//聊天
        FUNC_ID_BATTLE_RUSH = 2006,//扫荡
        FUNC_ID_BATTLE_BOSS = 2007,//boss
        //角色
        FUNC_ID_ROLE_ENTRANCE = 3001,//角色
        FUNC_ID_ROLE_SKILL = 3002,//技能
        FUNC_ID_ROLE_EQUIP_INFO = 3003,//装备信息      
        FUNC_ID_ROLE_EQUIP_REPLACE = 3004,//替换装备
        FUNC_ID_ROLE_EQUIP_WEAR = 3005,//装备一件
        FUNC_ID_ROLE_DETAIL = 3006,//属性详情
        FUNC_ID_ROLE_MERCENARY_1ST = 3010,//雇佣兵-主力1
        FUNC_ID_ROLE_MERCENARY_2ND = 3011,//雇佣兵-主力2
        FUNC_ID_ROLE_MERCENARY_3RD = 3012,//雇佣兵-后备
        FUNC_ID_ROLE_MERCENARY_SKILL = 3013,//雇佣兵技能
        FUNC_ID_ROLE_MERCENARY_DETAIL = 3014,//雇佣兵详情
        //背包
        FUNC_ID_BACKPACK_ENTRANCE = 4001,//背包
        FUNC_ID_BACKPACK_EQUIP = 4002,//装备标签
        FUNC_ID_BACKPACK_ITEM = 4003,//物品标签
        FUNC_ID_BACKPACK_QUICKSELL = 4004,//一键卖装备
        FUNC_ID_BACKPACK_MELT = 4005,//一键熔炼
        FUNC_ID_BACKPACK_EQUIP_DETAIL = 4006,//装备说明
        FUNC_ID_BACKPACK_ITEM_DETAIL = 4007,//          物品
        FUNC_ID_BACKPACK_COMP_DETAIL = 4008,//										材料
        FUNC_ID_BACKPACK_GEM_DETAIL = 4009,//										宝石
        FUNC_ID_BACKPACK_USEITEM_DETAIL = 4010,//										使用物品
		//技能
        FUNC_ID_SKILL_ENTRANCE = 5001,//技能
        /// <summary>
        /// Skill slot ids are 5010 plus the slot number, so slot 3 is 5013. The upgrade id 5031
        /// lies outside that run.
        /// </summary>
        FUNC_ID_SKILL_SLOT1 = 5011,//技能1
        FUNC_ID_SKILL_SLOT2 = 5012,//技能2
        FUNC_ID_SKILL_SLOT3 = 5013,//技能3
        FUNC_ID_SKILL_SLOT4 = 5014,//技能4
        FUNC_ID_SKILL_SPEC = 5031,//技能升级
        //雇佣兵界面
        FUNC_ID_MERCENARY_ENTRANCE = 6001,//雇佣兵界面
        FUNC_ID_MERCENARY_ACTIVE = 6002,//雇佣兵界面
        FUNC_ID_MERCENARY_DETAIL = 6003,//雇佣兵详情
        FUNC_ID_MERCENARY_UPGRADE = 6004,//升级
        FUNC_ID_MERCENARY_SKILL = 6005,//技能
        //装备界面
        FUNC_ID_EQUIP_STRENTHEN = 7001,//增强
        FUNC_ID_EQUIP_REFRESH = 7002,//重铸
        FUNC_ID_EQUIP_GEM_ONOFF = 7003,//宝石
        FUNC_ID_EQUIP_MELT_AND_MAKE = 7004,//熔炼造器
        FUNC_ID_EQUIP_NORMAL_MAKE = 7005,
        FUNC_ID_EQUIP_SPECIAL_MAKE = 7006,
        FUNC_ID_EQUIP_MAKE_SOUL = 7007,//铸魂
        FUNC_ID_BATCH_REFRESH = 7008,//批量洗炼
        //宠物界面
        FUNC_ID_SOUL = 8001,//宠物
        FUNC_ID_IDLE = 9001,//挂机
        FUNC_ID_SKIP = 9002,//一键通关
        FUNC_ID_SUIT_ROB = 9003,//神装争夺战
        FUNC_ID_SEAL = 9004,//创始神殿
        FUNC_ID_MINE = 10001,// 夺宝奇兵
        FUNC_ID_VALLEY = 11001,// 咆哮峡谷
        FUNC_ID_HELL = 13001,//地狱难度
        FUNC_ID_PARTY = 14001,//万圣节活动
        FUNC_ID_STONE_SHOP = 14002,//石头商店，囤积居奇
    }

    public enum ENUM_GROWTHTASK
    {
        /// <summary>
        /// Codes run 1–11; default 0 is unnamed.
        /// </summary>
        GROWTHTASK_ROLE_LV = 1,   /*主角色等级*/
        GROWTHTASK_ARENA_RANK = 2,   /*排位赛排名*/
        GROWTHTASK_MAP = 3,   /*通关第XX关*/
        GROWTHTASK_BOSS = 4,   /*挑战第XX关BOSS胜利*/
        GROWTHTASK_GEM = 5,   /*宝石镶嵌*/
        GROWTHTASK_MERCENARY = 6,   /*雇佣兵数量*/
        GROWTHTASK_ARENA_WINNER = 7,   /*争霸赛冠军奖励*/
        GROWTHTASK_FACEBOOK = 8,   /*FACEBOOK*/
        GROWTHTASK_QUASARIA = 9,
        GROWTHTASK_GET_SEAL = 10, /*获得信物*/
        GROWTHTASK_DO_SEAL = 11, /*发劫神符*/
    }

    /// <summary>
    /// 工会
    /// </summary>
    public enum ENUM_GUILD
    {
        /// <summary>
        /// Result codes fall in three bands: 1–4, then 50–60 with no 51, then 91–96. Numbers
        /// outside these have no name.
        /// </summary>
        GUILD_CREATE_SUCCESS = 1,
        GUILD_JOIN_SUCCESS = 2,
        GUILD_LEAVE_SUCCESS = 3,
        GUILD_BEEN_FIRED = 4,
        GUILD_DISMISS_SUCCESS = 50,
        GUILD_SETFLAG_SUCCESS = 52,
        GUILD_SETBULLETIN_SUCCESS = 53,
        GUILD_SETBTSCORE_SUCCESS = 54,
        GUILD_BUILDING_UPGRADE_SUCCESS = 55,
        GUILD_OFFICIAL_ASSIGN_SUCCESS = 56,
        GUILD_OFFICIAL_DISMISS_SUCCESS = 57,
        GUILD_FIRE_MEMBER_SUCCESS = 58,
        GUILD_MASTER_TRANSFER_SUCCESS = 59,
        GUILD_START_ACT_SUCCESS = 60,
        GUILD_DONATE_SUCCESS = 91,
        GUILD_SIGN_IN_SUCCESS = 92,
        GUILD_SKILL_UPGRADE_SUCCESS = 93,
        GUILD_BOSSFIGHT_JOINED = 94,
        GUILD_BOSSFIGHT_CHEER_SUCCESS = 95,
        GUILD_BATTLE_SIGN_IN_SUCCESS = 96,
    }

    public enum ENUM_GUILDBATTLE
    {
        /// <summary>
        /// SIGNING_IN is 0, so an unset field reads as the sign-in phase. The values rise in the
        /// order sign-in, ongoing, finished.
        /// </summary>
        GUILDBATTLE_SIGNING_IN = 0,
        GUILDBATTLE_ONGOING = 1,
        GUILDBATTLE_FINISHED = 2
    }

    public enum ENUM_GUILDBOSS
    {
        /// <summary>
        /// CLOSE is 0 and is the default; the states then rise to 1 for sign-in and 2 for fighting.
        /// </summary>
        GUILDBOSS_CLOSE = 0,
        GUILDBOSS_SIGNING_IN = 1,
        GUILDBOSS_FIGHTING = 2,
    }

    public enum ENUM_GUILDBUILDING
    {
        /// <summary>
        /// Building ids use two ranges, 1–3 and 20001–20004, with nothing named in between.
        /// </summary>
        GUILDBUILDING_APARTMENT = 1,
        GUILDBUILDING_MAGE_TOWER = 2,
        GUILDBUILDING_COMMANDBASE = 3,
        GUILDBUILDING_WORKBENCH = 20001,          /*  工坊    */
        GUILDBUILDING_SHOP = 20002,          /*  商店    */
        GUILDBUILDING_BULLETIN = 20003,          /*  [公告栏]  */
        GUILDBUILDING_GUILDBASE = 20004,          /*  公会基地  */
    }

    public enum ENUM_GUILDDUTY
    {
        /// <summary>
        /// MASTER is 0, so an unset duty field reads as master.
        /// </summary>
        GUILDDUTY_MASTER = 0,
        GUILDDUTY_OFFICIAL = 1,
        GUILDDUTY_MEMBER = 2,
        /// <summary>
        /// These three names are aliases defined from the members above, so each value has two
        /// names. Enum.GetValues returns every number twice, and ToString may return either name;
        /// ENUM_GUILDDUTY_ADMIN equals GUILDDUTY_OFFICIAL.
        /// </summary>
        ENUM_GUILDDUTY_MASTER = GUILDDUTY_MASTER, ENUM_GUILDDUTY_ADMIN = GUILDDUTY_OFFICIAL, ENUM_GUILDDUTY_MEMBER = GUILDDUTY_MEMBER,
    }

    public enum ENUM_GUILDMEM_ST
    {
        /// <summary>
        /// ONLINE is 0, so an unset status reads as online.
        /// </summary>
        ENUM_GUILDMEM_ST_ONLINE = 0,
        ENUM_GUILDMEM_ST_OFFLINE = 1,
    }

    public enum ENUM_GUILDREC
    {
        /// <summary>
        /// Record type codes run 1–9; 0 has no name.
        /// </summary>
        GUILDREC_DONATE_GOLD = 1,     /*金币捐献	*/
        GUILDREC_DONATE_DIAMOND = 2,      /*水晶捐献	*/
        GUILDREC_JOIN = 3,     /*成员加入	*/
        GUILDREC_LEAVE = 4,     /*成员离开	*/
        GUILDREC_SIGN = 5,     /*成员签到	*/
        GUILDREC_DUTY_UP = 6,     /*职位提升	*/
        GUILDREC_DUTY_DOWN = 7,     /*职位下降	*/
        GUILDREC_MASTER_TRANSFRE = 8,     /*转移会长	*/
        GUILDREC_BUILDING_UPGRADE = 9
    }

    public enum ENUM_GUILDSHOP
    {
        /// <summary>
        /// These are settings rather than ids, a capacity of 6 and a reset day of 1, read by
        /// casting to int.
        /// </summary>
        GUILDSHOP_DEFAULT_CAP = 6,
        GUILDSHOP_WEEK_DAY_RESET = 1
    }

    public enum ENUM_GUILDSKILL
    {
        /// <summary>
        /// Skill ids run 1–7 in order; 0 is unnamed.
        /// </summary>
        GUILDSKILL_WORKHARD = 1,  /* 勤奋	*/
        GUILDSKILL_SMART = 2,  /*聪明	*/
        GUILDSKILL_LUCKY = 3,  /*幸运	*/
        GUILDSKILL_ELOQUENCE = 4,  /*口才	*/
        GUILDSKILL_SHARP_EYES = 5,  /*慧眼	*/
        GUILDSKILL_GOOD_CARPENTER = 6, /*能工	*/
        GUILDSKILL_HANDY = 7  /*巧手	*/
    }

    /// <summary>
    /// 限时特惠项目
    /// </summary>
    public enum ENUM_ITEMUSE
    {
        /// <summary>
        /// Only two item-use targets exist, 1 and 2.
        /// </summary>
        ITEMUSE_BOSS = 1,      /*Boss*/
        ITEMUSE_CHEST = 2,      /*宝箱*/
    }

    public enum ENUM_KINGTASK
    {
        /// <summary>
        /// Each comment repeats the member's value before its description; the codes run 1–21
        /// without gaps.
        /// </summary>
        KINGTASK_RUSH = 1,   /*1,     扫荡*/
        KINGTASK_MELT = 2,   /*2,	  熔炼*/
        KINGTASK_PRIMARY_MER = 3,   /*3,	  主力雇佣兵升级*/
        KINGTASK_BOSS = 4,   /*4,	  Boss挑战*/
        KINGTASK_STRENGTHEN = 5,   /*5,	装备打造+强化*/
        KINGTASK_HELL = 6,   /*6,	  地狱模式*/
        KINGTASK_REFRESH_EQUIP = 7,   /*7,	装备洗练*/
        KINGTASK_MINE = 8,   /*8,	  夺宝奇兵*/
        KINGTASK_SUITSHARD = 9,   /*9,	打造碎片*/
        KINGTASK_ARENA_CHALLENGE = 10, /*10,	竞技场挑战*/
        KINGTASK_WORLD_CHAT = 11, /*11,	世界聊天*/
        KINGTASK_GOLD_CHEST = 12, /*12,	积累获得金宝箱次数*/
        KINGTASK_MER_STREN = 13, /*13,	雇佣兵升级*/
        KINGTASK_MER_EXPLORE = 14, /*14,	丰收节活动*/
        KINGTASK_SLIVER_CHEST = 15, /*15,	银宝箱*/
        KINGTASK_SENIOR_MER = 16, /*16,	觉醒任务*/
        KINGTASK_GET_FEATHER = 17, /*17,	神力辅助*/
        KINGTASK_SOULUP = 18, /*18,	生灵升级*/
        KINGTASK_MODIFY_WING = 19, /*19,	翅膀升级*/
        KINGTASK_GEM_OPEN = 20, /*20,	宝石开启*/
        KINGTASK_REQ_FEATHER = 21  /*21	求神力*/
    }

    /// <summary>
    /// 老虎机
    /// </summary>
    public enum ENUM_LOTTERY
    {
        /// <summary>
        /// Award kinds run 1–3.
        /// </summary>
        LOTTERY_AWARD_TYPE_MERCENARY = 1,
        LOTTERY_AWARD_TYPE_ITEM = 2,
        LOTTERY_AWARD_TYPE_MEDAL = 3
    }


    public enum ENUM_MERCENARY
    {
        /// <summary>
        /// The two fighting slots are 1 and 2 and standby is 3; the values above 3 name the resting
        /// and substituted states.
        /// </summary>
        MERCENARY_STATE_FIGHTING_1 = 1,
        MERCENARY_STATE_FIGHTING_2 = 2,
        MERCENARY_STATE_STANDBY = 3,
        MERCENARY_STATE_RESTING = 4,
        MERCENARY_STATE_SUBSTITUTED = 5,
    }

    public enum ENUM_MEREXPLORE
    {
        /// <summary>
        /// This enum holds settings rather than ids, and several share a number: 100 for
        /// REFRESH_DIAMOND, SCORE_BASIC and REWARD_PERCENT_3; 10 for four names; 30 for both
        /// maxima. Converting such an int back to ENUM_MEREXPLORE, or calling ToString, cannot tell
        /// these apart, so read them as (int) casts.
        /// </summary>
        MEREXPLORE_REFRESH_DIAMOND = 100,
        MEREXPLORE_REFRESH_CD = 7200,
        MEREXPLORE_TASK_WAIT_MAX = 10,
        MEREXPLORE_TASK_DO_MIN = 2,
        MEREXPLORE_TASK_DO_MAX = 5,
        MEREXPLORE_QUICK = 10,    /*快速探测所获得记分牌数量*/
        MEREXPLORE_SCORE_BASIC = 100,   /*基础分*/
        MEREXPLORE_SCORE_JOB = 40,    /*转职数加分*/
        MEREXPLORE_SCORE_STAR = 10,    /*星级加分，最大30*/
        MEREXPLORE_SCORE_LV = 10,    /*等级加分，最大30*/
        MEREXPLORE_SCORE_STAR_MAX = 30,    /*星级加分上限*/
        MEREXPLORE_SCORE_LV_MAX = 30,    /*等级加分上限*/
        /// <summary>
        /// The three reward percentages rise 40, 70, 100 for the tiers named in the comments.
        /// </summary>
        MEREXPLORE_REWARD_PERCENT_1 = 40,    /*普通奖励百分比*/
        MEREXPLORE_REWARD_PERCENT_2 = 70,    /*良好奖励百分比*/
        MEREXPLORE_REWARD_PERCENT_3 = 100,    /*优秀奖励百分比*/
    }

    /// <summary>
    /// 夺宝奇兵
    /// </summary>
    public enum ENUM_MINE
    {
        /// <summary>
        /// Mine types are 1 and 2; 0 is unnamed.
        /// </summary>
        MINE_TYPE_GOLD = 1,
        MINE_TYPE_DIAMOND = 2
    }

    public enum ENUM_MSG
    {
        /// <summary>
        /// Message source codes run 1–4.
        /// </summary>
        MSG_SYS = 1,
        MSG_MGR = 2,
        MSG_PLAYER = 3,
        MSG_LOGIN = 4,
    }

    /// <summary>
    /// 新手任务
    /// </summary>
    public enum ENUM_NEWBIETASK
    {
        /// <summary>
        /// Codes run 1–16 in order.
        /// </summary>
        NEWBIETASK_GET_EQUIP = 1,   //获得神装
        NEWBIETASK_STRENGTHEN = 2,   //装备强化
        NEWBIETASK_MELT = 3,   //熔炼
        NEWBIETASK_REFRESH_EQUIP = 4,   //装备洗炼
        NEWBIETASK_MAKE_EQUIP = 5,   //打造装备
        NEWBIETASK_SOULUP = 6,   //生灵升级
        NEWBIETASK_GEMUP = 7,   //宝石镶嵌
        NEWBIETASK_RUSH = 8,   //副本扫荡
        NEWBIETASK_ELIT = 9,   //精英关卡扫荡
        NEWBIETASK_HELL = 10,  //地狱扫荡
        NEWBIETASK_ARENA_CHALLENGE = 11,  //竞技场挑战
        NEWBIETASK_SUITSHARD = 12,  //神装碎片
        NEWBIETASK_MINE = 13,  //夺宝奇兵
        NEWBIETASK_GET_MERCENARY = 14,  //获得雇佣兵
        NEWBIETASK_GUILD_DONATE = 15,  //工会贡献
        NEWBIETASK_GUILD_SIGN = 16   //工会签到
    }

    public enum ENUM_ORDER
    {
        /// <summary>
        /// NO_PAY is 0, so an unset order reads as unpaid. The values rise through 1 for unsent to
        /// 2 for completed.
        /// </summary>
        ORDER_NO_PAY = 0,
        ORDER_NO_SEND = 1,
        ORDER_COMPELETED = 2,
    }

    /// <summary>
    /// 玩家消息通知
    /// </summary>
    public enum ENUM_PLAYERMSG
    {
        /// <summary>
        /// Codes run 1–13; the comments say which number each message carries with it.
        /// </summary>
        PLAYERMSG_EQUIP_STREN = 1, /*单件装备强化，数值为件数*/
        PLAYERMSG_ALL_EQUIP_STREN = 2, /*全装备强化到值，该值固定*/
        PLAYERMSG_FIRST_ROLE_LV = 3, /*任意生灵到达某等级，数值为等级*/
        PLAYERMSG_ARENA_RANK = 4, /*排位赛排名前20，数值为名次*/
        PLAYERMSG_ALL_SOUL_LV = 5, /*全生灵达到某等级，数值为生灵等级*/
        PLAYERMSG_MERCENARY_LV = 6, /*雇佣兵升级，数值为等级*/
        PLAYERMSG_GEM_COMPOSE = 7, /*宝石合成，数值为合成宝石可到的等级*/
        PLAYERMSG_WING_UPGRADE = 8, /*翅膀升级，数值为等级*/
        PLAYERMSG_SENIOR_MER = 9, /*雇佣兵觉醒，指任意雇佣兵达到某等级就广播，数值为等级*/
        PLAYERMSG_CHEST_SUIT = 10,  /*打开宝箱获得神装*/
        PLAYERMSG_REGENERATE = 11,  /*启用禁术*/
        PLAYERMSG_SKILL_UPGRADE = 12,  /*技能升级*/
        PLAYERMSG_MER_STREN = 13,  /*全雇佣兵达到某等级，数值为生灵等级*/
    }

    public enum ENUM_RANK
    {
        /// <summary>
        /// Ids 1–11 name ranking lists, but RANK_LIST_LEN, 20, is a list length rather than an id
        /// and shares the enum only as a constant.
        /// </summary>
        RANK_ID_BTSCORE = 1,
        RANK_ID_WARRIOR = 2,
        RANK_ID_RANGER = 3,
        RANK_ID_MAGE = 4,
        RANK_ID_ARENA = 5,
        RANK_ID_LV = 6,
        RANK_ID_GUILD = 7,
        RANK_ID_TOTAL = 8,
        RANK_ID_LUCKNINE = 9,
        RANK_ID_TASK_KING = 10,/*任务王者*/
        RANK_ID_LUCKNINE_PER_DAY = 11, /*幸运玩家每日排行榜*/
        RANK_LIST_LEN = 20,
    }

    public enum ENUM_RATING
    {
        /// <summary>
        /// Two rating targets exist, 1 and 2.
        /// </summary>
        RATING_GOOGLE_PLAY = 1,
        RATING_FACEBOOK = 2,
    }

    public enum ENUM_REGENERATEBUFF
    {
        /// <summary>
        /// Buff kinds run 1–5.
        /// </summary>
        REGENERATEBUFF_EXPR = 1,
        REGENERATEBUFF_GOLD = 2,
        REGENERATEBUFF_EQUIP_DROP = 3,
        REGENERATEBUFF_EQUIP_SEAL = 4,
        REGENERATEBUFF_MELT_SOUL = 5,
    }

    public enum ENUM_SHOP
    {
        /// <summary>
        /// Shop ids run 1–9 without gaps.
        /// </summary>
        SHOP_ID_HONOR = 1,
        SHOP_ID_WORLD = 2,
        SHOP_ID_GUILD = 3,
        SHOP_ID_LV = 4,
        SHOP_ID_VIPLV = 5,
        SHOP_ID_HELL = 6,
        SHOP_ID_ATY = 7,
		SHOP_ID_STONE = 8,
		SHOP_ID_NEW = 9,
    }


	/// <summary>
	/// 石头商店
	/// </summary>
	public enum ENUM_STONESHOP
	{
		/// <summary>
		/// These are settings, not ids. AUTO_REFRESH_HOUR and MAX_REPEAT both hold 2, so ToString
		/// on 2 cannot tell them apart.
		/// </summary>
		STONESHOP_DEFAULT_CAP = 6,
		STONESHOP_AUTO_REFRESH_HOUR = 2,
		STONESHOP_MAX_REPEAT = 2,
	}

    public enum ENUM_SYSMSG
    {
        /// <summary>
        /// This is the only member, with value 2; no member has 1.
        /// </summary>
        SYSMSG_ARENA_TOP_1 = 2,
    }

    /// <summary>
    /// 任务
    /// </summary>
    public enum ENUM_TASKSTATE
    {
        /// <summary>
        /// The three states run 1–3; 0 is unnamed.
        /// </summary>
        TASKSTATE_DONE = 1, /* 已接受*/
        TASKSTATE_ING = 2, /* 进行中*/
        TASKSTATE_REWARD = 3, /* 已完成*/
    }

    public enum ENUM_VALLEYSTATE
    {
        /// <summary>
        /// The stages run 1–5 in the order waiting, check-in, fighting, awarding, completed.
        /// </summary>
        VALLEYSTATE_WAITINING = 1,
        VALLEYSTATE_CHECKINING = 2,
        VALLEYSTATE_FIGHTING = 3,
        VALLEYSTATE_AWARDING = 4,
        VALLEYSTATE_COMPELTED = 5
    }

    public enum ENUM_VALLEYTIME
    {
        /// <summary>
        /// The first four members increase 8, 20, 22, 24. INTERVER, AWARD and ROUND_INFO hold
        /// separate small values: 2, 5 and 1.
        /// </summary>
        VALLEYTIME_CECKIN = 8,
        VALLEYTIME_FIGHT = 20,
        VALLEYTIME_COMPLETE = 22,
        VALLEYTIME_RESET =24,
        VALLEYTIME_INTERVER =2,
        VALLEYTIME_AWARD =5,
        VALLEYTIME_ROUND_INFO = 1,//一轮打一次一分钟
    }

    public enum ENUM_VIPFUNC
    {
        /// <summary>
        /// VIP function ids run 1–24 without gaps.
        /// </summary>
        VIPFUNC_AUTO_GUILD_BOSSFIGHT = 1,   //自动工会BOSS战斗
        VIPFUNC_EXTRA_GOLD_DROP = 2,  //额外金币掉落（战斗奇遇）
        VIPFUNC_EXTRA_EQUIP_DROP = 3,  //额外装备掉落（战斗奇遇）
        VIPFUNC_EXTRA_EXPR = 4,  //额外经验（战斗奇遇）
        VIPFUNC_EXTRA_SHOP_SLOT = 5,  //额外神秘商店行
        VIPFUNC_BETTER_DAILY_GIFT = 6,  //每日VIP礼包
        VIPFUNC_EXTRA_GOLD_BUY = 7,  //额外购买金币次数
        VIPFUNC_RATE_SOUL_FRAG = 8,  //宠物材料倍率
        VIPFUNC_ELITE_SWEEP = 9,  //精英领地扫荡
        VIPFUNC_EXTRA_CHEST_RATE = 10, //额外额外宝箱掉率
        VIPFUNC_BATTLE_SKIP = 11, //战斗跳过
        VIPFUNC_ATYSHOP_FREE_TIMES = 12, //限时商店免费滚动次数
        VIPFUNC_EXTRA_SOUL_RATE = 13, //额外生灵掉落掉率
        VIPFUNC_GUILD_DONATE_3_ENABLE = 14, // 开启3倍捐献开关
        VIPFUNC_HEAVEN_FEATHER = 15, // 神之竞技场 助阵获取神力数量
        /// <summary>
        /// The three gold crit entries are separate ids 16, 17 and 18; the multiplier appears in
        /// the name, not in the value.
        /// </summary>
        VIPFUNC_GOLD_CRIT_2 = 16, // 金币暴击2倍
        VIPFUNC_GOLD_CRIT_5 = 17, // 金币暴击5倍
        VIPFUNC_GOLD_CRIT_10 = 18, // 金币暴击10倍
        VIPFUNC_PARTY_DURATION = 19, // 万圣节活动每天战斗次数
        VIPFUNC_PARTY_LEVEL_GAP = 20, // 万圣节活动可挑战区间
        VIPFUNC_MAX_ELITE = 21, // 精英关卡也VIP能给你的次数
        VIPFUNC_MAX_RUSH = 22, // 扫荡的VIP
        VIPFUNC_MAX_HEAVEN = 23,// 神之竞技场最大值
        VIPFUNC_MAX_GUILD_COPY = 24,// 公会副本vip
    }

    public enum ENUM_WORLDSHOP
    {
        /// <summary>
        /// These settings are read by casting to int. DEFAULT_CAP of 6 matches the guild, stone and
        /// arena shop caps.
        /// </summary>
        WORLDSHOP_DEFAULT_CAP = 6,
        WORLDSHOP_MAX_BUY_GOLD = 102,
        WORLDSHOP_MAX_REFREHSH = 100,
        /// <summary>
        /// The luck step for diamond, 32, is twice that for gold, 16.
        /// </summary>
        WORLDSHOP_LUCK_ADD_WHEN_GOLD = 16,
        WORLDSHOP_LUCK_ADD_WHEN_DIAMOND = 32,
        WORLDSHOP_FREE_TIMES = 2,
    }

	public enum ENUM_ARENA
	{
		/// <summary>
		/// The arena shop uses the same cap of 6 as the other shops; MAX_BUY_ITEM is 100.
		/// </summary>
		ARENA_SHOP_DEFAULT_CAP = 6,
		ARENA_SHOP_MAX_BUY_ITEM = 100,
	}

	public enum ENUM_ATY
	{
		/// <summary>
		/// The single member is 1, the same value as ATYID_CHECK_IN rather than ATYID_PAY_RETURN
		/// (6), so the two enums cannot be cast into each other by value.
		/// </summary>
		ATY_PAY_RETURN = 1,
	}

    /// <summary>INFO_ACTION.sReason of an action with no skills; 0 is an action not skipped.</summary>
    public enum SKIP_RESON { SKIP_RESON_DEAD = 1, SKIP_RESON_STUN = 2, SKIP_RESON_TURN = 3 }

	public enum ENUM_APPLE
	{
		/// <summary>
		/// Apple types are 1 and 2; 0 is unnamed.
		/// </summary>
		APPLE_TYPE_GOLDEN=1,
		APPLE_TYPE_SILVER=2,
	}
}
