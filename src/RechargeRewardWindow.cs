/*
 * Shows a recharge-reward window for a limited activity: a progress bar over four reward tiers,
 * tier markers and a countdown to the activity's end. Init stores an activity id and calls
 * SendLimitActivity, and the LimitActivityUpdate event redraws the window when its id matches.
 * That event is registered in Awake and removed in doDestroy. UpdateUI always reads activity 46,
 * whatever id it receives, and DoUpdate uses that data every frame to refresh the countdown.
 */
using Assets.Scripts.R2Core;
using UnityEngine;
using System.Collections.Generic;
using System;
public class RechargeRewardWindow : WindowBase
{
    /// <summary>
    /// Stays 0 until Init runs, so events for activity 0 pass the filter before then.
    /// </summary>
    private Int16 _curActivityId;
    private OPActivityItemData _curActivityInfo;
    public RechargeRewardWindow()
        : base()
    {
    }

    private UILabel rechageLabel
    {
        get
        {
            return U3DUtils.GetObject(this.transform, "RechageLabel").GetComponent<UILabel>();
        }
    }
    private UILabel leftTime
    {
        get
        {
            return U3DUtils.GetObject(this.transform, "TimeLabel").GetComponent<UILabel>();
        }
    }
    private UIProgressBar theSlider
    {
        get
        {
            return U3DUtils.GetObject(this.transform, "SliderBg1").GetComponent<UIProgressBar>();
        }
    }

    void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
    }

    #region 初始化

    public void Start()
    {
        ShowUI();
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string goName = go.name;
        switch (goName)
        {
            case "BuyBtn":
                // 打开商店界面：其中已经有限购活动
                Singleton<UIManager>.Instance.openDialogWindow<RechargeWindow>();
                break;

        } // end switch


    }

    public override void DoUpdate()
    {
        base.DoUpdate();
        // Stays null until UpdateUI finds activity 46, so the countdown is skipped until then.
        if(_curActivityInfo == null)
        {
            return;
        }
        // endTime and the server UTC time are treated as seconds. A past end time is clamped to
        // zero, so the label shows zero rather than a negative span.
        double leftSeconds = _curActivityInfo.datasource.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC();
        if (leftSeconds < 0)
        {
            leftSeconds = 0;
        }
        TimeSpan ts = TimeSpan.FromSeconds(leftSeconds);
        leftTime.text = string.Format(LanguageRead.TextById("limitshop1003"), Singleton<TimeManager>.Instance.FormatTimeSpan3(ts));
    }
    #endregion
    #region 数据相关
    /// <summary>
    /// 初始化 当前界面对应的限购id
    /// </summary>
    /// <param name="id"></param>
    public void Init(short id)
    {
        _curActivityId = id;
        Singleton<ActivityLogic>.Instance.SendLimitActivity(id);
    }

    #endregion
    #region 事件处理
    public void ShowUI()
    {
        UpdateUI(1);
    }
    public void UpdateUI(Int16 id)
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(46);
        if(_curActivityInfo == null)
        {
            return;
        }
        int aa =_curActivityInfo.datasource.val;
        int theValue = 0;
        rechageLabel.text = string.Format(LanguageRead.TextById("coo_1_148"), aa);
        float temp = 0;
        // Four thresholds (600, 1500, 6000, 20000) end at bar values 0.1, 0.4, 0.7 and 1.0, and
        // each band is linear. For example, aa = 1050 gives 0.1 + 0.3 × 450/900 = 0.25, with
        // theValue = 1.
        if (aa < 600)
        {
            temp = (float)(0.1 * ((float)aa / 600)); theValue = 0;
        }
        else if (aa < 1500)
        {
            temp = (float)(.1 + .3 * ((float)(aa - 600) / 900)); theValue = 1;
        }
        else if (aa < 6000)
        {
            temp = (float)(.4 + .3 * ((float)(aa - 1500) / 4500)); theValue = 2;
        }
        else if (aa < 20000)
        {
            temp = (float)(.7 + .3 * ((float)(aa - 6000) / 14000)); theValue = 3;
        }
        else
        {
            temp = 1;theValue = 4;
        }
        theSlider.value = temp;
        // Shows the GetSign marker on Level1 to Level4 for each tier already passed. For example,
        // theValue = 2 shows Level1 and Level2 and hides the rest.
        for (int i = 0; i < 4; i++)
        {
            var getobj = U3DUtils.GetObject(this.transform, "Level" + (i + 1) + "/GetSign");
            if (i < theValue)
            {
                getobj.SetActive(true);
            }
            else
            {
                getobj.SetActive(false);
            }
        }

    }

    private void OnLimitActivityUpdate(params object[] par)
    {
        // Unboxes the first argument as Int16, so an event raised with any other boxed type throws
        // InvalidCastException.
        Int16 id = (Int16)par[0];

        if (id != _curActivityId)
            return;

        UpdateUI(id);
    }
    #endregion

    private static Dictionary<string, int> bds = null;
}
