// Enums and constant sets of the client, shared by windows, logic and data classes.

/// <summary>Attribute ids as the server and the tables send them. Percentage forms are the base id + 100.</summary>
public enum AttrEnum
{
    Att_NONE = 0,
    ATTR_STR = 1, ATTR_AGI = 2, ATTR_INT = 3, ATTR_STA = 4,
    ATTR_ATT = 9,
    ATTR_HP = 11, ATTR_MAXHP = 12, ATTR_HP_HEAL = 13, ATTR_MP = 14, ATTR_MAXMP = 15, ATTR_MP_HEAL = 16,
    ATTR_ATT_MIN = 17, ATTR_ATT_MAX = 18, ATTR_PR = 19, ATTR_MR = 20, ATTR_HIT = 21, ATTR_DOD = 22,
    ATTR_ARM = 23, ATTR_CRIT = 24, ATTR_CRITR = 25, ATTR_CRIT_DMG = 26,
    ATTR_DBUF_ADD = 41, ATTR_DBUF_SUB = 42, ATTR_ARM_PEN = 43, ATTR_PR_PEN = 44, ATTR_MR_PEN = 45,
    ATTR_LIFE_STEAL = 46, ATTR_DMG_REF = 47,
    ATTR_ATT_PER = 109, ATTR_MAXHP_PER = 112, ATTR_PR_PER = 119, ATTR_MR_PER = 120, ATTR_HIT_PER = 121,
    ATTR_DOD_PER = 122, ATTR_ARM_PER = 123, ATTR_CRIT_PER = 124, ATTR_CRITR_PER = 125,
    /// <summary>The range MercenaryAtt draws with the first icon: max hp up to crit damage.</summary>
    Att_MaxHp = ATTR_MAXHP, Att_Wrist = ATTR_CRIT_DMG,
}

/// <summary>Careers as the server sends them (1..3); All is the list filter for every career.</summary>
public enum ENUM_CAREER { All = 0, Warrior = 1, Huntsman = 2, Master = 3 }

/// <summary>Sex 0 uses the "_G" portraits, 1 the "_M" ones.</summary>
public enum Sex { female = 0, male = 1 }

public enum BattleStateStatus { None, Idle, Fight, AutoFight, Rush, Bing }

/// <summary>Equipment slots; mainHand..belt are slots 0..5 of the equip windows.</summary>
public enum ItemBodyPartType
{
    ItemBodyPartType_null = 0, ItemBodyPartType_mainHand = 1, ItemBodyPartType_offHand = 2, ItemBodyPartType_chest = 3,
    ItemBodyPartType_legGuard = 4, ItemBodyPartType_helm = 5, ItemBodyPartType_belt = 6,
}

/// <summary>As GameData's quality frames order them (white, green, blue, purple, orange, suit green): the smelt and sell windows take 5 for orange and 6 for dark green.</summary>
public enum ItemQualityType
{
    ItemQualityType_white = 1, ItemQualityType_green = 2, ItemQualityType_blue = 3, ItemQualityType_purple = 4,
    ItemQualityType_orange = 5, ItemQualityType_darkgreen = 6, ItemQualityType_Red = 7,
}

/// <summary>Item table subtypes; 9 and 10 are the fragment kinds that PackConsumeItem marks.</summary>
public enum ItemSubType
{
    ItemSubType_useProp = 1, ItemSubType_Box = 2, ItemSubType_material = 3, ItemSubType_gem = 4, ItemSubType_oem = 5,
    ItemSubType_goMercenary = 6, ItemSubType_goMount = 7, ItemSubType_syntheticMaterial = 8,
    ItemSubType_equipFrag = 9, ItemSubType_soulStone = 10, ItemSubType_Yumao = 11, ItemSubType_festivalProp = 12,
}

/// <summary>Hero is 0; Mercenary1..3 index the queue slots as value - 1 (ClickObjectType lines up).</summary>
public enum RoleType { Hero = 0, Mercenary1 = 1, Mercenary2 = 2, Mercenary3 = 3 }

public enum ClickObjectType { HeroIcon = 0, MercenaryIcon1 = 1, MercenaryIcon2 = 2, MercenaryIcon3 = 3 }

