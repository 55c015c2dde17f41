/*
 * Holds the client's session-wide game state in one singleton: display tables for item quality, a
 * table of attribute entries, many per-feature data objects, bag key lists, and a static per-type
 * store of the latest server messages. The constructor seeds the attribute table and initialises
 * the guild data. Bag helpers compare the equipment key list with the bag capacity, and
 * CheckPackFull also reads item config. ClearData resets the session: it rebuilds the attribute
 * table, empties the message store, replaces every field marked with DisposeDataAttribute with a
 * new instance by reflection, clears several managers, and then re-initialises the guild data.
 */
using System;
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;
using LitJson;
using UnityEngine;
using OBRANOR;


/// <summary>
/// Marks a public field of GameData that ClearData replaces with a new instance, built by the field
/// type's parameterless constructor, when a session is reset; unmarked fields keep their values.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited= false)]
public class DisposeDataAttribute : Attribute
{

}

public class GameData : Singleton<GameData>
{
    /// <summary>
    /// The quality arrays line up by index, so one quality index selects the frame picture, text
    /// colour tag and name key together; each holds six entries, so valid indices are 0 to 5.
    /// </summary>
    public string[] itemQualityPicNames = new string[]{ "B_Kuang_Bai", "B_Kuang_Lv", "B_Kuang_Lan", "B_Kuang_Zi", "B_Kuang_Cheng", "B_Kuang_Suit"};
    public string[] itemQualityFontColor = new string[] { "[e0d5b3]", "[13710f]", "[334f87]", "[674a84]", "[ae4502]", "[035746]" };
    public string[] itemQualityNames = new string[] { "Basic_1004", "Basic_1005", "Basic_1006", "Basic_1007", "Basic_1008", "Basic_1015" };

    public string[] gemQualityFontColor = new string[] { "[e22201]", "[4fc92d]", "[ffbd36]", "[1fb8ff]" };

    public int medalID = 10087;

    public bool bDataLoaded = false;

    /// <summary>
    /// Four flags, all set to true at start.
    /// </summary>
    public bool[] fbSign = new bool[4]{true, true, true, true};

    /// <summary>
    /// Maps attribute IDs to AttrData entries; it is filled in the constructor and rebuilt with the
    /// same entries by ClearData.
    /// </summary>
    public Dictionary<int, AttrData> attrDictionary = new Dictionary<int, AttrData>();

    public string curSeverID = "1";
    public string serverName = "s1";

    public string gameID = "YOUR_GAME_ID";

    public string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public byte roleCareer;

    public int equipSign;

    [DisposeData]
    public ChatData chatData = new ChatData();
    [DisposeData]
    public FriendLogicData friendLogicData = new FriendLogicData();
    [DisposeData]
    public FriendData friendData = new FriendData();
    [DisposeData]
    public GuildWarData guildWarData = new GuildWarData();
    [DisposeData]
    public GuildData guildData = new GuildData();
    [DisposeData]
    public GuildStageData guildStageData = new GuildStageData();
    [DisposeData]
    public MapData mapdata = new MapData();
    [DisposeData]
    public MercenaryData mercenaryData = new MercenaryData();
    [DisposeData]
    public PlayerData playerData = new PlayerData();
    [DisposeData]
    public WindowData windowData = new WindowData();
    [DisposeData]
    public RoleData roleData = new RoleData();
    [DisposeData]
    public SearchData searchData = new SearchData();
    [DisposeData]
    public SettingData settingData = new SettingData();
    [DisposeData]
    public SkillData  skillData = new SkillData();
    [DisposeData]
    public RankingData rangkingData = new RankingData();
    [DisposeData]
    public MailData mailData = new MailData();
    [DisposeData]
    public HellData hellData  = new HellData();
    /// <summary>
    /// Has no DisposeData mark, so ClearData keeps the login data while the marked feature data
    /// around it is replaced.
    /// </summary>
    public LoginData loginData = new LoginData();
    [DisposeData]
    public TaskData taskData = new TaskData();
    [DisposeData]
    public OPActivityData opActivityData = new OPActivityData();
    [DisposeData]
    public ActivityLogicData activityLogicData = new ActivityLogicData();
    [DisposeData]
    public EquipSoulListData equipSoulListData = new EquipSoulListData();
    [DisposeData]
    public WingData wingData = new WingData();
    [DisposeData]
    public ArenaInfoData arenaInfoData = new ArenaInfoData();
    [DisposeData]
    public ShopData shopData = new ShopData();
    [DisposeData]
    public RechargeData rechageData = new RechargeData();
    [DisposeData]
    public MineWarfareData mineWarfareData = new MineWarfareData();
    [DisposeData]
    public SuitData suitData = new SuitData();
    [DisposeData]
    public EXPAppleData expAppleData = new EXPAppleData();
    [DisposeData]
    public DevilTradeData devilTradeData = new DevilTradeData();
    [DisposeData]
    public ExploreData exploreData = new ExploreData();

