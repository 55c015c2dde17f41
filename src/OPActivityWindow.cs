/*
 * Shows limited activities as tabs and the selected activity's reward tiers as rows in a table.
 * Init reads the activity ids for a type, and InitTabs builds a tab for each id that has info,
 * selects the first and requests its data. A LimitActivityUpdate event naming a listed id reaches
 * UpdateItems, which rebuilds the rows only for the current activity. A tab click changes
 * _curActivityId and sends a new request. A repeating one-second call counts down _time, the
 * seconds left, which UpdateItems sets from the activity's end time.
 */
using LanveTo;
using UnityEngine;
using Assets.Scripts.R2Core;
using System.Collections.Generic;
using System;

public class OPActivityWindow : WindowBase
{
    private Transform _Root;
    private GameObject TabWidget;
    private UIGrid _Grid;

    /// <summary>
    /// Templates cloned at runtime. OPActivityTab is used once per tab. OPActivetyItem is used for
    /// tiers with four or more rewards and OPActivetyItemS for fewer. The pair ending in 1 serves
    /// CreateRewardItem1, OPNumItems serves progress rows, and RewardItem is cloned for each reward
    /// icon inside a row.
    /// </summary>
    public GameObject OPActivityTab;
    public GameObject RewardItem;
    public GameObject OPActivetyItem;
    public GameObject OPActivetyItemS;
    public GameObject OPActivetyItem1;
    public GameObject OPActivetyItemS1;
    public GameObject OPNumItems;
    public WindowTipButton OPActivityTip;
    /// <summary>
    /// Holds the tabs actually created, in listIds order, without the ids that had no info.
    /// </summary>
    private List<GameObject> tabsList = new List<GameObject>();
    /// <summary>
    /// Holds every row placed under the table. UpdateItems destroys and clears them all before
    /// rebuilding.
    /// </summary>
    private List<GameObject> rewardList = new List<GameObject>();
    private List<short> listIds;
    /// <summary>
    /// Indexed by listIds position, so listIds can hold at most 20 ids. A skipped id leaves its
    /// slot null.
    /// </summary>
    private UIToggle[] _toggles = new UIToggle[20];
    /// <summary>
    /// Parent of all rows and of the tips panel. UpdateTable repositions it.
    /// </summary>
    private UITable _table;
    /// <summary>
    /// Counts toggle change callbacks; OnChangeToggle ignores them until it exceeds tabsList.Count,
    /// so the changes fired while tabs are first set up send no request.
    /// </summary>
    private int toggleChangeCount = 0;
    /// <summary>
    /// The activity whose rows are shown. UpdateItems ignores every other id.
    /// </summary>
    private short _curActivityId;
    /// <summary>
    /// Finds the tab grid, the row table and the tips panel, starts the countdown and subscribes to
    /// LimitActivityUpdate. doDestroy removes that subscription.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        _Root = base.transform;
        TabWidget = _Root.Find("TabWidget").gameObject;
        if (TabWidget != null)
        {
            _Grid = TabWidget.GetComponent<UIGrid>();
        }
        GameObject table = _Root.Find("ScrollView/Table").gameObject;
        if (table)
        {
            _table = table.GetComponent<UITable>();
        }
        // The tips panel is a child of the table, so it is laid out together with the rows.
        tips = _Root.Find("ScrollView/Table/Tips").GetComponent<ActivityTips>();
        // Runs at once and then every second. Until UpdateItems sets _time, the first decrement
        // takes it from 0 to below zero, so the label shows the ended text.
        InvokeRepeating("UpdateCountDown", 0, 1);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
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

    void OnLimitActivityUpdate(params object[] par)
    {
        // par[0] must be a boxed short, since unboxing needs the exact type. Ids outside listIds
        // are ignored here, and UpdateItems drops ids other than the current one.
        short id = (short)par[0];
        if (listIds.Contains(id))
        {
            UpdateItems(id);
        }
    }

    public void Init(ActivityType type)
    {
        // listIds is only set here, so Init must run before events, toggles or ResetToggle use it.
        listIds = Singleton<GameData>.Instance.opActivityData.GetServerOpActivity(type);
        InitTabs();
    }

