/*
 * Shows one festival exchange entry: the reward icon, the items it costs, and whether the player
 * holds enough of them. Clicking the exchange button sends the claim request. Awake must run
 * before anything else, because it caches the root, wires both click handlers and adds the
 * RewardItem used for the reward icon. UpdateFestivalInfo then fills the entry from a sub-task. It
 * stores the ids, the item config and the eligibility flag that OnBtnClick and OnItemClick read
 * later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;
using UnityEngine.UI;

public class FestivalRewardItem : MonoBehaviour
{
	
	protected Transform _Root;  
	
	protected short _subId;
	
	protected short _parentId;
	
	protected GameObject _btnObj;

	protected UIGrid _RewardGrid;
	
	private R2CfgItem _itemInfo;
	
	private RewardItem _rewardItem;
	
	private int _id;
	
	/// <summary>
	/// Count of the reward item shown in the goods detail window. It starts at 1 until
	/// UpdateFestivalInfo copies the configured count.
	/// </summary>
	private int _iNum = 1;
	
	/// <summary>
	/// Set to true by UpdateFestivalInfo when every required item count is met. It decides whether
	/// the exchange button sends a claim or shows an error tip.
	/// </summary>
	private bool isCanReward;
	
	/// <summary>
	/// Runs before UpdateFestivalInfo, which relies on _Root and _rewardItem being set here.
	/// </summary>
	public void Awake()
	{
		_Root = transform;
		_btnObj = _Root.Find("ExchangeBtn").gameObject;
		UIEventListener.Get(_btnObj).onClick = OnBtnClick;
        GameObject itemicon = _Root.Find("FVItemIcon").gameObject;
        _rewardItem = itemicon.AddComponent<RewardItem>();
        UIEventListener.Get(itemicon).onClick = OnItemClick;
	}
	
	public virtual void UpdateFestivalInfo(Int16 parentID, String contentId, List<INFO_ACTIVITY_ITEM> getItemInfo, INFO_ACTIVITY_SUB_TASK subTaskInfo)
	{	
		_parentId = parentID;
		_subId = subTaskInfo.subTaskId;
		U3DUtils.ChangeLabelTex(_Root, "tips", LanguageRead.TextById("coo_1_40"));
		// Only the first reward entry is displayed, so the sub-task must carry at least one
		// reward.
		INFO_ACTIVITY_ITEM rewardItemInfo = subTaskInfo.reward[0];
		_id = rewardItemInfo.itemID;
		_iNum = rewardItemInfo.num;
		_itemInfo = R2ConfigBase<int, R2CfgItem>.dataMap.Get(_id);
		// Chooses the icon atlas. Items with subType 8 always use the festival atlas. Otherwise
		// typeID 1 uses Equips, typeID 0 uses common1, and any other typeID uses Pack.
		if (_itemInfo.subType != 8)
		{
			if (_itemInfo.typeID == 1)
	        {
				U3DUtils.ChangeSpriteAtls(_Root,"FVItemIcon/Icon", AtlasManager.Instance.Equips, _itemInfo.icon);
	        }
			else if (_itemInfo.typeID == 0)
			{
				U3DUtils.ChangeSpriteAtls(_Root,"FVItemIcon/Icon", AtlasManager.Instance.common1, _itemInfo.icon);
			}
	        else
	        {
				U3DUtils.ChangeSpriteAtls(_Root,"FVItemIcon/Icon", AtlasManager.Instance.Pack, _itemInfo.icon);
		    
	        }
		}
		else
		{
			U3DUtils.ChangeSpriteAtls(_Root,"FVItemIcon/Icon", AtlasManager.Instance.FestivalItemIcon, _itemInfo.icon);
		}
		_rewardItem.UpdateInfo(_itemInfo.itemID, rewardItemInfo.num);
		// Owned counts in getItemInfo are paired by index with the required counts in subTaskItem.
		// For example, owning 5 of an item that needs 3 passes. Lists of one to three entries are
		// checked, and every pair must pass. With any other count the flag keeps its previous
		// value.
		if (getItemInfo.Count == 1)
		{
			INFO_ACTIVITY_ITEM info = getItemInfo[0];
	        INFO_ACTIVITY_ITEM item = subTaskInfo.subTaskItem[0];
			if (info.num >= item.num)
			{
				isCanReward = true;
			}
		}
		else if(getItemInfo.Count == 2)
		{
			INFO_ACTIVITY_ITEM info1 = getItemInfo[0];
	        INFO_ACTIVITY_ITEM item1 = subTaskInfo.subTaskItem[0];
			INFO_ACTIVITY_ITEM info2 = getItemInfo[1];
	        INFO_ACTIVITY_ITEM item2 = subTaskInfo.subTaskItem[1];
			if (info1.num >= item1.num && info2.num >= item2.num)
			{
				isCanReward = true;
			}
		}
		else if(getItemInfo.Count == 3)
		{
			INFO_ACTIVITY_ITEM info1 = getItemInfo[0];
	        INFO_ACTIVITY_ITEM item1 = subTaskInfo.subTaskItem[0];
			INFO_ACTIVITY_ITEM info2 = getItemInfo[1];
	        INFO_ACTIVITY_ITEM item2 = subTaskInfo.subTaskItem[1];
			INFO_ACTIVITY_ITEM info3 = getItemInfo[2];
	        INFO_ACTIVITY_ITEM item3 = subTaskInfo.subTaskItem[2];
			if (info1.num >= item1.num && info2.num >= item2.num && info3.num >= item3.num)
			{
				isCanReward = true;
			}
		}
		// The ready marker on the reward icon mirrors the eligibility flag.
		U3DUtils.SetActive(_Root, "FVItemIcon/CanrRecharge", isCanReward);
		// Activates one slot, Item1 to Item3, per required item and fills it with that item's id
		// and count. Slots above the count are not touched here.
		if (subTaskInfo.subTaskItem.Count == 1)
		{
			U3DUtils.SetActive(_Root, "Item1", true);
			GameObject item1 = _Root.Find("Item1").gameObject;
			INFO_ACTIVITY_ITEM info = subTaskInfo.subTaskItem[0];
			RewardItem rewardItem = item1.GetComponent<RewardItem>();
			rewardItem.RewardSource = info;
			rewardItem.UpdateInfo(info.itemID, info.num);
		}
		else if (subTaskInfo.subTaskItem.Count == 2)
		{
			U3DUtils.SetActive(_Root, "Item1", true);
			GameObject item1 = _Root.Find("Item1").gameObject;
			U3DUtils.SetActive(_Root, "Item2", true);
			GameObject item2 = _Root.Find("Item2").gameObject;	
			INFO_ACTIVITY_ITEM info1 = subTaskInfo.subTaskItem[0];
			INFO_ACTIVITY_ITEM info2 = subTaskInfo.subTaskItem[1];
			RewardItem rewardItem1 = item1.GetComponent<RewardItem>();
			rewardItem1.RewardSource = info1;
			rewardItem1.UpdateInfo(info1.itemID, info1.num);
			RewardItem rewardItem2 = item2.GetComponent<RewardItem>();
			rewardItem2.RewardSource = info2;
			rewardItem2.UpdateInfo(info2.itemID, info2.num);
		}
		else if (subTaskInfo.subTaskItem.Count == 3)
		{
			U3DUtils.SetActive(_Root, "Item1", true);
			GameObject item1 = _Root.Find("Item1").gameObject;
			U3DUtils.SetActive(_Root, "Item2", true);
			GameObject item2 = _Root.Find("Item2").gameObject;
			U3DUtils.SetActive(_Root, "Item3", true);
			GameObject item3 = _Root.Find("Item3").gameObject;
			INFO_ACTIVITY_ITEM info1 = subTaskInfo.subTaskItem[0];
			INFO_ACTIVITY_ITEM info2 = subTaskInfo.subTaskItem[1];
			INFO_ACTIVITY_ITEM info3 = subTaskInfo.subTaskItem[2];
			RewardItem rewardItem1 = item1.GetComponent<RewardItem>();
			rewardItem1.RewardSource = info1;
			rewardItem1.UpdateInfo(info1.itemID, info1.num);
			RewardItem rewardItem2 = item2.GetComponent<RewardItem>();
			rewardItem2.RewardSource = info2;
			rewardItem2.UpdateInfo(info2.itemID, info2.num);
			RewardItem rewardItem3 = item3.GetComponent<RewardItem>();
			rewardItem3.RewardSource = info3;
			rewardItem3.UpdateInfo(info3.itemID, info3.num);
		}
	}
	
	public virtual void OnBtnClick(GameObject obj)
	{
		// The claim names both the parent activity and this sub-task. Otherwise a red error tip is
		// shown.
		if (isCanReward)
		{
			Singleton<ActivityLogic>.Instance.SendLimitReward(_parentId, _subId);
		}
		else
		{
			TipsManager.Instance.ShowTips(LanguageRead.TextById("err1208"), R2Color.red);
		}
	}
	public virtual void OnItemClick(GameObject obj)
    {
		// The detail window depends on typeID. 1 opens an equipment preview, 2 opens goods detail
		// with the reward count, and 0 opens an item tip at the mouse position only for ids below
		// 1000. Any other case does nothing.
		if (_itemInfo.typeID == 1)
	    {
			UIManager.Instance.openDialogWindow<EquipDetailWindow>(delegate(EquipDetailWindow c)
			{
				c.showEquipDetailByType(EquipDetailType.equipPreview, 0, null, _id);
			});
	    }
		else if (_itemInfo.typeID == 2)
	    {
			UIManager.Instance.openDialogWindow<GoodsDetailWindow>(delegate(GoodsDetailWindow c)
			{
				c.Init(GoodsStoregePos.ActivityReward, _id, _iNum);
			});
	    }
		else if (_itemInfo.typeID == 0 && _id < 1000)
		{
			UIManager.Instance.openDialogWindow<ItemTipsWindow>(delegate(ItemTipsWindow c)
			{
				c.ShowUI(ItemType.ItemType_goods, _id, Input.mousePosition);
			});	
		}
    }
}
