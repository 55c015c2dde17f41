/*
 * Detail dialog for one extra shop entry, opened with an index and subtype through UpdateWindow.
 * Setting shopIndex reloads shopInfo from ShopData for the current subtype. The draw path fills
 * the name, price and icon, then picks a layout by subtype: goods and buffs show a single
 * description, while packs show a gift list, a per-level table for item 10112 or a two-row card
 * layout for item 10116. RefreshWindow reloads the entry and closes the dialog once it can no
 * longer be bought.
 */
using UnityEngine;
using System;
using OBRANOR;
using System.Collections.Generic;
using OBRANOR.Config;
using Assets.Scripts.R2Core;

public class EXShopItemDetailWindow : WindowBase {

    private int m_shopIndex = -1;
    /// <summary>
    /// Recomputed from the current shopInfo on every read, so it follows any reload done by
    /// RefreshWindow.
    /// </summary>
    private int buyIndex { get { return ShopData.GetEXPShopItemIndex(shopInfo); } }
    public ShopSubType shopSubType;

    /// <summary>
    /// Child widgets are found by path on each access. Content rows are built from contentPrefab
    /// and spContentPrefab clones.
    /// </summary>
    private RewardItem itemIcon { get { return U3DUtils.GetObject(this.transform, "RewardItem").GetComponent<RewardItem>(); } }
    private UILabel nameLabel { get { return U3DUtils.GetObject(this.transform, "ItemName/Label").GetComponent<UILabel>(); } }
    private UILabel desLabel1 { get { return U3DUtils.GetObject(this.transform, "ItemDes1/Label").GetComponent<UILabel>(); } }
    private UILabel desLabel2 { get { return U3DUtils.GetObject(this.transform, "Scroll View/ItemDes2/Label").GetComponent<UILabel>(); } }
    private UILabel desLabel3 { get { return U3DUtils.GetObject(this.transform, "DecoPanel/ItemDes3/Label").GetComponent<UILabel>(); } }
    private UILabel priceLabel { get { return U3DUtils.GetObject(this.transform, "Price/Label").GetComponent<UILabel>(); } }
    private UISprite priceIcon { get { return U3DUtils.GetObject(this.transform, "Price/Icon").GetComponent<UISprite>(); } }
    private GameObject buyButton { get { return U3DUtils.GetObject(this.transform, "BuyButton"); } }
    private UIGrid contentGrid { get { return U3DUtils.GetObject(this.transform, "Scroll View/Grid").GetComponent<UIGrid>(); } }
    private UITable spContentTable { get { return U3DUtils.GetObject(this.transform, "Scroll View_LV/Table").GetComponent<UITable>(); } }
    private UIGrid mcContentGrid { get { return U3DUtils.GetObject(this.transform, "Scroll View_MC/Grid").GetComponent<UIGrid>(); } }
    private GameObject contentPrefab { get { return U3DUtils.GetObject(this.transform, "ContentPrefab"); } }
    private GameObject spContentPrefab { get { return U3DUtils.GetObject(this.transform, "SPContentPrefab"); } }

    private int shopIndex
    {
        get { return m_shopIndex; }
        set
        {
            m_shopIndex = value;
            shopInfo = ShopData.GetEXShopItemInfo(m_shopIndex, shopSubType);
        }
    }

    private LanveTo.INFO_SHOP_ITEM shopInfo { get; set; }    

    public override void OnAwake()
    {
        base.OnAwake();
        buyButton.AddComponent<UIEventListener>().onClick = OnBuyButtonClick;
    }

    /// <summary>
    /// Routes by money type like the list row: a pay order for real money when a pay config
    /// matches, a balance check against money for diamonds, and a direct request otherwise.
    /// </summary>
    private void OnBuyButtonClick(GameObject go)
    {
        if (!ShopData.CanBuyEXShop(shopInfo))
        { return; }

        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopInfo.moneyType;
        if (moneyType == ShopLogic.MoneyType.PRICE)
        {
            OBRANOR.Config.R2CfgPay payCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>.dataList.Find(e => { return e.gift == shopInfo.itemId; });
            if (payCfg != null)
            {
                Singleton<RechargeLogic>.Instance.SendPayOrderRequest(payCfg.productID);
                try
                {
                    // A logged failure here leaves the order request that was already sent in
                    // place.
                    GoogleAnalyticsObject.Instance.OpenStoreEvent(payCfg.productID.ToString());
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "\n" + e.StackTrace);
                }
            }
        }
        else if (moneyType == ShopLogic.MoneyType.ID_DIAMOND)
        {
            int resetCost = shopInfo.money;
            if (Singleton<GameData>.Instance.playerData.iDiamond >= resetCost)
            {
                ShopLogic.SendBuyEXShopItem(buyIndex);
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
        }
        else
        {
            ShopLogic.SendBuyEXShopItem(buyIndex);
        }
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
    }

