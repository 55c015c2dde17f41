/*
 * Drives one reward-tier row. UpdateInfo sets the rank text and the optional gold sprite, then
 * fills the Reward grid with copies of the given prefab: one per reward item, plus one for a
 * mercenary when the sub task has one.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class RankRewardItem : MonoBehaviour
{
	protected Transform _Root;

	protected short _subId;

	protected short _parentId;

	protected UIGrid _RewardGrid;

	protected Transform _BG;

	protected List<int> itemIdList = new List<int>();

	private void Awake()
	{
		this._Root = base.transform;
		this._RewardGrid = this._Root.Find("Reward").GetComponent<UIGrid>();
	}

	/// <summary>
	/// Each reward becomes a copy of obj under the Reward grid. Its item id is appended to
	/// itemIdList, which grows with every call, and the grid is laid out once after the loop.
	/// </summary>
	public void CreateRewardItems(GameObject obj, List<INFO_ACTIVITY_ITEM> reawardList)
	{
		if (this._RewardGrid == null)
		{
			return;
		}
		for (int i = 0; i < reawardList.Count; i++)
		{
			INFO_ACTIVITY_ITEM iNFO_ACTIVITY_ITEM = reawardList[i];
			GameObject item = UnityEngine.Object.Instantiate<GameObject>(obj);
			item.transform.parent = this._RewardGrid.transform;
			item.transform.localScale = Vector3.one;
			item.name = "RewardItem" + i.ToString();
			item.SetActive(true);
			RewardItem component = item.GetComponent<RewardItem>();
			this.itemIdList.Add((int)iNFO_ACTIVITY_ITEM.itemID);
			component.RewardSource = iNFO_ACTIVITY_ITEM;
			component.UpdateInfo(iNFO_ACTIVITY_ITEM.itemID, iNFO_ACTIVITY_ITEM.num, false, true, false);
		}
		this._RewardGrid.Reposition();
	}

	public void CreateRewardMercenary(GameObject obj, int id)
	{
		if (this._RewardGrid == null)
		{
			return;
		}
		GameObject item = UnityEngine.Object.Instantiate<GameObject>(obj);
		item.transform.parent = this._RewardGrid.transform;
		item.transform.localScale = Vector3.one;
		item.name = "RewardMercenary" + id.ToString();
		item.SetActive(true);
		RewardItem component = item.GetComponent<RewardItem>();
		// A mercenary reward is always shown with count 1.
		component.UpdateMercenaryInfo(id, 1);
	}

	public virtual void UpdateInfo(string rank, INFO_ACTIVITY_SUB_TASK subTaskInfo, GameObject obj, bool gold = false)
	{
		// Repeats the Awake lookups, so the root and grid are set whenever this method runs.
		this._Root = base.transform;
		this._RewardGrid = this._Root.Find("Reward").GetComponent<UIGrid>();
		this._subId = subTaskInfo.subTaskId;
		U3DUtils.ChangeLabelTex(this._Root, "RankValue", rank);
		// The top tier shows the sprite in place of the rank text.
		if (gold)
		{
			U3DUtils.SetActive(this._Root, "Sprite", true);
			U3DUtils.SetActive(this._Root, "RankValue", false);
		}
		if (subTaskInfo.reward != null)
		{
			this.CreateRewardItems(obj, subTaskInfo.reward);
		}
		if (subTaskInfo.mercenary > 0)
		{
			this.CreateRewardMercenary(obj, (int)subTaskInfo.mercenary);
		}
	}
}
