using System.Collections;
using System.Collections.Generic;
using System.Text;
using LanveTo;
using Assets.Scripts.R2Core;
using UnityEngine;
using System;

public class OPActivityWindow1 : WindowBase
{
    Transform _Root;
    GameObject TabWidget;
    UIGrid _Grid;
    UIGrid _ItemGrid;
    UIScrollView _ScrollView;
    UIScrollView _tabScrollView;
    public GameObject OPActivityTab;
    public GameObject RewardItem;
    public GameObject OPActivetyItem;
 
    List<GameObject> tabsList = new List<GameObject>();
    List<GameObject> rewardList = new List<GameObject>();
    private List<short> listIds;
    private UIGrid _table;
    private int toggleChangeCount = 0;
    private short _curActivityId;

    ActivityTips tips;

    OPActivityItemData _curActivityInfo;
    private int _time;
    private float _scrollDelta;
    private int _firstRewardIndex;
    UIToggle[] _toggles = new UIToggle[20];
    Dictionary<int, GameObject> acTablesDic = new Dictionary<int, GameObject>();

    public OPActivityWindow1()
    { }

    public override void OnAwake()
    {
        base.OnAwake();
        _Root = transform;
        _ItemGrid = _Root.Find("ScrollView/Grid").GetComponent<UIGrid>();
        _ScrollView = _Root.Find("ScrollView").GetComponent<UIScrollView>();
        _tabScrollView = _Root.Find("ScrollView1").GetComponent<UIScrollView>();

        TabWidget = _Root.Find("ScrollView1/Grid").gameObject;
        if (TabWidget != null)
        {
            _Grid = TabWidget.GetComponent<UIGrid>();
        }

        GameObject table = _Root.Find("ScrollView/Grid").gameObject;
        if (table)
        {
            _table = table.GetComponent<UIGrid>();
        }

        InvokeRepeating("UpdateCountDown", 0.0f, 1f);

        Init();

        // 注册活动更新回调,主要用于服务器返回领取奖励状况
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

    /// <summary>
    /// 某个活动信息更新回调,主要显示领取奖励及进度
    /// </summary>
    /// <param name="par"></param>
    void OnLimitActivityUpdate(params object[] par)
    {
        short id = (short)par[0];

        // ActivityType - ActivtityID
        if (listIds.Contains(id))
        {
            UpdateItems(id);
            goToSetTab();
        }
    }


    public void Init()
    {
        listIds = Singleton<GameData>.Instance.opActivityData.GetServerOpActivity(LanveTo.ActivityType.OPActivtity);
       
        Assets.Scripts.R2Core.U3DUtils.ChangeLabelTex(_Root, "TitleBG/Name", LanguageRead.TextById("coo_1_79"));

        InitTabs();
    }
    
    /// <summary>
    /// 初始化标签
    /// </summary>
    void InitTabs()
    {
        Singleton<ActivityLogic>.Instance.bAutoTab = false;

        if (listIds.Count <= 0)
            return;

        int TempIndex = -999;

        for (int i = 0; i < listIds.Count; ++i)
        {
            short activityID = listIds[i];

            OPActivityItemData activityData = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(activityID);

            if (activityData == null)
                continue;

            GameObject tab = Instantiate(OPActivityTab) as GameObject;
            tab.transform.parent = _Grid.transform;
            tab.transform.localScale = Vector3.one;
            tab.name = "Tab" + i;
            tab.SetActive(true);

            acTablesDic.Add((int)activityID, tab);
            if (Singleton<ActivityLogic>.Instance.bRewardDic.ContainsKey((int)activityID))
            {
                bool boolValue = Singleton<ActivityLogic>.Instance.bRewardDic[(int)activityID];
                U3DUtils.SetActive(tab.transform, "Reward", boolValue);
                if (boolValue && TempIndex == -999)
                {
                    TempIndex = i;
                }

            }
            else
                U3DUtils.SetActive(tab.transform, "Reward", false);

            // 标签icon
            U3DUtils.ChangeSprite(tab.transform, "Icon", activityData.cfgData.tabIcon);
            tabsList.Add(tab);

            _toggles[i] = tab.GetComponent<UIToggle>();
            if (tabsList.Count == 1)
            {
                _curActivityId = activityID;
                _toggles[i].value = true;
            }

            EventDelegate.Add(_toggles[i].onChange, () => { OnChangeToggle(); toggleChangeCount++; });
        }

        _Grid.Reposition();


        if (TempIndex != -999)
            StartCoroutine(DelaySetTab(TempIndex));

        Singleton<ActivityLogic>.Instance.SendLimitActivity(tabsList.Count > 0 ? _curActivityId : listIds[0]);
    }

    public void goToSetTab()
    {
        if (!Singleton<ActivityLogic>.Instance.bAutoTab)
            return;

        int TempIndex = -999;

        for (int i = 0; i < listIds.Count; ++i)
        {
            short activityID = listIds[i];

            OPActivityItemData activityData = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(activityID);

            if (activityData == null)
                continue;

            if (Singleton<ActivityLogic>.Instance.bRewardDic.ContainsKey((int)activityID))
            {
                bool boolValue = Singleton<ActivityLogic>.Instance.bRewardDic[(int)activityID];
                
                if (boolValue && TempIndex == -999)
                {
                    TempIndex = i;
                }
            }
        }

        if (TempIndex != -999)
            StartCoroutine(DelaySetTab(TempIndex));
    }

    IEnumerator DelaySetTab(int index)
    {
        yield return new WaitForEndOfFrame();

        _toggles[index].Set(true);

        Vector3 thePosition = _tabScrollView.transform.localPosition;

        int theLineNum = index - 4;

        if (theLineNum < 0) theLineNum = 0;

        UIGrid srollviewGrid = TabWidget.GetComponent<UIGrid>();

        _tabScrollView.transform.localPosition = new Vector3(0f - theLineNum * srollviewGrid.cellWidth,
       thePosition.y,
       thePosition.z);

        UIPanel scrollViewPanel = _tabScrollView.GetComponent<UIPanel>();
        Vector2 theClipOffset = scrollViewPanel.clipOffset;
        scrollViewPanel.clipOffset = new Vector2(
            0f + theLineNum * srollviewGrid.cellWidth, theClipOffset.y);
    }

    public void ResetToggle()
    {
        for (int i = 0; i < listIds.Count; ++i)
        {
            UIToggle toggle = _toggles[i];
            if (_curActivityId == listIds[i])
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
        }
    }

    void OnChangeToggle()
    {
        string toggleName = string.Empty;
        int toggleIndex = 0;
        for (int i = 0; i < listIds.Count; ++i)
        {
            UIToggle toggle = _toggles[i];
            if (toggle != null && toggle.value)
            {
                toggleName = UIToggle.current.gameObject.name;
                toggleIndex = i;
                break;
            }
        }

        if (toggleChangeCount <= tabsList.Count)
            return;

        if (!string.IsNullOrEmpty(toggleName))
        {
            short id = listIds[toggleIndex];
            _curActivityId = id;
            // 相应的Tab
            Singleton<ActivityLogic>.Instance.SendLimitActivity(id);
        }
    }

    void CreateRewardItem(ActivityDetailType type, int index, INFO_ACTIVITY_SUB_TASK subTaskInfo)
    {
        GameObject obj = null;
       
            obj = Instantiate(OPActivetyItem) as GameObject;
 
        
        if (obj != null)
        {
            obj.transform.parent = _table.transform;
            obj.transform.localScale = Vector3.one;
            obj.name = "ActivityItem" + index;
            obj.SetActive(true);
            OPActivityRewardItem rewardItem= obj.GetComponent<OPActivityRewardItem>();
            rewardItem.UpdateInfo(_curActivityId, subTaskInfo, RewardItem);
            rewardList.Add(obj);

            UIButton btn = obj.transform.Find("RewardBtn").gameObject.GetComponent<UIButton>();


            //活动说明
            {
                string tipStr = _curActivityInfo.cfgData.detailContent;
                U3DUtils.ChangeLabelTex(obj.transform, "RewardTips", LanguageRead.TextById(tipStr));
#if UNITY_IPHONE
                   foreach(UILabel l in obj.GetComponentsInChildren<UILabel>(true))
                   {
                        
                    l.MarkAsChanged();
                   }
                   obj.transform.localScale = new Vector3(1.0001f,1.00001f,1.0001f);
#endif
                   
                   
            }

            {
                StringBuilder sb = new StringBuilder();
                sb.Append(_curActivityInfo.curProgress);
                sb.Append("/");
                sb.Append(subTaskInfo.subTaskVal);

                U3DUtils.ChangeLabelTex(obj.transform, "ProgressLab", sb.ToString());
            }

            if (subTaskInfo.subTaskState == 0)
            {
                U3DUtils.SetActive(obj.transform, "RewardState", false);
                if (btn != null)
                    btn.enabled = false;
                U3DUtils.ChangeSpriteGray(obj.transform, "RewardBtn", true);
                U3DUtils.ChangeSpriteGray(obj.transform, "RewardBtn/Sprite", true);
            }
            else if (subTaskInfo.subTaskState == 2)
            {
                U3DUtils.SetActive(obj.transform, "RewardBtn", false);
                U3DUtils.SetActive(obj.transform, "RewardState", true);
                U3DUtils.ChangeLabelTex(obj.transform, "RewardState", LanguageRead.TextById("coo_1_16"));
            }
            else
            {
                if (btn != null)
                    btn.enabled = true;

                if (_firstRewardIndex == -1)
                {
                    _firstRewardIndex = index;

                    if (_scrollDelta - 1e-08 < 0)
                        _scrollDelta = 158 * index;
                }
            }
        }
    }

    /// <summary>
    /// 活动更新回调
    /// </summary>
    /// <param name="id"></param>
    public void UpdateItems(short id)
    {
        if (id != _curActivityId)
            return;

        if (acTablesDic.ContainsKey((int)id))
        {
            GameObject tab = acTablesDic[(int)id];

            if (Singleton<ActivityLogic>.Instance.bRewardDic.ContainsKey((int)id))
            {
                bool boolValue = Singleton<ActivityLogic>.Instance.bRewardDic[(int)id];
                U3DUtils.SetActive(tab.transform, "Reward", boolValue);
            }
            else
                U3DUtils.SetActive(tab.transform, "Reward", false);
        }

        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
        
        if (_curActivityInfo != null)
        {
            //背景图
            U3DUtils.ChangeSprite(_Root, "BG", _curActivityInfo.cfgData.picture);

            _time = _curActivityInfo.endTime;


            _time = _curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
            if (_time > 0)
            {
                string timeStr = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));
                U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", timeStr));

            }
            else
                U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132")); //活动已结束 

            ActivityDetailType detailType = (ActivityDetailType)_curActivityInfo.cfgData.detailTypeId;
            for (int i = 0; i < rewardList.Count; i++)
            {
                DestroyImmediate(rewardList[i]);
            }
            rewardList.Clear();
            if (tips != null)
            {
                INFO_ACTIVITY_SUB_TASK tempData = _curActivityInfo.subList[_curActivityInfo.subList.Count - 1];
                tips.UpdateInfo(_curActivityInfo, tempData.subTaskVal);
            }

            string textContent = LanguageRead.TextById(_curActivityInfo.cfgData.content);
            U3DUtils.ChangeLabelTex(_Root, "Tips/RulesLab", textContent);
            string textName = LanguageRead.TextById(_curActivityInfo.cfgData.lanNameID);
            U3DUtils.ChangeLabelTex(_Root, "Tips/NameLab", textName);

            _scrollDelta = 0;
            _firstRewardIndex = -1;

            for (int i = 0; i < _curActivityInfo.subList.Count; i++)
            {
                INFO_ACTIVITY_SUB_TASK subTaskInfo = _curActivityInfo.subList[i];

                if ((subTaskInfo.reward != null && subTaskInfo.reward.Count > 0) ||
                    subTaskInfo.mercenary != 0)
                    CreateRewardItem(detailType, i, subTaskInfo);

            }
        }
        _ItemGrid.Reposition();
        _ScrollView.ResetPosition();

        if (_curActivityInfo != null && _curActivityInfo.subList.Count > 3 && _scrollDelta - 1e-06 > 0)
        {
            _ScrollView.MoveRelative(new Vector3(0, _scrollDelta, 0));
            _ScrollView.UpdatePosition();
        }

        //invoke是为了解决屏幕向上滑动,控件重绘问题
        Invoke("UpdateTable", 1f / 1000);
    }

    public void UpdateTable()
    {
        _table.Reposition();
    }



    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {
            //关闭
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                break;
        }
    }
    
    public void UpdateCountDown()
    {
        _time -= 1;
        string timeStr = Singleton<TimeManager>.Instance.FormatTimeSpan(TimeSpan.FromSeconds(_time));
        
        if (_time > 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_13", timeStr));

        }
        else
            U3DUtils.ChangeLabelTex(_Root, "TimeTips/TimerLabel", LanguageRead.TextById("coo_1_132"));
    }

}
