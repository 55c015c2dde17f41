/*
 * Runs a nine-slot activity shop window. Init stores the activity id and sends shop and activity
 * requests, and the LimitActivityUpdate event then refreshes the points label and countdown
 * through UpdateActievity. OnAwake must run first, because it collects the nine slots and their
 * ShopIconItem components in index order for the other methods. A slot click sends a buy request,
 * and UpdateGetReward plays that slot's Spine effect and reveals its item 0.2 seconds later.
 * UpdateRewardItems redraws prices, refresh cost and luck, and redraws all nine slots only while
 * _curIndex is -1.
 */
using Assets.Scripts.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using Spine;
using AnimationState = Spine.AnimationState;
using UnityEngine;

public class LuckyNineShop : WindowBase
{
	/// <summary>
	/// Activity id from Init. It filters LimitActivityUpdate events and is handed to the rank
	/// window.
	/// </summary>
	private short _curActivityId;

	private Transform _Root;

	/// <summary>
	/// Refresh cost copied from the shop type info each time UpdateRewardItems runs.
	/// </summary>
	private int _updateCost;

	private OPActivityItemData _curActivityInfo;

	/// <summary>
	/// Zero-based slot of the last reward shown, or -1 after a refresh. UpdateReward and EndEffect
	/// read it when they fire, so a second reward before they run points them at the newer slot.
	/// </summary>
	private int _curIndex = -1;

	/// <summary>
	/// Slot objects in index order 0 to 8. The Contains check keeps a repeated OnAwake from adding
	/// duplicates.
	/// </summary>
	private List<GameObject> itemsList = new List<GameObject>();

	private UILabel endTimeLabel;

	/// <summary>
	/// Seconds left in the activity. Each UpdateCountDown tick lowers it by one rather than reading
	/// the server time again.
	/// </summary>
	private int _time;

	/// <summary>
	/// Stays true for 0.5 seconds after each buy request, so clicks in that window send nothing.
	/// </summary>
	private bool isLockingBuy;

	private List<ShopIconItem> shopIconList = new List<ShopIconItem>();

	public void Init(short id)
	{
		// The id is stored before the requests, so the LimitActivityUpdate reply can be matched
		// against it.
		this._curActivityId = id;
		Singleton<ShopLogic>.Instance.SendInitShop(ShopType.ActivityShop);
		Singleton<ActivityLogic>.Instance.SendLimitActivity(this._curActivityId);
	}

