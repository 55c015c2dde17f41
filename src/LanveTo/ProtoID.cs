/*
 * Assigns a fixed short number to each message kind on ProtoID, as compile-time constants grouped
 * into numbered blocks. Each block is bracketed by a _BEGIN and an _END constant, and most _BEGIN
 * values are computed as the previous block's _END plus one, so moving one _END shifts the start
 * of the next block. Identifiers inside a block are plain literals, so they do not move when a
 * bracket moves. The second partial declaration starts above MAX_PACKETID and builds each INFO_
 * value from the one declared before it, so those values depend on declaration order. These are
 * const fields, so the compiler copies their values into the code that uses them, and a changed
 * number only reaches code that is rebuilt against it.
 */
namespace LanveTo
{
public partial class ProtoID
{
	// k2 c
    //-------
    public const short C2K_BEGIN = 0;
   
    /// <summary>
    /// The first block covers 0 through 500 and holds only its two bracket constants. C2G_BEGIN is
    /// computed from this value, so raising it to 600 would move C2G_BEGIN to 601 and leave the
    /// literal 502 below the new start.
    /// </summary>
    public const short C2K_END = 500;

	//g
    //-------
    public const short C2G_BEGIN = C2K_END + 1;   // 501
	
    /// <summary>
    /// This is a literal, not an offset from C2G_BEGIN. It stays 502 whatever the brackets become,
    /// so it only falls inside this block while C2G_BEGIN is below it and C2G_END is at or above
    /// it.
    /// </summary>
    public const short C2G_PLAYER_LOGIN = 502;

    public const short C2G_CREATE_ROLE = 503;

	/// <summary>
	/// No constant in this block uses 504. The numbering goes from 503 straight to 505.
	/// </summary>
	public const short C2G_PLAYER_HEARTBEAT = 505;

    /// <summary>
    /// C2W_BEGIN is derived from this bracket as 1000 + 1 = 1001. Identifiers for this block
    /// therefore fit in 502 through 999 under the current values.
    /// </summary>
    public const short C2G_END = 1000;

	// w
    //-------
    public const short C2W_BEGIN = C2G_END + 1;   // 1001

    /// <summary>
    /// The first real identifier in the block is one above its _BEGIN marker (1001 + 1 = 1002), the
    /// same pattern as 502 after 501 in the block before.
    /// </summary>
    public const short C2W_CLIENT_LOADED = 1002;

    public const short C2W_EQUIP_BAG = 1003;
    public const short C2W_ITEM_BAG = 1004;
    public const short C2W_BAG_EXPAND = 1005;

    public const short C2W_CHANGE_MAP = 1006;
    public const short C2W_BOSS_FIGHT = 1007;

    public const short C2W_EQUIP_SELL = 1008;
    public const short C2W_EQUIP_LOCK = 1009;
    public const short C2W_WEAR_EQUIP = 1010;
    public const short C2W_TAKEOFF_EQUIP = 1011;

    public const short C2W_RESET_DATA = 1012;
    public const short C2W_IDLE_RUSH = 1013;

    public const short C2W_MELT_EQUIP = 1014;

    public const short C2W_SKILL_INFO = 1015;
    public const short C2W_SKILL_UPGRADE = 1016;
    public const short C2W_SKILL_SEQ_ADJUST = 1017;

    public const short C2W_STRENGTHEN_EQUIP = 1018;

    // 帐号绑定成功
    public const short C2W_ACCOUNT_BIND_SUCCESS = 1019;

    // 邮件
    public const short C2W_MAIL_REQUEST = 1020;
    /// <summary>
    /// Every member of this mail group is a separate literal. Reordering the declarations changes
    /// nothing, but editing one number can collide with a neighbour, since the compiler does not
    /// check that values are distinct.
    /// </summary>
    public const short C2W_MAIL_DELETE = 1021;
    public const short C2W_MAIL_READ = 1022;
    public const short C2W_MAIL_GETATTACHMENTS = 1023;
    public const short C2W_MAIL_SEND = 1024;

    public const short C2W_REFRESH_ATTR = 1025;
    public const short C2W_SAVE_REFRESH_ATTR = 1026;

    public const short C2W_GEM_ON = 1027;
    public const short C2W_GEM_OFF = 1028;
    public const short C2W_EQUIP_OPEN_HOLE = 1029;
    public const short C2W_GEM_COMPOSE = 1030;
    public const short C2W_GEM_DECOMPOSE = 1031;

    public const short C2W_MAKE_NORMAL_GET = 1032;
    public const short C2W_MAKE_NORMAL = 1033;
    public const short C2W_MAKE_SOUL = 1034;

    public const short C2W_SIM_BATTLE = 1035;

    /// <summary>
    /// The numbering skips 1036 here. C2W_SIM_BATTLE above is 1035, and this group resumes at 1037.
    /// </summary>
    public const short C2W_SOUL_GET = 1037;
    public const short C2W_SOUL_UPDATE = 1038;
    public const short C2W_SOUL_RESET = 1039;
    public const short C2W_SOUL_ADVANCE = 1040;

    // 佣兵装备
    public const short C2W_MERCENARY_SLOT_EQUIP = 1041;
    public const short C2W_MERCENARY_STAR_UPGRADE = 1042;
    public const short C2W_MERCENARY_ADJUST_SLOT_QUEUE = 1043;
    public const short C2W_MERCENARY_REQ_LIST = 1044;
    public const short C2W_MERCENARY_REQ_SLOT_LIST = 1045;
    public const short C2W_MERCENARY_ADJUST_SKILLLIST = 1046;
    public const short C2W_MERCENARY_REQ_QUEUE_INFO = 1047;
    public const short C2W_MERCENARY_MEDAL_RUSH = 1048;

    public const short C2W_RANK_REQ = 1049;

    public const short C2W_CHAT = 1050;

