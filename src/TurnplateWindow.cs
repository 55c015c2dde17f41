/*
 * Spins a prize wheel of up to five reward slots, asks the server for the prize and slows the
 * wheel so it stops on the matching slot. Init requests the activity data. The update event then
 * fills the labels, spin count and slot icons. TurnBtn calls BeginTurn, and Update spins at
 * constant speed. One second in, Update sends SendLimitReward. The reward event calls GetRewardId,
 * which sets a stopping distance, and Update decelerates the wheel to zero. End plays effects and
 * opens the reward window 1.3 seconds later, which allows closing again.
 */
using Assets.Scripts.R2Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using LanveTo;

public class TurnplateWindow : WindowBase
{

    private Transform _Root;
    private Transform _TurnPlate;

    /// <summary>
    /// Spin speed in degrees per second, set to 900 by BeginTurn.
    /// </summary>
    private float _fInitSpeed;
    /// <summary>
    /// The Time.time at which the reward request is due, one second after the spin starts.
    /// </summary>
    private float _time;
    /// <summary>
    /// While true the wheel is idle and Update does nothing.
    /// </summary>
    private bool _bPause = true;
    /// <summary>
    /// Ensures SendLimitReward is sent only once per spin.
    /// </summary>
    private bool _sendRewardMsg;
    private bool _bSlowDown;
    /// <summary>
    /// False from BeginTurn until the reward window opens. It blocks both CloseBtn and a new spin.
    /// </summary>
    private bool _bCanClose = true;



    private List<INFO_ACTIVITY_ITEM> _rewards = new List<INFO_ACTIVITY_ITEM>();

    private short _curActivityId;
    private int _rewardId;
    private int _rewardNum;
    /// <summary>
    /// Spins remaining, taken from curProgress.
    /// </summary>
    private int _TurnNum;
    /// <summary>
    /// The wheel's z angle, recorded each constant-speed frame. It is the start of the stopping
    /// distance.
    /// </summary>
    private float _fRote;
    /// <summary>
    /// Degrees still to turn once deceleration begins.
    /// </summary>
    private float upToDirection;

    /// <summary>
    /// Seconds the deceleration lasts.
    /// </summary>
    private float AccelerationTime;
    private float currentSpeed;

    /// <summary>
    /// Random offset in degrees within the chosen slot.
    /// </summary>
    private float randm;

    private OPActivityItemData _curActivityInfo;





    public TurnplateWindow()
    {

    }