    /// <summary>
    /// Reassigning the index to itself reloads shopInfo from ShopData. If CanBuyEXShop with false
    /// rejects the entry, the dialog removes itself by its object name.
    /// </summary>
    public void RefreshWindow()
    {
        shopIndex = m_shopIndex;
        if (!ShopData.CanBuyEXShop(shopInfo, false))
        {
            Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
        }
    }

    public void UpdateWindow(int _shopIndex, ShopSubType _shopSubType)
    {
        // The subtype is set first because the shopIndex setter looks up the entry with it.
        shopSubType = _shopSubType;
        shopIndex = _shopIndex;
        // A missing entry or item config leaves every widget as it was.
        if (shopInfo == null)
            return;
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
            return;
        nameLabel.text = LanguageRead.TextById(itemCfg.lanNameID);
        priceIcon.spriteName = Singleton<ShopLogic>.Instance.GetSpriteByMoneyType((ShopLogic.MoneyType)shopInfo.moneyType);
        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopInfo.moneyType;
        if (moneyType == ShopLogic.MoneyType.PRICE)
        {
            // With no pay config matching the item id, the price label keeps its old text.
            OBRANOR.Config.R2CfgPay payCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>.dataList.Find(e => { return e.gift == shopInfo.itemId; });
            if (payCfg != null)
            {
                priceLabel.text = payCfg.price.ToString();
            }
        }
        else
        {
            priceLabel.text = shopInfo.money.ToString();
        }
        // Both optional description blocks start hidden, and only the pack branch turns them back
        // on.
        desLabel1.transform.parent.gameObject.SetActive(false);
        desLabel3.transform.parent.gameObject.SetActive(false);
        switch (shopSubType)
        {
            case ShopSubType.GOODS:
                // Goods and buffs hide DecoPanel and use the scroll description filled by
                // UpdateNormalShopItem. They differ only in the icon count: num for goods, -1 for
                // buffs.
                U3DUtils.GetObject(this.transform, "DecoPanel").SetActive(false);
                UpdateNormalShopItem();
                itemIcon.UpdateInfo(shopInfo.itemId, shopInfo.num, false, false, false);
                break;
            case ShopSubType.BUFF:
                U3DUtils.GetObject(this.transform, "DecoPanel").SetActive(false);
                UpdateNormalShopItem();
                itemIcon.UpdateInfo(shopInfo.itemId, -1, false, false, false);
                break;
            case ShopSubType.PACK:
                desLabel1.transform.parent.gameObject.SetActive(true);
                desLabel2.transform.parent.gameObject.SetActive(false);
                itemIcon.UpdateInfo(shopInfo.itemId, -1, false, false, false);
                // Item 10112 gets the level table, 10116 gets the two-row card layout, and any
                // other pack gets its gift list. The first two also show desLabel3.
                if (shopInfo.itemId == 10112)
                {
                    desLabel3.transform.parent.gameObject.SetActive(true);
                    UpdateSpecialShopItem();
                }
                else if (shopInfo.itemId == 10116)
                {
                    desLabel3.transform.parent.gameObject.SetActive(true);
                    UpdateMonthCardShopItem();
                }
                else
                {
                    UpdatePackShopItem();
                }
                break;
        }
    }

    private void UpdateNormalShopItem()
    {
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
            return;
        // Goods and buffs put the item's description into desLabel2, inside the scroll view.
        desLabel2.text = LanguageRead.TextById(itemCfg.lanDescID);
    }

    private void UpdatePackShopItem()
    {
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
            return;
        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);