public enum MainActivityIcon
{
    Activity, FirstCharge, EXPApple, TimeSale, LVShop, VIPShop, FestivalAC, TurnPlane, FruitMachine, LuckyNineShop,
    StoneShop, DiamondPool, KingTask, RechargeReward, LimiteShop, YaoYiYao,
}

public enum SkillGridType : byte { pve = 1, pvpAtt = 2, pvpDef = 3, gBattle = 4, Boss = 1, PVP_Att = 2, PVP_Def = 3, TameFight = 4 }

public enum TaskType { DailyTask, GrowTask, GuideTask }

/// <summary>Time shop goods kinds; only GOODS show a quantity.</summary>
public enum ShopSubType { GOODS = 1, BUFF = 2, PACK = 3 }

public enum HurtType { HP, MP, Cirt, Miss, Immune, Invincible }

/// <summary>Confirm boxes that can remember a "don't ask again" answer.</summary>
public enum ConfirmBoxID { EquipDetail, Smelt, Smelt2, Smelt3, Transform2, StoneShop, RefreshExplore, SkipExplore, BuyHellTimes }

public enum ConfirmBoxType { OK, OK_Cancel }

public enum BoxStyle { Normal, simple }

public enum BattleTypeEnum { ordinary, Elite, Boss, Hell, Arena, GuildStage, MineWarefare, SuitGrab }

public enum MapType { ordinary, Elite }

public enum DefType { DefType_gold = 1, DefType_diamond = 2 }

/// <summary>Chat channels, cast straight from the server's ctype (World 1, Guild 2).</summary>
public enum ChatChannel { country = 0, World = 1, Guild = 2 }

/// <summary>Shop money kinds, as ShopLogic.MoneyType numbers them.</summary>
public enum ConsumeType { ID_GOLD = 1, ID_DIAMOND = 2, ID_HONOR = 3 }

/// <summary>Item ids of the currencies (gold is item 1).</summary>
public enum CoinEnum { Coin = 1, Diamond = 2, Honor = 3, Yellow = 4, Prestige = 5, Coupon = 6, Exp = 7, VIPExp = 8, SkillExp = 9 }

/// <summary>Currency item ids PackLogic shows gains of (CoinEnum.Coin and CoinEnum.Yellow, the melt value).</summary>
public enum Currency { GOLD = 1, MELT = 4 }

/// <summary>Rank lists of the market windows; the golden apple shows the level ranking (gated by FUNC_ID_RANK_LV).</summary>
public enum TheMarketRankListType { goldenapple = 6 } // CommEnum.ENUM_RANK.RANK_ID_LV

/// <summary>Ids of R2CfgFuncEnable rows that guard buttons of the equip windows.</summary>
public enum FuncOpenEnumDefine
{
    Button_ShowDetailMessage_Hero = 201, Button_ShowDetailMessage_Mercenary = 202, Button_SkillGridInfo_Hero = 203,
    Button_SkillGridInfo_Mercenary = 204, Button_MercenarySkill = 205, Button_MercenaryQueue = 206, Button_Mercenary_1 = 207,
    Button_MercstrengthenInfo = 208, Button_Regenerate = 209, Button_Soulhorcrux = 210, Button_WingMainWindow = 211,
    Button_Helmet_Gustav = 212, Button_Helmet_Johann = 213, Button_Helmet_Schwarz = 214,
}

/// <summary>Ids of R2CfgFuncEnable rows for the main functions that UIManager opens.</summary>
public enum VirtualFuncEanbleType
{
    Smelt = 101, Transform = 102, Arena = 103, Elite = 104, HellTrimaMap = 105, MercSearch = 106, Guild = 107,
    Task = 108, WorldShop = 109, MineWarfare = 110, BattaleArea = 111,
}

public enum FunctionEnableType { WAKUANG = 110 }

public enum ERoleFuncEnableID { Torrent_Sweeping = 112 }

