/*
 * Shows the king task ranking and the reward tiers of a fixed activity id. OnAwake creates ten
 * pooled rows for the wrap panel and registers both handlers before it sends the activity and
 * ranking requests. OnLimitActivityUpdate rebuilds the tier list. OnReciveRankingList refreshes
 * the player's points and rebinds the pooled rows to the ranking entries. doDestroy unregisters
 * the same two handlers.
 */
using System;
using Assets.Scripts.R2Core;
using UnityEngine;

public class KingTaskRankWindow : WindowBase
{
    public UILabel myPointLabel;
    public UILabel myRankLabel;
    public GameObject rankItemPrefab;
    public GameObject rankRewardItemPrefab;
    public GameObject rewardItemPrefab;
    public CustomWrapPanel rankItemWrap;
    public UIGrid rewardGrid;
    public UIScrollView rankScrollView;

    /// <summary>
    /// Looked up again on every access, so each use reads the current activity data.
    /// </summary>
    private OPActivityItemData curAtyInfo { get { return Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(45); } }

    public override void OnAwake()
    {
        base.OnAwake();
        BuildRankItems();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
		Singleton<ActivityLogic>.Instance.SendLimitActivity(45);
		Singleton<RankingLogic>.Instance.ReqRankingList((int)CommEnum.ENUM_RANK.RANK_ID_TASK_KING);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
    }

    void BuildRankItems()
    {
        // Ten rows are created once, and the wrap panel reuses them as the list scrolls.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = GameObject.Instantiate(rankItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			go.transform.SetParent(rankItemWrap.transform);
			go.transform.localScale=Vector3.one;
			go.SetActive(true);
        }
    }

    void OnLimitActivityUpdate(params object[] par)
    {
        if (curAtyInfo == null)
        {
            return;
        }

        // Sorts the shared sub-task list in place by ascending threshold, so the range labels
        // below read in order.
        curAtyInfo.subList.Sort((x,y)=>{return x.subTaskVal.CompareTo(y.subTaskVal);});

        for (int c = rewardGrid.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = rewardGrid.transform.GetChild(c);
            // Each child is detached before Destroy, because Destroy only takes effect at the end
            // of the frame. Without this, Reposition would still lay out the old children.
            child.parent = null;
            GameObject.Destroy(child.gameObject);
        }

        for (int i = 0; i < curAtyInfo.subList.Count; i++)
        {
            LanveTo.INFO_ACTIVITY_SUB_TASK info = curAtyInfo.subList[i];
            // New tier items are added on every update after the grid is cleared.
            GameObject item = GameObject.Instantiate(rankRewardItemPrefab);
            RankRewardItem rewardItem = item.AddComponent<RankRewardItem>();
            string showNum = info.subTaskVal.ToString();
            // The first tier shows its own threshold. A middle tier shows the range from the
            // previous threshold plus one, so thresholds 10 then 20 give "11~20". The last tier
            // always shows the fixed "50~" text.
            if (i != 0 && i != curAtyInfo.subList.Count - 1)
            {
                LanveTo.INFO_ACTIVITY_SUB_TASK lastInfo = curAtyInfo.subList[i-1];
                showNum = string.Concat(lastInfo.subTaskVal + 1, "~", info.subTaskVal);
            }
            if (i == curAtyInfo.subList.Count -1)
            {
                showNum = "50~";
            }
            item.transform.parent = rewardGrid.transform;
            item.transform.localScale = Vector3.one;
            item.name = i.ToString();
            item.SetActive(true);           
            rewardItem.UpdateInfo(showNum, info, rewardItemPrefab, i == 0);
        }
        rewardGrid.cellHeight = 120;
        rewardGrid.Reposition();
    }

    void OnReciveRankingList(params object[] par)
    {
        myPointLabel.text = LanguageRead.TextById("kingsorder1006",TaskData.Data.kingTaskInfo.integral);
        LanveTo.W2C_RANK_COMM rankInfo = Singleton<GameData>.Instance.rangkingData.RankingDic[10];
        // Binds indexes 0 to count-1 of the list under key 10. An empty list passes the range 0 to
        // -1.
        rankItemWrap.UpdateIndex(0, rankInfo.list.Count - 1);
        rankItemWrap.WrapContent();
        // Springs the scroll view back to just below the top after rebinding.
        SpringPanel.Begin(rankScrollView.gameObject, new Vector3(0,-2,0), 8.0f);
        myRankLabel.text = string.Empty;
    }

}
