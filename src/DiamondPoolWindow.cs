/*
 * Runs a lucky-wheel draw for activity 44 over 18 reward slots. Slots 2 and 11 are the larger
 * diamond-pool slots. A draw button checks diamonds and starts the highlight stepping from slot to
 * slot in DoUpdate. After a fixed delay it sends one request to the server. The reward event
 * switches to a slowing spin that stops on _rewardIndex. End then shows one reward, chains four
 * more stops for a five-draw, or opens the results panel. m_bRunningSign blocks the back and draw
 * buttons from the click until the final result.
 */
using UnityEngine;
using OBRANOR;
using OBRANOR.Config;
using System;
using UnityEngine.UI;
using LanveTo;
using System.Collections.Generic;

public class DiamondPoolWindow : WindowBase
{
    /// <summary>
    /// Activity 44 data from GameData, set by UpdateWindow; while null, FixedUpdate skips the
    /// countdown and UpdateWindow draws nothing.
    /// </summary>
    private OPActivityItemData _curActivityInfo;
    public RectGrid grid;
    public GameObject itemPrefab;
    public GameObject effectPrefab;
    public GameObject backButton;
    public CustomWrapPanel wrapPanel;
    public GameObject logItemPrefab;
    public UIScrollView logScrollView;

    public UILabel diamondPoolNumLabel;

    public GameObject getReward1Button;
    public GameObject getReward2Button;

    public GameObject hightlightMark;
    public UILabel countDownLabel;
    public GameObject rewardsGo;

    /// <summary>
    /// Draw kind: 1 for a single draw, 5 for a five-draw. It is sent to the server as the request
    /// parameter and picks the delay before End.
    /// </summary>
    private short m_iSendMsgType;
    /// <summary>
    /// Whether the server request for the current run has gone out; reset by each click so DoUpdate
    /// sends exactly once per run.
    /// </summary>
    private bool m_bSendMsgSign;
    /// <summary>
    /// Position in m_rewardActivityItems of the stop being spun toward, from 0 up to 4 in a
    /// five-draw.
    /// </summary>
    private int m_iRewardIndex;
    private bool m_bRunningSign;
    private int _rewardId;
    private int _rewardNum;
    /// <summary>
    /// Once true, ChangeItem may stop on _rewardIndex and DoUpdate lengthens the gap between steps.
    /// </summary>
    private bool _bSlowDown;
    private bool _sendRewardMsg;
    /// <summary>
    /// Number of DoUpdate calls to wait between two ChangeItem steps; _curFrameCount counts up to
    /// it.
    /// </summary>
    private int _frameCount;
    private int _curFrameCount;
    /// <summary>
    /// Time.time at which DoUpdate sends the draw request, _beginTime seconds after BeginTurn.
    /// </summary>
    private float _time;

    private List<RewardItem> rewardItems = new List<RewardItem>();
    private List<INFO_ACTIVITY_ITEM> m_rewardActivityItems = new List<INFO_ACTIVITY_ITEM>();

    /// <summary>
    /// True while the highlight is idle; DoUpdate does nothing and BeginTurn may start a spin only
    /// in this state.
    /// </summary>
    private bool _bPause = true;
    private float _beginTime = 2f;
    /// <summary>
    /// Slot the next ChangeItem highlights, wrapping 17 to 0; _rewardIndex is the stop slot, -1
    /// until known.
    /// </summary>
    private int _curIndex = -1;
    private int _rewardIndex = -1;

    public List<LightAnimation> LightAnis = new List<LightAnimation>();


