/*
 * Window for the time-limited activity shop. Start fills nine fixed row slots with shop indices 0
 * to 8 as GOODS, and each DoUpdate redraws the remaining time of the activity whose id is 47. The
 * back button opens the main town window and then removes this one.
 */
using UnityEngine;
using System;

public class ActivityTimeShopWindow : WindowBase
{
    private ActivityData _curActivityInfo;

    private Transform panelRoot
    {
        get { return transform; }
    }

    GameObject backButton
    {
        get
        {
            return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "BACK_Button");
        }
    }

    UILabel leftTime
    {
        get
        {
            return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "LeftTime").GetComponent<UILabel>();
        }
    }

    void Awake()
    {
        backButton.AddComponent<UIEventListener>().onClick =
            delegate(GameObject go)
        {
            Singleton<UIManager>.Instance.openWindow<MainTownWindow>();

            Singleton<UIManager>.Instance
                .removeWindow(this);
        };
    }

    // Use this for initialization
    void Start()
    {
        ShowUI();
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

    public void ShowUI()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        // If no bottom activity has id 47, _curActivityInfo stays null and DoUpdate leaves the
        // timer label untouched.
        _curActivityInfo = Singleton<ActivityLogic>.Instance.bottomActivityDataList.
            Find(e => e.datasource.activityId == 47);

        // Slot names are 1-based, so index i goes to ItemPrefab(i+1); slots with no entry hide
        // themselves in showUI.
        for (int i = 0; i < 9; i++)
        {
            GameObject go = Assets.Scripts.R2Core.U3DUtils.GetObject(
                panelRoot, "NormalScrollView/Grid/ItemPrefab" + (i+1));
            ActivityTimeShopItem item = go.GetComponent<ActivityTimeShopItem>();
            item.shopSubType = ShopSubType.GOODS;
            item.showUI(i);
        }
    }

    public override void DoUpdate()
    {
        base.DoUpdate();

        if (_curActivityInfo == null)
        {
            return;
        }

        // Remaining seconds are clamped at zero; for example, 3700 seconds becomes a TimeSpan of
        // 1:01:40 before FormatTimeSpan3 turns it into text.
        double leftsecs = _curActivityInfo.datasource.endTime -
                          Singleton<TimeManager>.Instance.GetServerTime_UTC();
        if (leftsecs < 0)
            leftsecs = 0;
        TimeSpan ts = TimeSpan.FromSeconds(leftsecs);
        leftTime.text = string.Format(LanguageRead.TextById("limitshop1003"),
            Singleton<TimeManager>.Instance.FormatTimeSpan3(ts));
    }
}
