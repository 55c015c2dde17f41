/*
 * Drives the shake activity window. Init stores an activity id and requests its data. A matching
 * LimitActivityUpdate event then runs UpdateUI, which reloads the activity record and fills the
 * price, count, value and progress bar. It also sets the three reward boxes from the record's
 * sub-tasks. A ShakeResult event runs showShakeReward, which shows the three shake rewards with
 * tweens. Buttons send shakes, open a box's reward popup and claim a box in state 1. Each frame
 * DoUpdate counts down to the activity's end and closes the window when the time runs out.
 */
using Assets.Scripts.R2Core;
using System;
using System.Collections.Generic;
using LitJson;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class YaoYiYaoWindow : WindowBase
{
    /// <summary>
    /// Holds the id passed to Init. OnLimitActivityUpdate ignores events that carry any other id.
    /// </summary>
    private short _curActivityId;

    /// <summary>
    /// Set by UpdateUI and null until the first update. While it is null, DoUpdate skips the
    /// countdown.
    /// </summary>
    private OPActivityItemData _curActivityInfo;

    /// <summary>
    /// Holds the box whose popup was opened last by ShowBoxReward. The Type3Confirm handler uses it
    /// to choose which sub-task to claim.
    /// </summary>
    private int _boxIndex;

    /// <summary>
    /// This and the following properties look up their child by path on every access, with no
    /// caching. DoUpdate therefore searches for TimeLabel every frame.
    /// </summary>
    private UILabel leftTime => Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform,
        "TimeLabel").GetComponent<UILabel>();

    private UILabel valueLabel => Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform,
        "ValueLabel").GetComponent<UILabel>();

    private UILabel yaoYiYaoNumLabel => Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform,
        "UpUIPanel/NumBg/NumLabel").GetComponent<UILabel>();

    private GameObject diamondGO => Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "UpUIPanel/Price");

    private UILabel diamondNeedNum =>
        Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "UpUIPanel/Price/PriceLabel").GetComponent<UILabel>();

    private GameObject freeGO => Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "UpUIPanel/FreeLabel");

    private UIProgressBar theSlider =>
        Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "BottomUI/ActiveProgress")
            .GetComponent<UIProgressBar>();

    private UILabel value1Label =>
        Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "BottomUI/ActiveValue/ActiveValue1")
            .GetComponent<UILabel>();

    private UILabel value2Label =>
        Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "BottomUI/ActiveValue/ActiveValue2")
            .GetComponent<UILabel>();

    private UILabel value3Label =>
        Assets.Scripts.R2Core.U3DUtils.GetObject(base.transform, "BottomUI/ActiveValue/ActiveValue3")
            .GetComponent<UILabel>();

    /// <summary>
    /// Each registration here is mirrored in doDestroy by UnRegisterEvent, using the same event
    /// type and handler.
    /// </summary>
    private void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShakeResult, ShakeResultUI);
    }

    public void Start()
    {
        ShowUI();
    }

    public override void doDestroy()
    {
        base.doDestroy();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ShakeResult, ShakeResultUI);
    }

    /// <summary>
    /// Routes clicks by the clicked object's name. Names not listed here get only the base
    /// handling.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string name = go.name;
        if (name != null)
        {
            switch (name)
            {
            case "YaoyiyaoBtn":
                Singleton<ActivityLogic>.Instance.SendShake();
                break;
            // Box buttons 1 to 3 map to the zero-based sub-task indexes 0 to 2.
            case "BoxBtn1":
                ShowBoxReward(0);
                break;
            case "BoxBtn2":
                ShowBoxReward(1);
                break;
            case "BoxBtn3":
                ShowBoxReward(2);
                break;
            case "Type3Confirm":
                // Works on the box chosen last in ShowBoxReward. A sub-task in state 1 is claimed
                // through SendLimitReward with the activity and sub-task ids. Any other state only
                // closes the popup.
                LanveTo.INFO_ACTIVITY_SUB_TASK subTaskItemData = _curActivityInfo.subList[_boxIndex];
                if (subTaskItemData.subTaskState == 1)
                {
                    Singleton<ActivityLogic>.Instance.SendLimitReward(_curActivityInfo.id, subTaskItemData.subTaskId);
                    HideBoxReward();
                }
                else
                {
                    HideBoxReward();
                }
                break;
            case "Type3CloseBtn":
                HideBoxReward();
                break;
            }
        }
    }

    public override void DoUpdate()
    {
        base.DoUpdate();
        if (_curActivityInfo == null)
        {
            return;
        }

        // Remaining seconds are endTime minus the current server UTC time, clamped to zero. For
        // example, an endTime of 1000 at server time 940 leaves 60 seconds, which FormatTimeSpan3
        // formats for the yao1005 text.
        double timeRemaining = _curActivityInfo.datasource.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
        if (timeRemaining < 0)
        {
            timeRemaining = 0;
        }
        TimeSpan ts = TimeSpan.FromSeconds(timeRemaining);
        leftTime.text = string.Format(LanguageRead.TextById("yao1005"),
                                      Singleton<TimeManager>.Instance.FormatTimeSpan3(ts));

        // Once the time reaches zero, the window removes itself by its GameObject name.
        if (timeRemaining <= 0)
        {
            Singleton<UIManager>.Instance.removeWindowByName(gameObject.name);
        }
    }

    /// <summary>
    /// Stores the id and asks for that activity's data. The labels fill in only when a
    /// LimitActivityUpdate event with this id reaches UpdateUI.
    /// </summary>
    public void Init(short id)
    {
        _curActivityId = id;
        Singleton<ActivityLogic>.Instance.SendLimitActivity(id);
    }

    /// <summary>
    /// Empty. Start calls it, so the visible contents come from UpdateUI.
    /// </summary>
    public void ShowUI()
    {
    }

    /// <summary>
    /// Rebuilds the whole UI. The id argument is not read, and the record is looked up with id 48.
    /// If no record is found, the method returns and leaves the UI unchanged.
    /// </summary>
    public void UpdateUI(short id)
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(48);
        if (_curActivityInfo == null)
        {
            return;
        }
        // Requests the shake data again on every refresh.
        Singleton<ActivityLogic>.Instance.SendShakeGet();

        var needYaoYiYaoNum = _curActivityInfo.datasource.paramOne;
        var hadYaoYiYaoNum = _curActivityInfo.datasource.paramTwo;
        var totalYaoYiYaoNum = _curActivityInfo.datasource.paramThree;
        yaoYiYaoNumLabel.text = string.Format(LanguageRead.TextById("yao1002"), hadYaoYiYaoNum,
                                              totalYaoYiYaoNum);
        // A paramOne of zero shows the free label. Any other value shows the diamond price with
        // that number.
        if (needYaoYiYaoNum == 0)
        {
            diamondGO.SetActive(false);
            freeGO.SetActive(true);
        }
        else
        {
            diamondGO.SetActive(true);
            freeGO.SetActive(false);
            diamondNeedNum.text = needYaoYiYaoNum.ToString();
        }

        var value = _curActivityInfo.datasource.val;
        valueLabel.text = string.Format(LanguageRead.TextById("yao1004"), value);

        // The thresholds 1400, 8400 and 14000 set the three box marks. The bar is piecewise
        // linear, so these marks sit at 0.1, 0.5 and 0.9 however far apart the thresholds are.
        value1Label.text = "1400";
        value2Label.text = "8400";
        value3Label.text = "14000";
        int tmpValue = 0;
        float tmpValue1 = 0;
        // For example, a value of 4900 falls in the second band: 0.1 + 0.4 * (3500 / 7000) = 0.3.
        // A value of 14000 or more fills the bar to 1.
        if (value < 1400)
        {
            tmpValue1 = (float)(0.1 * (value / 1400f));
            tmpValue = 0;
        }
        else if (value < 8400)
        {
            tmpValue1 = (float)(0.1 + 0.4 * ((value - 1400) / 7000f));
            tmpValue = 1;
        }
        else if (value < 14000)
        {
            tmpValue1 = (float)(0.5 + 0.4 * ((value - 8400) / 5600f));
            tmpValue = 2;
        }
        else
        {
            tmpValue1 = 1;
            tmpValue = 3;
        }
        theSlider.value = tmpValue1;
        // Refreshes the boxes after the bar, using the same _curActivityInfo.
        ShowBox();
    }

    /// <summary>
    /// Chooses between the shake panel and the reward panel. The reward panel is shown only when
    /// shakeRewardList holds exactly three entries. Otherwise the shake panel is shown and the
    /// reward panel is hidden.
    /// </summary>
    private void showShakeReward()
    {
        GameObject upUIGO = Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "UpUIPanel");
        GameObject rewardUIGO = Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "RewardUIPanel");

        bool isActive = false;
        if (Singleton<ActivityLogic>.Instance.shakeRewardList.Count == 3)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
        }
        if (isActive)
        {
            upUIGO.SetActive(false);
            rewardUIGO.SetActive(true);
            // RewardItem1 to RewardItem3 take list entries 0 to 2. Each item's scale and position
            // tweens are reset to the beginning and played forward, so the animation replays on
            // every result.
            for (int i = 1; i <= 3; i++)
            {
                // After the count check above, this early return cannot trigger, because the list
                // holds exactly three entries.
                if (Singleton<ActivityLogic>.Instance.shakeRewardList.Count < i)
                {
                    return;
                }

                var info = Singleton<ActivityLogic>.Instance.shakeRewardList[i - 1];
                RewardItem rewardItem = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                           "RewardUIPanel/RewardItem" + i).GetComponent<
                    RewardItem>();
                rewardItem.UpdateInfo(info.itemId, info.stack, false, true, false);
                rewardItem.toGoodsDetailWindowType = GoodsStoregePos.GetReward;
                var twnScale = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                     "RewardUIPanel/RewardItem" + i).GetComponent<
                    TweenScale>();
                twnScale.ResetToBeginning();
                twnScale.PlayForward();
                var twnPos = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                    "RewardUIPanel/RewardItem" + i).GetComponent<
                    TweenPosition>();
                twnPos.ResetToBeginning();
                twnPos.PlayForward();
            }
        }
        else
        {
            upUIGO.SetActive(true);
            rewardUIGO.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes up to three box buttons from subList in order. It stops early when subList has
    /// fewer than three entries.
    /// </summary>
    private void ShowBox()
    {
        for (int i = 0; i < 3; i++)
        {
            if (_curActivityInfo.subList.Count < i + 1)
            {
                return;
            }
            LanveTo.INFO_ACTIVITY_SUB_TASK subTaskItemInfo = _curActivityInfo.subList[i];

            GameObject selectBG = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                              "BottomUI/Boxs/BoxBtn" + (i + 1) + "/select");
            // The highlight and the Rewared marker are hidden first. A state other than 0, 1 or 2
            // therefore leaves both hidden, and the icon's grey setting unchanged.
            selectBG.SetActive(false);
            UISprite icon = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                      "BottomUI/Boxs/BoxBtn" + (i + 1) + "/Icon").GetComponent<
               UISprite>();
            GameObject rewardSign = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                           "BottomUI/Boxs/BoxBtn" + (i + 1) + "/Rewared");
            rewardSign.SetActive(false);

            // State 0 greys the icon. State 1 shows the highlight in colour. State 2 also shows
            // the Rewared marker.
            if (subTaskItemInfo.subTaskState == 0)
            {
                selectBG.SetActive(false);
                rewardSign.SetActive(false);
                Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(icon, true);
            }
            else if (subTaskItemInfo.subTaskState == 1)
            {
                selectBG.SetActive(true);
                rewardSign.SetActive(false);
                Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(icon, false);
            }
            else if (subTaskItemInfo.subTaskState == 2)
            {
                selectBG.SetActive(true);
                rewardSign.SetActive(true);
                Assets.Scripts.R2Core.U3DUtils.ChangeSpriteGrey(icon, false);
            }
        }
    }

    /// <summary>
    /// Opens the Type3 popup for one box. It clears the grid and adds one copy of RewardItemPrefab
    /// for each reward entry, then repositions the grid.
    /// </summary>
    private void ShowBoxReward(int index)
    {
        _boxIndex = index;
        GameObject type3GO = transform.FindChild("Type3").gameObject;
        type3GO.SetActive(true);
        UIGrid grid = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                                "Type3/Contain/Scroll View/Gird").GetComponent<UIGrid>();
        GameObjectTools.ClearChild(grid.transform);
        grid.Reposition();
        GameObject prefab = Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                               "Type3/Contain/RewardItemPrefab");
        // Indexes subList directly, so index must be less than its count.
        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskItemData = _curActivityInfo.subList[index];
        List<INFO_ACTIVITY_ITEM> rewardList = subTaskItemData.reward;
        for (int i = 0; i < rewardList.Count; i++)
        {
            int itemId = rewardList[i].itemID;
            GameObject rewardGO = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as
                GameObject;
            // Position and scale are reset after reparenting, so each copy starts from a known
            // local transform before the grid lays them out.
            rewardGO.transform.SetParent(grid.transform);
            rewardGO.SetActive(true);
            rewardGO.transform.localPosition = Vector3.zero;
            rewardGO.transform.localScale = Vector3.one;
            RewardItem item = rewardGO.GetComponent<RewardItem>();
            item.UpdateInfo(itemId, rewardList[i].num, false, true, false);
        }
        grid.Reposition();
        UILabel conform =
            Assets.Scripts.R2Core.U3DUtils.GetObject(transform,
                                "Type3/Bottom3/Type3Confirm/Label").GetComponent<UILabel>();
        // The label reads yao1008 only in state 1. This matches the confirm handler, which sends a
        // claim only in that state.
        if (subTaskItemData.subTaskState == 1)
        {
            conform.text = LanguageRead.TextById("yao1008");
        }
        else
        {
            conform.text = LanguageRead.TextById("Basic_150");
        }
    }

    private void HideBoxReward()
    {
        // Only deactivates the popup. Its reward children stay until the next ShowBoxReward clears
        // them.
        GameObject type3GO = transform.FindChild("Type3").gameObject;
        type3GO.SetActive(false);
    }

    private void OnLimitActivityUpdate(object[] par)
    {
        // par[0] must be a boxed short. Unboxing any other type throws. Events for other
        // activities are ignored.
        short activityId = (short)par[0];
        if (activityId != _curActivityId)
        {
            return;
        }
        UpdateUI(activityId);
    }

    private void ShakeResultUI(object[] par)
    {
        // The event arguments are not used. The rewards are read from
        // ActivityLogic.shakeRewardList instead.
        showShakeReward();
    }
}