	public override void OnAwake()
	{
		base.OnAwake();
		this._Root = base.transform;
		for (int i = 0; i < 9; i++)
		{
			// Each slot is looked up by the name NineShopItem0 to NineShopItem8. A missing child
			// makes .gameObject throw a NullReferenceException.
			GameObject slot = this._Root.Find("Panel/NineShopItem" + i).gameObject;
			UIEventListener.Get(slot).onClick = new UIEventListener.VoidDelegate(this.OnBuyItem);
			if (!this.itemsList.Contains(slot))
			{
				this.itemsList.Add(slot);
			}
			// A slot without the component is skipped, which would leave shopIconList shorter and
			// out of step with the slot indexes.
			ShopIconItem component = slot.transform.Find("ShopIconItem").GetComponent<ShopIconItem>();
			if (component != null && !this.shopIconList.Contains(component))
			{
				this.shopIconList.Add(component);
			}
		}
		this.endTimeLabel = this._Root.Find("endTime").GetComponent<UILabel>();
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, new EventManager.Event.EventDelegate(this.OnLimitActivityUpdate));
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, new EventManager.Event.EventDelegate(this.OnLimitActivityUpdate));
	}

	private void OnLimitActivityUpdate(params object[] par)
	{
		// par[0] must be a boxed short; any other boxed type throws InvalidCastException on the
		// unboxing cast.
		short activityId = (short)par[0];
		if (activityId != this._curActivityId)
		{
			return;
		}
		this.UpdateActievity();
	}

	/// <summary>
	/// Turns all nine effects back on and restarts the looping animation "1" on each, giving every
	/// slot the same starting state before a refresh.
	/// </summary>
	public void ResetEffect()
	{
		for (int i = 0; i < 9; i++)
		{
			GameObject effect = this._Root.Find("Effect/Effect" + i).gameObject;
			U3DUtils.SetActive(effect.transform, true);
			SkeletonAnimation skeleton = effect.GetComponent<SkeletonAnimation>();
			skeleton.AnimationName = "1";
			skeleton.loop = true;
			skeleton.Reset();
		}
	}

	public void OnBuyItem(GameObject obj)
	{
		if (this.isLockingBuy)
		{
			return;
		}
		// Splitting "NineShopItem3" on 'm' gives "NineShopIte" and "3". The digit is the
		// zero-based slot, and the request sends it 1-based, so slot 3 is sent as 4.
		string[] nameParts = obj.name.Split(new char[]
		{
			'm'
		});
		if (nameParts.Length > 1)
		{
			int slotIndex = int.Parse(nameParts[1]);
			Singleton<ShopLogic>.Instance.SendBuyItem(slotIndex + 1, ShopType.ActivityShop);
			// The lock only starts once a request has actually been sent.
			base.StartCoroutine(this.ResetLockingBuy());
		}
	}

	private IEnumerator ResetLockingBuy()
	{
		this.isLockingBuy = true;
		yield return new WaitForSeconds(0.5f);
		this.isLockingBuy = false;
		yield break;
	}

	/// <summary>
	/// index is 1-based, so index 3 drives Effect2 and slot 2. isDouble 1 plays animation "3" and
	/// any other value plays "2", once and without looping.
	/// </summary>
	public void UpdateGetReward(int index, int num, int isDouble)
	{
		GameObject effect = this._Root.Find("Effect/Effect" + (index - 1)).gameObject;
		U3DUtils.SetActive(effect.transform, true);
		SkeletonAnimation skeleton = effect.GetComponent<SkeletonAnimation>();
		if (isDouble == 1)
		{
			skeleton.AnimationName = "3";
		}
		else
		{
			skeleton.AnimationName = "2";
		}
		skeleton.loop = false;
		// A handler is added on every reward; Reset below starts a new state, which drops it.
		skeleton.state.Complete += new AnimationState.CompleteDelegate(this.EndEffect);
		skeleton.Reset();
		this._curIndex = index - 1;
		// Invoke calls the method by its name string, so renaming UpdateReward breaks this delayed
		// reveal without a compile error.
		base.Invoke("UpdateReward", 0.2f);
	}

	private void UpdateReward()
	{
		// Hides the box sprite on the rewarded slot, shows its icon and fills it from the shop
		// item at the same index.
		GameObject slot = this._Root.Find("Panel/NineShopItem" + this._curIndex).gameObject;
		U3DUtils.SetActive(slot.transform, "BoxSprite", false);
		U3DUtils.SetActive(slot.transform, "ShopIconItem", true);
		List<INFO_SHOP_ITEM> itemsByType = Singleton<GameData>.Instance.shopData.GetItemsByType(ShopType.ActivityShop);
		INFO_SHOP_ITEM info_SHOP_ITEM = itemsByType[this._curIndex];
		ShopIconItem shopIconItem = this.shopIconList[this._curIndex];
		shopIconItem.UpdateInfo(info_SHOP_ITEM, (short)info_SHOP_ITEM.num, ShopType.ActivityShop, true);
	}

	private void EndEffect(AnimationState state, int trackIndex, int loopCount)
	{
		// Runs when the one-shot reward animation completes and hides the effect of whichever slot
		// _curIndex names at that moment.
		GameObject effect = this._Root.Find("Effect/Effect" + this._curIndex).gameObject;
		U3DUtils.SetActive(effect.transform, false);
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
		string name = go.name;
		if (name == null)
		{
			return;
		}
		switch (name)
		{
		case "Refresh_Button":
			// Clearing _curIndex first lets the next UpdateRewardItems redraw all nine slots after
			// the refresh.
			this._curIndex = -1;
			this.ResetEffect();
			Singleton<ShopLogic>.Instance.SendRefreshShop(ShopType.ActivityShop);
			break;
		case "Preview_Button":
			Singleton<UIManager>.Instance.openDialogWindow<LuckyNineShopPreview>();
			break;
		case "Rank_Button":
			Singleton<UIManager>.Instance.openDialogWindow<LuckyNineShopRank>(delegate(LuckyNineShopRank c)
			{
				// The rank window receives the activity id through Init, which it uses to look up
				// activity info.
				c.Init(this._curActivityId);
			});
			break;
		}
	}

	public void UpdateActievity()
	{
		this._curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(this._curActivityId);
		if (this._curActivityInfo == null)
		{
			return;
		}
		if (this._curActivityInfo != null)
		{
			U3DUtils.ChangeLabelTex(this._Root, "accPointValue", LanguageRead.TextById("coo_1_115", new object[]
			{
				this._curActivityInfo.curProgress.ToString()
			}));
		}
		// The difference is used as a count of seconds. For example, an end time 3600 units ahead
		// gives 3600 countdown ticks.
		this._time = this._curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
		if (this._time > 0)
		{
			U3DUtils.ChangeLabelTex(this._Root, "ActivityTime", LanguageRead.TextById("coo_1_131", new object[0]));
			// Cancelling first keeps repeated activity updates from stacking several countdowns,
			// each of which would lower _time once per second.
			base.CancelInvoke("UpdateCountDown");
			base.InvokeRepeating("UpdateCountDown", 0.1f, 1f);
		}
		else
		{
			U3DUtils.ChangeLabelTex(this._Root, "ActivityTime", LanguageRead.TextById("coo_1_132", new object[0]));
			this.endTimeLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Each call takes one second off, so _time 61 becomes 60 and is shown formatted. At zero it
	/// clears the label, shows the ended text and stops its own repeat.
	/// </summary>
	public void UpdateCountDown()
	{
		if (this._time > 0)
		{
			this._time--;
			string text = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds((double)this._time), false);
			if (this.endTimeLabel != null)
			{
				this.endTimeLabel.text = text;
			}
		}
		else
		{
			if (this.endTimeLabel != null)
			{
				this.endTimeLabel.text = string.Empty;
			}
			U3DUtils.ChangeLabelTex(this._Root, "ActivityTime", LanguageRead.TextById("coo_1_132", new object[0]));
			base.CancelInvoke("UpdateCountDown");
		}
	}

	public void UpdateRewardItems()
	{
		List<INFO_SHOP_ITEM> itemsByType = Singleton<GameData>.Instance.shopData.GetItemsByType(ShopType.ActivityShop);
		// The draw price comes from the first shop item's money; a price of 0 or less switches the
		// UI to the free display.
		INFO_SHOP_ITEM info_SHOP_ITEM = itemsByType[0];
		int price = info_SHOP_ITEM.money;
		if (price > 0)
		{
			U3DUtils.SetActive(this._Root, "Gem1", true);
			U3DUtils.SetActive(this._Root, "curPrice", true);
			U3DUtils.SetActive(this._Root, "Free1", false);
			U3DUtils.SetActive(this._Root, "curPriceValue", true);
			U3DUtils.ChangeLabelTex(this._Root, "curPriceValue", price.ToString());
		}
		else
		{
			U3DUtils.SetActive(this._Root, "Free1", true);
			U3DUtils.SetActive(this._Root, "Gem1", false);
			U3DUtils.SetActive(this._Root, "curPriceValue", false);
			U3DUtils.SetActive(this._Root, "curPrice", false);
		}
		ShopTypeInfo shopInfoByType = Singleton<GameData>.Instance.shopData.GetShopInfoByType(ShopType.ActivityShop);
		this._updateCost = shopInfoByType.cost;
		// A cost of 0 or less shows Free2 with argument 1 in place of the gem cost.
		if (shopInfoByType.cost > 0)
		{
			U3DUtils.ChangeLabelTex(this._Root, "nextCost", LanguageRead.TextById("coo_1_119", new object[0]));
			U3DUtils.SetActive(this._Root, "Gem2", true);
			U3DUtils.SetActive(this._Root, "nextCost", true);
			U3DUtils.SetActive(this._Root, "Free2", false);
			U3DUtils.SetActive(this._Root, "nextCostValue", true);
			U3DUtils.ChangeLabelTex(this._Root, "nextCostValue", shopInfoByType.cost.ToString());
		}
		else
		{
			U3DUtils.SetActive(this._Root, "Free2", true);
			U3DUtils.ChangeLabelTex(this._Root, "Free2", LanguageRead.TextById("coo_1_122", new object[]
			{
				1
			}));
			U3DUtils.SetActive(this._Root, "Gem2", false);
			U3DUtils.SetActive(this._Root, "nextCostValue", false);
			U3DUtils.SetActive(this._Root, "nextCost", false);
		}
		// A luck value of exactly 100 shows the separate "100%" object. Any other value goes into
		// the label, so 35 shows "35%".
		if (shopInfoByType.luck == 100)
		{
			U3DUtils.SetActive(this._Root, "LuckyValue", false);
			U3DUtils.SetActive(this._Root, "100%", true);
		}
		else
		{
			U3DUtils.SetActive(this._Root, "100%", false);
			U3DUtils.SetActive(this._Root, "LuckyValue", true);
			U3DUtils.ChangeLabelTex(this._Root, "LuckyValue", shopInfoByType.luck.ToString() + "%");
		}
		// After a reward, only the price, cost and luck parts update, so the slot revealed by
		// UpdateReward is not covered again until the next refresh.
		if (this._curIndex != -1)
		{
			return;
		}
		List<INFO_SHOP_ITEM> itemsByType2 = Singleton<GameData>.Instance.shopData.GetItemsByType(ShopType.ActivityShop);
		// Needs at least nine shop items and nine entries in each slot list; fewer throws
		// ArgumentOutOfRangeException.
		for (short i = 0; i < 9; i += 1)
		{
			INFO_SHOP_ITEM info_SHOP_ITEM2 = itemsByType2[i];
			GameObject slot = this.itemsList[i];
			// buyTimes 0 shows the item open with its effect hidden. Any other count shows the box
			// with the looping animation "1" running.
			if (info_SHOP_ITEM2.buyTimes == 0)
			{
				U3DUtils.SetActive(slot.transform, "BoxSprite", false);
				U3DUtils.SetActive(slot.transform, "ShopIconItem", true);
				GameObject effect = this._Root.Find("Effect/Effect" + i).gameObject;
				U3DUtils.SetActive(effect.transform, false);
			}
			else
			{
				U3DUtils.SetActive(slot.transform, "BoxSprite", true);
				U3DUtils.SetActive(slot.transform, "ShopIconItem", false);
				GameObject effect = this._Root.Find("Effect/Effect" + i).gameObject;
				U3DUtils.SetActive(effect.transform, true);
				MeshRenderer meshRenderer = effect.GetComponent<MeshRenderer>();
				GameObject effectRoot = this._Root.Find("Effect").gameObject;
				UIPanel effectPanel = effectRoot.GetComponent<UIPanel>();
				// The Spine mesh takes the Effect panel's sorting order, so it draws at that
				// panel's depth.
				meshRenderer.sortingOrder = effectPanel.sortingOrder;
				SkeletonAnimation skeleton = effect.GetComponent<SkeletonAnimation>();
				skeleton.AnimationName = "1";
				skeleton.loop = true;
				skeleton.Reset();
			}
			ShopIconItem shopIconItem = this.shopIconList[i];
			shopIconItem.UpdateInfo(info_SHOP_ITEM2, (short)info_SHOP_ITEM2.num, ShopType.ActivityShop, true);
		}
	}
}
