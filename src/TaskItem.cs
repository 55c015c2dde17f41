/*
 * Fills one row of a task list for daily, growth or beginner tasks and handles its buttons. Awake
 * caches the row root, the go-to button and the reward grid, so it must run before any Update
 * method. Each Update method reads the task's config row, sets labels and icons, and shows the
 * go-to button, a claim button or a claimed stamp by progress or state. Growth rows build reward
 * slots from a RewardItem prefab and remember their item ids, and the claim handlers check for a
 * full pack with those ids before asking TaskLogic to send the claim.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using System.Collections.Generic;
using OBRANOR;

class TaskItem : MonoBehaviour
{
    protected Transform _Root;
    protected int _id;
    protected GameObject _btnGotoObj;
    public TaskType _taskType;
    /// <summary>
    /// Target window for the go-to button, set from the daily or beginner config row.
    /// </summary>
    UIManager.WindowID windowId;
    /// <summary>
    /// Reward item ids for the beginner claim pack check; added to on each UpdateGuideTaskInfo call
    /// and not cleared in this class.
    /// </summary>
    private List<int> itemIdlist = new List<int>();
    /// <summary>
    /// Reward item ids of the current growth row, rebuilt on each UpdateGrowthInfo.
    /// </summary>
    private List<int> growthRewardIdList = new List<int>();
    /// <summary>
    /// Prefab cloned for each growth reward; it needs a RewardItem component.
    /// </summary>
    public GameObject itemObj;
    private UIGrid _Grid;

    public void Awake()
    {
        _Root = this.transform;
        _btnGotoObj = _Root.Find("GotoBtn").gameObject;
        // Assigned with = rather than +=, replacing any earlier handler; OnBtnClick tells the
        // buttons apart by GameObject name.
        UIEventListener.Get(_btnGotoObj).onClick = OnBtnClick;

        GameObject rewardGrid = _Root.Find("RewardItems").gameObject;
        if (null != rewardGrid)
        {
            _Grid = rewardGrid.GetComponent<UIGrid>();
        }
    }

    /// <summary>
    /// Resets every optional element first so a reused row starts clean, then marks the task done
    /// only when doCount equals maxCount exactly.
    /// </summary>
    public virtual void UpdateDailyInfo(LanveTo.INFO_DAILY_TASK taskItem)
    {
        this._id = taskItem.taskId;

        U3DUtils.SetActive(_Root, "GotoBtn", true);
        U3DUtils.SetActive(_Root, "Icon", true);
        U3DUtils.SetActive(_Root, "GetRewardBtn", false);
        U3DUtils.SetActive(_Root, "RewardState", false);
        U3DUtils.SetActive(_Root, "GrowthRewarded", false);
        U3DUtils.SetActive(_Root, "RewardBG", false);
        U3DUtils.SetActive(_Root, "RewardItems", false);
        R2CfgTaskDaily taskItemData = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Get(_id);

        // The config's window id is cast straight to the enum; NONE makes the go-to button do
        // nothing.
        windowId = (UIManager.WindowID)taskItemData.windowID;

        U3DUtils.ChangeLabelTex(_Root, "NameLab", LanguageRead.TextById(taskItemData.lanNameID));
        U3DUtils.ChangeLabelTex(_Root, "DetailLab", LanguageRead.TextById(taskItemData.description, taskItem.doCount, taskItemData.maxCount));
        U3DUtils.ChangeSprite(_Root, "Icon", taskItemData.icon);
        if (taskItem.doCount == taskItemData.maxCount)
        {
            U3DUtils.SetActive(_Root, "RewardState", true);
            U3DUtils.SetActive(_Root, "GotoBtn", false);
            U3DUtils.ChangeSprite(_Root, "RewardState", "M_Pass");
        }
        else
        {
            U3DUtils.ChangeSprite(_Root, "T_SillKuang1");
            U3DUtils.SetActive(_Root, "RewardState", false);
        }
    }

    public void UpdateGrowthInfo(LanveTo.INFO_GROWTH_TASK taskItem)
    {
        this._id = taskItem.taskId;

        // Growth config rows are keyed by task id times 100 plus the sub-task id, so task 3 at
        // sub-task 2 reads row 302; a missing row is only logged before the lookup still runs.
        int curID = _id * 100 + taskItem.curSubTaskId;
        if (!R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.ContainsKey(curID))
        {
            Debug.Log("*****************　　　cant find curID:" + curID+"*****************");
        }
        R2CfgTaskGrowth taskItemData = R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.Get(curID);
        U3DUtils.ChangeLabelTex(_Root, "NameLab", LanguageRead.TextById(taskItemData.lanNameID));
        U3DUtils.SetActive(_Root, "GotoBtn", false);

        string tips = string.Empty;
        // With showProgress 1 the text carries progress as maxVal/val, for example 40/100;
        // otherwise only the target value.
        if (taskItemData.showProgress == 1)
        {
            tips = LanguageRead.TextById(taskItemData.description, taskItem.maxVal + "/" +taskItemData.val);
        }
        else
        {
            tips = LanguageRead.TextById(taskItemData.description, taskItemData.val);
        }
        // In progress hides both the claim button and the stamp; done shows the claim button wired
        // to OnBtnClick; claimed shows the stamp.
        switch ((CommEnum.ENUM_TASKSTATE)taskItem.state)
        {
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_ING:
                U3DUtils.ChangeSprite(_Root, "T_SillKuang1");
                U3DUtils.SetActive(_Root, "RewardState", false);
                U3DUtils.SetActive(_Root, "GetRewardBtn", false);
                break;
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_DONE:
                U3DUtils.ChangeSprite(_Root, "T_SillKuang1");
                U3DUtils.SetActive(_Root, "GetRewardBtn", true);
                GameObject taskReward = _Root.Find("GetRewardBtn").gameObject;
                UIEventListener.Get(taskReward).onClick = OnBtnClick;
                U3DUtils.SetActive(_Root, "RewardState", false);
                // RewardState stays hidden here, so the ReceiveAward sprite is only seen if the
                // stamp is shown later.
                U3DUtils.ChangeSprite(_Root, "RewardState", "ReceiveAward");
                break;
            case CommEnum.ENUM_TASKSTATE.TASKSTATE_REWARD:
                U3DUtils.SetActive(_Root, "RewardState", true);
                U3DUtils.SetActive(_Root, "GetRewardBtn", false);
                break;
        }
        // For tasks 3 and 4 the config value is a map id, and the detail text shows that map's
        // localized name instead of the tips built above.
        if (_id == 3 || _id == 4)
        {
            string mapID = R2ConfigBase<int, R2CfgMap>.dataMap.Get(taskItemData.val).lanNameID;
            string mapName = LanguageRead.TextById(mapID);
            U3DUtils.ChangeLabelTex(_Root, "DetailLab", LanguageRead.TextById(taskItemData.description, mapName));
        }
        else
        {
            if (!string.IsNullOrEmpty(tips))
            {
                U3DUtils.ChangeLabelTex(_Root, "DetailLab", tips);
            }
        }
        U3DUtils.SetActive(_Root, "RewardBG", true);
        U3DUtils.SetActive(_Root, "RewardItems", true);
        // Old slots and ids are removed first so the grid and the pack check hold only this row's
        // rewards.
        U3DUtils.RemoveAllChild(_Root, "RewardItems");
        growthRewardIdList.Clear();
        List<string> rewards = taskItemData.reward;
        // Only the first reward entry is shown; each entry is a comma-separated item id and stack,
        // so it needs at least two numbers.
        for (int i = 0; i < 1; i++)
        {
            string reward = rewards[i];
            var rewList = Utils.GetIntListKeys(reward, ',');
            if (rewList.Count > 0)
            {
                int itemid = (int)rewList[0];
                growthRewardIdList.Add(itemid);
                int stack = (int)rewList[1];
                GameObject item = GameObject.Instantiate(itemObj) as GameObject;
                // Parented to the grid and reset to unit scale so Reposition below lays it out at
                // the grid's size.
                item.transform.parent = _Grid.transform;
                item.transform.localScale = new Vector3(1, 1, 1);
                item.name = i.ToString();
                item.SetActive(true);
                RewardItem startItem = item.GetComponent<RewardItem>();
                startItem.UpdateInfo(itemid, stack);
            }
        }
        _Grid.Reposition();
    }

    /// <summary>
    /// Completion is judged from taskInfo.doCount while the detail text shows the separate doCount
    /// argument; the reward slot is built with bShowDetail so tapping it opens item detail.
    /// </summary>
    public virtual void UpdateGuideTaskInfo(LanveTo.INFO_NEWBIE_TASK taskInfo, short doCount)
    {
        this._id = taskInfo.taskId;

        U3DUtils.SetActive(_Root, "GotoBtn", true);
        U3DUtils.SetActive(_Root, "Icon", true);
        U3DUtils.SetActive(_Root, "GetRewardBtn", false);
        U3DUtils.SetActive(_Root, "RewardState", false);
        U3DUtils.SetActive(_Root, "RewardItems", false);
        R2CfgTaskNewbie taskItemData = R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Get(taskInfo.taskId);

        windowId = (UIManager.WindowID)taskItemData.windowID;

        U3DUtils.ChangeLabelTex(_Root, "NameLab", LanguageRead.TextById(taskItemData.lanNameID));
        GameObject taskReward = _Root.Find("GetRewardBtn").gameObject;
        // The claim button here goes to OnGuideTaskReward, not OnBtnClick.
        UIEventListener.Get(taskReward).onClick = OnGuideTaskReward;
        U3DUtils.ChangeLabelTex(_Root, "DetailLab", LanguageRead.TextById(taskItemData.lanDescId, doCount, taskItemData.maxCount));
        RewardItem reward = _Root.Find("RewardItem").GetComponent<RewardItem>();
        reward.UpdateInfo(taskInfo.reward.itemId, taskInfo.reward.stack,false,true,false);
        itemIdlist.Add(taskInfo.reward.itemId);
        if (taskInfo.doCount >= taskItemData.maxCount)
        {
            U3DUtils.ChangeSprite(_Root, "NameKuang1");
            U3DUtils.SetActive(_Root, "GotoBtn", false);
            U3DUtils.SetActive(_Root, "GetRewardBtn", true);
        }
        else
        {
            U3DUtils.ChangeSprite(_Root, "NameKuang2");
            U3DUtils.SetActive(_Root, "GetRewardBtn", false);
            U3DUtils.SetActive(_Root, "GotoBtn", true);
        }
    }

    public void OnGuideTaskReward(GameObject obj)
    {
        // The claim is sent only when the pack check returns false.
        if (false == Singleton<GameData>.Instance.CheckPackFull(itemIdlist))
        {
            Singleton<TaskLogic>.Instance.SendGuideTaskReward((short)_id);
        }
    }

    public virtual void OnBtnClick(GameObject obj)
    {
        // Buttons are matched by GameObject name, so renaming GotoBtn or GetRewardBtn in the
        // prefab leaves them without an action.
        switch (obj.name)
        {
            case "GotoBtn":
                // Closes both task windows and opens the main town first, then opens the target
                // window.
                if (windowId != UIManager.WindowID.NONE)
                {
                    Singleton<UIManager>.Instance.removeWindowByName("TaskWindow");
                    Singleton<UIManager>.Instance.removeWindowByName("GuideTaskWindow");
                    Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                    Singleton<UIManager>.Instance.OpenUIWindow(windowId);
                }
                break;
            case "GetRewardBtn":
                List<int> taskList = new List<int>();
                // The pack check is given the reward item ids shown in the row, as in the beginner
                // task claim.
                taskList.AddRange(growthRewardIdList);
                if (false == Singleton<GameData>.Instance.CheckPackFull(taskList))
                {
                    Singleton<TaskLogic>.Instance.SendGetGrowthTaskReward((short)_id);
                }
                break;
        }
    }
}
