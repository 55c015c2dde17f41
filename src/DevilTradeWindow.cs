/*
 * Shows a timed offer for the product held in DevilTradeData. On open it wires the buy button,
 * collects the RewardItem children under rewardParent and fills them from the pay and gift config
 * tables. The first RewardItem shows the diamond amount, and each later slot shows one gift entry,
 * so there must be more children than gift entries. A coroutine refreshes the countdown every
 * second until the close time passes, then destroys the window; doDestroy stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class DevilTradeWindow : WindowBase
{
    public Transform rewardParent;

    public UILabel priceLabel;
    public UILabel discountLabel;
    public UILabel countdownLabel;
    public UILabel offLabel;
    public UIButton buyButton;

    private int closeTime;
    private List<RewardItem> packitems = new List<RewardItem>();

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();

        EventDelegate.Add(buyButton.onClick, OnBuyButtonClick);
        RewardItem[] components = rewardParent.GetComponentsInChildren<RewardItem>();
        packitems = new List<RewardItem>(components);
        UpdateWindow();
    }

    void OnBuyButtonClick()
    {
        // The order request is sent first. The analytics call is wrapped so that any exception it
        // throws is only logged and does not affect the purchase.
        Singleton<RechargeLogic>.Instance.SendPayOrderRequest(DevilTradeData.Data.tradeData.productId);

        try
        {
            GoogleAnalyticsObject.Instance.OpenStoreEvent(DevilTradeData.Data.tradeData.productId.ToString());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    void UpdateWindow()
    {
        R2CfgPay data = R2CfgPay.dataMap[(int)DevilTradeData.Data.tradeData.productId];
        if (data == null) {return;}
        packitems[0].UpdateInfo(2, data.diamond, false, true);
        packitems[0].UpdateName();

        R2CfgGift giftData = R2CfgGift.dataMap[data.gift];
        if (giftData == null) { return; }
        for (int i = 0; i < giftData.giftID.Count; i++)
        {
            int itemID = giftData.giftID[i];
            int num = giftData.num[i];
            // Gift entry i goes to slot i + 1 because slot 0 holds the diamonds. The giftID and
            // num lists are read in parallel by index.
            packitems[i + 1].UpdateInfo(itemID, num, false, true, true);
            packitems[i + 1].UpdateName();
        }

        discountLabel.text = data.price.ToString();
        // Arithmetic on the price, truncated to an int. A price of 4.99 gives (9.99 − 4.99) / 9.99
        // × 100 ≈ 50.05, which becomes 50 and is shown as "50".
        int off = (int) ((9.99f - data.price) / 9.99f * 100);
        offLabel.text = LanguageRead.TextById("shop1016", off.ToString("d2"));
        // The close time is fixed at 7200 past the server time at the moment the window updates,
        // so each opening restarts the countdown.
        closeTime = Singleton<TimeManager>.Instance.GetServerTime_UTC() + 7200;
        StartCoroutine(CountDownTrade());
    }

    IEnumerator CountDownTrade()
    {
        while (true)
        {
            TimeSpan leftTime = Singleton<TimeManager>.Instance.StampToDateTime(closeTime) - Singleton<TimeManager>.Instance.GetServerTime();
            // Hours are truncated to an int, while minutes and seconds are zero-padded. A
            // remaining time of 1 h 5 m 3 s displays as "1:05:03".
            string timeString = (int)leftTime.TotalHours + ":" + leftTime.Minutes.ToString("d2") + ":" + leftTime.Seconds.ToString("d2");
            countdownLabel.text = LanguageRead.TextById("demondeal1003", timeString);
            // The label is written before this check, so the final tick is shown just before the
            // window destroys itself.
            if (leftTime.TotalSeconds <= 0)
            {
                destoryWindow();
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public override void doDestroy()
    {
        base.doDestroy();
        StopAllCoroutines();
    }
}
