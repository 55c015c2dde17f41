/*
 * Keeps the daily, growth, liveness and newbie task lists plus the liveness value, sorts them, and
 * pushes function-tip events when rewards are waiting. Incoming daily and growth lists are stored
 * as given and sorted in place, while the newbie list is copied and re-sorted on each update.
 * CheckReward covers growth and liveness; CheckGuideTaskReward covers the newbie list and also
 * refreshes NewGuideTaskWindow when one is found. Config lookups expect every task id to have a
 * config entry.
 */
using LanveTo;
using OBRANOR.Config;
using System.Collections.Generic;
using UnityEngine;

public class TaskData
{
    public short curLiveness;
    public List<INFO_DAILY_TASK> dailyTaskInfo = new List<INFO_DAILY_TASK>();
    public List<INFO_GROWTH_TASK> growthTaskInfo = new List<INFO_GROWTH_TASK>();
    public List<INFO_LIVENESS_TASK> livenessTask = new List<INFO_LIVENESS_TASK>();
    public List<INFO_NEWBIE_TASK> guideTaskLis = new List<INFO_NEWBIE_TASK>();    
    public Vector3 guideBtnPos = new Vector3(348f, 337f, 0f);
    public W2C_KING_TASK kingTaskInfo;
    public bool bGuideTaskHasReward;

    /// <summary>
    /// Shortcut to the task data held by GameData.
    /// </summary>
    public static  TaskData Data
    {
        get
        {
            return Singleton<GameData>.Instance.taskData;
        }
    }

    /// <summary>
    /// Nulls sort last. Otherwise only completion matters: a task whose doCount equals the config
    /// maxCount counts as done, and since false compares below true, unfinished tasks come first.
    /// Tasks in the same state compare equal.
    /// </summary>
    public int SortDaily(INFO_DAILY_TASK task1, INFO_DAILY_TASK task2)
    {
        if (task1 == null)
        {
            if (task2 == null)
            {
                return 0;
            }
            return 1;
        }
        if (task2 == null)
        {
            return -1;
        }

        var cfg1 = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(task1.taskId);
        var cfg2 = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(task2.taskId);

        int cnt1 = cfg1.maxCount;
        int cnt2 = cfg2.maxCount;
        bool bDone1 = (task1.doCount == cnt1)?true:false;
        bool bDone2 = (task2.doCount == cnt2) ? true : false;

        int result = bDone1.CompareTo(bDone2);

        return result;
    }

    /// <summary>
    /// Nulls last, then ascending state, then ascending taskId; e.g. (state 0, id 7) precedes
    /// (state 1, id 2).
    /// </summary>
    public int SortGrowth(INFO_GROWTH_TASK task1, INFO_GROWTH_TASK task2)
    {
        if (task1 == null)
        {
            if (task2 == null)
            {
                return 0;
            }
            return 1;
        }
        if (task2 == null)
        {
            return -1;
        }

        var result = task1.state.CompareTo(task2.state);
        if(result == 0)
        {
            result = task1.taskId.CompareTo(task2.taskId);
        }
        return result;
    }

    /// <summary>
    /// Keeps the caller's list itself, so the in-place sort reorders it too.
    /// </summary>
    public void InitDailyData(List<INFO_DAILY_TASK> dailyInfo)
    {
        dailyTaskInfo = dailyInfo;
        dailyTaskInfo.Sort(SortDaily);
    }

    public void InitGrowthTaskInfo(List<INFO_GROWTH_TASK> growthTasks)
    {
        growthTaskInfo = growthTasks;
        growthTaskInfo.Sort(SortGrowth);
    }

    public void InitLiveness(List<INFO_LIVENESS_TASK> taskLiveness)
    {
        livenessTask = taskLiveness;
    }

    public void SetLivenessValue(short liveness)
    {
        curLiveness = liveness;
    }