    /// <summary>
    /// Tab i and toggle slot i both follow listIds order only while every id has info; a skipped id
    /// leaves its toggle slot null, and ResetToggle would read it.
    /// </summary>
    void InitTabs()
    {
        // With no ids, no tab is built and no request is sent.
        if (listIds.Count <= 0)
        {
            return;
        }
        for (var i = 0; i < listIds.Count; i++)
        {
            short id = listIds[i];
            // An id without info gets no tab. Tab names keep the listIds index, so skipping id 1
            // gives Tab0 and Tab2.
            OPActivityItemData iteminfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
            if (iteminfo != null)
            {
                GameObject tab = Instantiate(OPActivityTab) as GameObject;
                tab.transform.parent = _Grid.transform;
                tab.transform.localScale = Vector3.one;
                tab.name = "Tab" + i;
                tab.SetActive(true);
                // Keyed by activity id. A repeated id in listIds makes Dictionary.Add throw.
                acTablesDic.Add(id, tab);
                string tabName = LanguageRead.TextById(iteminfo.cfgData.lanNameID);
                // The tab's Reward marker shows the flag from bRewardDic and is hidden when the id
                // has no entry.
                if (Singleton<ActivityLogic>.Instance.bRewardDic.ContainsKey(id))
                {
                    bool b = Singleton<ActivityLogic>.Instance.bRewardDic[id];
                    tab.transform.SetActive("Reward", b);
                }
                else
                {
                    tab.transform.SetActive("Reward", false);
                }
                tab.transform.ChangeLabelTex("Label", tabName);
                tabsList.Add(tab);
                _toggles[i] = tab.GetComponent<UIToggle>();
                // The first tab created becomes the current activity. Its handler is added after
                // this value is set, so this assignment does not run it.
                if (tabsList.Count == 1)
                {
                    _curActivityId = id;
                    _toggles[i].value = true;
                }

                // OnChangeToggle runs before the increment, so callback k sees a count of k-1. It
                // passes the check only when k-1 exceeds tabsList.Count. With 3 tabs, callbacks 1
                // to 4 are ignored.
                EventDelegate.Add(_toggles[i].onChange, () =>
                {
                    OnChangeToggle();
                    toggleChangeCount++;
                });
            }
        }

        _Grid.Reposition();

        // The selected tab's id is requested; listIds[0] only when no tab was made.
        Singleton<ActivityLogic>.Instance.SendLimitActivity(tabsList.Count > 0 ? _curActivityId : listIds[0]);
    }

    /// <summary>
    /// Turns on the toggle for _curActivityId and turns off every other slot up to listIds.Count.
    /// Each assignment may fire that toggle's onChange.
    /// </summary>
    public void ResetToggle()
    {
        for (int i = 0; i < listIds.Count; i++)
        {
            var p = _toggles[i];
            if (_curActivityId == listIds[i])
            {
                p.value = true;

            }
            else
            {
                p.value = false;
            }
        }
    }

    /// <summary>
    /// Finds the first toggle whose value is on, then requests that activity. Example with 3 tabs:
    /// the setup callbacks bring toggleChangeCount to 3 or less, so only a later click passes the
    /// check.
    /// </summary>
    void OnChangeToggle()
    {
        string toggleName = string.Empty;
        var _index = 0;
        for (int i = 0; i < listIds.Count; i++)
        {
            var p = _toggles[i];
            if (p != null && p.value)
            {
                // The name is taken from the toggle that raised the callback, not from slot i. It
                // is only tested for being non-empty.
                toggleName = UIToggle.current.gameObject.name;
                _index = i;
                break;
            }
        }
        if (toggleChangeCount <= tabsList.Count)
        {
            return;
        }
        if (!string.IsNullOrEmpty(toggleName))
        {
            var activityId = listIds[_index];
            // _curActivityId is updated before the request, so a later LimitActivityUpdate for
            // this id passes the check in UpdateItems.
            _curActivityId = activityId;
            
            Singleton<ActivityLogic>.Instance.SendLimitActivity(activityId);
        }

    }