    public const short C2W_AUTO_SELL_INFO = 1051;
    public const short C2W_AUTO_SELL_SET = 1052;

    public const short C2W_ARENA = 1053;
    public const short C2W_CHALLENGE = 1054;
    public const short C2W_CHALLENGE_TIMES = 1055;
    public const short C2W_CHALLENGE_CD = 1056;

    public const short C2W_FRIEND_LIST = 1057;
    public const short C2W_FRIEND_REQ_LIST = 1058;
    public const short C2W_FRIEND_REQUEST = 1059;
    public const short C2W_FRIEND_ACCEPT = 1060;
    public const short C2W_FRIEND_DELETE = 1061;
    public const short C2W_FRIEND_CLEAR_REQS = 1062;
	
	// 合成
	public const short C2W_COMPOSE = 1063;
    public const short C2W_USE_GIFT = 1064;

    public const short C2W_ROLE_INFO_REQ = 1065;

    public const short C2W_SHOP_REFRESH = 1066;
    public const short C2W_SHOP_BUY = 1067;
    public const short C2W_SHOP_GET = 1068;

    public const short C2W_MAKE_SPECIAL_REFRESH = 1069;
    public const short C2W_MAKE_SPECIAL = 1070;

    public const short C2W_MAKE_SOUL_REFRESH = 1071;

    public const short C2W_ELITE_ADD_TIMES = 1072;
    public const short C2W_ELITE_CHALLENGE = 1073;

    public const short C2W_CHARGE = 1074;
    public const short C2W_CHARGE_INFO = 1075;
    public const short C2W_CHARGE_DISCOUNT = 1076;

    public const short C2W_ROLE_BUY_VIP_EXPR = 1077;

    /// <summary>
    /// C2W_MSG (1078) and W2C_MSG (4086) share a suffix, but each is its own literal. Nothing here
    /// derives one from the other, so changing one leaves the other as it is.
    /// </summary>
    public const short C2W_MSG = 1078;

    public const short C2W_ROLE_SET_SIGN = 1079;

    public const short C2W_ACTIVITY = 1080;

    public const short C2W_CHECKIN_GET = 1081;
    public const short C2W_CHECKIN_DO = 1082;

    public const short C2W_GUIDE_REQ_PROGRESS = 1083;
    public const short C2W_GUIDE_UPDATE_PROGRESS = 1084;
    public const short C2W_GUIDE_FTE_REPORT = 1085;

    public const short C2W_DAILY_TASK = 1086;
    public const short C2W_LIVENESS_TASK_REWARD = 1087;

    public const short C2W_GROWTH_TASK = 1088;
    public const short C2W_GROWTH_TASK_REWARD = 1089;

    public const short C2W_MAIL_GETATTACHS_ON_ONECLICK = 1090;

    public const short C2W_USE_ITEM = 1091;
    public const short C2W_WEAR_EQUIP_BATCH = 1092;
    public const short C2W_DRAMA_UPDATE = 1093;

    /// <summary>
    /// Constants are listed roughly in ascending numeric order. The order of declaration has no
    /// effect on any value in this first part, because no constant here is computed from its
    /// neighbour.
    /// </summary>
    public const short C2W_LOTTERY_DRAW = 1094;
    public const short C2W_LOTTERY_REQ_INFO = 1095;

    public const short C2W_MERCENARY_REQ_SWITCH = 1096;
    public const short C2W_MERCENARY_SWITCH_QUE = 1097;
    public const short C2W_MERCENARY_EXTEND_QUE = 1098;

    public const short C2W_PAY = 1099;

    public const short C2W_MINE_START_MINING = 1100;
    public const short C2W_MINE_SWAP_DEFENDER = 1101;
    public const short C2W_MINE_FIND_VICTIM = 1102;
    public const short C2W_MINE_ROB = 1103;
    public const short C2W_MINE_REQ_ROBBERY_INFO = 1104;
    public const short C2W_MINE_REQ_MINE_INFO = 1105;

    public const short C2W_LIMIT_ACTIVITY = 1106;
    public const short C2W_LIMIT_ACTIVITY_REWARD = 1107;

    public const short C2W_VALLEY_INFO = 1108;
    public const short C2W_VALLEY_SIGN_UP = 1109;
    public const short C2W_VALLEY_RANK = 1110;

    public const short C2W_MINE_COLLECT_REWARD = 1111;

    public const short C2W_GUILD_CREATE = 1112;
    public const short C2W_GUILD_JOIN = 1113;
    public const short C2W_GUILD_LEAVE = 1114;
    public const short C2W_GUILD_REQ_LIST = 1115;

    public const short C2W_GUILD_DISMISS = 1116;
    public const short C2W_GUILD_BULLETIN = 1117;
    public const short C2W_GUILD_SET_BTSCORE_LOWERBOUND = 1118;
    public const short C2W_GUILD_BUILDING_UPGRADE = 1119;
    public const short C2W_GUILD_OFFICIAL_ASSIGN = 1120;
    public const short C2W_GUILD_OFFICIAL_DISMISS = 1121;
    public const short C2W_GUILD_FIRE_MEMBER = 1122;
    public const short C2W_GUILD_MASTER_TRANSFER = 1123;
    public const short C2W_GUILD_START_ACT = 1124;
    public const short C2W_GUILD_SIGN_IN = 1125;
    public const short C2W_GUILD_DONATE = 1126;
    public const short C2W_GUILD_UPGRADE_SKILL = 1127;
    public const short C2W_GUILD_REQ_MEMBER_LIST = 1128;
    public const short C2W_GUILD_REQ_INFO = 1129;
    public const short C2W_GUILD_REQ_SKILL_INFO = 1130;
    public const short C2W_GUILD_REQ_BUILDING_INFO = 1131;

