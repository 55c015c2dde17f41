/*
 * Draws one entry of an extra shop list and handles buying it. UpdateItem sets the index, whose
 * setter loads the entry from ShopData using shopSubType, then fills the icon, name, discount,
 * price and subtype-specific hints. The buy button routes by money type to a real-money pay order,
 * a diamond purchase with a balance check, or a direct buy request. Tapping the icon opens a
 * detail window for the same index and subtype.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using System;
using OBRANOR.Config;

public class EXShopItem : MonoBehaviour {

    private int m_shopIndex = -1;
    public ShopSubType shopSubType;

    /// <summary>
    /// Each of these properties searches its child path again on every access, so renaming a child
    /// in the prefab breaks the matching property when it is used.
    /// </summary>
    private RewardItem itemIcon { get { return U3DUtils.GetObject(this.transform, "RewardItem").GetComponent<RewardItem>(); } }
    private UILabel nameLabel { get { return U3DUtils.GetObject(this.transform, "ItemTitle/Text").GetComponent<UILabel>(); } }
    private GameObject offMark { get { return U3DUtils.GetObject(this.transform, "OffIcon"); } }
    private UILabel offLabel { get { return U3DUtils.GetObject(this.transform, "OffIcon/Label").GetComponent<UILabel>(); } }
    private GameObject heatMark;
    private UILabel priceLabel { get { return U3DUtils.GetObject(this.transform, "Price/Text").GetComponent<UILabel>(); } }
    private UISprite priceIcon { get { return U3DUtils.GetObject(this.transform, "Price/Icon").GetComponent<UISprite>(); } }
    private UILabel buffTimeLabel { get { return U3DUtils.GetObject(this.transform, "TimeHint/Label").GetComponent<UILabel>(); } }
    private UILabel refreshTimeLabel { get { return U3DUtils.GetObject(this.transform, "SoldOutHint/Label").GetComponent<UILabel>(); } }
    private UILabel buyRestrictLabel { get { return U3DUtils.GetObject(this.transform, "RestrictHint/Label").GetComponent<UILabel>(); } }
    private GameObject soldoutMark { get { return U3DUtils.GetObject(this.transform, "SoldOutHint"); } }
    private GameObject buyButton { get { return U3DUtils.GetObject(this.transform, "BUY_Button"); } }

    /// <summary>
    /// Setting the index reloads shopInfo using shopSubType, so the subtype must already hold its
    /// value. A null result means there is no entry at that index.
    /// </summary>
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

    void Awake()
    {
        // Adds a new UIEventListener component to the button and to the icon on Awake, instead of
        // fetching an existing one.
        buyButton.AddComponent<UIEventListener>().onClick = OnClickBuyButton;
        itemIcon.gameObject.AddComponent<UIEventListener>().onClick = OnClickBuyDetailButton;
    }

    private void OnClickBuyButton(GameObject go)
    {
        if (!ShopData.CanBuyEXShop(shopInfo))
        { return; }

        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopInfo.moneyType;
        if (moneyType == ShopLogic.MoneyType.PRICE)
        {
            // Real-money entries are matched to a pay config whose gift equals the item id. With
            // no match, the click sends nothing.
            OBRANOR.Config.R2CfgPay payCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>.dataList.Find(e => { return e.gift == shopInfo.itemId; });
            if (payCfg != null)
            {
                Singleton<RechargeLogic>.Instance.SendPayOrderRequest(payCfg.productID);
                // The order request has already been sent before the analytics call, and an
                // exception there is only logged, so it cannot undo the request.
                try
                {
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
            // Diamond entries compare the balance with money before sending. For example, 80
            // diamonds against a price of 100 shows the diamond prompt instead.
            int resetCost = shopInfo.money;
            if (Singleton<GameData>.Instance.playerData.iDiamond >= resetCost)
            {
                ShopLogic.SendBuyEXShopItem(ShopData.GetEXPShopItemIndex(shopInfo));
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
        }
        else
        {
            // Any other money type is sent without a local balance check.
            ShopLogic.SendBuyEXShopItem(ShopData.GetEXPShopItemIndex(shopInfo));
        }
    }

    private void OnClickBuyDetailButton(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<EXShopItemDetailWindow>((EXShopItemDetailWindow c) =>
        {
            c.UpdateWindow(shopIndex, shopSubType);
        });
    }

    public void UpdateItem(int _shopIndex)
    {
        shopIndex = _shopIndex;
        if (shopInfo == null)
        {
            // A null entry hides the whole row and skips the rest of the drawing.
            this.gameObject.SetActive(false);
            return;
        }

        this.gameObject.SetActive(true);
        OBRANOR.Config.R2CfgItem itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get((int)shopInfo.itemId);

        // Without an item config, the row stays visible but keeps whatever text it showed before.
        if (itemCfg == null)
        { return; }
        switch (shopSubType)
        {
            case ShopSubType.GOODS:
                // Only goods show a count on the icon; buff and pack entries pass -1 instead.
                itemIcon.UpdateInfo(shopInfo.itemId, shopInfo.num, false, false, false);
                soldoutMark.SetActive(false);
                buffTimeLabel.transform.parent.gameObject.SetActive(false);
                // refreshTimeLabel sits under SoldOutHint, so hiding its parent also hides the
                // sold-out mark. In the pack branch, its visibility follows soldoutMark.
                refreshTimeLabel.transform.parent.gameObject.SetActive(false);
                buyRestrictLabel.transform.parent.gameObject.SetActive(false);
                break;
            case ShopSubType.BUFF:
                itemIcon.UpdateInfo(shopInfo.itemId, -1, false, false, false);
                buffTimeLabel.transform.parent.gameObject.SetActive(shopInfo.duration > 0);
                buffTimeLabel.text = LanguageRead.TextById("shoping1009", shopInfo.duration.ToString());
                refreshTimeLabel.transform.parent.gameObject.SetActive(false);
                buyRestrictLabel.transform.parent.gameObject.SetActive(false);
                break;
            case ShopSubType.PACK:
                itemIcon.UpdateInfo(shopInfo.itemId, -1, false, false, false);
                // The entry is sold out when every allowed buy is used and a limit exists. For
                // example, 3 of 3 bought sets the mark, while buyTimes 0 never does.
                soldoutMark.SetActive(shopInfo.hadBuyTimes == shopInfo.buyTimes && shopInfo.buyTimes > 0);
                if (shopInfo.nextBuyDay > 0)
                {
                    refreshTimeLabel.text = LanguageRead.TextById("shoping1010", shopInfo.nextBuyDay.ToString());
                }
                else
                {
                    refreshTimeLabel.text = LanguageRead.TextById("shoping1028");
                }
                // In the pack branch, only item 10116 shows its duration, using text shoping1029
                // instead of the buff text.
                if (shopInfo.itemId == 10116)
                {
                    buffTimeLabel.transform.parent.gameObject.SetActive(shopInfo.duration > 0);
                    buffTimeLabel.text = LanguageRead.TextById("shoping1029", shopInfo.duration.ToString());
                }
                else
                {
                    buffTimeLabel.transform.parent.gameObject.SetActive(false);
                }
                // The restriction hint is first shown while buys remain. It stays only if a
                // new-world config matching both item id and count has a nonzero refresh. For
                // example, refresh 7 with 1 of 3 bought formats shoping1008 with 7, 3, 1, 3.
                buyRestrictLabel.transform.parent.gameObject.SetActive(shopInfo.hadBuyTimes < shopInfo.buyTimes);
                OBRANOR.Config.R2CfgShopNewWorld packCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgShopNewWorld>.dataList.Find(e => { return e.itemId == shopInfo.itemId && e.num == shopInfo.num; });
                if (packCfg != null && packCfg.refresh != 0)
                {
                    buyRestrictLabel.text = LanguageRead.TextById("shoping1008", packCfg.refresh, shopInfo.buyTimes, shopInfo.hadBuyTimes, shopInfo.buyTimes);
                }
                else
                {
                    buyRestrictLabel.transform.parent.gameObject.SetActive(false);
                }
                break;
        }
        nameLabel.text = LanguageRead.TextById(itemCfg.lanNameID);
        // The shown value is 100 - off. For example, off 80 gives 20 and shows the mark, while off
        // 100 gives 0 and hides it, though the label text is still set.
        offMark.SetActive(100 - shopInfo.off > 0);
        offLabel.text = LanguageRead.TextById("shop1016", 100 - shopInfo.off);
        ShopLogic.MoneyType moneyType = (ShopLogic.MoneyType)shopInfo.moneyType;
        priceIcon.spriteName = Singleton<ShopLogic>.Instance.GetSpriteByMoneyType(moneyType);
        // Real-money prices come from the matching pay config. If none matches, the price label
        // keeps its previous text.
        if (moneyType == ShopLogic.MoneyType.PRICE)
        {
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
    }
}