    /// <summary>
    /// Builds one tier row from the wide or narrow template and fills its rewards through
    /// OPActivityRewardItem.UpdateInfo. States 0 and 2 then hide the claim button and show a state
    /// label in green or red; other states keep the button. For the four types listed below, the
    /// diamond widgets are hidden and Tips is shown.
    /// </summary>
    void CreateRewardItem(ActivityDetailType type, bool bNormal, int index, LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo)
    {
        GameObject child = null;

        if (bNormal)
        {
            child = Instantiate(OPActivetyItem) as GameObject;
        }
        else
        {
            child = Instantiate(OPActivetyItemS) as GameObject;
        }
        // Reads _curActivityInfo, so UpdateItems must set it before calling this method.
        string text = _curActivityInfo.cfgData.detailContent;
        if (child != null)
        {
            child.transform.parent = _table.transform;
            child.transform.localScale = Vector3.one;
            // index is the tier's position in subList, so skipped tiers leave gaps in the row
            // names.
            child.name = "RActivityItem" + index;
            child.SetActive(true);

            OPActivityRewardItem reward = child.GetComponent<OPActivityRewardItem>();
            reward.UpdateInfo(_curActivityId, subTaskInfo, RewardItem);

            rewardList.Add(child);

            if(subTaskInfo.subTaskState==0)
            {
                child.transform.SetActive("RewardBtn", false);
                child.transform.SetActive("RewardState", true);
                child.transform.ChangeLabelTex("RewardState", LanguageRead.TextById("coo_1_15"));
                child.transform.ChangeLabelColor("RewardState", Color.green);
            }
            else if(subTaskInfo.subTaskState==2)
            {
                child.transform.SetActive("RewardBtn", false);
                child.transform.SetActive("RewardState", true);
                child.transform.ChangeLabelTex("RewardState", LanguageRead.TextById("coo_1_16"));
                child.transform.ChangeLabelColor("RewardState", Color.red);
            }

            if ((type == ActivityDetailType.RechargeSign || type == ActivityDetailType.Mercenary || type == ActivityDetailType.CostNum||type==ActivityDetailType.Week))
            {
                child.transform.SetActive("Diamond", false);
                child.transform.SetActive("DiamondValue", false);
                child.transform.SetActive("Tips", true);
                child.transform.ChangeLabelTex("Tips",LanguageRead.TextById("coo_1_12"));
                // For these two types, the shared tip is overwritten with the activity's detail
                // text formatted with subTaskVal.
                if (type == ActivityDetailType.RechargeSign || type == ActivityDetailType.Mercenary)
                {
                    child.transform.ChangeLabelTex("Tips", LanguageRead.TextById(text,subTaskInfo.subTaskVal));
                }
            }
        }
    }

    /// <summary>
    /// Works like CreateRewardItem with the templates ending in 1, but sets no state label and
    /// always shows the detail text of the given item, formatted with subTaskVal. It takes the
    /// activity info as a parameter instead of reading _curActivityInfo.
    /// </summary>
    void CreateRewardItem1(ActivityDetailType type, bool bNormal, int index, LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo, OPActivityItemData item)
    {
        GameObject child = null;

        if (bNormal)
        {
            child = Instantiate(OPActivetyItem1) as GameObject;
        }
        else
        {
            child = Instantiate(OPActivetyItemS1) as GameObject;
        }
        if (child != null)
        {
            child.transform.parent = _table.transform;
            child.transform.localScale = Vector3.one;
            child.name = "RActivityItem" + index;
            child.SetActive(true);

            OPActivityRewardItem reward = child.GetComponent<OPActivityRewardItem>();
            reward.UpdateInfo(_curActivityId, subTaskInfo, RewardItem);

            rewardList.Add(child);
            child.transform.SetActive("Tips", true);
            child.transform.ChangeLabelTex("Tips", LanguageRead.TextById(item.cfgData.detailContent,subTaskInfo.subTaskVal));
        }
     }

    /// <summary>
    /// Builds a progress row that reads commpletNum/subTaskVal, so 3 and 5 give "3/5". Both labels
    /// turn green once commpletNum reaches subTaskVal. State 2 turns them gray, and gray wins
    /// because it is applied after green. A null contentID leaves the content label empty. The
    /// clone is activated only after its labels are filled.
    /// </summary>
    void CreateNumRewardItem(string contentID,int commpletNum, LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo, int index)
    {
        GameObject child = Instantiate(OPNumItems) as GameObject;
        if (child != null)
        {
            child.transform.parent = _table.transform;
            child.transform.localScale = Vector3.one;
            child.name = "ActivityItem" + index;
            string content=string.Empty;
            if(contentID!=null)
            {
              content=LanguageRead.TextById(contentID);
            }

            string progress=commpletNum+"/"+subTaskInfo.subTaskVal;

            child.transform.ChangeLabelTex("Cotent", content);

            child.transform.ChangeLabelTex("Progress", progress);
            if(commpletNum>=subTaskInfo.subTaskVal)
            {
          
                child.transform.ChangeLabelColor("Cotent", Color.green);
                child.transform.ChangeLabelColor("Progress", Color.green);

            }
            if(subTaskInfo.subTaskState==2)
            {
                child.transform.ChangeLabelColor("Cotent", Color.gray);

                child.transform.ChangeLabelColor("Progress", Color.gray);
            }

            child.SetActive(true);

            rewardList.Add(child);
        }
    }


