/*
 * Holds the player's current hell-mode state from the server and derives floor config, boss,
 * rewards, shop lists and challenge price from it. Most getters read curHellInfo, so it must be
 * set first. Progress is the next floor, and config lookups fall back to the current floor when
 * the next one has no entry. Shop lists are built from static config on first use and then cached.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;

public class HellData
{
    public W2C_HELL_INFO curHellInfo;

    public W2C_HELL_FIGHT_RESULT curHellFightResult;

    public R2CfgMonster lastHellBossConfig;

    private List<R2CfgHellShop> hellShopConfigList = new List<R2CfgHellShop>();

    private Dictionary<int, List<R2CfgHellShop>> shopConfigDic = new Dictionary<int, List<R2CfgHellShop>>();

    public List<INFO_SKILL_ITEM> curHellBossSkills { get { return curHellInfo.skills; } }

    /// <summary>
    /// Next floor number: a floorId of 4 gives progress 5.
    /// </summary>
    public int curHellProgress
    {
        get
        {
            return curHellInfo.floorId + 1;
        }
    }


    /// <summary>
    /// True once no config entry exists for the next floor.
    /// </summary>
    public bool isInHellMaxFloor
    {   
        get
        {
            return !R2CfgHell.dataMap.ContainsKey(curHellProgress);
        }
    }

    public List<INFO_RESOURCE> curHellFightRewards {
        get {
            return curHellFightResult.awards;
        }
    }

    public R2CfgHell curHellConfig
    {
        get
        {
            // With floorId 9 and no entry 10, this returns entry 9.
            var hellConfig = R2CfgHell.dataMap.ContainsKey(curHellProgress) ? R2CfgHell.dataMap.Get(curHellProgress) : R2CfgHell.dataMap.Get((int)curHellInfo.floorId);
            return hellConfig;
        }
    }


    public R2CfgMonster curHellBossConfig
    {
        get
        {
            if (curHellConfig != null)
                return R2CfgMonster.dataMap.Get(curHellConfig.bossId);

            return null;
        }
    }

    public List<HellAward> GetHellAwardList()
    {
        if (curHellConfig != null)
        {
            return TranslateToAwardList(curHellConfig.award);
        }
        return null;
    }
    public List<HellAward> GetHellBoxAwardList()
    {
        if (curHellConfig != null)
        {
            return TranslateToAwardList(curHellConfig.boxShow);
        }
        return null;
    }
    public List<HellAward> GetHellAwardExtList()
    {
        if (curHellConfig != null)
        {
            return TranslateToAwardList(curHellConfig.awardExt);
        }
        return null;
    }

    /// <summary>
    /// Each string is split on commas into integers, the first being the item id and the second the
    /// count, so "1001,5" gives item 1001 with count 5. Strings that yield no keys are skipped.
    /// </summary>
    private List<HellAward> TranslateToAwardList(List<string> configsource)
    {
        List<HellAward> list = new List<HellAward>();
        foreach (var item in configsource)
        {
            var keys = Utils.GetIntListKeys(item, ',');
            if (keys.Count > 0)
            { 
              HellAward award = new HellAward();
              award.itemId = (int)keys[0];
              award.itemNum = (int)keys[1];
              list.Add(award);
            }
        }
        return list;
    }


    /// <summary>
    /// Filled only while the cache is empty, so an empty config map is rescanned on every call.
    /// </summary>
    public List<R2CfgHellShop> GetHellShopConfigList()
    {
        if (hellShopConfigList.Count == 0)
        {
            foreach (var item in R2CfgHellShop.dataMap.Values)
            {
                hellShopConfigList.Add(item);
            }
        }
        return hellShopConfigList;
    }


    /// <summary>
    /// Cached per jobType on first call, so a later player level change does not reorder an already
    /// built list. Items from one to ten levels above the player come first in config order, then
    /// the rest by item level, highest first.
    /// </summary>
    public List<R2CfgHellShop> GetHellShopConfigList_Equip(int jobType)
    {
        if (shopConfigDic.ContainsKey(jobType))
        {
            return shopConfigDic[jobType];
        }

        List<R2CfgHellShop> jobList = GetHellShopConfigList().FindAll((R2CfgHellShop e) =>
       {
           return R2CfgItem.dataMap.Get(e.itemId).jobType==jobType ;
       });

        List<R2CfgHellShop> tmpList = new List<R2CfgHellShop>();
        tmpList.AddRange(jobList.FindAll(e => { return IsShopItemValid(e); }));
        jobList.RemoveAll(e => { return IsShopItemValid(e); });

        jobList.Sort(delegate(R2CfgHellShop x, R2CfgHellShop y)
        {
            // Comparing y to x gives descending level order.
            return R2CfgItem.dataMap.Get(y.itemId).lv.CompareTo(R2CfgItem.dataMap.Get(x.itemId).lv);
        });
       
        tmpList.AddRange(jobList);
        shopConfigDic.Add(jobType, tmpList);

        return tmpList;
    }

    private bool IsShopItemValid(R2CfgHellShop shopItem)
    {
        var itemConfig = R2CfgItem.dataMap.Get(shopItem.itemId);
        // For a level-30 player, items of level 31 to 40 qualify.
        if (itemConfig.lv > Singleton<GameData>.Instance.playerData.iLv
            && itemConfig.lv - Singleton<GameData>.Instance.playerData.iLv <= 10)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns null for a negative index, an index at or past the list length, or an empty list.
    /// </summary>
    public R2CfgHellShop GetHellShopConfig_Equip(int jobType, int index)
    {
        int length = GetHellShopConfigList_Equip(jobType).Count;
        if (length <= index || length == 0 || index < 0)
            return null;
        return GetHellShopConfigList_Equip(jobType)[index];
    }

    public int buyChallengePrice
    { 
        get
        {
            // A buyCnt of 0 or 1 costs 50, and 2 or 3 costs 100. The price is halved while server
            // time is at or before atyTime, so 100 becomes 50.
            int price = 50 * (curHellInfo.buyCnt / 2 + 1);
            if (Singleton<TimeManager>.Instance.GetServerTime_UTC() <= curHellInfo.atyTime)
                price = (int)(price*0.5f);
            return price;
        }

    }
}

/// <summary>
/// One award parsed from a config string: an item id and its count.
/// </summary>
public class HellAward
{
    public int itemId;
    public int itemNum;
}
