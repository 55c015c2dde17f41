/*
 * Caches the server's shop refresh messages in one slot per shop type, for the UI to read back.
 * UpdateShopItems is the single entry point: it stores the message's cost, luck and item list in
 * the slot for that type. Some types also get extra handling: countdown timers for two timed
 * shops, timestamps for the stone shop, and whole-message copies for two exchange shops. When a
 * timed shop's countdown ends, a refresh request goes back to ShopLogic, so fresh data arrives
 * again through UpdateShopItems. The static helpers read the GameData singleton's instance rather
 * than the current object.
 */
using Assets.Scripts.Common;
using LanveTo;
using System;
using System.Collections.Generic;

public class ShopData
{
    public int lvcdTime;
    public int vipcdTime;
    public bool lvMaxLV;
    public bool vipMaxLV;

    public List<INFO_SHOP_ITEM> shopItems = new List<INFO_SHOP_ITEM>();
    /// <summary>
    /// Capacity 11 matches the constructor, which pre-fills exactly eleven slots so indexing by
    /// type works before any refresh arrives.
    /// </summary>
    public List<List<INFO_SHOP_ITEM>> shopsList = new List<List<INFO_SHOP_ITEM>>(11);
    public List<ShopTypeInfo> shopInfo = new List<ShopTypeInfo>(11);

    public W2C_SHOP_REFRESH StoneShopInfo;  // 点金神手数据
    public int stonecdtime;  // 点金界面右侧结束的cd
    public int stonefreetime;  // 点金cd时间戳
    public int stonerefreshtime;  // 刷新cd时间戳
    public int stonereTimes = 10;

    public W2C_SHOP_REFRESH EXShopInfo;  // 竞技商店数据
    public W2C_SHOP_REFRESH ActivityTimeShopInfo;  // 限时兑换商城数据

    public ShopData()
    {
        for (int i = 0; i < 11; i++)
        {
            List<INFO_SHOP_ITEM> list = new List<INFO_SHOP_ITEM>();
            shopsList.Add(list);

            ShopTypeInfo data = new ShopTypeInfo();
            shopInfo.Add(data);
        }
    }

