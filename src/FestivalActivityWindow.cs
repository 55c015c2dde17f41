/*
 * Shows a limited-time festival activity with a countdown, its reward icons and one row per
 * sub-task. Init stores the activity id and asks ActivityLogic to request that activity. A
 * LimitActivityUpdate event carrying the same id then triggers UpdateItems(short), which reads the
 * cached data from GameData, rebuilds both grids and resets the remaining seconds. A one-second
 * repeating invoke started in OnAwake decrements that shared _time and refreshes the timer label,
 * and doDestroy removes the event registration made in OnAwake.
 */
using UnityEngine;
using System;
using Assets.Scripts.R2Core;
using System.Collections.Generic;
using LanveTo;

public class FestivalActivityWindow : WindowBase
{
    
    public GameObject FestivalItems;
    public GameObject Timer;
    public GameObject RewardItem;
    
    /// <summary>
    /// Every festival row instantiated by UpdateFestivalItems is appended here.
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();

    private Transform _Root;
    private UIGrid _rewardGrid;
    private UIGrid _activityGrid;

    /// <summary>
    /// Zero until Init runs; OnLimitActivityUpdate ignores events for any other id.
    /// </summary>
    private short _curActivityId = 0;
    private string _contentLanId;

    private ActivityTips _tips;

    private OPActivityItemData _curActivityInfo;

    /// <summary>
    /// Remaining seconds until the activity ends, set by UpdateItems(short) and decremented once
    /// per second by UpdateCountDown.
    /// </summary>
    private int _time;
    public override void OnAwake()
    {
        base.OnAwake();
        _Root = this.transform;

        _rewardGrid = _Root.Find("Reward").GetComponent<UIGrid>();
        _activityGrid = _Root.Find("ScrollView/Grid").GetComponent<UIGrid>();

        _tips = _Root.Find("Tips").GetComponent<ActivityTips>();

        // Ticks from the moment the window wakes, even before any activity data has set _time.
        this.InvokeRepeating("UpdateCountDown", 0, 1);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
    }

    /// <summary>
    /// Call this before the data arrives, because the id set here is what filters the incoming
    /// update events.
    /// </summary>
    public void Init(short activityId)
    {
        _curActivityId = activityId;
        Singleton<ActivityLogic>.Instance.SendLimitActivity(_curActivityId);

        OPActivityItemData data = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(_curActivityId);
    }

	void OnEnable()
	{

	}

	void OnDisable()
	{
		
	}

    public override void doDestroy()
    {
		base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
    }

	private void OnLimitActivityUpdate(params object[] par)
	{
        // The first event argument must be a boxed short, or the unboxing cast throws.
        short activityId = (short)par[0];
        if (activityId != _curActivityId)
        {
            return;
        }
		UpdateItems(activityId);
	}

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            case "Close":
                Singleton<UIManager>.Instance.removeWindow(this, null);
                break;
        }
    }

    /// <summary>
    /// Instantiates one RewardItem clone per list entry under the reward grid, named RewardItem0,
    /// RewardItem1 and so on, then repositions the grid.
    /// </summary>
    private void UpdateItems(List<INFO_ACTIVITY_ITEM> itemList)
    {

        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject go = Instantiate(this.RewardItem) as GameObject;
            go.transform.parent = _rewardGrid.transform;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.name = "RewardItem" + i;

            RewardItem item = go.GetComponent<RewardItem>();
            INFO_ACTIVITY_ITEM rewardItem = itemList[i];
            item.RewardSource = rewardItem;
            item.UpdateInfo(rewardItem.itemID, rewardItem.num, false, true, false);
        }
        _rewardGrid.Reposition();
    }

    /// <summary>
    /// Adds one row to the scroll grid for a sub-task, passing the current activity id and the
    /// detail-content language id that UpdateItems(short) stored beforehand.
    /// </summary>
    private void UpdateFestivalItems(List<INFO_ACTIVITY_ITEM> getItemInfo,INFO_ACTIVITY_SUB_TASK subTaskInfo,int index)
    {
        GameObject go = Instantiate(this.FestivalItems) as GameObject;
        go.transform.parent = _activityGrid.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        go.name = "FestivalItem" + index;

        FestivalRewardItem _item = go.GetComponent<FestivalRewardItem>();
       
        _item.UpdateFestivalInfo(_curActivityId,_contentLanId, getItemInfo, subTaskInfo);
        _itemList.Add(go);
    }

    

    public void UpdateItems(short id)
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
        if (_curActivityInfo != null)
        {
            _time = _curActivityInfo.endTime;
            // Remaining seconds are the end time minus the current server UTC time. For example,
            // an end time of 1000 and a server time of 940 give 60, which is formatted into the
            // timer text; 0 or less shows the ended text.
            _time = _curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
            if (_time > 0)
            {
                string s = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time), false);
                _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", s));
            }
            else
            {
                _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
            }


            _contentLanId = _curActivityInfo.cfgData.detailContent;

            // Old children are cleared first so repeated updates don't stack duplicate rewards and
            // rows.
            _Root.RemoveAllChild("Reward");
            _Root.RemoveAllChild("ScrollView/Grid");

            if (_tips != null)
            {
                //策划希望不显示时间
                _tips.UpdateInfo(_curActivityInfo, 0);
            }

            if (_curActivityInfo != null)
            {
                this.UpdateItems(_curActivityInfo.itemList);

                // Each sub-task gets its own row with index i, and every row receives the same
                // activity item list.
                for (int i = 0; i < _curActivityInfo.subList.Count; i++)
                {
                    UpdateFestivalItems(_curActivityInfo.itemList, _curActivityInfo.subList[i], i);
                }
            }

            _rewardGrid.Reposition();
            _activityGrid.Reposition();
        }
    }

	/// <summary>
	/// Runs once per second; once _time reaches zero or below, the label switches to the ended
	/// text.
	/// </summary>
	public void UpdateCountDown()
	{
        _time--;
        string s = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time), false);
        if (_time > 0)
        {
            _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", s));
        }
        else
        {
            _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
        }
	}
}