    public const short C2W_GUILD_JOIN_BOSS_FIGHT = 1132;
    public const short C2W_GUILD_REQ_BOSS_FIGHT_RANK = 1133;
    public const short C2W_GUILD_BOSSFIGHT_CHEER = 1134;

    public const short C2W_SHOP_BUY_ALL = 1135;

    public const short C2W_BUY_CHEST = 1136;

    public const short C2W_GUILD_BATTLE_SIGNUP = 1137;
    public const short C2W_GUILD_REQ_BATTLE_TREE = 1138;

    public const short C2W_GUILD_BATTLE_REQ_CUR_BRECORD = 1139;
    public const short C2W_GUILD_BATTLE_REQ_TARGET_BRECORD = 1140;
    public const short C2W_GUILD_BATTLE_RANK = 1141;

    public const short C2W_SUITSHARD_REQ_ROB_INFO = 1142;
    public const short C2W_SUITSHARD_REQ_ROB_TARGET_INFO = 1143;
    public const short C2W_SUITSHARD_ADD_ROB_TIMES = 1144;
    public const short C2W_SUITSHARD_ROB_SHARD = 1145;
    public const short C2W_SUITSHARD_SET_DEFENSE_MER_QUE = 1146;

    public const short C2W_ARENA_SWAP_QUEUE = 1147;
    

    // 无间地狱
    public const short C2W_HELL_FIGHT = 1148;
    public const short C2W_HELL_BUY = 1149;
    public const short C2W_HELL_INFO = 1150;
    public const short C2W_MAIL_SEND_GUILD_MAIL = 1151;

    public const short C2W_DO_RATING = 1152;

    /// <summary>
    /// The numbering skips 1153. C2W_DO_RATING above is 1152, and this group continues at 1154.
    /// </summary>
    public const short C2W_GUILD_BATTLE_REQ_CHEER = 1154;
    public const short C2W_GUILD_REQ_BATTLE_STATE = 1155;
    public const short C2W_GUILD_REQ_BOSS_STATE = 1156;

    /// <summary>
    /// The extra spaces before the equals signs in this and later groups only align the columns.
    /// They have no effect on the values.
    /// </summary>
    public const short C2W_RENAME_INFO              = 1157;
    public const short C2W_RENAME                   = 1158;

    public const short C2W_FRIEND_REQ_RECOMMEND_LIST = 1159;
	
    public const short C2W_CREATE_PARTY		       = 1160;
    public const short C2W_INVITE_PARTY             = 1161;    
    public const short C2W_APPLY_PARTY              = 1162;
    public const short C2W_RE_INVITE_PARTY          = 1163;
    public const short C2W_RE_APPLY_PARTY           = 1164;
    public const short C2W_LEAVE_PARTY              = 1165;
    public const short C2W_GET_PARTY_LIST           = 1166;
    public const short C2W_GET_PARTY_INFO           = 1167;
    public const short C2W_GET_RECOMMEND_PARTY_MEMBERS = 1168;
    public const short C2W_CLEAR_PARTY_MESSAGE      = 1169;
	
    public const short C2W_WING_INFO                = 1170;	
    public const short C2W_PARTY_UPDATE             = 1171;

    public const short C2W_REPAIR_FEATHER			= 1172;
    public const short C2W_UPGRADE_WING				= 1173;
    public const short C2W_HEAVEN_INFO				= 1174;
    public const short C2W_HEAVEN_FEATHER			= 1175;
    public const short C2W_REQUEST_FEATHER			= 1176;
    public const short C2W_RECEIVE_FEATHER			= 1177;
    public const short C2W_REQUEST_LIST				= 1178;
    public const short C2W_REPLY_FEATHER			= 1179;
    public const short C2W_REPLY_LIST				= 1180;
    public const short C2W_INVITE_FRIEND			= 1181;	
    public const short C2W_COMPOSE_MERCENARY        = 1182;

    public const short C2W_GUILD_COPY_INFO			= 1183;
    public const short C2W_GUILD_COPY_CHALLENGE		= 1184;
    public const short C2W_GUILD_COPY_RANK			= 1185;
    public const short C2W_GUILD_COPY_BUY			= 1186;
    public const short C2W_GUILD_COPY_MAP_LIST		= 1187;

    public const short C2W_EQUIP_SEAL               = 1188;
    
    public const short C2W_PAY_REQ_APPLE_INFO       = 1189;
    public const short C2W_PAY_APPLE                = 1190;

    public const short C2W_MINE_REQ_PLAYER_MINE_INFO= 1191;
    public const short C2W_MINE_REQ_ROB_REC         = 1192;
    public const short C2W_MINE_ROB_TARGET_PLAYER   = 1193;

    public const short C2W_SUITSHARD_REQ_PLAYER_SHARD_INFO  = 1194;
    public const short C2W_SUITSHARD_REQ_ROB_REC            = 1195;
    public const short C2W_SUITSHARD_ROB_TARGET_PLAYER      = 1196;

    public const short C2W_MERCENARY_STRENTHEN              = 1197;
    public const short C2W_MERCENARY_STRENTHEN_WIPE         = 1198;

    public const short C2W_NEWBIE_TASK                      = 1199;
    public const short C2W_NEWBIE_TASK_OPEN                 = 1200;
    public const short C2W_NEWBIE_AWARD                     = 1201;
    public const short C2W_MER_EXPLORE_GET                  = 1202;
    public const short C2W_MER_EXPLORE_DO                   = 1203;
    public const short C2W_MER_EXPLORE_COMPLETE             = 1204;
    public const short C2W_MER_EXPLORE_EXPAND               = 1205;
    public const short C2W_GUILD_REQ_GREC                   = 1206;
    public const short C2W_REGENERATE_TASK                  = 1207;
    public const short C2W_REGENERATE                       = 1208;
    
