/*
 * Holds another player's role profile and worn gear, filled from a LanveTo.W2C_ROLE_INFO_RET
 * message by InitData and then read by the lookup and counting methods. InitData copies the scalar
 * fields, puts in a LanguageRead text when the signature is null or empty, and rebuilds both
 * dictionaries from the message's equips and souls. The queries only read the dictionaries, so
 * they reflect whatever the last InitData call loaded.
 */
using OBRANOR;
using System.Collections.Generic;

public class FriendData
{
    /// <summary>
    /// Keyed by each item's iBodyPartType, so there is one entry per body part.
    /// </summary>
    public Dictionary<int, EquipBagData> m_dEquipList = new Dictionary<int,EquipBagData>();
    public Dictionary<int, EquipSoulData> m_dEquipSoulList = new Dictionary<int, EquipSoulData>();

    //账户ID
    private int iAccId { get; set; }

    //角色名字
    private string strName { get; set; }

    //角色职业
    private byte iCareer { get; set; }

    //hero
    private byte iHero { get; set; }

    //性别
    private byte iSex { get; set; }

    //角色等级
    private short iLv { get; set; }
    
    //vip等级
    private short iViplv { get; set; }

    // 公会ID
    private int iGuildId { get; set; }
    // 公会名字
    private string strGuildName { get; set; }
    //战斗力
    private int iBtScore { get; set; }
    //角色签名
    private string strSign { get; set; }

    public void InitData(LanveTo.W2C_ROLE_INFO_RET infoData)
    {
        // A null message leaves every field and both dictionaries as they were.
        if(null == infoData)
        {
            return;
        }
        iAccId = infoData.accId;
        strName =  infoData.name;
        iCareer = infoData.career;
        iHero =  infoData.hero;
        iSex =  infoData.sex;
        iLv =  infoData.lv;
        iViplv =  infoData.viplv;
        iGuildId =  infoData.guildId;
        strGuildName =  infoData.guildName;
        iBtScore =  infoData.btScore;
        strSign = infoData.sign;
        if(strSign== null ||strSign== string.Empty)
        {
            strSign = LanguageRead.TextById("personal11");
        }

        // Clearing first drops the previous profile's gear, and Dictionary.Add throws if two
        // equips parse to the same body part, which leaves the dictionary partly filled.
        m_dEquipList.Clear();
        foreach(LanveTo.INFO_EQUIP m_infoEquip in infoData.equips)
        {
            EquipBagData equipBagData = new EquipBagData();
            equipBagData.DataParse(m_infoEquip);
            m_dEquipList.Add(equipBagData.iBodyPartType, equipBagData);
        }

        m_dEquipSoulList.Clear();
        foreach (LanveTo.INFO_SOUL m_equipSoul in infoData.souls)
        {
            EquipSoulData equipSoulData = new EquipSoulData();
            equipSoulData.DataParse(m_equipSoul);
            // Keyed by bodyId cast to int, the same number FindEquipSoulData looks up.
            m_dEquipSoulList.Add((int)equipSoulData.bodyId, equipSoulData);
        }

    }

    /// <summary>
    /// 查找装备
    /// </summary>
    /// <param name="key">装备key</param>
    /// <returns>装备信息</returns>
    public EquipBagData FindEquipData(int key)
    {
        if (m_dEquipList.ContainsKey(key))
        {
            return m_dEquipList[key];
        }

        return null;
    }

    /// <summary>
    /// Scans every equipped item and returns true as soon as one has the given item id.
    /// </summary>
    public bool isEquipOn(int itemId)
    {
        foreach (EquipBagData ed in m_dEquipList.Values)
        {
            if (ed.iItemID == itemId)
            {
                return true;
            }
        }

        return false;
    }

    public int suitNumOn(int suitID)
    {
        int num = 0;
        foreach (EquipBagData ed in m_dEquipList.Values)
        {
            // Null entries are skipped, so three equipped items of suit 5 return 3.
            if (ed != null && ed.iSuit == suitID)
            {
                num = num + 1;
            }
        }
        return num;
    }

    /// <summary>
    /// 查找装备
    /// </summary>
    /// <param name="key">装备key</param>
    /// <returns>装备信息</returns>
    public EquipSoulData FindEquipSoulData(int key)
    {
        // Returns null rather than throwing when no soul is stored at that key.
        if (m_dEquipSoulList.ContainsKey(key))
        {
            return m_dEquipSoulList[key];
        }

        return null;
    }
}