    public static short soulID = 10085;

    public static int soulResetNeedNum = 1998;

    public static int bagExpDiamond = 100;

    /// <summary>
    /// Emptied by ClearData, whereas the equipment and consumable key lists below are not touched
    /// there.
    /// </summary>
    public List<int> ignoreChatPlayerIDList = new List<int>();

    public EquipBagListData equipBagListData = new EquipBagListData();
    public List<int> equipBagKeyList = new List<int>();
    public List<int> equipScoreSortKeyList = new List<int>();

    public List<int> equipWareKeyList = new List<int>();

    public List<int> equipWhiteKeyList = new List<int>();
    public List<int> equipGreenKeyList = new List<int>();
    public List<int> equipBlueKeyList = new List<int>();
    public List<int> equipPurpleKeyList = new List<int>();
    public List<int> equipOrangeKeyList = new List<int>();

    public List<int> equipSmeltKeyList = new List<int>();
    public List<int> equipSmeltKeyListCopy = new List<int>();
    public Dictionary<int, bool> smeltChooseDictionary = new Dictionary<int, bool>();

    public ConsumeItemBagListData consumeItemBagListData = new ConsumeItemBagListData();
    public List<int> consumeItemBagKeyList = new List<int>();

    public List<INFO_EXTRA_OBJ> roleSkillAddLv = new List<INFO_EXTRA_OBJ>();

    public static List<short> opType = new List<short> { (short)OPACTIVITY.AYT_BLACK_MARKET, (short)OPACTIVITY.AYT_SOUL_MARKET, (short)OPACTIVITY.AYT_ARENA };

    public GameData()
    {

        // Dictionary.Add throws on a duplicate key, so the table is cleared first; the same entry
        // list is repeated in ClearData, and the two must be kept in step.
        attrDictionary.Clear();
        attrDictionary.Add(1, new AttrData(0, 0, "Basic_1", 5));
        attrDictionary.Add(2, new AttrData(0, 0, "Basic_2", 5));
        attrDictionary.Add(3, new AttrData(0, 0, "Basic_3", 5));
        attrDictionary.Add(4, new AttrData(0, 0, "Basic_4", 5));

        attrDictionary.Add(11, new AttrData(0, 0, "Basic_11", 0));
        attrDictionary.Add(12, new AttrData(0, 0, "Basic_12", 1));
        attrDictionary.Add(13, new AttrData(0, 0, "Basic_13", 0));
        attrDictionary.Add(14, new AttrData(0, 0, "Basic_14", 0));
        attrDictionary.Add(15, new AttrData(0, 0, "Basic_15", 1));
        attrDictionary.Add(16, new AttrData(0, 0, "Basic_16", 0));

        attrDictionary.Add(17, new AttrData(0, 0, "Basic_17", 3));
        attrDictionary.Add(18, new AttrData(0, 0, "Basic_18", 3));
        attrDictionary.Add(19, new AttrData(0, 0, "Basic_19", 1));
        attrDictionary.Add(20, new AttrData(0, 0, "Basic_20", 1));
        attrDictionary.Add(21, new AttrData(0, 0, "Basic_21", 2));
        attrDictionary.Add(22, new AttrData(0, 0, "Basic_22", 2));
        attrDictionary.Add(23, new AttrData(0, 0, "Basic_23", 2));
        attrDictionary.Add(24, new AttrData(0, 0, "Basic_24", 1));
        attrDictionary.Add(25, new AttrData(0, 0, "Basic_25", 1));
        attrDictionary.Add(26, new AttrData(0, 0, "Basic_26", 0));

        attrDictionary.Add(41, new AttrData(0, 0, "Basic_41", 0));
        attrDictionary.Add(42, new AttrData(0, 0, "Basic_42", 0));
        attrDictionary.Add(43, new AttrData(0, 0, "Basic_43", 4));
        attrDictionary.Add(44, new AttrData(0, 0, "Basic_44", 2));
        attrDictionary.Add(45, new AttrData(0, 0, "Basic_45", 2));
        attrDictionary.Add(46, new AttrData(0, 0, "Basic_46", 0));
        attrDictionary.Add(47, new AttrData(0, 0, "Basic_47", 0));

        attrDictionary.Add(61, new AttrData(0, 0, "Basic_61", 0));
        attrDictionary.Add(62, new AttrData(0, 0, "Basic_62", 0));
        attrDictionary.Add(63, new AttrData(0, 0, "Basic_63", 0));
        attrDictionary.Add(64, new AttrData(0, 0, "Basic_64", 0));

        // Runs after the field initialisers, so it sets up the guildData instance created above.
        guildData.Init();
    }

