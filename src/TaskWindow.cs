/*
 * Runs a task window with two tabs, daily tasks and growth tasks, each a list of reusable task
 * items, plus a liveness bar with reward boxes and a reward preview popup. Awake asks TaskLogic
 * for both task lists, caches UI nodes and hooks the tab toggles. InitToggle or a toggle change
 * sets _curType, shows the matching panel and calls UpdateTask. UpdateTask refreshes the current
 * tab's items from GameData, redraws the liveness bar and boxes, then starts this window's guide.
 * Box clicks and GetRewardBtn send liveness reward claims, while ShowBoxTip and OnShowTips fill
 * the popup from R2CfgTaskLiveness rewards and the player's VIP level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBRANOR;
using Assets.Scripts.R2Core;
using LanveTo;
using OBRANOR.Config;
using System.Linq;
using System;

public class TaskWindow : WindowBase
{
    #region field
    /// <summary>
    /// Replaced in Awake by every UIToggle under TabWidget; index 0 is treated as the daily tab by
    /// ResetToggle and InitToggle.
    /// </summary>
    private UIToggle[] _toggles = new UIToggle[2];
    private Transform _Root = null;
    //横向排版的位置
    private UIGrid _Grid1 = null;
    private UIGrid _Grid2 = null;
    //纵向排布
    private UIGrid _RewardGrid = null;
    private UIGrid _VipGrid = null;
    /// <summary>
    /// Picks which panel, item pool and grid the list code works on; every branch checks DailyTask
    /// or GrowTask.
    /// </summary>
    private TaskType _curType = TaskType.DailyTask;
    public GameObject TaskItem = null;
    public GameObject RewardItem = null;
    /// <summary>
    /// Item pool for the daily tab. Items are reused across refreshes and only hidden, never
    /// destroyed, when there are fewer tasks.
    /// </summary>
    private List<GameObject> _itemObjs1 = new List<GameObject>();
    /// <summary>
    /// Item pool for the growth tab, kept apart from _itemObjs1 so switching tabs does not rebuild
    /// the other list.
    /// </summary>
    private List<GameObject> _itemObjs2 = new List<GameObject>();
    private GameObject _GridObj1 = null;
    private GameObject _GridObj2 = null;
    /// <summary>
    /// Reward strings of the box shown in the popup, set by OnShowTips and read by
    /// CreateRewardItems.
    /// </summary>
    List<string> rewardList = new List<string>();
    /// <summary>
    /// VIP reward strings for the player's level; null when the level has no matching vip list.
    /// </summary>
    List<string> vipList = new List<string>();
    int toggleChangeCount = 0;

    private UISlider activeProgress;
    /// <summary>
    /// Index into the liveness task list, not a task id.
    /// </summary>
    private int curBoxIndex = 0;
    private bool bShowTips = false;
    private UIScrollView listScrollView1 = null;
    private UIScrollView listScrollView2 = null;
    #endregion

    #region window_base_func
    private void Awake()
    {
        // Both task lists are requested up front, so either tab can be shown without another
        // request.
        Singleton<TaskLogic>.Instance.SendDailyTaskInfo();
        Singleton<TaskLogic>.Instance.SendGrowthTaskInfo();
        _Root = this.transform;
        
        Transform tabWidget = _Root.Find("TabWidget");
        
        _GridObj1 = _Root.Find("S1/ScrollView/Grid").gameObject;
        _GridObj2 = _Root.Find("S2/ScrollView/Grid").gameObject;

        GameObject tab1 = _Root.Find("S1").gameObject;
        GameObject tab2 = _Root.Find("S2").gameObject;

        // _curType is still its field default here, so the daily panel is the one shown on open.
        if (_curType == TaskType.DailyTask)
        {
            tab1.SetActive(true);
            tab2.SetActive(false);
        }
        else if (_curType == TaskType.GrowTask)
        {
            tab1.SetActive(false);
            tab2.SetActive(true);
        }

        _Grid1 = _GridObj1.GetComponent< UIGrid>();
        _Grid2 = _GridObj2.GetComponent<UIGrid>();
		
		listScrollView1 = _Root.Find("S1/ScrollView").GetComponent<UIScrollView>();
		listScrollView2 = _Root.Find("S2/ScrollView").GetComponent<UIScrollView>();
		
        GameObject activity = _Root.Find("S1/BottomUI/ActiveProgress").gameObject;
        if (activity != null)
        {
            activeProgress = activity.GetComponent<UISlider>();
        }
        // Replaces the two-slot array made at field setup, so _toggles.Count() is however many
        // toggles the tab widget holds.
        _toggles = tabWidget.GetComponentsInChildren<UIToggle>();
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            // toggleChangeCount counts toggle change events. OnChangeToggle ignores the first events
            // and only acts once toggleChangeCount is past 2.
            EventDelegate.Add(toggle.onChange, delegate ()
            {
                OnChangeToggle();
                // toggleChangeCount is incremented after OnChangeToggle runs, so the handler sees the
                // count from before this event.
                toggleChangeCount++;
            });
        }
        // Resets the type after setup; InitToggle or a toggle change is what later selects the
        // growth tab.
        _curType = TaskType.DailyTask;
    }

	void Start () {
		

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
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            // Sends one claim request for every liveness box that is done but not yet claimed.
            case "GetRewardBtn":
                List<INFO_LIVENESS_TASK> tasks = Singleton<GameData>.Instance.taskData.livenessTask;
                int claimCount = 0;
                for (int i = 0; i < tasks.Count; i++)
                {
                    short id = tasks[i].taskId;
                    if (tasks[i].done == 1 && tasks[i].reward!=1)
                    {
                        claimCount++;
                        Singleton<TaskLogic>.Instance.SendGetLivenessTaskReward(id);
                    }
                }

                // No claimable box gives the player the error1004 tip instead of a request.
                if (claimCount == 0)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("error1004"), R2Color.RED);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 重置选项显示
    /// </summary>
    public void ResetToggle()
    {
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            if (i == 0)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
        }
    }
    /// <summary>
    /// 初始化显示
    /// </summary>
    public void InitToggle()
    {
        // Chooses the tab whose tips marker is visible; the daily check runs second, so if both
        // show, the daily tab (index 0) wins, and if neither shows it also stays 0.
        int index = 0;
        GameObject growTips = this.transform.FindChild("TabWidget/GrowTab/tips").gameObject;
        if (growTips.activeSelf)
        {
            index = 1;
        }

        GameObject dailyTips = this.transform.FindChild("TabWidget/dailyTab/tips").gameObject;
        if (dailyTips.activeSelf)
        {
            index = 0;
        }

        // Setting toggle values here can raise change events; while toggleChangeCount is 2 or
        // lower those events return early, so the switch below does the work itself.
        for (int i = 0; i < _toggles.Count(); i++)
        {
            if (i == index)
            {
                _toggles[i].value = true;
            }
            else
            {
                _toggles[i].value = false;
            }
        }
        // The selected tab is found by name, so toggles must be named dailyTab or GrowTab; any
        // other name leaves _curType unchanged.
        string toggleName = string.Empty;
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            if (toggle.value)
            {
                toggleName = toggle.name;
                break;
            }
        }
        switch(toggleName)
        {
            case "dailyTab":
                _curType = TaskType.DailyTask;
                Debug.Log("################################ dailyTab  ################");
                break;
            case "GrowTab":
                _curType = TaskType.GrowTask;
                Debug.Log("################################ GrowTab  ################");
                break;
        }
        GameObject tab1 = _Root.Find("S1").gameObject;
        GameObject tab2 = _Root.Find("S2").gameObject;
                
        if (_curType == TaskType.DailyTask)
        {
            tab1.SetActive(true);
            tab2.SetActive(false);
        }
        else if (_curType == TaskType.GrowTask)
        {
            tab1.SetActive(false);
            tab2.SetActive(true);
        }

        // Refreshes the list only after the panel is shown and _curType is set, because
        // CreateItems picks its pool and grid from _curType.
        UpdateTask();
   }

    private void OnChangeToggle()
    {
        // The name comes from UIToggle.current, the toggle that raised this event, and is kept
        // only if some toggle is on; when all are off the name stays empty and the switch below
        // matches nothing.
        string toggleName = string.Empty;
        for (int i = 0; i < _toggles.Count(); i++)
        {
            UIToggle toggle = _toggles[i];
            if (toggle.value)
            {
                toggleName = UIToggle.current.gameObject.name;
                break;
            }
        }
       
        // Counts 0, 1 and 2 return here, so the fourth change event is the first that switches
        // panels.
        if (toggleChangeCount <= 2)
        {
            return;
        }
        switch (toggleName)
        {
            case "dailyTab":
                _curType = TaskType.DailyTask;
                Debug.Log("################################ dailyTab  ################");
                break;
            case "GrowTab":
                _curType = TaskType.GrowTask;
                Debug.Log("################################ GrowTab  ################");
                break;
        }

        GameObject tab1 = _Root.Find("S1").gameObject;
        GameObject tab2 = _Root.Find("S2").gameObject;

        if (_curType == TaskType.DailyTask)
        {
            tab1.SetActive(true);
            tab2.SetActive(false);
        }
        else if (_curType == TaskType.GrowTask)
        {
            tab1.SetActive(false);
            tab2.SetActive(true); ;
        }

        UpdateTask();
    }

    /// <summary>
    /// Makes the current tab's pool match its task count. Example: 5 pooled items and 3 tasks hides
    /// items 3 and 4; 2 pooled items and 5 tasks adds 3 items, then all 5 are filled.
    /// </summary>
    void CreateItems()
    {
        if (null == TaskItem)
        {
            Debug.Log("----------------   cant find taskItem node!!!!!    -------------------------");
            return;
        }

        // On zero tasks the method returns before hiding or filling anything, so pooled items keep
        // their last state.
        int taskCount = Singleton<GameData>.Instance.taskData.GetNumByType(_curType);
        int childNum = 0;
        if (_curType == TaskType.DailyTask)
        {
            childNum = _itemObjs1.Count;
        }
        else if (_curType == TaskType.GrowTask)
        {
            childNum = _itemObjs2.Count;
        }

        if (taskCount == 0)
        {
            return;
        }

        if (childNum > taskCount)
        {
            for (int i = taskCount; i < childNum; i++)
            {
                GameObject obj = null;
                if (_curType == TaskType.DailyTask)
                {
                    obj = _itemObjs1[i];
                }
                else if (_curType == TaskType.GrowTask)
                {
                    obj = _itemObjs2[i];
                }
                obj.SetActive(false);
            }
        }
        else if (childNum < taskCount)
        {
            // i counts only the new items, so new items are named from "0" up whatever their place
            // in the pool.
            for (int i = 0; i < taskCount - childNum; i++)
            {
                GameObject item = GameObject.Instantiate(TaskItem);
                if (_curType == TaskType.DailyTask)
                {
                    // Items are made under the tab's grid so Reposition lays them out at the end.
                    item.transform.parent = _Grid1.transform;
                }
                else if (_curType == TaskType.GrowTask)
                {
                    item.transform.parent = _Grid2.transform;
                }
                item.transform.localScale = Vector3.one;
                item.name = i.ToString();
                if (_curType == TaskType.DailyTask)
                {
                    _itemObjs1.Add(item);
                }
                else if (_curType == TaskType.GrowTask)
                {
                    _itemObjs2.Add(item);
                }
            }
        }
        List<INFO_DAILY_TASK> dailyTasks = Singleton<GameData>.Instance.taskData.dailyTaskInfo;
        List<INFO_GROWTH_TASK> growTaskList = Singleton<GameData>.Instance.taskData.growthTaskInfo;

        // Item i shows task i, so the task lists must have at least taskCount entries in the same
        // order that GetNumByType counts.
        for (int i = 0; i < taskCount; i++)
        {
            GameObject itemObj = null;
            if (_curType == TaskType.DailyTask)
            {
                itemObj = _itemObjs1[i];
            }
            else if (_curType == TaskType.GrowTask)
            {
                itemObj = _itemObjs2[i];
            }
            // Each used item is shown first; a daily task that fails the config check below is
            // hidden again but still takes its slot.
            itemObj.SetActive(true);
            TaskItem taskItem = itemObj.GetComponent<TaskItem>();
            
            if (_curType == TaskType.DailyTask)
            {
                INFO_DAILY_TASK task = dailyTasks[i];
                //日常任务过滤开关
                R2CfgTaskDaily taskCfg = R2CfgTaskDaily.dataMap.Get(task.taskId);
                // A daily task with no R2CfgTaskDaily entry or with enable other than 1 is not
                // shown.
                if (taskCfg == null || taskCfg.enable != 1)
                {
                    itemObj.SetActive(false);
                    continue;
                }
                taskItem.UpdateDailyInfo(task);
            }
            else
            {
                INFO_GROWTH_TASK task = growTaskList[i];
                taskItem.UpdateGrowthInfo(task);
            }
            
        }
        // Reposition lays out the active items and ResetPosition scrolls back to the top after the
        // list changes.
        if (_curType == TaskType.DailyTask)
        {
            _Grid1.Reposition();
            if(listScrollView1 !=null){
				listScrollView1.ResetPosition();
			}
        }
        else if (_curType == TaskType.GrowTask)
        {
            _Grid2.Reposition();
            if(listScrollView2 !=null){
				listScrollView2.ResetPosition();
			}
        }

    }

    public void UpdateTask()
    {
        // Runs the list refresh, then the liveness bar, then the guide, so the guide starts with
        // the window already filled.
        CreateItems();
        UpdateLivenessTask();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.TaskWindow);
    }
    #endregion

    #region liveness
    /// <summary>
    /// Box i on the bar shows liveness task i of the list, so the list order must match the
    /// BoxBtn0, BoxBtn1 and later nodes, and each task id needs an R2CfgTaskLiveness entry.
    /// </summary>
    public void UpdateLivenessTask()
    {
        List<INFO_LIVENESS_TASK> data = Singleton<GameData>.Instance.taskData.livenessTask;
        int canTakeNum = 0;
        short curNum = Singleton<GameData>.Instance.taskData.curLiveness;
        for (int i = 0; i < data.Count; i++)
        {
            INFO_LIVENESS_TASK item = data[i];
            R2CfgTaskLiveness livenessCfg = R2CfgTaskLiveness.dataMap.Get(item.taskId);
            string livenessValue = "S1/BottomUI/ActiveValue/ActiveValue" + i;
            U3DUtils.ChangeLabelTex(_Root, livenessValue, livenessCfg.taskVal.ToString());
            string boxBtn = "S1/BottomUI/Boxs/BoxBtn" + i;
            string icon = "S1/BottomUI/Boxs/BoxBtn" + i + "/Icon";
            string effect = "S1/BottomUI/Boxs/BoxBtn" + i + "/Effect";
            string reward = "S1/BottomUI/Boxs/BoxBtn" + i + "/Rewared";
            // The claimed marker is hidden first and then turned on only for claimed boxes.
            U3DUtils.SetActive(_Root, reward, false);
            GameObject obj = _Root.Find(boxBtn).gameObject;
            GameObject objEffect = _Root.Find(effect).gameObject;
            if (item.done == 1)
            {
                if (item.reward == 1)
                {
                    U3DUtils.SetActive(_Root, reward, true);
                    objEffect.SetActive(false);
                }
                else
                {
                    U3DUtils.SetActive(_Root, reward, false);
                    objEffect.SetActive(true);
                    // Only done and unclaimed boxes get the click handler that claims them.
                    UIEventListener.Get(obj).onClick = OnBoxClick;
                }
                // canTakeNum counts every done box, claimed or not, and sets how many whole steps
                // the bar fills.
                canTakeNum++;
            }
            else
            {
                U3DUtils.ChangeSpriteGray(_Root, icon, true);
                objEffect.SetActive(false);
                
            }
        }
        U3DUtils.ChangeLabelTex(_Root, "S1/BottomUI/CurValue", curNum.ToString());
        // The bar is cut into config count plus one steps. Example: 4 configs give 5 steps of 0.2
        // each.
        int boxNum = R2CfgTaskLiveness.dataMap.Count+1; //活跃度进度条上的奖励数 +1是为了创造动画最后一程
        float percentOffset = 0; //进度条补齐数
        float slideOf = 1.0f / boxNum; // 最小单位长度
        float minNum = 0;
        if (canTakeNum + 1 <= boxNum)
        {
            // Config keys are used here as step numbers, unlike the loop above, which looks
            // configs up by task id. When key canTakeNum is absent, as step 0 may be, minNum stays
            // 0.
            if (R2CfgTaskLiveness.dataMap.ContainsKey(canTakeNum))
            {
                R2CfgTaskLiveness curCfg = R2CfgTaskLiveness.dataMap.Get(canTakeNum);
                minNum = curCfg.taskVal;
            }
            if (R2CfgTaskLiveness.dataMap.ContainsKey(canTakeNum + 1))
            {
                R2CfgTaskLiveness valConfig = R2CfgTaskLiveness.dataMap.Get(canTakeNum + 1);
                // Fills part of the next step in proportion to liveness past the last reached
                // value. Example: canTakeNum 1, taskVal 20 for key 1 and 50 for key 2, curNum 35
                // gives (35 − 20) / (50 − 20) × 0.2 = 0.1, so percent is 0.2 + 0.1 = 0.3.
                if(curNum > minNum)
                {
                    percentOffset = (curNum - minNum) / (valConfig.taskVal- minNum)* slideOf;
                }
                
            }
        }

        // With no next config, percent is just whole steps, so all boxes done leaves the last step
        // empty.
        float percent = slideOf * canTakeNum + percentOffset;
        if (activeProgress != null)
        {
            activeProgress.value = percent;
        }
        
    }

    public virtual void OnBoxClick(GameObject obj)
    {
        // Gets the index from the node name. Example: "BoxBtn0" splits on 'n' into "BoxBt" and
        // "0", so index 0 claims liveness task 0.
        string[] ss = obj.name.Split('n');
        if (ss.Length > 1)
        {
            if (!string.IsNullOrEmpty(ss[1]))
            {
                string taskID = ss[1];
                int index = 0;
                try
                {
                    index = int.Parse(taskID);
                    List<INFO_LIVENESS_TASK> tasks = Singleton<GameData>.Instance.taskData.livenessTask;
                    INFO_LIVENESS_TASK item = tasks[index];
                    Singleton<TaskLogic>.Instance.SendGetLivenessTaskReward(item.taskId);
                }
                catch (FormatException e)
                {
                    Debug.Log(e.ToString());
                }

            }
        }
    }

    /// <summary>
    /// Adds new items for each reward string each time it is called, so OnShowTips clears both
    /// grids before calling it.
    /// </summary>
    void CreateRewardItems()
    {
        if (_RewardGrid != null)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                
                GameObject item = GameObject.Instantiate(RewardItem);
                item.transform.parent = _RewardGrid.transform;
                item.transform.localScale = Vector3.one;
                item.name = i.ToString();
                item.SetActive(true);
                
                RewardItem rewardItem = item.GetComponent<RewardItem>();
                string str = rewardList[i];
                // Each string is split on ',' and read as two ints; the first and second values go
                // to UpdateInfo.
                ArrayList strList = Utils.GetIntListKeys(str, ',');
                if (strList.Count > 0)
                {
                    rewardItem.UpdateInfo((int)strList[0], (int)strList[1], false, false, false);
                }
               
            }
            _RewardGrid.Reposition();
        }

        // The VIP part is skipped when vipList is null or empty, which is the case for VIP levels
        // outside 1 to 15.
        if (_RewardGrid != null && vipList != null && vipList.Count > 0)
        {
            for (int i = 0; i < vipList.Count; i++)
            {
                GameObject item = GameObject.Instantiate(RewardItem);
                item.transform.parent = _VipGrid.transform;
                item.transform.localScale = Vector3.one;
                item.name = i.ToString();

                item.SetActive(true);

                string str = vipList[i];
                ArrayList strList = Utils.GetIntListKeys(str, ',');
                
                RewardItem rewardItem = item.GetComponent<RewardItem>();
                if (strList.Count > 0)
                {
                    rewardItem.UpdateInfo((int)strList[0], (int)strList[1], false, false, false);
                }
            }
            _VipGrid.Reposition();
            
        }
    }

    /// <summary>
    /// Records the box and visible state for IsShowBox, shows or hides the RewardBg popup, and
    /// fills it only when showing.
    /// </summary>
    public void ShowBoxTip(int index, bool bShow)
    {
        curBoxIndex = index;
        bShowTips = bShow;
        U3DUtils.SetActive(_Root, "RewardBg", bShow);
        if (bShow)
        {
            OnShowTips(curBoxIndex);
        }
    }
    public bool IsShowBox()
    {
        return bShowTips;
    }

    /// <summary>
    /// Finds both reward grids on first use and keeps them; later calls reuse the cached grids.
    /// </summary>
    public void OnShowTips(int index)
    {
        GameObject gridObj, grid2Obj;
        if (_RewardGrid == null)
        {
            gridObj = _Root.Find("RewardBg/RewardGrid").gameObject;
            _RewardGrid = gridObj.GetComponent<UIGrid>();
            gridObj.SetActive(true);
        }
        if (_VipGrid == null)
        {
            grid2Obj = _Root.Find("RewardBg/VipGrid").gameObject;
            _VipGrid = grid2Obj.GetComponent<UIGrid>();
            grid2Obj.SetActive(true);
        }
        curBoxIndex = index;
        List<INFO_LIVENESS_TASK> data = Singleton<GameData>.Instance.taskData.livenessTask;
        // index is a position in the liveness task list; the reward config is then looked up by
        // that task's id.
        INFO_LIVENESS_TASK item = data[curBoxIndex];
        R2CfgTaskLiveness cfg = R2CfgTaskLiveness.dataMap.Get(item.taskId);
        rewardList = cfg.reward;
        vipList = null;

        int vipLv = Singleton<GameData>.Instance.playerData.iVipLv;
        U3DUtils.SetActive(_Root, "VipRewardTitle", false);
        switch (vipLv)
        {
            case 1:
                vipList = cfg.vip1;
                break;
            case 2:
                vipList = cfg.vip2;
                break;
            case 3:
                vipList = cfg.vip3;
                break;
            case 4:
                vipList = cfg.vip4;
                break;
            case 5:
                vipList = cfg.vip5;
                break;
            case 6:
                vipList = cfg.vip6;
                break;
            case 7:
                vipList = cfg.vip7;
                break;
            case 8:
                vipList = cfg.vip8;
                break;
            case 9:
                vipList = cfg.vip9;
                break;
            case 10:
                vipList = cfg.vip10;
                break;
            case 11:
                vipList = cfg.vip11;
                break;
            case 12:
                vipList = cfg.vip12;
                break;
            case 13:
                vipList = cfg.vip13;
                break;
            case 14:
                vipList = cfg.vip14;
                break;
            case 15:
                vipList = cfg.vip15;
                break;
            default:
                U3DUtils.SetActive(_Root, "VipRewardTitle", false);
                break;
        }

        var vipLvItem = _Root.Find("RewardBg/VipRewardTitle/VipLvItem").gameObject.GetComponent<VipLV>();
        if (vipLvItem != null)
        {
            vipLvItem.UpdateLv();
        }
        
        // The VIP title is shown for any VIP level above 0 and hidden at 0.
        if (vipLv > 0)
        {
            U3DUtils.SetActive(_Root, "RewardBg/VipRewardTitle", true);
        }
        else
        {
            U3DUtils.SetActive(_Root, "RewardBg/VipRewardTitle", false);
        }
        // Old popup items are removed before CreateRewardItems adds new ones, so items from
        // earlier boxes do not pile up.
        U3DUtils.RemoveAllChild(_Root, "RewardBg/RewardGrid");
        U3DUtils.RemoveAllChild(_Root, "RewardBg/VipGrid");
        CreateRewardItems();
    }
    #endregion
}