    public override void OnAwake()
    {
        base.OnAwake();

        m_iSendMsgType = 0;
        m_bSendMsgSign = false;
        m_iRewardIndex = 0;
        m_bRunningSign = false;

        // The ten log rows are recycled by wrapPanel, so their count does not depend on how many
        // log entries exist.
        BuildLogItem();

        backButton.AddComponent<UIEventListener>().onClick = OnClickBackButton;
        getReward1Button.AddComponent<UIEventListener>().onClick = OnClickGetReward1Button;
        getReward2Button.AddComponent<UIEventListener>().onClick = OnClickGetReward2Button;
        // Each of these registrations is undone in doDestroy, so events stop reaching a destroyed
        // window.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.DiamondPoolLogUpdate, OnDiamondPoolLogUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);

        HideRewards();
    }

    protected override bool HandlesOwnClose
    {
        get { return true; }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Handles buttons of the results panel opened by ShowRewards.
        switch (go.name)
        {
            // 五连抽
            case "AgainBtn":
                {
                    HideRewards();
                    // Same check as OnClickGetReward2Button: int.Parse throws if the config value
                    // is not a number, and the draw starts only if the diamond balance covers the
                    // cost.
                    int cost = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap.Get("DiamondPoolFivetimes_price").value);
                    if (Singleton<GameData>.Instance.playerData.iDiamond >= cost)
                    {
                        m_iSendMsgType = 5;
                        m_bSendMsgSign = false;
                        BeginTurn();
                        m_bRunningSign = true;
                    }
                    else
                    {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                    }
                    break;
                }
            case "TipConfirm":
            case "CloseBtn":
                HideRewards();
                break;
        }
    }


    private void OnClickGetReward1Button(GameObject go)
    {
        // A spin is still running, so a second draw is refused with a tip rather than restarting
        // the wheel state.
        if (m_bRunningSign)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("daletou1014"), R2Color.Red);
            return;
        }
        // Single-draw cost from common config; the balance is only compared here, and the click
        // sets m_bRunningSign only when a spin actually starts.
        int cost = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap.Get("DiamondPool_price").value);
        if (Singleton<GameData>.Instance.playerData.iDiamond >= cost)
        {
            m_iSendMsgType = 1;
            m_bSendMsgSign = false;
            BeginTurn();
            m_bRunningSign = true;
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
        }
    }

    private void OnClickGetReward2Button(GameObject go)
    {
        if (m_bRunningSign)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("daletou1014"), R2Color.Red);
            return;
        }
        int cost = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap.Get("DiamondPoolFivetimes_price").value);
        if (Singleton<GameData>.Instance.playerData.iDiamond >= cost)
        {
            m_iSendMsgType = 5;
            m_bSendMsgSign = false;
            BeginTurn();
            m_bRunningSign = true;
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
        }
    }

    private void OnClickBackButton(GameObject go)
    {
        if (m_bRunningSign)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("daletou1014"), R2Color.Red);
            return;
        }
        Singleton<UIManager>.Instance.openDialogWindow<MainTownWindow>();
        Singleton<UIManager>.Instance.removeWindow(this);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.DiamondPoolLogUpdate, OnDiamondPoolLogUpdate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);
    }

    void OnGetLimitActivityReward(object[] par)
    {
        // The first entry is the first stop; the whole array is kept so a five-draw can spin to
        // each entry in turn, with m_iRewardIndex back at 0.
        INFO_ACTIVITY_ITEM itemInfo = (INFO_ACTIVITY_ITEM)par[0];
        GetRewardId(itemInfo.itemID, itemInfo.num);

        m_rewardActivityItems.Clear();
        for (int i = 0; i < par.Length; i++)
        {
            INFO_ACTIVITY_ITEM itemInfo2 = (INFO_ACTIVITY_ITEM)par[i];
            m_rewardActivityItems.Add(itemInfo2);
        }
        m_iRewardIndex = 0;
    }

    public void GetRewardId(int rewardId, int num)
    {
        // Enables slowing in DoUpdate. The first stop slot comes from UpdateWindow, which sets
        // _rewardIndex while a spin runs.
        _bSlowDown = true;
        _rewardId = rewardId;
        _rewardNum = num;
    }

    void OnDiamondPoolLogUpdate(object[] par)
    {
        UpdatePoolLog();
    }

    void OnLimitActivityUpdate(object[] par)
    {
        UpdateWindow();
    }

    void BuildItems()
    {
        // Slots 2 and 11 get a larger scale and an effect child; ChangeItem, End and ShowRewards
        // test the same two indices.
        for (int i = 0; i < 18; i++)
        {
            GameObject item = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            item.transform.SetParent(grid.transform);

            if (i == 2 || i == 11)
            {
                item.transform.localScale = Vector3.one * 1.4f;
                GameObject effectGo = Instantiate(effectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                effectGo.transform.SetParent(item.transform);
                effectGo.transform.localScale = Vector3.one * 0.7f;
                effectGo.transform.localPosition = new Vector3(0, 2, 0);

                effectGo.SetActive(true);
            }
            else
            {
                item.transform.localScale = Vector3.one * 1.2f;
            }

            RewardItem itemScript = item.GetComponent<RewardItem>();
            rewardItems.Add(itemScript);
        }
        // Lays the 18 items out in the grid after all are parented.
        grid.ReposChild();
    }


    void BuildLogItem()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject logItem = Instantiate(logItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            logItem.transform.SetParent(wrapPanel.transform);

            logItem.transform.localPosition = Vector3.zero;
            logItem.transform.localScale = Vector3.one;
            logItem.SetActive(true);
        }
    }

    public void InitWindow()
    {
        // The request's answer arrives as LimitActivityUpdate and reaches UpdateWindow, which
        // indexes rewardItems. BuildItems must therefore have filled the list first.
        Singleton<ActivityLogic>.Instance.SendLimitActivity(44);
        BuildItems();
    }

    void UpdateWindow()
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(44);
        if (_curActivityInfo == null)
            return;
        // Each reward maps to the slot of the same index, so the list must have no more than the
        // 18 built items.
        List<INFO_ACTIVITY_ITEM> rewards = _curActivityInfo.subList[0].reward;
        for (int i = 0; i < rewards.Count; i++)
        {
            RewardItem item = rewardItems[i];
            INFO_ACTIVITY_ITEM reward = rewards[i];
            item.RewardSource = reward;

            if (i == 2 || i == 11)
            {
                item.UpdateInfo(reward.itemID, -1, false, true);
                // Formats with thousands separators, e.g. 1234567 becomes "1,234,567" in an
                // invariant-style culture. Both pool slots write the label, so slot 11's amount is
                // the one left shown.
                string numStr = string.Format("{0:n0}", reward.num);
                diamondPoolNumLabel.text = "[i]" + numStr + "[/i]";
                item.UpdateSpriteName(AtlasManager.Instance.Pack, "DiamondAward");
                item.RewardClickCallback = () =>
                {
                    string text = LanguageRead.TextById("daletou1010") + "\n" + LanguageRead.TextById("daletou1006");
                    Singleton<UIManager>.Instance.openDialogWindow<ItemTipsWindow>(window =>
                    {
                        window.ShowText(text);
                    });
                };
            }
            else
            {
                item.UpdateInfo(reward.itemID, reward.num, false, true);
            }
            item.gameObject.SetActive(true);

            // datasource.val is a 1-based slot number, e.g. val 12 is slot 11. When idle the mark
            // moves there at once. During a spin it becomes the stop target instead.
            if (i == _curActivityInfo.datasource.val - 1)
            {
                if (_bPause)
                {
                    hightlightMark.transform.position = item.transform.position;
                    hightlightMark.transform.localPosition += new Vector3(0, 5, 0);
                    hightlightMark.SetActive(true);
                }
                else
                {
                    _rewardIndex = _curActivityInfo.datasource.val - 1;
                }
            }
        }
    }

    void UpdatePoolLog()
    {
        if (_bPause)
        {
            // Refreshes only while idle, so the log does not change under a running spin; End
            // calls it again once a stop is shown.
            wrapPanel.UpdateIndex(0, ActivityLogicData.Data.diamondPoolLogInfo.atyLog.Count - 1);
            wrapPanel.WrapContent();
            SpringPanel.Begin(logScrollView.gameObject, new Vector3(0, -2f, 0), 8f);
        }
    }

    void BeginTurn()
    {
        if (_bPause)
        {
            // A spin starts from the slot last won, so the highlight continues from where it
            // rests; a val of 0 is clamped to slot 0.
            _curIndex = _curActivityInfo.datasource.val - 1;
            if (_curIndex < 0)
                _curIndex = 0;

            _bSlowDown = false;

            // Before this time DoUpdate steps every third call at _frameCount 2, then sends the
            // request and slows to every seventh.
            _time = _beginTime + Time.time;

            _bPause = false;

            _rewardIndex = -1;

            _frameCount = 2;

            hightlightMark.SetActive(true);

            LightAnis.ForEach((e) =>
            {
                e.speed = 0.1f;
            });
        }
    }

    void NextBeginTurn()
    {
        if (_bPause)
        {
            // Starts the next five-draw spin from the slot just won. m_bSendMsgSign stays true, so
            // DoUpdate sends no new request and _frameCount stays at 2 until NextSlowDown.
            _curIndex = m_rewardActivityItems[m_iRewardIndex].sealId - 1;
            if (_curIndex < 0)
                _curIndex = 0;

            _bSlowDown = false;

            _time = _beginTime + Time.time;

            _bPause = false;

            _rewardIndex = -1;

            _frameCount = 2;

            hightlightMark.SetActive(true);

            LightAnis.ForEach((e) =>
            {
                e.speed = 0.1f;
            });
        }
    }

    public void ChangeItem()
    {
        RewardItem item = rewardItems[_curIndex];
        hightlightMark.transform.position = item.transform.position;
        hightlightMark.transform.localPosition += new Vector3(0, 5, 0);
        if (_curIndex == 2 || _curIndex == 11)
        {
            hightlightMark.transform.localScale = Vector3.one * 1.2f;
        }
        else
        {
            hightlightMark.transform.localScale = Vector3.one;
        }

        // The stop is tested before _curIndex advances, so the mark stays on the won slot.
        // _curFrameCount is reset to 0 right after this call, so a later spin counts from zero.
        if (_curIndex == _rewardIndex && _bSlowDown)
        {
            _bPause = true;
            if (m_iSendMsgType == 1)
            {
                // A single draw pauses longer on its stop than each of the five stops in a
                // five-draw.
                Invoke("End", 0.8f);
            }
            else if (m_iSendMsgType == 5)
            {
                Invoke("End", 0.4f);
            }
        }
        _curIndex = _curIndex + 1;
        if (_curIndex == 18)
            _curIndex = 0;

        AudioManager.Instance.PlayAudio(19);
    }

    private void End()
    {
        AudioManager.Instance.PlayAudio(17);
        wrapPanel.SortBasedOnScrollMovement();
        // A pool-slot win slows the light animations more than a normal win; 0.1 is the spinning
        // speed.
        if (_rewardIndex == 2 || _rewardIndex == 11)
        {
            LightAnis.ForEach((e) =>
            {
                e.speed = 0.01f;
            });
        }
        else
        {
            LightAnis.ForEach((e) =>
            {
                e.speed = 0.05f;
            });
        }
        UpdatePoolLog();
        // With one reward the popup shows it, and the lights return to speed 0.3 when it closes.
        if (m_rewardActivityItems.Count == 1)
        {
            Singleton<UIManager>.Instance.openDialogWindow<RewardItemWindow>((window) =>
            {
                if (_rewardIndex == 2 || _rewardIndex == 11)
                {
                    window.SetRewardTitle(2);
                }
                else
                {
                    window.SetRewardTitle(1);
                }
                window.UpdateWindow(_rewardId, _rewardNum);
                window.onDestoryAction = () =>
                {
                    LightAnis.ForEach((e) =>
                    {
                        e.speed = 0.3f;
                    });
                };
            });
            m_bRunningSign = false;
        }
        else if (m_iRewardIndex < 4)
        {
            NextBeginTurn();
            // The next spin runs fast for 0.8 seconds before a target is set and slowing begins.
            Invoke("NextSlowDown", 0.8f);
        }
        else
        {
            ShowRewards();
            m_bRunningSign = false;
        }
    }

    void NextSlowDown()
    {
        // Advances to the next reward and converts its 1-based sealId to a slot, e.g. sealId 3
        // targets pool slot 2.
        m_iRewardIndex++;
        _rewardIndex = m_rewardActivityItems[m_iRewardIndex].sealId - 1;
        _bSlowDown = true;
    }

    void FixedUpdate()
    {
        if (_curActivityInfo == null)
            return;
        // endTime and server time are in seconds, e.g. a difference of 3725 gives 1 hour, 2
        // minutes and 5 seconds.
        System.TimeSpan res = TimeSpan.FromSeconds(_curActivityInfo.endTime - Singleton<TimeManager>.Instance.GetServerTime_UTC());
        countDownLabel.text = Singleton<TimeManager>.Instance.FormatTimeSpan3(res);
    }


    public override void DoUpdate()
    {
        base.DoUpdate();
        if (!_bPause)
        {
            if (!m_bSendMsgSign)
            {
                // Subtracting 0.0001 lets the request go out even if the deadline is missed by
                // less than that.
                float t = _time - Time.time;
                if ((t - 0.0001) <= 0)
                {
                    // 发协议
                    Singleton<ActivityLogic>.Instance.SendLimitReward(44, m_iSendMsgType);
                    m_bSendMsgSign = true;

                    // After the request the fast step slows from every third DoUpdate to every
                    // seventh.
                    _frameCount = 6;
                }
            }

            if (_bSlowDown)
            {
                // While slowing, each step makes the next gap one call longer, e.g. waits of 7, 8,
                // 9 calls, so the highlight decelerates until it reaches _rewardIndex.
                if (_curFrameCount >= 0)
                {
                    if (_curFrameCount == _frameCount)
                    {
                        ChangeItem();
                        _curFrameCount = 0;
                        _frameCount++;
                    }
                    else
                    {
                        _curFrameCount++;
                    }
                }

                // Keeps the counter from staying above the target gap, which would otherwise never
                // be matched again.
                if (_curFrameCount > _frameCount)
                    _curFrameCount = 0;
            }
            else
            {
                // Before any reward arrives the gap is fixed, so the highlight moves at an even
                // speed.
                if (_curFrameCount == _frameCount)
                {
                    ChangeItem();
                    _curFrameCount = 0;
                }
                else
                {
                    _curFrameCount++;
                }
            }
        }
    }


    public void ShowRewards()
    {
        rewardsGo.SetActive(true);
        bool isDiamond = false;
        // Fills the five result cells from m_rewardActivityItems, which must hold at least five
        // entries.
        for (int i = 0; i < 5; i++)
        {
            RewardItem item = rewardsGo.transform.FindChild("RewardItems/RewardItem" + (i + 1)).gameObject.GetComponent<RewardItem>();
            item.UpdateInfo(m_rewardActivityItems[i].itemID, m_rewardActivityItems[i].num, false, true);
            // The burst effect shows if any of the five rewards landed on a pool slot.
            if (m_rewardActivityItems[i].sealId - 1 == 2 || m_rewardActivityItems[i].sealId - 1 == 11)
            {
                isDiamond = true;
            }
        }
        rewardsGo.transform.FindChild("BurstFx").gameObject.SetActive(isDiamond);
    }
    public void HideRewards()
    {
        rewardsGo.SetActive(false);
    }
}