    //更新单个Item,领取一个奖励
    public void UpdateItems(short id)
    {
        // Events for other listed ids stop here, so their tab marker is not refreshed either.
        if (id != _curActivityId)
            return;

        #region 引导
        //引导
        if (acTablesDic.ContainsKey(id))
        {
            // Refreshes the current tab's Reward marker from bRewardDic, hiding it when the id has
            // no entry.
            var tabobj = acTablesDic[id];
            if (Singleton<ActivityLogic>.Instance.bRewardDic.ContainsKey(id))
            {
                bool b = Singleton<ActivityLogic>.Instance.bRewardDic[id];
                tabobj.transform.SetActive("Reward", b);
            }
            else
            {
                tabobj.transform.SetActive("Reward", false);
            }
        }
        #endregion

        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
        // When the info is null, the old rows, timer and tips stay as they were, yet the table is
        // still repositioned below.
        if (_curActivityInfo != null)
        {
            _time = _curActivityInfo.endTime;

            // _time is the number of seconds left. An end time of 1000 and a server time of 940
            // give 60, which UpdateCountDown then lowers by one each second.
            _time = _curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();

            if (_time > 0)
            {
                string time = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));
                _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", time));
            }
            else
            {
                _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
            }
            
            var detailtype = (ActivityDetailType)_curActivityInfo.cfgData.detailTypeId;
            //刷新时清除所有Reward列表
            var n = rewardList.Count;
            // Each refresh rebuilds every row from scratch. No row is updated in place.
            for (int i = 0; i < n; i++)
            {
                DestroyImmediate(rewardList[i]);
            }
            rewardList.Clear();
            //累计领取显示消费钻石数
            if (tips != null)
            {
                // Passes the last tier's value to the tips panel. An empty subList makes the index
                // -1, and the list indexer throws.
                LanveTo.INFO_ACTIVITY_SUB_TASK lastSub = _curActivityInfo.subList[_curActivityInfo.subList.Count - 1];
                tips.UpdateInfo(_curActivityInfo, lastSub.subTaskVal);
            }
            string text = LanguageRead.TextById(_curActivityInfo.cfgData.content);
            // Every listed type builds rows the same way. A tier needs at least one reward or a
            // non-zero mercenary id, and four or more rewards pick the wide template. Types not
            // listed build no rows. CreateRewardItem then varies the labels by type.
            switch (detailtype)
            {
                case ActivityDetailType.Rebate:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {
                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        // A tier with helpers but a null reward list passes this check and then
                        // uses the narrow prefab.
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {
                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true,i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false, i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.CostValue:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {
                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {
                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true,i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false,i, subTaskInfo);
                            }
                        }
                    }

                    break;
                case ActivityDetailType.CostNum:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {

                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true,i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false,i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.RechargeSign:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {

                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true,i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false,i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.Mercenary:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {

                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true,i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false,i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.Week:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {

                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true, i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype,false, i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.LVRank:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {

                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype, true, i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false, i, subTaskInfo);
                            }
                        }
                    }
                    break;
                case ActivityDetailType.PVPRank:
                    for (var i = 0; i < _curActivityInfo.subList.Count; i++)
                    {

                        LanveTo.INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];
                        if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) || subTaskInfo.mercenary != 0)
                        {
                         
                            if (subTaskInfo.reward != null && subTaskInfo.reward.Count >= 4)
                            {
                                CreateRewardItem(detailtype,true, i, subTaskInfo);
                            }
                            else
                            {
                                CreateRewardItem(detailtype, false, i, subTaskInfo);
                            }
                        }
                    }
                    break;
            }
        }
        // Repositioning is scheduled through Invoke instead of running here. It runs even when the
        // info was null.
        Invoke("UpdateTable",0.001f);
    }

    public void UpdateTable()
    {
        _table.Reposition();
     
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Only a button named Close acts here, removing this window through UIManager. Other names
        // reach only the base handler.
        switch (go.name)
        {
            case "Close":
               Singleton<UIManager>.Instance.removeWindow(this, null);
               break;
        }
    }
    
    public void UpdateCountDown()
    {
        // Lowers _time by one on each call. At zero or below it keeps decreasing and shows the
        // ended text; only UpdateItems resets it from the server clock.
        _time--;
        string time = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));

        if (_time > 0)
        {
            _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", time));
        }
        else
        {
            _Root.ChangeLabelTex("TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
        }
    }
    /// <summary>
    /// Refreshed with the last tier's value on each rebuild. When it is null, that step is skipped.
    /// </summary>
    private ActivityTips tips;
    private OPActivityItemData _curActivityInfo;
    private int _time;

    /// <summary>
    /// Maps activity id to its tab so UpdateItems can refresh that tab's Reward marker.
    /// </summary>
    private Dictionary<int, GameObject> acTablesDic = new Dictionary<int, GameObject>();

    static Dictionary<string, int> agi;
}