/// <summary>Ids of R2CfgFuncEnable rows for the guide steps of the forge window.</summary>
public static class MSG_GUIDE
{
    public const int MSG_GUIDE_EQUIP_STRENGTHEN = 301;
    public const int MSG_GUIDE_EQUIP_STONE_INLAY = 302;
    public const int MSG_GUIDE_XUAN_CAI = 303;
    public const int MSG_GUIDE_XUAN_CAI_DOUBLE = 304;
}

public class FncMergedRules
{
    /// <summary>Ids of R2CfgFuncEnable rows for taps on the hero and mercenary portraits.</summary>
    public enum FncMergedEnum { ClickMerenary1 = 401, ClickMerenary2 = 402, ClickMerenary3 = 403, ClickEquipDetail = 404 }
}

public enum FriendInfoType { FRIEND_REAL, FRIEND_REQ, FRIEND_RECOMMEND, FRIEND_GIFT_GET, FRIEND_GIFT_ASK }

/// <summary>Where GoodsDetailWindow was opened from.</summary>
public enum GoodsStoregePos { Bag, Reward, GetReward, ActivityReward, WingType }

/// <summary>Attribute ids of the figures in the hero summary.</summary>
/// <summary>The hero screen's attributes by their AttrEnum ids: attack is the max attack that the main stat raises most, magic the
/// magic resistance that intelligence gives (AttrData.AttConvert).</summary>
public enum AttrType { AttrType_Str = 1, AttrType_Agi = 2, AttrType_Int = 3, AttrType_Atk = 18, AttrType_MaxHP = 12, AttrType_MgAtt = 20 }

public enum ENUM_MERCENARY_FIGHT { MERCENARY_FIGHT_STATE_INFIGHT = 1, MERCENARY_FIGHT_STATE_INREST = 2 }

public enum GUILD_FLAG
{
    FLAG_NO_1 = 1, FLAG_NO_2 = 2, FLAG_NO_3 = 3, FLAG_NO_4 = 4, FLAG_NO_5 = 5, FLAG_NO_6 = 6, FLAG_NO_7 = 7, FLAG_NO_8 = 8, FLAG_NO_9 = 9,
}

public enum EquipChooseItemType { EquipChooseItemType_equipChoose, EquipChooseItemType_equipChange, EquipChooseItemType_smeltChoose }

/// <summary>Star tiers of a mercenary, in order from 0.</summary>
public enum StarType { StarLV1 = 0, StarLV2 = 1, StarLV3 = 2, StarLV4 = 3, StarLV5 = 4 }

/// <summary>Explore quest grades, as the explore tables give them.</summary>
public enum ExploreQuestLV { BLUE_LV = 1, PURPLE_LV = 2, ORANGE_LV = 3 }

public enum PackType { PackType_equip, PackType_consumeItem, PackType_timeItem }

/// <summary>First-recharge gift state as the server sends it.</summary>
public enum FirstRechargeState { NotCharge = 0, HasReward = 1, Rewarded = 2, Available = 3 }

/// <summary>Where EquipDetailWindow shows an equipment from.</summary>
public enum EquipDetailType { equipSelf, equipFriend, equipChat, equipReward, equipPreview }

/// <summary>Index of each tab in BattleWindow.Toggles.</summary>
public enum BattleTabType { map = 0, log = 1, chat = 2 }

public enum PlayerBuffType { EXPBoost, CoinBoost, AttBuff }

/// <summary>Operation activity ids of the black market, soul market and arena ones.</summary>
public enum OPACTIVITY { AYT_BLACK_MARKET = 101, AYT_SOUL_MARKET = 102, AYT_ARENA = 103 }

public enum DefineType { RAC }

public enum LanguageType { English }

/// <summary>Kind of a mine, as the server sends it (CommEnum.ENUM_MINE).</summary>
public enum MineWarfareType { Gold = 1, Diamond = 2 }

/// <summary>Kind of a message line, as the server sends it (CommEnum.ENUM_MSG).</summary>
public enum MsgInfoType { Sys = 1, Mgr = 2, Player = 3, Login = 4 }

/// <summary>Which of CommonPopWindow's Type1, Type2 or Type3 children shows.</summary>
public enum commonPopType
{
    commonPopType_type1 = 1,
    commonPopType_type2,
    commonPopType_type3
}