    public const short C2W_KING_TASK                        = 1209;
    public const short C2W_KING_TASK_REWARD                 = 1210;
    public const short C2W_EXPGOLDRATE                      = 1211;
    /// <summary>
    /// This is the highest identifier in the block at 1212. The range 1213 through 2999 stays below
    /// C2W_END and is still inside the bracket.
    /// </summary>
    public const short C2W_REFRESH_SEAL_ATTR = 1212;
    
    
    
    /// <summary>
    /// K2C_BEGIN is computed from this value as 3000 + 1 = 3001. Raising C2W_END would push the
    /// whole K2C bracket upward, but it would not move the literal identifiers in later blocks.
    /// </summary>
    public const short C2W_END = 3000;
    // k2 c
    //-------
    public const short K2C_BEGIN = C2W_END + 1;   // 3001
   
    /// <summary>
    /// Like the first block, this bracket holds no identifiers of its own. G2C_BEGIN is derived
    /// from it as 3500 + 1 = 3501.
    /// </summary>
    public const short K2C_END = 3500;

	//g
    //-------
    public const short G2C_BEGIN = K2C_END + 1;   // 3501
	
    /// <summary>
    /// This literal sits one above G2C_BEGIN (3501 + 1 = 3502), and the block's identifiers run up
    /// to 3504.
    /// </summary>
    public const short G2C_LOGIN_RESP = 3502;
	public const short G2C_CREATE_RESP = 3503;
	public const short G2C_REPLACE_NOTICE = 3504;
	
    /// <summary>
    /// W2C_BEGIN is computed from this value as 4000 + 1 = 4001. The first W2C identifier below is
    /// 4002.
    /// </summary>
    public const short G2C_END = 4000;

	// w
    //-------
    public const short W2C_BEGIN = G2C_END + 1;   // 4001

    // others
    public const short W2C_MSG_BROADCAST_PACK = 4002;
    /// <summary>
    /// The trailing comments on these lines keep the files' existing notes. The values themselves
    /// are plain literals 4003 through 4005.
    /// </summary>
    public const short W2C_WORLD_DISCONNECT = 4003;     // 踢下线
    public const short W2C_PLAYER_LOGIN = 4004;         // 进入游戏
    public const short W2C_ACCOUNT_INFO = 4005;         // 帐号信息

    // 属性
    public const short W2C_ROLE_ATTR = 4006;

    // 装备道具
    public const short W2C_EQUIP_BAG = 4007;
    public const short W2C_EQUIP_BAG_UPDATE = 4008;
    public const short W2C_EQUIP_BAG_DELETE = 4009;
    public const short W2C_BAG_EXPAND = 4010;

    // 挂机
    public const short W2C_MAP_CHANGE = 4011;
    public const short W2C_IDLE_ONLINE = 4012;
    public const short W2C_IDLE_OFFLINE = 4013;

    // 道具
    public const short W2C_ITEM_BAG = 4014;
    public const short W2C_ITEM_BAG_UPDATE = 4015;
    public const short W2C_ITEM_BAG_DELETE = 4016;

    // 资源
    public const short W2C_GOLD_UPDATE = 4017;
    public const short W2C_DIAMOND_UPDATE = 4018;
    public const short W2C_HONOR_UPDATE = 4019;
    public const short W2C_MELT_UPDATE = 4020;
    public const short W2C_PRESTIGE_UPDATE = 4021;
	
	public const short W2C_GUILDGOLD_UPDATE = 4022;
    public const short W2C_EXPR_UPDATE = 4023;  // 经验也人物属性
    public const short W2C_VIP_EXPR_UPDATE = 4024;

    // 出错
    public const short W2C_SERVER_ERROR = 4025;

    public const short W2C_EQUIP_LOCK = 4026;
    public const short W2C_WEAR_EQUIP = 4027;
    public const short W2C_TAKEOFF_EQUIP = 4028;

    public const short W2C_RESET_DATA = 4029;
    public const short W2C_MELT_RESULT = 4030;

    // 战斗
    public const short W2C_BATTLE_ROUND = 4031;
    public const short W2C_BATTLE_HEAD = 4032;
    public const short W2C_BATTLE_TAIL = 4033;

    // 技能
    public const short W2C_SKILL_INFO = 4034;
    public const short W2C_SKILL_UPGRADE_RESULT = 4035;

    public const short W2C_STRENGTHEN_EQUIP = 4036;

    // 邮件
    public const short W2C_MAIL_SYSTEM_LIST = 4037;
    public const short W2C_MAIL_PERSONAL_LIST = 4038;
    public const short W2C_MAIL_OP_RESULT = 4039;
    public const short W2C_MAIL_NEWMAIL = 4040;

    public const short W2C_REFRESH_ATTR = 4041;
    public const short W2C_SAVE_REFRESH_ATTR = 4042;

    public const short W2C_GEM_ON = 4043;
    public const short W2C_GEM_OFF = 4044;
    public const short W2C_EQUIP_OPEN_HOLE = 4045;
    public const short W2C_GEM_COMPOSE = 4046;
    public const short W2C_GEM_DECOMPOSE = 4047;

    public const short W2C_MAKE_NORMAL_REFRESH_EQUIP = 4048;
    public const short W2C_MAKE_NORMAL_REFRESH_ITEM = 4049;

    /// <summary>
    /// The numbering skips 4050 and 4051. W2C_MAKE_NORMAL_REFRESH_ITEM above is 4049, and the soul
    /// group starts at 4052.
    /// </summary>
    public const short W2C_SOUL_GET = 4052;
    public const short W2C_SOUL_UPDATE = 4053;
    public const short W2C_SOUL_RESET = 4054;
    public const short W2C_SOUL_ADVANCE = 4055;

