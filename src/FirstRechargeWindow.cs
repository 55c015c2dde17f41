/*
 * Shows the first-recharge reward window. On enable it fills numbered reward slots from the
 * recharge data's equipment and item lists. Its reward button either opens the recharge window or
 * claims the gift, depending on the first-charge state. ChangeBtnState reads the same shared state
 * to switch the button's glow effect and, once the reward is taken, to relabel and grey out the
 * button. Unity runs Awake before OnEnable, so the Rewards transform is cached before UpdateItems
 * runs, and UpdateItems needs it.
 */
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using System;
using System.Collections.Generic;
using UnityEngine;
public class FirstRechargeWindow : WindowBase {

	protected Transform _Root;
	private Transform _RewardsTrs;
    private GameObject _btnText;
	void Awake()
	{
		_Root=this.transform;
		_RewardsTrs = _Root.Find("Rewards");
	}
	
	void OnEnable()
	{
		UpdateItems();
	}
    public void Start()
    {
        // The glow effect is hidden at start unless a reward is waiting to be claimed;
        // ChangeBtnState can turn it on again later.
        if (Singleton<GameData>.Instance.rechageData.mFirstChargeState != FirstRechargeState.HasReward)
        {
            U3DUtils.SetActive(transform, "BtnEffect/effect", false);
        }
    }
	void OnDisable()
	{
	}
	public override void doDestroy()
	{
		base.doDestroy();
	}

    /// <summary>
    /// Gift sent, with a count of 1, when the reward is claimed in the HasReward state.
    /// </summary>
    short giftID = 10092;
	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase (go);
		switch(go.name)
		{
            case "Reward":
                {
                    // The two states are checked separately, so in any other state, such as
                    // Rewarded, the click does nothing here.
                    if (Singleton<GameData>.Instance.rechageData.mFirstChargeState == FirstRechargeState.NotCharge)
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<RechargeWindow>();
                    }
                    if (Singleton<GameData>.Instance.rechageData.mFirstChargeState == FirstRechargeState.HasReward)
                    {
                        Singleton<PackLogic>.Instance.SendUseGift(giftID,1);
                    }
                    break;
                }

		}
	}
	public void ChangeBtnState()
	{
        if (Singleton<GameData>.Instance.rechageData.mFirstChargeState == FirstRechargeState.HasReward)
        {
            U3DUtils.SetActive(transform, "BtnEffect/effect", true);
            // Reset is called after the effect object is activated, so the skeleton animation is
            // reinitialized each time it becomes visible.
            SkeletonAnimation animation = _Root.Find("BtnEffect/effect").GetComponent<SkeletonAnimation>();
            animation.Reset();
        }
        else
        {
            U3DUtils.SetActive(transform, "BtnEffect/effect", false);
        }
        if (Singleton<GameData>.Instance.rechageData.mFirstChargeState == FirstRechargeState.Rewarded)
        {
            U3DUtils.ChangeLabelTex(this._Root, "RewardBtn/Label", LanguageRead.TextById("coo_1_58"));
            Transform rewardBtn = _Root.Find("RewardBtn/Reward");
            UISprite spr = rewardBtn.GetComponent<UISprite>();
            // A black tint plus a disabled UIButton shows the reward as already taken and stops
            // further clicks on it.
            spr.color = new Color(0.0f, 0.0f,0.0f);
            UIButton btn = rewardBtn.GetComponent<UIButton>();
            btn.enabled = false;

        }
	}

    public void UpdateItems() 
	{
		List<LanveTo.INFO_EQUIP> equipRewards = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardEquipList;
		List<LanveTo.INFO_ITEM> itemRewards = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardItemList;
        if (_RewardsTrs != null)
        {
            // Equipment fills the slots from RewardItem0 upward. Equipment is passed with -1 and a
            // true flag, while items below pass their stack count.
            for (int i = 0; i < equipRewards.Count; i++)
            {
                string rewardItemPath = "RewardItem" + i;
                GameObject rewardItemGo = _RewardsTrs.Find(rewardItemPath).gameObject;
                LanveTo.INFO_EQUIP rewardEquip = equipRewards[i];
                if (rewardItemGo != null)
                {
                    RewardItem rewardItem = rewardItemGo.GetComponent<RewardItem>();
                    if (rewardItem != null)
                    {
                        rewardItem.UpdateInfo(rewardEquip.itemId, -1,true);
                    }
                }
            }
            // Item numbering continues after the equipment. For example, 2 equipment and 3 items
            // put the items in RewardItem2 to RewardItem4, reading itemRewards[0] to
            // itemRewards[2].
            for (int i = equipRewards.Count; i < (equipRewards.Count + itemRewards.Count); i++)
            {
                string rewardItemPath = "RewardItem" + i;
                GameObject rewardItemGo = _RewardsTrs.Find(rewardItemPath).gameObject;
                LanveTo.INFO_ITEM rewardItem = itemRewards[i - equipRewards.Count];
                if (rewardItemGo != null)
                {
                    RewardItem item = rewardItemGo.GetComponent<RewardItem>(); ;
                    if (item != null)
                    {
                        item.UpdateInfo(rewardItem.itemId, rewardItem.stack);
                    }
                }
            }
        }
	}
}
