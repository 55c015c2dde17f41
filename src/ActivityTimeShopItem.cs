/*
 * One row of the time-limited activity shop. showUI takes an index, and the shopIndex setter looks
 * that entry up through ShopData for the current shopSubType. The row then fills its icon, name,
 * purchase count and price, or hides itself when no entry comes back. A buy click is routed by
 * money type: to a recharge order, to a buy request after a diamond check, or straight to a buy
 * request. An icon click opens the detail window for the same index and sub type.
 */
using UnityEngine;

public class ActivityTimeShopItem : MonoBehaviour
{

    /// <summary>
    /// Must be set before showUI, because the shopIndex setter reads it during the lookup;
    /// ActivityTimeShopWindow assigns GOODS before each call.
    /// </summary>
    public ShopSubType shopSubType = ShopSubType.GOODS;
    private int m_shopIndex = -1;

    private LanveTo.INFO_SHOP_ITEM shopInfo { get; set; }
    /// <summary>
    /// Assigning the index also refreshes shopInfo, so the two stay paired; showUI treats a null
    /// shopInfo as an empty slot.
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
    /// Each read searches the child hierarchy again, so these widgets must exist under this
    /// transform with exactly these paths.
    /// </summary>
    private RewardItem itemIcon
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "RewardItem").GetComponent<RewardItem>(); }
    }

    private UILabel nameLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "ItemTitle/Text").GetComponent<UILabel>(); }
    }

    private UILabel buyTimesText
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "BuyTimesText").GetComponent<UILabel>(); }
    }

    private UILabel priceLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Price/Text").GetComponent<UILabel>(); }
    }

    private GameObject buyButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "BUY_Button"); }
    }

    void Awake()
    {
        buyButton.AddComponent<UIEventListener>().onClick = OnClickBuyButton;
        // The reward icon doubles as a button that opens the detail window.
        itemIcon.gameObject.AddComponent<UIEventListener>().onClick = OnClickBuyDetailButton;
    }

    void OnClickBuyButton(GameObject go)
    {
        // CanBuyEXShop is passed true, and any refusal ends the click without sending a request.
        if (! ShopData.CanBuyEXShop(shopInfo, true))
        {
            return;
        }

        ShopLogic.MoneyType moneyType =
            (ShopLogic.MoneyType)shopInfo.moneyType;
        // Real-money entries need a pay configuration whose gift equals the item id; if none
        // matches, the click does nothing.
        if (moneyType == ShopLogic.MoneyType.ID_RMB)
        {
            var shopPayData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgPay>
                .dataList.Find(e => e.gift == shopInfo.itemId);
            if (shopPayData != null)
            {
                //打开SDK支付界面
                Singleton<RechargeLogic>.Instance.SendPayOrderRequest(shopPayData.productID);

                // The analytics call is wrapped so a failure there is only logged and does not
                // escape the handler after the order has been requested.
                try
                {
                    GoogleAnalyticsObject.Instance.OpenStoreEvent(shopPayData.productID.ToString());
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.Message + "\n" + e.StackTrace);
                }
            }
        }
        else if (moneyType == ShopLogic.MoneyType.ID_DIAMOND)
        {
            int moneyCost = shopInfo.money;
            // The local diamond balance is checked first; for example, with 50 diamonds and a
            // price of 80, the tips box opens and no request is sent.
            if (Singleton<GameData>.Instance.playerData.iDiamond >= moneyCost)
            {
                ShopLogic.SendBuyActivityTimeShopItem(ShopData.GetActivityTimeShopItemIndex(shopInfo));
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
            }
        }
        else
        {
            // Any other money type sends the buy request without a local balance check.
            ShopLogic.SendBuyActivityTimeShopItem(ShopData.GetActivityTimeShopItemIndex(shopInfo));
        }
    }

    void OnClickBuyDetailButton(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ActivityTimeShopItemDetailWindow>(
            (c) =>
            {
                c.UpdateWindow(shopIndex, shopSubType);
            });
    }

    public void showUI(int theShopIndex)
    {
        shopIndex = theShopIndex;

        if (shopInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        var itemCfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>
            .dataMap.Get((int)shopInfo.itemId);
        // An entry whose item is missing from the item table leaves the row active but with its
        // previous contents.
        if (itemCfg == null)
        {
            return;
        }

        switch (shopSubType)
        {
            case ShopSubType.GOODS:
                // Only GOODS shows the stack count; BUFF and PACK pass -1 instead.
                itemIcon.UpdateInfo((int)shopInfo.itemId, shopInfo.num, false, false, false);
                break;
            case ShopSubType.BUFF:
                itemIcon.UpdateInfo((int)shopInfo.itemId, -1, false, false, false);
                break;
            case ShopSubType.PACK:
                itemIcon.UpdateInfo((int)shopInfo.itemId, -1, false, false, false);
                break;
        }
        nameLabel.text = LanguageRead.TextById(itemCfg.lanNameID);
        // The localized format receives the bought count and then the limit, for example 1 and 3.
        buyTimesText.text = string.Format(LanguageRead.TextById("limitshop1002"),
            shopInfo.hadBuyTimes, shopInfo.buyTimes);

        priceLabel.text = shopInfo.money.ToString();
    }
}