    // 佣兵
    public const short W2C_RUSH_POINT_INFO = 4056;
    public const short W2C_MERCENARY_LIST = 4057;
    public const short W2C_MERCENARY_SLOT_LIST = 4058;
    public const short W2C_MERCENARY_RET_QUEUE_INFO = 4059;
    public const short W2C_MERCENARY_RUSH_TIMES = 4060;

    // 充值信息
    public const short W2C_CHARGE_INFO = 4061;
    public const short W2C_CHARGE_DISCOUNT_INFO = 4062;

    public const short W2C_RANK_COMM = 4063;
    public const short W2C_RANK_GUILD = 4064;

    // 聊天
    public const short W2C_CHAT = 4065;

    // 拾取
    public const short W2C_AUTO_SELL = 4066;

    // 竞技
    public const short W2C_ARENA = 4067;
    public const short W2C_CHALLENGE = 4068;
    public const short W2C_CHALLENGE_TIMES = 4069;
    public const short W2C_CHALLENGE_CD = 4070;

    // 好友
    public const short W2C_FRIEND_LIST = 4071;
    public const short W2C_FRIEND_REQ_LIST = 4072;
    public const short W2C_SKILL_EXPR_UPDATE = 4073;
	public const short W2C_FRIEND_SINGLE_INFO = 4074;
	
	// 合成
    public const short W2C_COMPOSE = 4075;
    public const short W2C_USE_GIFT = 4076;

    public const short W2C_ROLE_INFO_RET = 4077;

    public const short W2C_SHOP_REFRESH = 4078;

    public const short W2C_MAKE_SPECIAL_REFRESH = 4079;
    public const short W2C_MAKE_SOUL_REFRESH = 4080;

    // 爬塔
    public const short W2C_ELITE_CHALLENGE_WIN = 4081;
    public const short W2C_ELITE_CHALLENGE_LOSE = 4082;
    public const short W2C_ELITE_INFOS = 4083;
    public const short W2C_ROLE_ATTR_INIT = 4084;
    public const short W2C_EQUIP_SELL = 4085;

    public const short W2C_MSG = 4086; 
    public const short W2C_ROLE_SIGN_SETTED = 4087;

    public const short W2C_ACTIVITY = 4088;

    public const short W2C_CHECKIN_GET = 4089;
    public const short W2C_CHECKIN_DO = 4090;

    // 新手引导
    public const short W2C_GUIDE_RET_PROGRESS = 4091;

    // 每日任务
    public const short W2C_DAILY_TASK = 4092;
    public const short W2C_LIVENESS_TASK_REWARD = 4093;

    public const short W2C_GROWTH_TASK = 4094;
    public const short W2C_GROWTH_TASK_REWARD = 4095;

    public const short W2C_MAIL_ONECLICK_ATTACHMENTS = 4096;

    // 佣兵
    public const short W2C_MERCENARY_ATTR = 4097;

    public const short W2C_MAIL_PERSONAL_MAIL_SUM = 4098;

    public const short W2C_USE_ITEM = 4099;

    public const short W2C_MAKE_NORMAL = 4100;
    public const short W2C_MAKE_SPECIAL = 4101;
    public const short W2C_MAKE_SOUL = 4102;
    public const short W2C_DRAMA_INFO = 4103;

	public const short W2C_LOTTERY_DRAW_RESULT = 4104;
    public const short W2C_LOTTERY_RET_INFO = 4105;
	
	public const short W2C_MERCENARY_ROLE_BOOST = 4106;
	
    public const short W2C_PAY_ORDER = 4107;
    public const short W2C_PAY_RESULT = 4108;
    public const short W2C_PAY_DISCOUNT_INFO = 4109;	
	
    public const short W2C_LOADED_COMPLETED = 4110;
	
	public const short W2C_MINE_RET_ROBBERY_INFO = 4111;
	public const short W2C_MINE_RET_MINE_INFO = 4112;
	public const short W2C_MINE_VICTIM_INFO = 4113;
   
    public const short W2C_LIMIT_ACTIVITY = 4114;
    public const short W2C_VALLEY_INFO = 4115;
    public const short W2C_VALLEY_SIGN_UP = 4116;
    public const short W2C_VALLEY_RANK = 4117;
    public const short W2C_VALLEY_ROUND_INFO = 4118;
    public const short W2C_VALLEY_STATE = 4119;
	
    public const short W2C_MINE_RET_ROB_LOOT = 4120;
    public const short W2C_MINE_REWARD = 4121;
    public const short W2C_SHARE_NOTICE = 4122;
    public const short W2C_FIRST_PAY_GIFT = 4123;

    public const short W2C_GUILD_BASIC_INFO = 4124;
    public const short W2C_GUILD_RET_GUILD_LIST = 4125;
    public const short W2C_GUILD_MEMBER_LIST = 4126;
    public const short W2C_GUILD_SKILL_LIST = 4127;
    public const short W2C_GUILD_BUILDING_LIST = 4128;
    public const short W2C_GUILD_OP_RESULT = 4129;
    public const short W2C_GUILD_RET_BOSS_FIGHT_RANK = 4130;
    public const short W2C_COMMON_BOSS_WIN = 4131;

    public const short W2C_ACCOUNT_BIND_STATE = 4132;
    public const short W2C_GUILD_RET_BATTLE_TREE = 4133;
    public const short W2C_GUILD_BATTLE_RECORD_UPDATE = 4134;
    public const short W2C_GUILD_BATTLE_RET_CUR_BRECORD = 4135;
    public const short W2C_GUILD_BATTLE_RET_TARGET_BRECORD = 4136;
    public const short W2C_GUILD_BATTLE_RANK = 4137;

    public const short W2C_SUITSHARD_ROB_RESULT = 4138;
    public const short W2C_SUITSHARD_RET_ROB_TARGET_INFO = 4139;
    public const short W2C_SUITSHARD_ROB_INFO = 4140;