    public int GetNumByType(TaskType type)
    {
        int num = 0;
        if (type == TaskType.DailyTask)
        {
            num = dailyTaskInfo.Count;
        }
        else if (type == TaskType.GrowTask)
        {
            num = growthTaskInfo.Count;
        }
        else if (type == TaskType.GuideTask)
        {
            num = guideTaskLis.Count;
        }

        return num;
    }
    public void CheckReward()
    {
        bool bHasReward = false;
        //check 成长
        for (int i = 0; i < growthTaskInfo.Count; i++)
        {
            var task = growthTaskInfo[i];
            if (task.state == 1)
            {
                bHasReward = true;
            }
        }


        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.TaskGrowth, bHasReward);

        bool bDailyHasReward = false;
        //check 活跃
        for (int i = 0; i < livenessTask.Count; i++)
        {
            var task = livenessTask[i];
            // A liveness entry raises the daily tip when done is 1 and reward is not 1.
            if (task.done == 1 && task.reward != 1)
            {
                bHasReward = true;
                bDailyHasReward = true;
            }

        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.TaskDaily, bDailyHasReward);


    }

    /// <summary>
    /// Copies into the existing list rather than replacing it, so references to guideTaskLis stay
    /// current.
    /// </summary>
    public void SetGuideTaskList(List<INFO_NEWBIE_TASK> tasks)
    {
        guideTaskLis.Clear();
        for (int i = 0; i < tasks.Count; ++i)
        {
            guideTaskLis.Add(tasks[i]);
        }

        guideTaskLis.Sort(SortGuideTask);

        CheckGuideTaskReward();

    }

    public int SortGuideTask(INFO_NEWBIE_TASK task1, INFO_NEWBIE_TASK task2)
    {
        if (task1 == null)
        {
            if (task2 == null)
            {
                return 0;
            }
            return 1;
        }
        if (task2 == null)
        {
            return -1;
        }

        var cfg1 = R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Get(task1.taskId);
        var cfg2 = R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Get(task2.taskId);

        int cnt1 = cfg1.maxCount;
        int cnt2 = cfg2.maxCount;
        bool bDone1 = (task1.doCount == cnt1) ? true : false;
        bool bDone2 = (task2.doCount == cnt2) ? true : false;

        // Arguments are reversed relative to SortDaily, so finished newbie tasks sort before
        // unfinished ones.
        int result = bDone2.CompareTo(bDone1);

        return result;
    }

    /// <summary>
    /// A doCount of -1 removes the task; any other value replaces its count and shows a completion
    /// tip once it reaches maxCount. Only the first matching task is touched, and the list is
    /// re-sorted and reward-checked even when nothing matched.
    /// </summary>
    public void UpdateGuideTask(short taskId, short doCount)
    {

        for (int i = 0; i < guideTaskLis.Count; ++i)
        {
            if (guideTaskLis[i].taskId == taskId)
            {
                if (doCount != -1)
                {
                    guideTaskLis[i].doCount = doCount;
                    OBRANOR.Config.R2CfgTaskNewbie cfg = R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Get(taskId);

                    if (guideTaskLis[i].doCount >= cfg.maxCount)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("Basic_308", LanguageRead.TextById(cfg.lanNameID)), R2Color.Green);
                    }
                }
                else
                {
                    // The break below ends the loop right after removal, so the shifted indices
                    // are not revisited.
                    guideTaskLis.RemoveAt(i);
                }

                break;
            }
        }

        guideTaskLis.Sort(SortGuideTask);

        CheckGuideTaskReward();
    }

    public void CheckGuideTaskReward()
    {
        bGuideTaskHasReward = false;
        for (int i = 0; i < guideTaskLis.Count; ++i)
        {
            INFO_NEWBIE_TASK state = guideTaskLis[i];
            OBRANOR.Config.R2CfgTaskNewbie cfg = R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Get(state.taskId);
            // Uses >=, so a count past maxCount still marks a reward.
            if (state.doCount >= cfg.maxCount)
            {
                bGuideTaskHasReward = true;
            }
        }

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.GuideTask, bGuideTaskHasReward);

        // Refreshes the window only when getWindow returns one.
        var window =  Singleton<UIManager>.Instance.getWindow<NewGuideTaskWindow>();
        if(window != null)
        {
            window.UpdateReward();
        }

    }


}
