/*
 * Shows one timed activity's sub-tasks as a grid of instantiated items, with a countdown label for
 * the time left. OnAwake caches the grid, starts a once-per-second countdown and subscribes to
 * LimitActivityUpdate. Init stores the activity id and asks ActivityLogic to request its data.
 * When the update event arrives for that id, UpdateItems reads the data from GameData, rebuilds
 * the grid and sets _time, which UpdateCountDown then lowers each second. doDestroy removes the
 * subscription.
 */
using Assets.Scripts.R2Core;
using System;
using UnityEngine;
using UnityEngine.Events;
using LanveTo;

[Obsolete]
public class PersistentWindow : WindowBase
{

    private Transform _Root;
    private UIGrid _Grid;

    public GameObject persisitentItem;
    public GameObject iconItem;
    /// <summary>
    /// Seconds left until the activity ends. UpdateItems sets it and UpdateCountDown decrements it.
    /// </summary>
    private int _time;

    private short _curActivityId;
    private OPActivityItemData _curActivityInfo;

    public PersistentWindow()
    {

    }

    public override void OnAwake()
    {
        base.OnAwake();
        _Root = transform;
        _Grid = _Root.Find("ScrollView/UIGrid").GetComponent<UIGrid>();

        // Ticking starts before any data arrives, so _time goes from 0 to -1 and the label shows
        // the ended text until UpdateItems runs.
        InvokeRepeating("UpdateCountDown", 0.0f, 1);


        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);

    }

    public void Init(short activityId)
    {
        _curActivityId = activityId;
        // The grid is not filled here. It fills when LimitActivityUpdate returns with this id.
        Singleton<ActivityLogic>.Instance.SendLimitActivity(_curActivityId);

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
        // The first event argument must be a short activity id. Updates for other activities are
        // ignored, so they never redraw this window.
        short id = (short)par[0];
        if (id != _curActivityId)
            return;

        UpdateItems(id);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            default: break;
        }
    }


    public void UpdateItems(short id)
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
        short activityId = _curActivityInfo != null ? _curActivityInfo.id : (short)0;
        // Old children are removed first so that repeated updates do not stack duplicate items.
        U3DUtils.RemoveAllChild(_Root, "ScrollView/UIGrid");
        if (_curActivityInfo != null)
        {
            _time = (int)_curActivityInfo.endTime;
            // Remaining seconds are endTime minus the server's UTC time. For example, end 1000 and
            // now 400 give 600, which is shown as ten minutes.
            _time = _curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
            if (_time > 0)
            {
                string timeStr = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));
                U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", timeStr));
            }
            else
            {
                U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
            }
            // Every item receives the same detail text alongside its own sub-task.
            string description = _curActivityInfo.cfgData.detailContent;
            for (int i = 0; i < _curActivityInfo.subList.Count; i++)
            {

                GameObject item = GameObject.Instantiate(persisitentItem);
                INFO_ACTIVITY_SUB_TASK taskInfo = _curActivityInfo.subList[i];
                if (item != null)
                {
                    // Parenting through transform.parent keeps the world scale, so localScale is
                    // reset to one under the grid.
                    item.transform.parent = _Grid.transform;
                    item.transform.localScale = Vector3.one;
                    item.name = "ActivityItem" + i;
                    OPActivityRewardItem rewardItem = item.GetComponent<OPActivityRewardItem>();
                    rewardItem.UpdatePersitentInfo(activityId, description, taskInfo, iconItem);
                    item.SetActive(true);
                }
            }
            // Reposition lays out the new children, and SetDirty makes the panel redraw them.
            _Grid.Reposition();
            UIPanel panel = _Root.GetComponent<UIPanel>();
            panel.SetDirty();
        }
    }

    public void UpdateCountDown()
    {
        // The value is decremented before formatting. It keeps going below zero, and any value
        // that is not positive shows the ended text.
        _time--;
        string timeStr = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));
        if (_time > 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", timeStr));
        }
        else
        {
            U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
        }
    }
}