    public const short W2C_EXTRA_SKILL = 4141;  // 附加技能
    public const short W2C_UPDATE_ITEM_NUM = 4142;  // 道具数量改变，做显示
    public const short W2C_CHAT_HISTORY = 4143;  // 世界聊天记录

    public const short W2C_HELL_INFO = 4144;    // 无间地狱
    public const short W2C_HELL_FIGHT_RESULT = 4145;
    public const short W2C_HELL_COIN_UPDATE = 4146;
    public const short W2C_LIMIT_ACTIVITY_REWARD = 4147;

    public const short W2C_GUILD_MEMBER_UPDATE = 4148;

    public const short W2C_RATING_STATE       = 4149;

    public const short W2C_SHOP_BUY = 4150;

    public const short W2C_GUILD_RET_BATTLE_STATE = 4151;
    public const short W2C_GUILD_RET_BOSS_STATE = 4152;

    public const short W2C_RENAME_INFO            = 4153;
    public const short W2C_RENAME                 = 4154;

    public const short W2C_FRIEND_REQ_RECOMMAND_LIST = 4155;    // 好友推荐
    public const short W2C_WING_INFO              = 4156;
    
    public const short W2C_GET_PARTY_LIST         = 4157;
    public const short W2C_GET_PARTY_DETAIL       = 4158;
    public const short W2C_RECOMMEND_PARTY_MEMBERS = 4159;
    public const short W2C_PARTY_UPDATE           = 4160;     // 队伍邀请，申请信息更新
    public const short W2C_HEAVEN_INFO			  = 4161;
    public const short W2C_REQUEST_LIST			  = 4162;
    public const short W2C_REPLY_LIST			  = 4163;
    public const short W2C_COMPOSE_MERCENARY      = 4164;
    public const short W2C_MERCENARY_STATE        = 4165;
    public const short W2C_GUILD_COPY_INFO		  = 4166;
    public const short W2C_GUILD_COPY_RANK		  = 4167;
    public const short W2C_GUILD_COPY_CHALLENGE	  = 4168;
    public const short W2C_GUILD_COPY_MAP_LIST	  = 4169;
    public const short W2C_FEATHER_INFO           = 4170;
    public const short W2C_SUIT_MAX               = 4171;
    public const short W2C_SHOP_BUY_GOLD_CRIT     = 4172;
    public const short W2C_PAY_RET_APPLE_INFO     = 4173;
    public const short W2C_PAY_APPLE_EFFECT_INFO  = 4174;
    public const short W2C_PAY_DEAMON_DEAL_ACTIVATED = 4175;

    public const short W2C_MINE_RET_PLAYER_MINE_INFO    = 4176;
    public const short W2C_MINE_RET_ROB_REC             = 4177;

    public const short W2C_SUITSHARD_RET_PLAYER_SHARD_INFO  = 4178;
    public const short W2C_SUITSHARD_RET_ROB_REC            = 4179;

    public const short W2C_BUFF_INFO = 4180;
    public const short W2C_NEWBIE_TASK = 4181;
    public const short W2C_NEWBIE_TASK_UPDATE = 4182;
    public const short W2C_SUITSHARD_ROB_TARGET_RESULT      = 4183;
    public const short W2C_MER_EXPLORE_LIST                 = 4184;
    public const short W2C_MER_STREN_SUCCESS                = 4185;
    public const short W2C_GUILD_RET_GREC                   = 4186;
    public const short W2C_REGENERATE_TASK                  = 4187;
    public const short W2C_REGENERATE                       = 4188;
    public const short W2C_DIAMOND_POOL_LOG                 = 4189;
    public const short W2C_KING_TASK                        = 4190;
    public const short W2C_EXPGOLDRATE                      = 4191;
    /// <summary>
    /// This identifier is placed at 6999, one below W2C_END, instead of following 4191. New
    /// identifiers numbered 4192 through 6998 stay inside the bracket without reaching it.
    /// </summary>
    public const short W2C_KICK_PLAYER                      = 6999;

    /// <summary>
    /// The next bracket start, G2W_BEGIN, is a literal 8801 rather than 7000 + 1. Numbers 7001
    /// through 8800 belong to no bracket declared here.
    /// </summary>
    public const short W2C_END = 7000;

    public const short G2W_BEGIN = 8801;

    // g
    public const short G2W_WORLD_REGISTER_RESP = 8002;

    /// <summary>
    /// The identifiers numbered 8803 through 8807 in this group lie between G2W_BEGIN (8801) and
    /// G2W_END (9000).
    /// </summary>
    public const short G2W_PLAYER_LOGIN = 8803;
    public const short G2W_PLAYER_DISCONNECT = 8804;
    public const short G2W_HOT_UPDATE = 8805;
    public const short G2W_GATE_CLOSE = 8806;

    public const short G2W_HTTP_REQUEST     = 8807;

    /// <summary>
    /// K2W_BEGIN is derived from this value as 9000 + 1 = 9001.
    /// </summary>
    public const short G2W_END = 9000;

    // k2 w
    //--------
    public const short K2W_BEGIN = G2W_END + 1;   // 9001
   
    /// <summary>
    /// W2G_BEGIN is derived from this bracket as 9200 + 1 = 9201, so its identifiers 9202 through
    /// 9206 start one above it.
    /// </summary>
    public const short K2W_END = 9200;

    // w2g
    //-------
    public const short W2G_BEGIN = K2W_END + 1;   // 9201
	
    public const short W2G_WORLD_LOGIN = 9202;
    public const short W2G_WORLD_HEARTBEAT = 9203;
    public const short W2G_LOGIN_WHITE = 9204;

    public const short W2G_SERVER_STATE = 9205;
    public const short W2G_SERVER_OPEN = 9206;

