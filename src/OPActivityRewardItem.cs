/*
 * Fills one reward row for an activity sub-task. Awake, or UpdatePersitentInfo, which repeats its
 * button and grid lookups, finds the claim button, the reward grid and the background under the
 * row. UpdateInfo or UpdatePersitentInfo then store the parent and sub-task ids and clone a
 * template into the grid for each reward item and for a mercenary id. The item ids gathered while
 * filling are checked for pack space when the button is clicked, and only then is a claim sent
 * with the stored ids.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using System.Collections.Generic;

public class OPActivityRewardItem : MonoBehaviour
{
    protected Transform _Root;
    /// <summary>
    /// Set by UpdateInfo or UpdatePersitentInfo and sent by OnBtnClick with the claim request.
    /// </summary>
    protected short _subId;
    protected short _parentId;
    protected GameObject _btnObj;
    protected UIGrid _RewardGrid;
    protected Transform _BG;

    /// <summary>
    /// Holds every item id added to the grid, in order, with duplicates kept. Only Awake empties
    /// it, so filling the same row again appends to it.
    /// </summary>
    protected List<int> itemIdList=new List<int>();

    public void Awake()
    {
        _Root = base.transform;
        itemIdList.Clear();
        #region 领取按钮
        if (_Root.Find("RewardBtn") != null)
        {
            _btnObj = _Root.Find("RewardBtn").gameObject;
            // Assigning onClick replaces any handler already set. With no RewardBtn child, no
            // click handler is attached.
            UIEventListener.Get(_btnObj).onClick = OnBtnClick;
        }
        #endregion

        #region 奖励
        var reward = _Root.Find("Reward");
        if (reward != null)
        {
            GameObject rewardItem = reward.gameObject;
            if (rewardItem != null)
            {
                // Stays null when there is no Reward child or it has no UIGrid. Both create
                // methods then return without adding anything.
                _RewardGrid = rewardItem.GetComponent<UIGrid>();
            }
        }

        #endregion

        if (_Root.GetComponent<UISprite>() != null)
        {
            // Holds the row's own transform when the row carries a UISprite. UpdateInfo swaps its
            // sprite.
            _BG = _Root.GetComponent<UISprite>().transform;
        }
    }

    /// <summary>
    /// Clones obj once for each entry, names the clones by list index (RewardItem0, RewardItem1,
    /// and so on) and repositions the grid once after all are added. An empty list adds nothing but
    /// still repositions.
    /// </summary>
    public void CreateRewardItems(GameObject obj, List<LanveTo.INFO_ACTIVITY_ITEM> reawardList)
    {
        if (_RewardGrid == null)
            return;

        for (int i = 0; i < reawardList.Count; i++)
        {
            LanveTo.INFO_ACTIVITY_ITEM info = reawardList[i];

            GameObject item = Instantiate(obj) as GameObject;
            // Setting the parent keeps the world transform, so the local scale is reset to one
            // afterwards.
            item.transform.parent = _RewardGrid.transform;
            item.transform.localScale = Vector3.one;
            item.name = "RewardItem" + i;
            item.SetActive(true);

            RewardItem reward = item.GetComponent<RewardItem>();

            itemIdList.Add(info.itemID);

            reward.RewardSource=info;

            reward.UpdateInfo(info.itemID, info.num, false, true, false);
        }

        _RewardGrid.Reposition();
    }

    /// <summary>
    /// Adds one clone showing the mercenary with count 1. It records no item id and does not
    /// reposition the grid.
    /// </summary>
    public void CreateRewardMercenary(GameObject obj, int id)
    {
        if (_RewardGrid == null)
            return;
        GameObject item = Instantiate(obj) as GameObject;
        item.transform.parent = _RewardGrid.transform;
        item.transform.localScale = Vector3.one;
        item.name = "RewardMercenary" + id;
        item.SetActive(true);

        RewardItem reward = item.GetComponent<RewardItem>();
        reward.UpdateMercenaryInfo(id, 1);
    }

    public virtual void UpdateInfo(short parentID, LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo, GameObject obj)
    {
        _subId = subTaskInfo.subTaskId;
        _parentId = parentID;

        if (subTaskInfo.reward != null)
        {
            CreateRewardItems(obj, subTaskInfo.reward);
        }

        if (subTaskInfo.mercenary > 0)
        {
            CreateRewardMercenary(obj, subTaskInfo.mercenary);
        }

        // State 2 and state 1 each pick their own background sprite. Any other state keeps the
        // current one.
        if (subTaskInfo.subTaskState == 2)
        {
            _BG.ChangeSprite("NameKuang3");
        }

        if (subTaskInfo.subTaskState == 1)
        {
            _BG.ChangeSprite("NameKuang1");
        }
    }


    /// <summary>
    /// Does not set _BG and does not clear itemIdList. States 2 and 0 gray out the button and its
    /// icon. RewardTips shows the contentId text formatted with subTaskVal.
    /// </summary>
    public virtual void UpdatePersitentInfo(short parentID, string contentId, LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo, GameObject obj)
    {
        _Root = base.transform;
        #region 领取按钮
        if (_Root.Find("RewardBtn") != null)
        {
            _btnObj = _Root.Find("RewardBtn").gameObject;
            UIEventListener.Get(_btnObj).onClick = OnBtnClick;
        }
        #endregion

        #region 奖励
        var reward = _Root.Find("Reward");
        if (reward != null)
        {
            GameObject rewardItem = reward.gameObject;
            if (rewardItem != null)
            {
                _RewardGrid = rewardItem.GetComponent<UIGrid>();
            }
        }

        #endregion

        if (subTaskInfo.subTaskState == 2 || subTaskInfo.subTaskState == 0)
        {
            _Root.ChangeSpriteGray("RewardBtn", true);
            _Root.ChangeSpriteGray("RewardBtn/Icon", true);
        }

        _parentId = parentID;
        _subId = subTaskInfo.subTaskId;
        _Root.ChangeLabelTex("RewardTips", LanguageRead.TextById(contentId, subTaskInfo.subTaskVal));
        if (subTaskInfo.reward != null)
        {
            CreateRewardItems(obj, subTaskInfo.reward);
        }

        if (subTaskInfo.mercenary > 0)
        {
            CreateRewardMercenary(obj, subTaskInfo.mercenary);
        }
    }

   

    public virtual void OnBtnClick(GameObject obj)
    {
       // A claim is sent only when CheckPackFull returns false for the recorded item ids. bAutoTab
       // is set either way.
       if(!Singleton<GameData>.Instance.CheckPackFull(itemIdList))
        {
            Singleton<ActivityLogic>.Instance.SendLimitReward(_parentId, _subId);
        }
        Singleton<ActivityLogic>.Instance.bAutoTab = true;
    }
}