    public int itemGuid { get; set; }
    public int iRoleID { get; set; }
    public int mercenaryRoleID 
    {
       // Derives a mercenary ID from the current queue slot: (queID - 1) * 100 + iRoleID, so queID
       // 1 with iRoleID 5 gives 5 and queID 2 gives 105.
       get { return (MercenaryData.CurQueueSlot.queID - 1) * 100 + iRoleID; }
    }
    public ItemBodyPartType partType { get; set; }
    public Int16 capcity { get; set; }

    /// <summary>
    /// Reports the bag as full once the equipment key count reaches capcity, reading both through
    /// the singleton instance rather than this object.
    /// </summary>
    public bool isPackFull()
    {
        if (Singleton<GameData>.Instance.equipBagKeyList.Count >= Singleton<GameData>.Instance.capcity)
        {
            return true;
        }

        return false;
    }

    //返回背包可放置可叠加道具容量
    public int GetPackEmptyCount()
    {
        // For example, capcity 50 with 48 keys gives 2; the result is negative if the key count is
        // above capcity.
        return Singleton<GameData>.Instance.capcity - Singleton<GameData>.Instance.equipBagKeyList.Count;
    }

    //检查是否会背包溢出
    public bool CheckPackFull(List<int> itemIdList)
    {
        // Only items whose config type is equipment use a free slot; IDs with no config entry and
        // all other item types are skipped, and an empty list returns false.
        bool isOverFlow = false;
        int needGridCnt = 0;
        int remainGridCnt = GetPackEmptyCount();
        for (int i = 0; i < itemIdList.Count; i++)
        {
            R2CfgItem itemConfig = R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get<int, OBRANOR.Config.R2CfgItem>(itemIdList[i]);
            if (itemConfig != null && itemConfig.typeID == (int)ItemType.ITEM_TYPE_EQUIP)
            {
                needGridCnt++;
                // With 2 free slots and three equipment IDs, the third raises needGridCnt to 3,
                // which is more than 2, so the tip shows once and the loop stops; with 0 or fewer
                // free slots the first equipment item overflows.
                if (needGridCnt > remainGridCnt)
                {
                    isOverFlow = true;
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err1223"), R2Color.RED);
                    break;
                }
            }
        }

        return isOverFlow;
    }

    int _bossFailNum = 0;
    //秘境协助次数，3次之后会会发送开通特权的确认窗口
    public int BossFailNum
    {
        get
        {
            return _bossFailNum;
        }
        set
        {
            _bossFailNum = value;
            // Fires only when the count equals 3 exactly; the count then goes back to 0, so a
            // later third increment shows the box again, while setting the value straight to 4 or
            // more never shows it.
            if (_bossFailNum == 3)
            {
                Singleton<MsgBoxMgr>.Instance.ShowRushConfirmBox();
                _bossFailNum = 0;
            }
        }
    }

    public int m_iSuitMax = 0;

    /// <summary>
    /// Static, so it is shared by all instances and kept across sessions until ClearData empties
    /// it; it holds at most one message per key type.
    /// </summary>
    static Dictionary<Type, IMsgReader> m_serverMsg = new Dictionary<Type, IMsgReader>();
    public static void SaveMsg<T>(T msg) where T : IMsgReader
    {
        // The key is the compile-time type argument, not the runtime type of msg, so a message
        // saved as an interface type can only be read back with that same type argument.
        Type t = typeof(T);
        if (!m_serverMsg.ContainsKey(t))
        {
            m_serverMsg.Add(t, msg);
        }
        else
        {
            m_serverMsg[t] = msg;
        }
    }

    public static T GetMsg<T>() where T : IMsgReader
    {
        Type t = typeof(T);
        if (m_serverMsg.ContainsKey(t))
        {
            return (T)m_serverMsg[t];
        }
        else
        {
            // Returns null for a reference type when nothing has been saved under that type.
            return default(T);
        }
    }