    public override void OnAwake()
    {
        base.OnAwake();
        _Root = transform;
        _TurnPlate = _Root.Find("Turnplate");

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);
    }

    public void Init(short id)
    {
        _curActivityId = id;
        Singleton<ActivityLogic>.Instance.SendLimitActivity(id);
    }

    public override void doDestroy()
    {
        base.doDestroy();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);
    }





    private void OnGetLimitActivityReward(params object[] par)
    {
        // The first argument is expected to be the awarded INFO_ACTIVITY_ITEM.
        INFO_ACTIVITY_ITEM info = (INFO_ACTIVITY_ITEM)par[0];
        GetRewardId(info.itemID, info.num);
    }

    private void OnLimitActivityUpdate(params object[] par)
    {
        short id = (short)par[0];

        if (id != _curActivityId)
            return;

        UpdateItems(id);
    }




    public void UpdateItems(short id)
    {
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);

        // curProgress is both shown here and stored below as the number of spins left.
        U3DUtils.ChangeLabelTex(_Root, "TopContain/NumLab", LanguageRead.TextById("Turntable1003", _curActivityInfo.curProgress));

        U3DUtils.ChangeLabelTex(_Root, "TopContain/InfoName", LanguageRead.TextById("Turntable1001", Utils.SecondToDayMonth(_curActivityInfo.beginTime), Utils.SecondToDayMonth(_curActivityInfo.endTime)));

        _TurnNum = _curActivityInfo.curProgress;

        U3DUtils.ChangeLabelTex(_Root, "TopContain/CostLab", LanguageRead.TextById("Turntable1002", _curActivityInfo.para1));

        // Only the first sub-task's reward list fills the wheel.
        _rewards = _curActivityInfo.subList[0].reward;

        for (int i = 0; i < 5; i++)
        {
            if (i >= _rewards.Count)
                continue;

            // Slot objects are named RewardItem1 to RewardItem5. Rewards beyond five, or slots
            // beyond the list, are skipped.
            string str = "RewardItem" + (i + 1);
            GameObject reward = _Root.Find("Turnplate/" + str).gameObject;
            if (reward != null)
            {

                RewardItem item = reward.GetComponent<RewardItem>();

                INFO_ACTIVITY_ITEM source = _rewards[i];
                item.RewardSource = source;
                item.UpdateInfo(source.itemID, source.num, false, true);


            }
        }
    }

    public void GetRewardId(int rewardId, int num)
    {
        _bSlowDown = true;
        _rewardId = rewardId;
        _rewardNum = num;

        int index = 0;
        // The slot must match both item id and count. If none matches, index stays 0, and if
        // several match, the last one wins.
        for (int i = 0; i < 5; i++)
        {
            if (i >= _rewards.Count)
                continue;

            INFO_ACTIVITY_ITEM activityInfo = _rewards[i];
            if (_rewardId == activityInfo.itemID && num == activityInfo.num)
                index = i;
        }

        // The integer overload gives a whole number from 5 to 67.
        randm = UnityEngine.Random.Range(5, 68);
        // The target is two extra full turns plus 72 degrees per slot (five slots of 72) plus the
        // offset. For example, _fRote 100, index 2 and randm 30 give 994.
        upToDirection = _fRote + 720f + 72 * index + randm;
        // Slowing linearly from 900 to 0 over T seconds covers 900*T/2 degrees. Solving for 994
        // gives T of about 2.21.
        AccelerationTime = 2.0f * upToDirection / _fInitSpeed;
        currentSpeed = _fInitSpeed;
    }

    public void BeginTurn()
    {
        // Ignored while a spin is already running.
        if (_bPause)
        {
            U3DUtils.SetActive(_Root, "BeginEff", true);

            SkeletonAnimation pointerEff = _Root.Find("BeginEff/pointerEff").GetComponent<SkeletonAnimation>();
            pointerEff.Reset();
            SkeletonAnimation beginEff = _Root.Find("BeginEff/beginEff").GetComponent<SkeletonAnimation>();
            beginEff.Reset();

            SkeletonAnimation endEff = _Root.Find("EndEff/EndEff").GetComponent<SkeletonAnimation>();
            // The end effect is reset to 215 degrees so that End can rotate it by the new offset.
            endEff.transform.localRotation = new Quaternion(0, 0, -1f, 0.3f);
            endEff.transform.eulerAngles = new Vector3(0, 0, 215f);

            _TurnPlate.localRotation = new Quaternion(0, 0, 0, 0);
            _TurnPlate.eulerAngles = new Vector3(0, 0, 0);


            _fInitSpeed = 900;
            _time = 1f;
            _time += Time.time;
            _fRote = 0;
            _bPause = false;
            _bSlowDown = false;
            _sendRewardMsg = false;
            // Closing and re-spinning stay blocked until OpenRewardWinow runs.
            _bCanClose = false;

        }
    }

    protected override bool HandlesOwnClose
    {
        // Always true. CloseBtn below closes the window only when _bCanClose is set.
        get { return true; }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        switch (go.name)
        {

            case "TurnBtn":
                // With spins left, a spin starts only when no spin is in progress.
                if (_TurnNum > 0)
                {
                    if (_bCanClose)
                    {
                        BeginTurn();
                    }
                }
                else
                {
                    // With no spins left, closing is allowed and a confirm box offers the recharge
                    // window.
                    _bCanClose = true;
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("Turntable1015"), LanguageRead.TextById("Turntable1016"), (ok) =>
                    {
                        if (ok)
                            Singleton<UIManager>.Instance.openDialogWindow<RechargeWindow>();
                    });
                }
                break;
            case "CloseBtn":
                if (_bCanClose)
                {
                    Singleton<UIManager>.Instance.removeWindow(this);

                }
                break;
        }
    }

    public void OpenRewardWinow()
    {
        Singleton<UIManager>.Instance.openDialogWindow<RewardItemWindow>((c) =>
        {
            // Closing is allowed again only after the reward window has opened.
            _bCanClose = true;
            c.UpdateWindow(_rewardId, _rewardNum);
        }
        );

        U3DUtils.SetActive(_Root, "EndEff", false);
    }
    public void End()
    {
        _bPause = true;
        Debug.Log("-----------------  end   ----------------");
        Debug.Log("-----------------   ebd Rotation.z" + _TurnPlate.eulerAngles.z + "----------------");



        U3DUtils.SetActive(_Root, "EndEff", true);

        SkeletonAnimation endEff = _Root.Find("EndEff/EndEff").GetComponent<SkeletonAnimation>();
        endEff.Reset();
        // The end effect turns by the same random offset the wheel used.
        endEff.transform.Rotate(new Vector3(0, 0, -1f) * randm);

        // The delay lets the end effect play before the reward window opens.
        Invoke("OpenRewardWinow", 1.3f);
    }


    void Update()
    {
        if (_bPause == false)
        {
            if (!_sendRewardMsg)
            {
                float deltaTime = _time - Time.time;

                // Once one second has passed, the reward request is sent. The wheel keeps spinning
                // at full speed until GetRewardId sets _bSlowDown.
                if ((deltaTime) - 0.0001 <= 0)
                {
                    Singleton<ActivityLogic>.Instance.SendLimitReward(_curActivityId);
                    _sendRewardMsg = true;
                }
            }

            bool isEnd = false;
            if (_bSlowDown)
            {
                float often = currentSpeed;
                // Each frame the speed drops by deltaTime/AccelerationTime of the start speed, so
                // it reaches zero after AccelerationTime seconds.
                float slowornow = currentSpeed - (Time.deltaTime) / AccelerationTime * _fInitSpeed;
                if (slowornow < 0)
                {
                    slowornow = 0;
                    isEnd = true;
                }

                // The wheel rotates by the average of the old and new speed times deltaTime.
                // Summed over frames, this covers about upToDirection degrees.
                _TurnPlate.Rotate(new Vector3(0, 0, -1f) * (often + slowornow) / 2 * Time.deltaTime);
                currentSpeed = slowornow;
                if (isEnd)
                {
                    End();
                }
            }
            else
            {
                _TurnPlate.Rotate(new Vector3(0, 0, -1f) * _fInitSpeed * Time.deltaTime);
                // The angle is recorded here so that GetRewardId measures its stopping distance
                // from where the wheel is now.
                _fRote = _TurnPlate.transform.eulerAngles.z;
            }

        }

    }



}
