/*
 * Lists the player's king tasks, shows the final award, and claims it once every task is finished.
 * OnAwake wires the buttons, registers the update handler and sends request 0. Each KingTaskUpdate
 * event then rebuilds or refreshes the rows and updates the button. DoUpdate counts down to the
 * end time of the activity found in UpdateWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.R2Core;

public class KingTaskWindow : WindowBase
{
    public GameObject TaskItemPrefab;
    public UIGrid taskGrid;
    public RewardItem rewardItem;
    public GameObject getRewardButton;
    public GameObject taskRankButton;
    public UILabel countdownLabel;
    List<KingTaskItem> taskItems = new List<KingTaskItem>();
    private ActivityData _curActivityInfo;

    public override void OnAwake()
    {
        base.OnAwake();
        getRewardButton.AddComponent<UIEventListener>().onClick = OnClickGetRewardButton;
        taskRankButton.AddComponent<UIEventListener>().onClick = OnClickTaskRankButton;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.KingTaskUpdate, OnKingTaskUpdate);
        TaskLogic.ReqKingTask(0);
    }

    void OnClickTaskRankButton(GameObject go)
    {
        UIManager.Instance.openWindow<KingTaskRankWindow>();
    }

    void OnClickGetRewardButton(GameObject go)
    {
        // Any task not in state 2 blocks the claim. An empty task list passes and sends request 1.
        var unRewarded = TaskData.Data.kingTaskInfo.task.Exists(e => e.state != 2);
        if (unRewarded)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("kingsorder1003"), R2Color.red);
            return;
        }
        TaskLogic.ReqKingTask(1);
    }

    void OnKingTaskUpdate(params object[] par)
    {
        UpdateWindow();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.KingTaskUpdate, OnKingTaskUpdate);
    }


    public void UpdateWindow()
    {
        // Provides the end time for the DoUpdate countdown. It stays null, and the countdown stays
        // idle, until an entry with id 45 exists.
        _curActivityInfo = Singleton<ActivityLogic>.Instance.bottomActivityDataList.Find(e => e.datasource.activityId == 45);
        List<LanveTo.INFO_KING_TASK> tasks = TaskData.Data.kingTaskInfo.task;

        // Rows are instantiated only on the first update. Later updates reuse them by index, so
        // the task count must not grow between updates.
        if (taskItems.Count == 0)
        {
			for(int i=0;i<tasks.Count;i++)
			{
				GameObject go = GameObject.Instantiate(TaskItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				go.transform.SetParent(taskGrid.transform);
				go.SetActive(true);
				go.transform.localScale = Vector3.one;
	            KingTaskItem item = go.GetComponent<KingTaskItem>();
	            item.UpdateItem(tasks[i]);
				taskItems.Add(item);
			}
            taskGrid.Reposition();
        }
        else
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                taskItems[i].UpdateItem(tasks[i]);
            }
        }


        // Only the first award entry is shown.
        if (TaskData.Data.kingTaskInfo.award.Count > 0)
        {
            LanveTo.INFO_AWARD info = TaskData.Data.kingTaskInfo.award[0];
            rewardItem.UpdateInfo(info.itemId, info.stack, false, false, false);
        }

        // The claim button is shown only when every task is in state 2, which also holds for an
        // empty list.
        bool noFinished = TaskData.Data.kingTaskInfo.task.Exists(e => e.state != 2);
        if (noFinished)
        {
            getRewardButton.SetActive(false);
        }
        else
        {
            getRewardButton.SetActive(true);
        }
    }

    public override void DoUpdate()
    {
        base.DoUpdate();
        if (_curActivityInfo == null)
        {
            return;
        }
        // Remaining seconds are the activity end time minus the current server UTC time,
        // recomputed on every update.
        TimeSpan ts = TimeSpan.FromSeconds((double)(_curActivityInfo.datasource.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC()));
        countdownLabel.text = Singleton<TimeManager>.Instance.FormatTimeSpan3(ts);
    }
}