        // The gift config is looked up with the same item id as the item config.
        OBRANOR.Config.R2CfgGift giftCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGift>.dataMap.Get((int)shopInfo.itemId);
        UpdateContent(giftCfg);
    }

    private void UpdateContent(OBRANOR.Config.R2CfgGift giftCfg)
    {
        // giftID and num are read at the same index, so num needs at least as many entries as
        // giftID. Each pair becomes one cloned row in contentGrid.
        for (int i = 0; i < giftCfg.giftID.Count; i++)
        {
            int itemTypeId = giftCfg.giftID[i];
            int itemNum = giftCfg.num[i];
            // Rows are appended to the grid without clearing earlier children.
            GameObject go = Instantiate(contentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(contentGrid.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            EXShopPackContent script = go.GetComponent<EXShopPackContent>();
            script.InitContent(itemTypeId, itemNum);
        }
    }

    private void UpdateSpecialShopItem()
    {
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
            return;
        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);
        UpdateSpContent();
    }

    private void UpdateSpContent()
    {
        // Groups every level-pack config row by lv. For example, rows at lv 10, 10 and 20 give two
        // groups: one with two rows and one with one row.
        Dictionary<int, List<OBRANOR.Config.R2CfgShopLv>> packLvDic = new Dictionary<int, List<OBRANOR.Config.R2CfgShopLv>>();
        foreach (var e in OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgShopLv>.dataList)
        {
            if (!packLvDic.ContainsKey(e.lv))
            {
                packLvDic.Add(e.lv, new List<OBRANOR.Config.R2CfgShopLv> { e });
            }
            else
            {
                packLvDic[e.lv].Add(e);
            }
        }
        // Builds one row per distinct lv, in the dictionary's enumeration order. Each row gets a
        // flag that is true when hadBuyTimes equals buyTimes.
        foreach (var e in packLvDic.Keys)
        {
            List<OBRANOR.Config.R2CfgShopLv> pack = packLvDic[e];
            GameObject go = Instantiate(spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(spContentTable.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            EXShopLvPackContent script = go.GetComponent<EXShopLvPackContent>();
            script.InitPackContents(pack, e, shopInfo.hadBuyTimes == shopInfo.buyTimes);
        }
        // The table is repositioned only after all rows exist, so it lays them out together.
        spContentTable.Reposition();
    }

    private void UpdateMonthCardShopItem()
    {
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
            return;
        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);
        // desLabel3 takes a fixed text id here, while desLabel1 holds the item's own description.
        desLabel3.text = LanguageRead.TextById("ItemDesc_10136");
        OBRANOR.Config.R2CfgGift giftCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGift>.dataMap.Get((int)shopInfo.itemId);
        UpdateMonthCardCotent(giftCfg);
    }

    private void UpdateMonthCardCotent(OBRANOR.Config.R2CfgGift giftCfg)
    {
        GameObject firstGo = Instantiate(spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        firstGo.transform.SetParent(spContentTable.transform);
        firstGo.transform.localScale = Vector3.one;
        firstGo.transform.localPosition = Vector3.zero;
        firstGo.SetActive(true);
        EXShopLvPackContent first = firstGo.GetComponent<EXShopLvPackContent>();
        // The first row is built from fixed one-entry lists (id 2 with count 300) and labelled
        // ItemDesc_10135.
        first.InitPackContents(new List<int> { 2 }, new List<int> { 300 }, LanguageRead.TextById("ItemDesc_10135"));

        List<int> itemIds = new List<int>();
        List<int> itemNums = new List<int>();
        // The gift's id and count lists are copied pair by pair into new lists for the second row,
        // so num must be at least as long as giftID.
        for (int i = 0; i < giftCfg.giftID.Count; i++)
        {
            int itemTypeId = giftCfg.giftID[i];
            int itemNum = giftCfg.num[i];
            itemIds.Add(itemTypeId);
            itemNums.Add(itemNum);
        }
        GameObject go = Instantiate(spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        go.transform.SetParent(spContentTable.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        EXShopLvPackContent script = go.GetComponent<EXShopLvPackContent>();
        script.InitPackContents(itemIds, itemNums, LanguageRead.TextById("ItemDesc_10137"));
        // Repositions only after both rows are added, so the table lays them out together.
        spContentTable.Reposition();
    }

    public override void doDestroy()
    {
        base.doDestroy();
    }
}
