/*
 * Detail popup for one activity shop entry, filled when a shop row calls UpdateWindow on the
 * opened window. UpdateWindow stores the sub type before the index, because the index setter uses
 * the sub type to fetch the entry. It then sets the name, price icon and price text, and picks a
 * description layout per sub type. GOODS and BUFF show the item description; PACK shows gift rows
 * built from prefab clones, and two specific item ids get a level-grouped or a two-section table
 * instead. The buy button repeats the shop row's money-type routing.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class ActivityTimeShopItemDetailWindow : WindowBase
{
    /// <summary>
    /// Overwritten by UpdateWindow, so the inspector value only matters until the first update.
    /// </summary>
    public ShopSubType shopSubType = ShopSubType.GOODS;

    private RewardItem itemIcon
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "RewardItem").GetComponent<RewardItem>(); }
    }

    private UILabel nameLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "ItemName/Label").GetComponent<UILabel>(); }
    }

    private UILabel desLabel1
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "ItemDes1/Label").GetComponent<UILabel>(); }
    }

    private UILabel desLabel2
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Scroll View/ItemDes2/Label").GetComponent<UILabel>(); }
    }

    private UILabel desLabel3
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "DecoPanel/ItemDes3/Label").GetComponent<UILabel>(); }
    }

    private UILabel priceLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Price/Label").GetComponent<UILabel>(); }
    }

    private UISprite priceIcon
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Price/Icon").GetComponent<UISprite>(); }
    }

    private GameObject buyButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "BuyButton"); }
    }

    private UIGrid contentGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Scroll View/Grid").GetComponent<UIGrid>(); }
    }

    private UITable spContentTable
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Scroll View_LV/Table").GetComponent<UITable>(); }
    }

    private UIGrid mcContentGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Scroll View_MC/Grid").GetComponent<UIGrid>(); }
    }

    private GameObject contentPrefab
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "ContentPrefab"); }
    }

    private GameObject spContentPrefab
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "SPContentPrefab"); }
    }

    private UILabel buyTimesText
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "BuyTimes").GetComponent<UILabel>(); }
    }

    private int m_shopIndex = -1;

    LanveTo.INFO_SHOP_ITEM shopInfo { get; set; }
    /// <summary>
    /// Assigning refetches shopInfo using the current shopSubType, so the sub type must already be
    /// set.
    /// </summary>
    private int shopIndex
    {
        get { return m_shopIndex; }
        set
        {
            m_shopIndex = value;
            shopInfo = ShopData.GetActivityTimeShopItemInfo(m_shopIndex, shopSubType);
        }
    }

    
    /// <summary>
    /// Recomputes the index sent with buy requests from the current entry on every read, rather
    /// than reusing shopIndex.
    /// </summary>
    int buyIndex
    {
        get
        {
            return ShopData.GetActivityTimeShopItemIndex(shopInfo);
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        buyButton.AddComponent<UIEventListener>().onClick = OnBuyButtonClick;
    }

    void OnBuyButtonClick(GameObject go)
    {
        // Same gate and routing as the shop row's buy click; a refusal from CanBuyEXShop sends
        // nothing.
        if (! ShopData.CanBuyEXShop(shopInfo, true))
        {
            return;
        }

        ShopLogic.MoneyType moneyType =
            (ShopLogic.MoneyType)shopInfo.moneyType;
        if (moneyType == ShopLogic.MoneyType.ID_RMB)
		{
            // Real-money entries need a pay configuration whose gift matches the item id; without
            // one, the click is ignored.
            var shopPayData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>
                .dataList.Find(e => e.gift == shopInfo.itemId);
            if (shopPayData != null)
            {
                //打开SDK支付界面
                Singleton<RechargeLogic>.Instance.SendPayOrderRequest(shopPayData.productID);
				
				// Analytics failures are logged and swallowed, so they never escape the handler
				// after the order is requested.
				try
				{
					GoogleAnalyticsObject.Instance.OpenStoreEvent(shopPayData.productID.ToString());
				}
				catch (System.Exception e)
				{
					Debug.LogError (e.Message + "\n" + e.StackTrace);
				}
            }
        }
        else if (moneyType == ShopLogic.MoneyType.ID_DIAMOND)
        {
            int moneyCost = shopInfo.money;
            // A balance equal to the price counts as enough, for example 80 diamonds against a
            // cost of 80.
            if (Singleton<GameData>.Instance.playerData.iDiamond >= moneyCost)
            {
                ShopLogic.SendBuyActivityTimeShopItem(buyIndex);
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
		}
		else
		{
			// Other money types are sent without a local balance check.
			ShopLogic.SendBuyActivityTimeShopItem(buyIndex);
		}
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
    }

    public void RefreshWindow()
    {
        // Passing m_shopIndex back through the setter refetches the entry, so the redraw uses
        // current data.
        shopIndex = m_shopIndex;
        UpdateWindow(shopIndex, shopSubType);
    }

    public void UpdateWindow(int _shopIndex, ShopSubType _shopSubType)
    {
        // Order matters here: the sub type must be stored before the index, since the shopIndex
        // setter reads it.
        shopSubType = _shopSubType;

        shopIndex = _shopIndex;

        // A missing entry or item config returns early and leaves the previous contents on screen.
        if (shopInfo == null)
        {
            return;
        }
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
            .dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
        {
            return;
        }

        nameLabel.text = LanguageRead.TextById(itemCfg.lanNameID);

        // The price icon follows the money type even when the price text below is left unchanged.
        priceIcon.spriteName =
            Singleton<ShopLogic>.Instance.GetSpriteByMoneyType((ShopLogic.MoneyType)shopInfo.moneyType);

        ShopLogic.MoneyType moneyType =
            (ShopLogic.MoneyType)shopInfo.moneyType;
        // Real-money prices come from the pay configuration's price; if no pay config matches, the
        // label keeps its old text.
        if (moneyType == ShopLogic.MoneyType.ID_RMB)
        {
            var shopPayData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>
                .dataList.Find(e => e.gift == shopInfo.itemId);
            if (shopPayData != null)
            {
                priceLabel.text = shopPayData.price.ToString();
            }
        }
        else
        {
            priceLabel.text = shopInfo.money.ToString();
        }

        // Both optional description panels are hidden up front, so each case below enables only
        // what it uses.
        desLabel1.transform.parent.gameObject.SetActive(false);
        desLabel3.transform.parent.gameObject.SetActive(false);
        switch (shopSubType)
        {
            case ShopSubType.GOODS:
                // GOODS and BUFF hide DecoPanel and write the item description into desLabel2;
                // they differ only in whether the icon shows the stack count.
                Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "DecoPanel").SetActive(false);
                UpdateNormalShopItem();
                itemIcon.UpdateInfo((int)shopInfo.itemId, shopInfo.num, false, false, false);
                break;
            case ShopSubType.BUFF:
                Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "DecoPanel").SetActive(false);
                UpdateNormalShopItem();
                itemIcon.UpdateInfo((int)shopInfo.itemId, -1, false, false, false);
                break;
            case ShopSubType.PACK:
                // PACK writes its description into desLabel1 and hides desLabel2's panel. Items
                // 10112 and 10116 also show desLabel3's panel and fill spContentTable; every other
                // pack fills contentGrid.
                desLabel1.transform.parent.gameObject.SetActive(true);
                desLabel2.transform.parent.gameObject.SetActive(false);
                itemIcon.UpdateInfo((int)shopInfo.itemId, -1, false, false, false);
                if (shopInfo.itemId == 10112)
                {
                    desLabel3.transform.parent.gameObject.SetActive(true);
                    UpdateSpecialShopItem();
                }
                else if(shopInfo.itemId == 10116)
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

        // The bought count and the limit fill the localized format, for example 2 and 5.
        buyTimesText.text = string.Format(LanguageRead.TextById("limitshop1002")
                                        , shopInfo.hadBuyTimes, shopInfo.buyTimes);
    }

    /// <summary>
    /// Writes the item description into the scroll-view label used by GOODS and BUFF.
    /// </summary>
    private void UpdateNormalShopItem()
    {
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
            .dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
        {
            return;
        }

        desLabel2.text = LanguageRead.TextById(itemCfg.lanDescID);
    }

    private void UpdatePackShopItem()
    {
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
            .dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
        {
            return;
        }

        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);

        // The gift config is read with the same item id as the item config.
        var giftCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGift>
            .dataMap.Get((int)shopInfo.itemId);

        UpdateContent(giftCfg);
    }

    private void UpdateContent(OBRANOR.Config.R2CfgGift giftCfg)
    {
        // Assumes giftID and num have equal length and giftCfg is non-null; existing children are
        // cleared before entries are appended to the grid.
        contentGrid.transform.ClearChild();
        // Entry i pairs giftID[i] with num[i]; for example, giftID [5, 9] with num [10, 1] gives
        // two rows, 10 of item 5 and 1 of item 9.
        for (int i = 0; i < giftCfg.giftID.Count; i++)
        {
            int giftId = giftCfg.giftID[i];
            int giftNum = giftCfg.num[i];

            GameObject cgo = UnityEngine.Object.Instantiate(
                contentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // SetParent keeps the world transform by default, so scale and local position are
            // reset after parenting.
            cgo.transform.SetParent(contentGrid.transform);
            cgo.transform.localScale = Vector3.one;
            cgo.transform.localPosition = Vector3.zero;
            // Instantiate copies the template's active state, so each clone is activated
            // explicitly.
            cgo.SetActive(true);

            EXShopPackContent content = cgo.GetComponent<EXShopPackContent>();

            content.InitContent(giftId, giftNum);
        }
    }

    /// <summary>
    /// Used for item 10112: the description goes into desLabel1 and level-grouped rows go into
    /// spContentTable.
    /// </summary>
    private void UpdateSpecialShopItem()
    {
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
             .dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
        {
            return;
        }

        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);

        UpdateSpContent();
    }
    private void UpdateSpContent()
    {
        // Groups every R2CfgShopLv row by lv and keeps table order inside each group; for example,
        // rows with lv 1, 1, 2 give key 1 with two rows and key 2 with one.
        Dictionary<int, List<OBRANOR.Config.R2CfgShopLv>> dic =
            new Dictionary<int, List<OBRANOR.Config.R2CfgShopLv>>();
        spContentTable.transform.ClearChild();

        foreach (var item in OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgShopLv>.dataList)
        {
            if(!dic.ContainsKey(item.lv))
            {
                dic.Add(item.lv, new List<OBRANOR.Config.R2CfgShopLv> { item });
            }
            else
            {
                dic[item.lv].Add(item);
            }
        }

        // One clone per level, in Dictionary key enumeration order; the last argument is true once
        // hadBuyTimes equals buyTimes.
        foreach (var key in dic.Keys)
        {
            List<OBRANOR.Config.R2CfgShopLv> cds = dic[key];

            GameObject cgo = UnityEngine.Object.Instantiate(
                spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            cgo.transform.SetParent(spContentTable.transform);
            cgo.transform.localScale = Vector3.one;
            cgo.transform.localPosition = Vector3.zero;
            cgo.SetActive(true);

            EXShopLvPackContent content = cgo.GetComponent<EXShopLvPackContent>();
            content.InitPackContents(cds, key, shopInfo.hadBuyTimes == shopInfo.buyTimes);
        }

        // The table is laid out once, after all level rows have been added.
        spContentTable.Reposition();
    }

    /// <summary>
    /// Used for item 10116: desLabel1 gets the item description, desLabel3 gets a fixed localized
    /// text, and spContentTable gets two rows.
    /// </summary>
    private void UpdateMonthCardShopItem()
    {
        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
            .dataMap.Get((int)shopInfo.itemId);
        if (itemCfg == null)
        {
            return;
        }

        desLabel1.text = LanguageRead.TextById(itemCfg.lanDescID);
        desLabel3.text = LanguageRead.TextById("ItemDesc_10136");

        var giftCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgGift>
            .dataMap.Get((int)shopInfo.itemId);

        UpdateMonthCardCotent(giftCfg);
    }

    private void UpdateMonthCardCotent(OBRANOR.Config.R2CfgGift giftCfg)
    {
        spContentTable.transform.ClearChild();
        {
            // The first row is fixed: one entry with id 2 and count 300 under the ItemDesc_10135
            // caption.
            var cgo = UnityEngine.Object.Instantiate(
                spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            cgo.transform.SetParent(spContentTable.transform);
            cgo.transform.localScale = Vector3.one;
            cgo.transform.localPosition = Vector3.zero;
            cgo.SetActive(true);

            EXShopLvPackContent content = cgo.GetComponent<EXShopLvPackContent>();
            content.InitPackContents(new List<int> { 2 }, new List<int> { 300 }, LanguageRead.TextById("ItemDesc_10135"));
        }

        {
            // The second row copies the gift config's parallel lists, so giftCfg must be non-null
            // and num must be at least as long as giftID.
            List<int> id = new List<int>();
            List<int> nu = new List<int>();

            for (int i = 0; i < giftCfg.giftID.Count; i++)
            {
                int giftId = giftCfg.giftID[i];
                int giftNum = giftCfg.num[i];

                id.Add(giftId);
                nu.Add(giftNum);
            }

            var cgo = UnityEngine.Object.Instantiate(
                spContentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            cgo.transform.SetParent(spContentTable.transform);
            cgo.transform.localScale = Vector3.one;
            cgo.transform.localPosition = Vector3.zero;
            cgo.SetActive(true);

            EXShopLvPackContent content = cgo.GetComponent<EXShopLvPackContent>();
            content.InitPackContents(id, nu, LanguageRead.TextById("ItemDesc_10137"));
        }

        // Repositioned once both rows exist, so the table stacks them.
        spContentTable.Reposition();
    }

    public override void doDestroy()
    {
        base.doDestroy();
    }
}