    public void UpdateShopItems(W2C_SHOP_REFRESH shopData)
    {
        // Shop types are 1-based, so type 3 uses slot 2; a type outside 1 to 11 makes the indexer
        // throw.
        int index = shopData.ShopType - 1;
        shopInfo[index].refreshTime = Convert.ToInt32(shopData.refreshTimes);
        shopInfo[index].costType = Convert.ToInt32(shopData.moneyType);
        shopInfo[index].cost = Convert.ToInt32(shopData.money);
        shopInfo[index].luck = shopData.luck;
        // The slot takes the message's own list object rather than a copy of its items.
        shopsList[index] = shopData.items;

        if (shopData.ShopType == 4 || shopData.ShopType == 5)
        {
            // For these two types the money field is reused as the countdown value, and zero
            // starts no timer.
            if (shopData.money != 0)
            {
                if (shopData.ShopType == 4)
                {
                    lvcdTime = shopData.money;
                    // An empty item list with zero luck marks the shop as maxed; nothing in this
                    // class clears the flag afterwards.
                    if (shopData.items.Count == 0 && shopData.luck == 0)
                    {
                        lvMaxLV = true;
                    }
                    // Each tick decrements lvcdTime through OnLVCDTimer; when the countdown ends,
                    // OnLVEndCD asks the server for a new list.
                    CountdownBoardManager.Instance.UpdateCountdownBoard("LVTimeShopTimer", lvcdTime, OnLVCDTimer, OnLVEndCD);
                }
                else
                {
                    vipcdTime = shopData.money;
                    if (shopData.items.Count == 0 && shopData.luck == 0)
                    {
                        vipMaxLV = true;
                    }
                    CountdownBoardManager.Instance.UpdateCountdownBoard("VIPimeShopTimer", vipcdTime, OnVipCDTimer, OnVipEndCD);
                }
            }
            if (shopData.items.Count == 0)
            {
                TimeShopWindow win = UIManager.Instance.getWindow<TimeShopWindow>();
                if (win != null)
                    win.UpdateTips();
            }
            MainTownWindow mainTown = UIManager.Instance.getWindow<MainTownWindow>();
            if (mainTown != null) mainTown.ShowCurActivitysBtn();
        }

        if (shopData.ShopType == 8)
        {
            StoneShopInfo = shopData;
            // Relative server values become absolute timestamps; with server time 1000 and luck
            // 300, stonefreetime becomes 1300.
            stonefreetime = TimeManager.Instance.GetServerTime_UTC() + shopData.luck;
            // Requires at least one item, since the first item's money holds the refresh delay.
            stonerefreshtime = (TimeManager.Instance.GetServerTime_UTC() + shopData.items[0].money);
            // Expects bottomActivityDataList to contain an entry with iTypeId 11, whose end time
            // becomes the countdown end.
            stonecdtime = (int)ActivityLogic.Instance.bottomActivityDataList.Find(e => e.iTypeId == 11).iEndTime;
        }
        else if (shopData.ShopType == 9)
        {
            EXShopInfo = shopData;
        }
        else if (shopData.ShopType == 2)
        {
            // The first item's price decides the free-gold tip: a price of 0 turns the tip on, and
            // any other price turns it off.
            INFO_SHOP_ITEM item = shopData.items[0];
            if (item.money == 0)
            {
                EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.FreeGold, true);
            }
            else
            {
                EventManager.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.FreeGold, false);
            }
        }
        else if (shopData.ShopType == 10)
        {
            ActivityTimeShopInfo = shopData;
        }
    }

    private void OnLVCDTimer()
    {
        lvcdTime--;
    }

    private void OnVipCDTimer()
    {
        vipcdTime--;
    }

    // 请求商店信息
    public void OnLVEndCD()
    {
        TipsManager.Instance.ShowTips(LanguageRead.TextById("err2809"), R2Color.Green);
        ShopLogic.Instance.SendRefreshShop(ShopType.LVShop);
    }

    public void OnVipEndCD()
    {
        TipsManager.Instance.ShowTips(LanguageRead.TextById("err2809"), R2Color.Green);
        ShopLogic.Instance.SendRefreshShop(ShopType.VIPShop);
    }

    public List<INFO_SHOP_ITEM> GetItemsByType(ShopType type)
    {
        int index = (int)(type) - 1;
        var ret = shopsList[index];
        return ret;
    }

    public ShopTypeInfo GetShopInfoByType(ShopType type)
    {
        int index = (int)(type) - 1;
        var info = shopInfo[index];
        return info;
    }

    /// <summary>
    /// A shop whose last refresh brought an empty list counts as not inited, the same as one never
    /// refreshed.
    /// </summary>
    public bool IsInited(ShopType type)
    {
        int index = (int)(type) - 1;
        var list = shopsList[index];
        if (list != null && list.Count > 0)
            return true;
        return false;
    }

    public int GetRefreshCost(ShopType type)
    {
        int index = (int)(type) - 1;
        var info = shopInfo[index];
        return info.cost;
    }

    // 竞技商店数据
    public static List<INFO_SHOP_ITEM> GetEXShopItems(ShopSubType subType)
    {
        // Returns a fresh empty list when no arena data has arrived, so callers can iterate
        // without a null check.
        if (Singleton<GameData>.Instance.shopData.EXShopInfo == null) return new List<INFO_SHOP_ITEM>();
        return Singleton<GameData>.Instance.shopData.EXShopInfo.items.FindAll(e => e.subType == (int)subType);
    }

    public static INFO_SHOP_ITEM GetEXShopItemInfo(int itemIndex, ShopSubType subType)
    {
        if (Singleton<GameData>.Instance.shopData.EXShopInfo == null) return null;
        // itemIndex counts only within the items of the given subType, not within the full list.
        var items = Singleton<GameData>.Instance.shopData.EXShopInfo.items.FindAll(e => e.subType == (int)subType);
        if (itemIndex >= items.Count) return null;
        return items[itemIndex];
    }

    public static int GetEXPShopItemIndex(INFO_SHOP_ITEM shopItem)
    {
        // The result indexes the full unfiltered list and is -1 when no match is found, so it
        // differs from the subType-relative index used above.
        return Singleton<GameData>.Instance.shopData.EXShopInfo.items.FindIndex(e => e == shopItem);
    }

    public static bool CanBuyEXShop(INFO_SHOP_ITEM info, bool showTips = true)
    {
        // A moneyType of 2 is checked against the player's diamonds; other currencies are not
        // checked here.
        if ((info.moneyType == 2) && (Singleton<GameData>.Instance.playerData.iDiamond < info.money))
        {
            if (showTips)
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
            return false;
        }
        // Only subType 3 items with a positive buyTimes limit can run out; for example, with
        // buyTimes 3 and hadBuyTimes 3 the purchase is refused, while buyTimes 0 never blocks.
        if (info.subType == 3 && info.hadBuyTimes == info.buyTimes && info.buyTimes > 0)
        {
            // Item 10112 gets its own sold-out message.
            if (info.itemId == 10112)
            {
                if (showTips)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("shoping1012"), R2Color.Green);
                }
            }
            else
            {
                if (showTips)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("shoping1011"), R2Color.Green);
                }
            }
            return false;
        }
        return true;
    }

    // 限时兑换商城数据
    public static INFO_SHOP_ITEM GetActivityTimeShopItemInfo(int itemIndex, ShopSubType subType)
    {
        if (Singleton<GameData>.Instance.shopData.ActivityTimeShopInfo == null) return null;
        // Same subType-relative lookup as GetEXShopItemInfo, but on the time-limited exchange
        // shop's data.
        var items = Singleton<GameData>.Instance.shopData.ActivityTimeShopInfo.items.FindAll(e => e.subType == (int)subType);
        if (itemIndex >= items.Count) return null;
        return items[itemIndex];
    }

    public static int GetActivityTimeShopItemIndex(INFO_SHOP_ITEM shopItem)
    {
        // Returns -1 when the item is not in the list.
        return Singleton<GameData>.Instance.shopData.ActivityTimeShopInfo.items.FindIndex(e => e == shopItem);
    }
}