    /// <summary>
    /// W2H_BEGIN is computed from this value as 9380 + 1 = 9381, which has no trailing comment
    /// unlike the other derived starts. W2H_HTTP_RESPONSE sits one above it at 9382.
    /// </summary>
    public const short W2G_END = 9380;

    // http reply
    public const short W2H_BEGIN = W2G_END + 1;

    public const short W2H_HTTP_RESPONSE = 9382;

    /// <summary>
    /// K2G_BEGIN is derived from this value as 9400 + 1 = 9401, as its trailing comment records.
    /// </summary>
    public const short W2H_END = 9400;
	
	
    //k2 g
    public const short K2G_BEGIN = W2H_END + 1;  // 9401
    /// <summary>
    /// G2K_BEGIN follows as 9600 + 1 = 9601. Neither this bracket nor the next declares identifiers
    /// of its own here.
    /// </summary>
    public const short K2G_END = 9600;

    public const short G2K_BEGIN = K2G_END + 1;  // 9601
	
    /// <summary>
    /// W2K_BEGIN is derived from this value as 9800 + 1 = 9801, and its bracket closes at 9999.
    /// </summary>
    public const short G2K_END = 9800;

    //w k2
    //------
    public const short W2K_BEGIN = G2K_END + 1; // 9801
    
    public const short W2K_END = 9999;
    /// <summary>
    /// Every constant in this first part is at or below MAX_PACKETID (10000). The INFO_ chain in
    /// the second part starts one above it, so no INFO_ value can equal a bracketed identifier
    /// declared here.
    /// </summary>
    public const short MAX_PACKETID = 10000;
}
	public partial class ProtoID
	{
	    /// <summary>
	    /// The chain starts at 10000 + 1 = 10001. Each following INFO_ constant adds to the one
	    /// declared just before it, giving INFO_EQUIP 10002, INFO_ITEM 10003 and INFO_CHEST 10005.
	    /// </summary>
	    public const short INFO_ATTR = MAX_PACKETID + 1;
	    public const short INFO_EQUIP = INFO_ATTR + 1;
	    public const short INFO_ITEM = INFO_EQUIP + 1;
	    public const short INFO_RESOURCE = INFO_ITEM + 1;
	    public const short INFO_CHEST = INFO_RESOURCE + 1;

	    /// <summary>
	    /// If a new constant is inserted in the middle of this chain and the next line is pointed
	    /// at it, every later INFO_ value rises by one. Here, INFO_OFFLINE_EQUIP is 10006 and
	    /// INFO_ENTITY is 10007.
	    /// </summary>
	    public const short INFO_OFFLINE_EQUIP = INFO_CHEST + 1;
	    public const short INFO_ENTITY = INFO_OFFLINE_EQUIP + 1;
	    public const short INFO_EFFECT = INFO_ENTITY + 1;
   	    public const short INFO_TARGET_HIT = INFO_EFFECT + 1;
   	    public const short INFO_ACT_NODE = INFO_TARGET_HIT + 1;
   	    /// <summary>
   	    /// Tracing the chain, INFO_ACT_NODE is 10010, INFO_SKILL is 10011 and INFO_ACTION is 10012.
   	    /// Anything stored or compared by these numbers follows the chain's order.
   	    /// </summary>
   	    public const short INFO_SKILL = INFO_ACT_NODE + 1;
   	    public const short INFO_ACTION = INFO_SKILL + 1;
   	    public const short INFO_SKILL_ITEM = INFO_ACTION + 1;
   	    public const short INFO_MAIL_ATTACHMENTS = INFO_SKILL_ITEM + 1;

   	    public const short INFO_MAIL_SYSTEM = INFO_MAIL_ATTACHMENTS + 1;
   	    public const short INFO_MAIL_PERSONAL = INFO_MAIL_SYSTEM + 1;
   	    public const short INFO_SIM_BATTLE_OBJ = INFO_MAIL_PERSONAL + 1;
   	    public const short INFO_CHAT_MSG = INFO_SIM_BATTLE_OBJ + 1;
   	    /// <summary>
   	    /// INFO_SOUL comes to 10019 through the chain (INFO_CHAT_MSG 10018 + 1).
   	    /// </summary>
   	    public const short INFO_SOUL = INFO_CHAT_MSG + 1;
   	    /// <summary>
   	    /// This step adds 2 instead of 1, so INFO_MERCENARY is 10019 + 2 = 10021. No INFO_ constant
   	    /// in this chain takes 10020, and every later value is one higher than a steady +1 chain
   	    /// would give.
   	    /// </summary>
   	    public const short INFO_MERCENARY = INFO_SOUL + 2;
   	    public const short INFO_MERCENARY_SLOT = INFO_MERCENARY + 1;
   	    public const short INFO_RANK_ITEM = INFO_MERCENARY_SLOT + 1;

   	    public const short INFO_RANK_GUILD_ITEM = INFO_RANK_ITEM + 1;
   	    public const short INFO_ENEMY = INFO_RANK_GUILD_ITEM + 1;
   	    public const short INFO_ARENA = INFO_ENEMY + 1;
		/// <summary>
		/// Following the chain from INFO_MERCENARY at 10021, this constant comes to 10027.
		/// INFO_SIM_BATTLE_ATTR is 10028 and INFO_HTTP_PARAM is 10029.
		/// </summary>
		public const short INFO_FRIEND_ITEM = INFO_ARENA + 1;
		public const short INFO_SIM_BATTLE_ATTR = INFO_FRIEND_ITEM + 1;
		public const short INFO_HTTP_PARAM = INFO_SIM_BATTLE_ATTR + 1;
		public const short INFO_SHOP_ITEM = INFO_HTTP_PARAM + 1;
		public const short INFO_MSG = INFO_SHOP_ITEM + 1;
       /// <summary>
       /// INFO_ACTIVITY is 10032. The daily, liveness and growth task constants that follow are
       /// 10034, 10035 and 10036.
       /// </summary>
       public const short INFO_ACTIVITY = INFO_MSG + 1;
       public const short INFO_CHECK_IN = INFO_ACTIVITY + 1;
       public const short INFO_DAILY_TASK = INFO_CHECK_IN + 1;
       public const short INFO_LIVENESS_TASK = INFO_DAILY_TASK + 1;
       public const short INFO_GROWTH_TASK = INFO_LIVENESS_TASK + 1;

