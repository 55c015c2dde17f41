/*
 * Runs the stone shop window: six StoneShopItem rows, a refresh button with a free or paid
 * refresh, and countdown labels updated each second. On open it binds the button, creates the
 * rows, fills them from shopData.StoneShopInfo and starts the countdown coroutine. doDestroy
 * unbinds the button and stops all coroutines. A refresh plays an effect and sends the request
 * partway through it, and the countdown closes the window once the shop's end time has passed.
 */
using Assets.Scripts.Common;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System;
using Spine.Unity;
using Spine;


public class StoneShopWindow : WindowBase
{

    public UILabel ActivityCDLabel;
    public UILabel RefreshCDLabel;
    public UIButton refreshButton;

    public GameObject shopItemPrefab;
    public UIGrid itemGrid;
    //刷新价格图片和label控件
    public GameObject refreshPrice;
    public UILabel rePriceLabel;
    //刷新特效
    public SkeletonAnimation refreshEffect;

    private List<StoneShopItem> shopItems = new List<StoneShopItem>();

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();

        EventDelegate.Add(refreshButton.onClick, OnRefreshButtonClick);

        CreateShopItems();
        UpdateWindow();
        StartCoroutine(UpdateCDLabels());
    }
    
    public override void doDestroy()
    {
        base.doDestroy();
        EventDelegate.Remove(refreshButton.onClick, OnRefreshButtonClick);
        StopAllCoroutines();
    }


    private void OnRefreshButtonClick()
    {
        // Time left until stonerefreshtime, used in the confirmation text.
        System.TimeSpan rfcdTime = Singleton<TimeManager>.Instance.StampToDateTime(Singleton<GameData>.Instance.shopData.stonerefreshtime) - Singleton<TimeManager>.Instance.GetServerTime();

        int reprice = Singleton<GameData>.Instance.shopData.StoneShopInfo.money;
        // A refreshTimes of 1 refreshes at once, with no confirmation and no diamond check.
        // Otherwise the player must confirm, and the diamond balance is then checked against the
        // refresh price.
        if (Singleton<GameData>.Instance.shopData.StoneShopInfo.refreshTimes == 1)
        {
            StartCoroutine(DelayRefresh());
            return;
        }
        // Minutes and seconds in the message are padded with "d2", so 1 h 5 min 7 s reads 1, 05,
        // 07.
        Singleton<MsgBoxMgr>.Instance.ShowIconBox(
            (ok) =>
            {
                if (ok)
                {
                    if (Singleton<GameData>.Instance.playerData.iDiamond < reprice)
                    {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.R2White);
                        return;
                    }
                    StartCoroutine(DelayRefresh());
                }
            },
            new ConfirmBoxMessage()
            {
                Title = LanguageRead.TextById("Basic_301"),
                Content = LanguageRead.TextById("shop1008") + "(" + LanguageRead.TextById("stoneshop1007", rfcdTime.Hours, rfcdTime.Minutes.ToString("d2"), rfcdTime.Seconds.ToString("d2")) + ")",
                iconName = "Diamond_s",
                iconTips = "x" + reprice.ToString(),
                bShowSelect = true,
                selectboxPos = -70,
                Type = ConfirmBoxType.OK_Cancel,
            },
            ConfirmBoxID.StoneShop
        );

    }
    private IEnumerator DelayRefresh()
    {
        // Resets and shows the effect, sends the refresh 0.3 s in, and hides the effect 0.4 s
        // later, 0.7 s after the tap.
        refreshEffect.gameObject.SetActive(true);
        refreshEffect.Reset();
        yield return new WaitForSeconds(0.3f);
        Singleton<ShopLogic>.Instance.SendRefreshShop(ShopType.StoneShop);
        yield return new WaitForSeconds(0.4f);
        refreshEffect.gameObject.SetActive(false);
    }

    private void CreateShopItems()
    {
        // Exactly six rows; the prefab must carry a StoneShopItem, because the list stores
        // whatever GetComponent returns.
        for (int i = 0; i < 6; ++i)
        {
            GameObject shopItemObj = GameObject.Instantiate(shopItemPrefab) as GameObject;
            shopItemObj.transform.SetParent(itemGrid.transform);
            shopItemObj.transform.localScale = Vector3.one;
            shopItemObj.name = "ShopItem" + i;

            StoneShopItem item = shopItemObj.GetComponent<StoneShopItem>();
            shopItems.Add(item);

            shopItemObj.SetActive(true);
        }
        itemGrid.Reposition();
    }

    public void UpdateWindow()
    {
        LanveTo.W2C_SHOP_REFRESH RefreshShopInfo = Singleton<GameData>.Instance.shopData.StoneShopInfo;
        // Reads items 0 to 5, so StoneShopInfo.items must hold at least six entries; each row gets
        // its position as its index.
        for (int i = 0; i < 6; ++i)
        {
            INFO_SHOP_ITEM iteminfo = RefreshShopInfo.items[i];

            R2CfgComposeMer Scheme = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(e => e.itemID == iteminfo.itemId);
        
            shopItems[i].UpdateInfo(iteminfo, (short)i);
        }
        int reprice = RefreshShopInfo.money;
        rePriceLabel.text = reprice.ToString();
        // A free refresh replaces the countdown with the stoneshop1010 text and hides the price.
        // Otherwise the coroutine sets these labels on its next pass.
        if (RefreshShopInfo.refreshTimes == 1)
        {
            RefreshCDLabel.text = LanguageRead.TextById("stoneshop1010", 1);
            if (refreshPrice.activeInHierarchy)
            {
                refreshPrice.SetActive(false);
            }
        }
    }

    private IEnumerator UpdateCDLabels()
    {
        while (true)
        {
            // Both countdowns are measured against server time: acdTime runs to the shop's end and
            // fcdTime to the next free refresh.
            System.TimeSpan acdTime = Singleton<TimeManager>.Instance.StampToDateTime(Singleton<GameData>.Instance.shopData.stonecdtime) - Singleton<TimeManager>.Instance.GetServerTime();
            System.TimeSpan fcdTime = Singleton<TimeManager>.Instance.StampToDateTime(Singleton<GameData>.Instance.shopData.stonefreetime) - Singleton<TimeManager>.Instance.GetServerTime();
            ActivityCDLabel.gameObject.SetActive(false);
            // At or past zero, the free-refresh text shows and the price hides; before that, the
            // countdown shows with the price. The activeInHierarchy checks skip SetActive when the
            // state already matches.
            if (fcdTime.TotalSeconds <= 0)
            {
                RefreshCDLabel.text = LanguageRead.TextById("stoneshop1010", 1);
                if (refreshPrice.activeInHierarchy)
                {
                    refreshPrice.SetActive(false);
                }
            }
            else
            {
                RefreshCDLabel.text = LanguageRead.TextById("stoneshop1009", fcdTime.Hours, fcdTime.Minutes.ToString("d2"), fcdTime.Seconds.ToString("d2"));
                if (!refreshPrice.activeInHierarchy)
                {                      
                    refreshPrice.SetActive(true);
                }
            }
            // Once the shop's end time passes, the window destroys itself and the loop stops;
            // otherwise it waits one second and repeats.
            if (acdTime.TotalSeconds <= 0)
            {
                destoryWindow();
                break;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
