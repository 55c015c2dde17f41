/*
 * Fills the preview's reward slots once, in Awake, from the R2CfgAtyShop config, with no later
 * refresh.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using UnityEngine;

public class LuckyNineShopPreview : WindowBase
{
	private Transform _Root;

	private List<GameObject> listObj = new List<GameObject>();

	private List<RewardItem> rewardList = new List<RewardItem>();

	private void Awake()
	{
		this._Root = base.transform;
		for (int i = 0; i < R2ConfigBase<int, R2CfgAtyShop>.dataMap.Count; i++)
		{
			// Config keys are read as 1 to Count, and key i+1 fills child RewardItem i. Nine
			// entries therefore need RewardItem0 to RewardItem8.
			R2CfgAtyShop r2CfgAtyShop = R2ConfigBase<int, R2CfgAtyShop>.dataMap.Get(i + 1);
			GameObject slot = this._Root.Find("RewardItem" + i).gameObject;
			this.listObj.Add(slot);
			RewardItem component = slot.GetComponent<RewardItem>();
			this.rewardList.Add(component);
			component.UpdateInfo(r2CfgAtyShop.itemId, r2CfgAtyShop.num, false, true, false);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public override void doDestroy()
	{
		base.doDestroy();
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
	}
}