    /// <summary>
    /// Gets the stored message and removes it in one call, so a second call returns default(T).
    /// </summary>
    public static T RemoveMsg<T>() where T : IMsgReader
    {
        Type t = typeof(T);
        T msg = default(T);
        if (m_serverMsg.ContainsKey(t))
        {
            msg = (T)m_serverMsg[t];
            m_serverMsg.Remove(t);
        }
        return msg;
    }


    public void ClearData()
    {
        // Clears the loaded flag first, so later code can tell that data must be loaded again.
        bDataLoaded = false;

        attrDictionary.Clear();
        attrDictionary.Add(1, new AttrData(0, 0, "Basic_1", 5));
        attrDictionary.Add(2, new AttrData(0, 0, "Basic_2", 5));
        attrDictionary.Add(3, new AttrData(0, 0, "Basic_3", 5));
        attrDictionary.Add(4, new AttrData(0, 0, "Basic_4", 5));

        attrDictionary.Add(11, new AttrData(0, 0, "Basic_11", 0));
        attrDictionary.Add(12, new AttrData(0, 0, "Basic_12", 1));
        attrDictionary.Add(13, new AttrData(0, 0, "Basic_13", 0));
        attrDictionary.Add(14, new AttrData(0, 0, "Basic_14", 0));
        attrDictionary.Add(15, new AttrData(0, 0, "Basic_15", 1));
        attrDictionary.Add(16, new AttrData(0, 0, "Basic_16", 0));

        attrDictionary.Add(17, new AttrData(0, 0, "Basic_17", 3));
        attrDictionary.Add(18, new AttrData(0, 0, "Basic_18", 3));
        attrDictionary.Add(19, new AttrData(0, 0, "Basic_19", 1));
        attrDictionary.Add(20, new AttrData(0, 0, "Basic_20", 1));
        attrDictionary.Add(21, new AttrData(0, 0, "Basic_21", 2));
        attrDictionary.Add(22, new AttrData(0, 0, "Basic_22", 2));
        attrDictionary.Add(23, new AttrData(0, 0, "Basic_23", 2));
        attrDictionary.Add(24, new AttrData(0, 0, "Basic_24", 1));
        attrDictionary.Add(25, new AttrData(0, 0, "Basic_25", 1));
        attrDictionary.Add(26, new AttrData(0, 0, "Basic_26", 0));

        attrDictionary.Add(41, new AttrData(0, 0, "Basic_41", 0));
        attrDictionary.Add(42, new AttrData(0, 0, "Basic_42", 0));
        attrDictionary.Add(43, new AttrData(0, 0, "Basic_43", 4));
        attrDictionary.Add(44, new AttrData(0, 0, "Basic_44", 2));
        attrDictionary.Add(45, new AttrData(0, 0, "Basic_45", 2));
        attrDictionary.Add(46, new AttrData(0, 0, "Basic_46", 0));
        attrDictionary.Add(47, new AttrData(0, 0, "Basic_47", 0));

        attrDictionary.Add(61, new AttrData(0, 0, "Basic_61", 0));
        attrDictionary.Add(62, new AttrData(0, 0, "Basic_62", 0));
        attrDictionary.Add(63, new AttrData(0, 0, "Basic_63", 0));
        attrDictionary.Add(64, new AttrData(0, 0, "Basic_64", 0));

        ignoreChatPlayerIDList.Clear();

        m_serverMsg.Clear();
        FuncTipsManger.Instance.ClearCatch();


        // GetFields() with no flags returns public fields only, so a DisposeData mark on a
        // non-public field has no effect; the marked fields here are instance fields whose types
        // need a parameterless constructor for Activator.CreateInstance.
        System.Reflection.FieldInfo[] fields = this.GetType().GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            Attribute[] attributes = (Attribute[])fields[i].GetCustomAttributes(typeof(DisposeDataAttribute), false);
            if (attributes.Length > 0)
            {
                // Puts in a new object rather than clearing the old one, so any code still holding
                // a reference to the old object keeps seeing its old state.
                fields[i].SetValue(this, System.Activator.CreateInstance(fields[i].FieldType));
            }
        }

        TimerManager.Instance.clearAllTimer();
        Network.Instance.GetConnector().ClearDelayMessageCache();
        Singleton<GuideManager>.Instance.ClearData();
        Singleton<MsgBoxMgr>.Instance.ClearData();
        Singleton<UIManager>.Instance.ClearGuideTaskWindow();
        CountdownBoardManager.Instance.ClearAllCounter();
        // Has to run after the reflection loop, since guildData now refers to the new instance,
        // which otherwise would not go through the Init call the constructor makes.
        guildData.Init();
    }
}
