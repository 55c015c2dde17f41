/*
 * Shows the first Common-shop entry as a gold purchase and handles buying it. Awake requests the
 * Common shop from ShopLogic, and OnEnable redraws the window from GameData's shop data.
 * UpdateInfo stores the price in _cost, which the Buy confirmation reads later. ShowBurstFx plays
 * a Spine burst effect picked by a multiplier and hides it when the animation ends.
 */
using Assets.Scripts.Common;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;

public class BuyGoldWindow : WindowBase
{
    public GameObject Goods1GO;
    public GameObject Goods2GO;
    public GameObject burstFx;
    public SkeletonAnimation goldburstFx;
    public SkeletonAnimation goldburstFx2;

    Transform _Root;
	/// <summary>
	/// Price of the current entry, written by UpdateInfo. The confirmation callback reads it when
	/// the player answers, so it holds the value from the last refresh.
	/// </summary>
	int _cost;

	void Awake()
	{
        // Requests the Common shop list on each Awake. UpdateInfo draws only once shopData holds
        // at least one Common item; until then it returns without touching the labels.
        Singleton<ShopLogic>.Instance.SendInitShop(ShopType.Common);
		_Root = transform;

        UIEventListener.Get(Goods1GO).onClick = Goods1GOClick;
        UIEventListener.Get(Goods2GO).onClick = Goods2GOClick;
    }

	void OnEnable ()
	{
		UpdateInfo();
	}

	void OnDisable ()
	{	
	}
	
	public override void doDestroy ()
	{
		base.doDestroy();
	}
	
	public void UpdateInfo()
	{
		List<LanveTo.INFO_SHOP_ITEM> shopInfos = Singleton<GameData>.Instance.shopData.GetItemsByType(ShopType.Common);
        if (shopInfos.Count <= 0)
            return;

		// Only the first Common item is used, and any further entries in the list are ignored.
		LanveTo.INFO_SHOP_ITEM shopItem = shopInfos[0];
		_Root.ChangeLabelTex("GetGold", LanguageRead.TextById("shop1011"));
		_Root.ChangeLabelTex("GetGem", LanguageRead.TextById("shop1012"));
		_Root.ChangeLabelTex("GoldValue", shopItem.num.ToString());
		_Root.ChangeLabelTex("GemValue", shopItem.money.ToString());
        if (shopItem.money == 0)
        {
            // For a free entry (money 0), the value passed to shop1013 works out to buyTimes -
            // 100. For example, buyTimes 101 gives 2 - (102 - 101) = 1.
            _Root.ChangeLabelTex("Tips", LanguageRead.TextById("shop1013", 2 - (102 - shopItem.buyTimes)));
        }
        else
        {
            _Root.ChangeLabelTex("Tips", LanguageRead.TextById("shop1006", shopItem.buyTimes));
        }

        // This check runs after the branch above, so when no buys remain the shop1006 tip replaces
        // the shop1013 text, even for a free entry.
        if (shopItem.buyTimes <= 0)
        {
            _Root.ChangeLabelTex("Tips", LanguageRead.TextById("shop1006", shopItem.buyTimes));
        }

        _cost = shopItem.money;
	}
	
	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase (go);

		switch (go.name)
		{
		case "Buy":
            {
                List<LanveTo.INFO_SHOP_ITEM> shopInfos = Singleton<GameData>.Instance.shopData.GetItemsByType(ShopType.Common);
                if (shopInfos.Count <= 0)
                    return;

                LanveTo.INFO_SHOP_ITEM shopItem = shopInfos[0];
                // Re-reads the shop data instead of relying on the labels, and stops with the
                // err2803 tip when buyTimes is zero or below.
                if (shopItem.buyTimes <= 0)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err2803"), R2Color.red);
                    return;
                }

                // A priced purchase goes through a confirmation box showing the price. A free one
                // is sent at once with no diamond check.
                if(_cost>0)
                {
                    string title = LanguageRead.TextById("shop1014");
                    string text = LanguageRead.TextById("shop1015");
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox(title, text, (bool ok) =>
                    {
                        if (ok)
                        {
                            // The balance is checked only after the player confirms, against _cost
                            // as it stands at that moment. If diamonds are short, both the diamond
                            // prompt and the err1004 tip appear and nothing is sent.
                            if (Singleton<GameData>.Instance.playerData.iDiamond < _cost)
                            {
                                Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                                TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
                                return;
                            }          

                            Singleton<ShopLogic>.Instance.SendBuyItem(1,(ShopType)ShopType.Common);
                        }

                    }, "gold_2", "x" +_cost);
                }
                else
                {
                    Singleton<ShopLogic>.Instance.SendBuyItem(1, (ShopType)ShopType.Common);
                }            
			}
			break;
		case "Close":
			Singleton<UIManager>.Instance.removeWindow(this);
			break;
		}
	}

    public void ShowBurstFx(byte burstNum)
    {
        burstFx.SetActive(true);
        goldburstFx.gameObject.SetActive(true);
        goldburstFx.Reset();
        string state = "1";
        switch (burstNum)
        {
            case 2:
                state = "1";
                break;
            case 5:
                state = "2";
                break;
            case 10:
                state = "3";
                break;
            default:
                state = "1";
                break;
        }
        // burstNum values 2, 5 and 10 select animations "1", "2" and "3". Any other value falls
        // back to "1"; for example, 7 plays "1".
        goldburstFx2.AnimationName = state;
        goldburstFx2.Reset();
        // HideBurstFx removes itself from End on its first call, so each ShowBurstFx hides burstFx
        // once. goldburstFx's own object stays active.
        goldburstFx.state.End += HideBurstFx;
    }

    void HideBurstFx(Spine.AnimationState state, int trackIndex)
    {
        burstFx.SetActive(false);
        goldburstFx.state.End -= HideBurstFx;
    }

    void Goods1GOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            // Both icons open the same tip dialog at the cursor position. They differ only in the
            // goods id they pass: 1 here, 2 for Goods2GO.
            c.ShowUI(ItemType.ItemType_goods, 1, Input.mousePosition);
        });
    }
    void Goods2GOClick(GameObject go)
    {
        Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 2, Input.mousePosition);
        });
    }
}