       public const short INFO_LOTTERY_ITEM = INFO_GROWTH_TASK + 1;
       public const short INFO_MERCENARY_SLOT_SEQ = INFO_LOTTERY_ITEM + 1;
       public const short INFO_MERCENARY_ROLE_BOOST = INFO_MERCENARY_SLOT_SEQ + 1;
	   public const short INFO_ACTIVITY_SUB_TASK = INFO_MERCENARY_ROLE_BOOST + 1;

       /// <summary>
       /// INFO_VALLEY_RANK chains from INFO_ACTIVITY_SUB_TASK (10040) to 10041.
       /// INFO_VALLEY_ROUND_INFO ends this group at 10043.
       /// </summary>
       public const short INFO_VALLEY_RANK = INFO_ACTIVITY_SUB_TASK + 1;       
       public const short INFO_ACTIVITY_ITEM = INFO_VALLEY_RANK + 1;
       public const short INFO_VALLEY_ROUND_INFO = INFO_ACTIVITY_ITEM + 1;

       /// <summary>
       /// The guild group covers 10044 through 10050. Inserting a guild entry here would also
       /// renumber the party, feather and task constants further down.
       /// </summary>
       public const short INFO_GUILD_BRIEF_INFO = INFO_VALLEY_ROUND_INFO + 1;
       public const short INFO_GUILD_MEMBER_INFO = INFO_GUILD_BRIEF_INFO + 1;
       public const short INFO_GUILD_BUILDING_INFO = INFO_GUILD_MEMBER_INFO + 1;
       public const short INFO_GUILD_BOSSFIGHT_RANK_INFO = INFO_GUILD_BUILDING_INFO + 1;
       public const short INFO_GUILD_BATTLE_TREE_NODE = INFO_GUILD_BOSSFIGHT_RANK_INFO + 1;
       public const short INFO_GUILD_BATTLE_FIGHT_RS = INFO_GUILD_BATTLE_TREE_NODE + 1;
       public const short INFO_GUILD_BATTLE_RANK_ITEM = INFO_GUILD_BATTLE_FIGHT_RS + 1;

       public const short INFO_SUITSHARD_ROBTARGET = INFO_GUILD_BATTLE_RANK_ITEM + 1;
       public const short INFO_EXTRA_SKILL       = INFO_SUITSHARD_ROBTARGET + 1;  // 附加技能
       public const short INFO_EXTRA_OBJ       = INFO_EXTRA_SKILL + 1;  // 附加obj

	   /// <summary>
	   /// The party constants chain from INFO_EXTRA_OBJ (10053) and run 10054 through 10058.
	   /// </summary>
	   public const short INFO_PARTY_SHORT                 = INFO_EXTRA_OBJ + 1;
	   public const short INFO_PARTY_DETAIL                = INFO_PARTY_SHORT + 1;
       public const short INFO_PARTY_MEMBER                = INFO_PARTY_DETAIL + 1;
	   public const short INFO_PARTY_APPLY                 = INFO_PARTY_MEMBER + 1;
       public const short INFO_PARTY_SELF                  = INFO_PARTY_APPLY + 1;

	   public const short INFO_FEATHER					= INFO_PARTY_SELF + 1;
	   public const short INFO_REQ_FEATHER				= INFO_FEATHER + 1;
	
       /// <summary>
       /// The guild copy constants are 10061 and 10062, followed by INFO_MAP_PASS_INFO at 10063 and
       /// INFO_FEATHER_DROP at 10064.
       /// </summary>
       public const short INFO_GUILD_COPY_MAP_MER_INFO     = INFO_REQ_FEATHER + 1;
	   public const short INFO_GUILD_COPY_RANK_INFO		= INFO_GUILD_COPY_MAP_MER_INFO + 1;
	   public const short INFO_MAP_PASS_INFO				= INFO_GUILD_COPY_RANK_INFO + 1;
	   public const short INFO_FEATHER_DROP				= INFO_MAP_PASS_INFO + 1;

       /// <summary>
       /// INFO_MINE_ROB_REC is 10065. The chain goes on through INFO_AWARD (10068) to
       /// INFO_MER_EXPLORE_ING (10070).
       /// </summary>
       public const short INFO_MINE_ROB_REC                = INFO_FEATHER_DROP + 1;
       public const short INFO_SUITSHARD_ROB_REC           = INFO_MINE_ROB_REC + 1;
       public const short INFO_BUFF_ATTR                   = INFO_SUITSHARD_ROB_REC + 1;
       public const short INFO_AWARD = INFO_BUFF_ATTR + 1;
       public const short INFO_NEWBIE_TASK = INFO_AWARD + 1;
       public const short INFO_MER_EXPLORE_ING = INFO_NEWBIE_TASK + 1;

       public const short INFO_GUILD_GREC = INFO_MER_EXPLORE_ING + 1;
       public const short INFO_REGENERATE_TASK = INFO_GUILD_GREC + 1;
       public const short INFO_DIAMOND_POOL_LOG = INFO_REGENERATE_TASK + 1;

       /// <summary>
       /// This is the last link, at 10074. A short can hold up to 32767, and a constant initializer
       /// that went beyond that would be rejected by the compiler rather than wrapping around.
       /// </summary>
       public const short INFO_KING_TASK = INFO_DIAMOND_POOL_LOG + 1;
}
}
