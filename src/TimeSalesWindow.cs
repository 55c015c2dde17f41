using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The time-sale offer the server names (RechargeData.mProducId, an R2CfgPay row): its diamonds in
/// the first RewardItem, its gift items in the rest, the price and the discount. Buying sends a pay
/// order; a mask blocks taps while it is open, and the buy button is off once the offer is bought.
/// Closing moves the first-login window sequence on.
/// </summary>
public class TimeSalesWindow : WindowBase
{
    public Transform rewardParent;
    public UILabel priceLabel;
    public UILabel discountLabel;
    public UIButton buyButton;
    public GameObject mask;

    private R2CfgPay payData;

    public override void OnAwake()
    {
        base.OnAwake();
        EventDelegate.Add(buyButton.onClick, OnBuyButtonClick);
        SetMarsk(false);
        DiscountInfo();
        ChangeBtnState(!Singleton<GameData>.Instance.rechageData.mIsCharged);
    }

    /// <summary>Fills the offer from the product the last discount info named.</summary>
    public void DiscountInfo()
    {
        payData = R2ConfigBase<int, R2CfgPay>.dataMap.Get(Singleton<GameData>.Instance.rechageData.mProducId);
        if (payData == null)
            return;
        List<RewardItem> items = new List<RewardItem>(rewardParent.GetComponentsInChildren<RewardItem>(true));
        items[0].gameObject.SetActive(true);
        items[0].UpdateInfo(2, payData.diamond, false, true);
        items[0].UpdateName();
        R2CfgGift gift = R2ConfigBase<int, R2CfgGift>.dataMap.Get(payData.gift);
        int giftCount = gift == null ? 0 : gift.giftID.Count;
        for (int i = 1; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(i <= giftCount);
            if (i <= giftCount)
            {
                items[i].UpdateInfo(gift.giftID[i - 1], gift.num[i - 1], false, true, true);
                items[i].UpdateName();
            }
        }
        priceLabel.text = payData.price.ToString();
        discountLabel.text = LanguageRead.TextById("recharge1008", payData.discount);
    }

    public void ChangeBtnState(bool enable)
    {
        buyButton.isEnabled = enable;
    }

    public void SetMarsk(bool show)
    {
        mask.SetActive(show);
    }

    void OnBuyButtonClick()
    {
        if (payData == null)
            return;
        Singleton<RechargeLogic>.Instance.SendPayOrderRequest(payData.productID);
        try
        {
            GoogleAnalyticsObject.Instance.OpenStoreEvent(payData.productID.ToString());
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<FirstLoginMgr>.Instance.CheckNext();
    }
}
