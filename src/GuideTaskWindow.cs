/*
 * Lists the player's guide tasks in a scrolling grid built from a pool of cloned TaskItem rows.
 * Awake requests daily and growth task data, builds the list from the task data already held, and
 * closes the small guide-button window. When this window is destroyed, that button window is
 * opened again if any guide tasks remain, so the two windows take turns on screen. OnBoxClick is a
 * separate handler that reads a list index from the clicked object's name and asks for that
 * liveness task's reward.
 */
using OBRANOR.Config;
using System;
using LanveTo;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GuideTaskWindow : WindowBase
{
    private Transform _Root;
    private GameObject _GridObj;
    private UIGrid _Grid;
    private int num;
    private bool bShowTips;
    private UIScrollView listScrollView;

    public GameObject TaskItem;
    public GameObject RewardItem;

    private List<GameObject> _itemObjs = new List<GameObject>();
    private TaskType _curType = TaskType.GuideTask;

    void Awake()
    {
        // These requests go out before the list is built, so the first UpdateTask draws whatever
        // task data is already held.
        TaskLogic.Instance.SendDailyTaskInfo();
        TaskLogic.Instance.SendGrowthTaskInfo();

        _Root = transform;
        _GridObj = _Root.Find("ScrollView/Grid").gameObject;
        _Grid = _GridObj.GetComponent<UIGrid>();
        
        listScrollView = _Root.Find("ScrollView").GetComponent<UIScrollView>();

        UpdateTask();

        // This window replaces the small guide button while it is open, and doDestroy brings the
        // button back.
        UIManager.Instance.removeWindowByName("NewGuideTaskWindow");
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public override void doDestroy()
    {
        // The base teardown runs first, and then the task count decides whether the button window
        // returns. With zero guide tasks it stays closed.
        base.doDestroy();

        int taskCount = Singleton<GameData>.Instance.taskData.GetNumByType(_curType);
        if (taskCount > 0)
        {
            UIManager.Instance.openWindow<NewGuideTaskWindow>();
        }
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
    }

    /// <summary>
    /// Reuses pooled row objects. It hides the extra rows when there are fewer tasks than rows, and
    /// clones more when there are more tasks. Example: 3 pooled rows and 5 tasks gives 2 new
    /// clones, and then 5 rows are filled. Rows are only added, never destroyed.
    /// </summary>
    void CreateItems()
    {
        if (TaskItem == null)//新手任务模板
        {
            Debug.Log("----------------   cant find taskItem node!!!!!    -------------------------");
            return;
        }
        int taskCount = Singleton<GameData>.Instance.taskData.GetNumByType(_curType);
        int itemCount = 0;
        itemCount = _itemObjs.Count;

        // A negative count leaves the grid as it is, without hiding or repositioning rows.
        if (taskCount < 0)
        {
            return;
        }
        else if (itemCount > taskCount)
        {
            for (int i = taskCount; i < itemCount; i++)
            {
                GameObject obj = null;
                obj = _itemObjs[i];
                obj.SetActive(false);
            }
        }
        else if (itemCount < taskCount)
        {
            for (int i = 0; i < taskCount - itemCount; i++)
            {
                GameObject clonedItemObj = UnityEngine.GameObject.Instantiate(TaskItem);
                clonedItemObj.transform.parent = _Grid.transform;
                clonedItemObj.transform.localScale = Vector3.one;
                // The new clones are named by the counter of this loop, so their names start at
                // "0" on each growth pass.
                clonedItemObj.name = i + "";

                _itemObjs.Add(clonedItemObj);
            }
        }
        // The count comes from GetNumByType while the rows read guideTaskLis by position, so this
        // list must hold at least taskCount entries.
        List<INFO_NEWBIE_TASK> lis = Singleton<GameData>.Instance.taskData.guideTaskLis;

        for (int i = 0; i < taskCount; i++)
        {
            GameObject obj = null;
            obj = _itemObjs[i];
            obj.SetActive(true);
            TaskItem item = obj.GetComponent<TaskItem>();
            INFO_NEWBIE_TASK baseData = lis[i];
            R2CfgTaskNewbie table = R2CfgTaskNewbie.dataMap.Get((int)(baseData.taskId));
            // A task with no newbie config row is hidden instead of drawn, but it still uses up
            // its row slot.
            if (table != null)
            {
                item.UpdateGuideTaskInfo(baseData, baseData.doCount);
            }
            else
            {
                obj.SetActive(false);
            }
        }
        // Reposition lays the active rows out again, and ResetPosition scrolls back to the top
        // after the content changes.
        _Grid.Reposition();
        listScrollView.ResetPosition();
    }

    public void UpdateTask()
    {
        CreateItems();
    }

    public virtual void OnBoxClick(GameObject obj)
    {
        // The index is the text after the first 'n' in the object's name. For example, "btn2"
        // splits into "bt" and "2", which gives index 2. A name with no 'n', or with nothing after
        // it, is ignored.
        string[] strIndex = obj.name.Split('n');
        if (strIndex.Length > 1 && !string.IsNullOrEmpty(strIndex[1]))
        {
            string indexStr = strIndex[1];
            int index = 0;
            try
            {
                index = int.Parse(indexStr);


                List<INFO_LIVENESS_TASK> lis = Singleton<GameData>.Instance.taskData.livenessTask;
                INFO_LIVENESS_TASK baseData = lis[index];
                TaskLogic.Instance.SendGetLivenessTaskReward(baseData.taskId);
                return;
            }
            catch (FormatException fe)
            {
                Debug.Log(fe);
            }
        }
    }

}
