/*
 * Runs a fruit-machine spin: a highlight steps around eight reward slots, the reward request is
 * sent, and the spin slows down to stop on the slot that matches the server's reward. Init stores
 * the activity id and requests its data. The LimitActivityUpdate event then calls UpdateItems,
 * which fills the slots and the remaining-spin count. The TurnBtn click calls BeginTurn, which
 * unpauses the spin so Update moves the highlight every few frames. After two seconds Update sends
 * the reward request. The reply event calls GetRewardId, which switches to slow mode and records
 * the target slot. ChangeItem pauses on that slot and schedules End, which opens the reward
 * window.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using UnityEngine;

public class FruitMachineWindow:WindowBase
{
	/// <summary>
	/// Seconds of fast spinning before the reward request is sent.
	/// </summary>
	private float _beginTime = 2f;
    private Transform _Root;
    private int _curIndex = 0;
    /// <summary>
    /// Frames to wait between highlight steps. It is compared with _curFrameCount, so a value of n
    /// means one step every n+1 frames.
    /// </summary>
    private float _frameCount = 0f;
    private int _curFrameCount = 0;
    private float _time = 0;
    private bool _bSlowDown = false;
    /// <summary>
    /// True while idle. Update does no work while it is set, and the close button only works while
    /// it is set.
    /// </summary>
    private bool _bPause = true;
    /// <summary>
    /// Slot that the spin stops on. It is -1 until the reward reply is matched to a slot.
    /// </summary>
    private int _rewardIndex = -1;
    private bool _sendRewardMsg = false;
	private int _num = 0;
    private Int16 _curActivityId;
    private int _rewardId;
    private int _rewardNum;
    private List<LanveTo.INFO_ACTIVITY_ITEM> _rewards = new List<LanveTo.INFO_ACTIVITY_ITEM>();
    private OPActivityItemData _curActivityInfo;

    public override void OnAwake()
    {
        base.OnAwake();
        _Root = transform;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.LimitActivityUpdate, OnLimitActivityUpdate);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetLimitActivityReward, OnGetLimitActivityReward);
	}
	
	private void OnGetLimitActivityReward(params object[] par)
	{
		// The event payload's first element is expected to be the granted reward item.
		LanveTo.INFO_ACTIVITY_ITEM rewardInfo = (LanveTo.INFO_ACTIVITY_ITEM)par[0];
		GetRewardId(rewardInfo.itemID, rewardInfo.num);
	}
	
    private void OnLimitActivityUpdate(params object[] par)
    {
        Int16 id = (Int16)par[0];
        // Updates for other activities are ignored.
        if (id != _curActivityId)
        {
            return;
        }
		
        UpdateItems(id);
    }
	
	public void Init(Int16 id)
	{
        _curActivityId = id;
		// Only sends the request. The slots are filled later, when the LimitActivityUpdate event
		// for this id arrives.
		Singleton<ActivityLogic>.Instance.SendLimitActivity(id);
	}
	
	public void UpdateItems(Int16 id)
	{
        _curActivityInfo = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(id);
        U3DUtils.ChangeLabelTex(_Root, "TopContain/NumLab", LanguageRead.TextById("Turntable1014", _curActivityInfo.curProgress));
        U3DUtils.ChangeLabelTex(_Root, "TopContain/InfoName", LanguageRead.TextById("Turntable1011", Utils.SecondToDayMonth(_curActivityInfo.beginTime), Utils.SecondToDayMonth(_curActivityInfo.endTime)));
        // Remaining spins. TurnBtn starts a spin only while this is above zero.
        _num = _curActivityInfo.curProgress;
        U3DUtils.ChangeLabelTex(_Root, "TopContain/CostLab", LanguageRead.TextById("Turntable1013", _curActivityInfo.para1));
        _rewards = _curActivityInfo.subList[0].reward;
        // Eight fixed slots, RewardItem0 to RewardItem7, take the first eight rewards of the first
        // sub-task, so that list must hold at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            string itemName = "Reward/RewardItem" + i;
            GameObject item = _Root.Find(itemName).gameObject;
            if (item != null)
            {
                RewardItem rewardItem = item.GetComponent<RewardItem>();
                LanveTo.INFO_ACTIVITY_ITEM rewardInfo = _rewards[i];
                rewardItem.RewardSource = rewardInfo;
                rewardItem.UpdateInfo(rewardInfo.itemID, rewardInfo.num);
            }
        }
	}
    
    public void GetRewardId(int rewardId, int num)
    {
        _bSlowDown = true;
        _rewardId = rewardId;
        _rewardNum = num;
        // Finds the slot whose item id and count both match the reply. If several slots match, the
        // last one wins. If none match, the index stays -1.
        for (int i = 0; i < 8; i++)
        {
            LanveTo.INFO_ACTIVITY_ITEM rewardItemInfo = _rewards[i];
            if (_rewardId == rewardItemInfo.itemID && num == rewardItemInfo.num)
            {
                _rewardIndex = i;
            }
        }
    }
	
    /// <summary>
    /// Lights only the slot at _curIndex, then advances the index, wrapping from 7 back to 0. In
    /// slow mode, reaching the reward slot pauses the spin and calls End one second later.
    /// </summary>
    public void ChangeItem()
    {
        for (int i = 0; i < 8; i++)
        {
            string sendItemName = "HighLight/HighLight" + i;
            if (i == _curIndex)
            {
                U3DUtils.SetActive(_Root, sendItemName, true);
                if (_bSlowDown && _rewardIndex == i)
                {
                    Debug.Log("@@@@@@@@@@@@@@@@@@@@  End _rewardIndex @@@@@@@@@@@@@@@@@@@@@");
                    _bPause = true;
                    Invoke("End", 1f);
                }
            }
            else
            {
                U3DUtils.SetActive(_Root, sendItemName, false);
            }
        }
        _curIndex++;
        if (_curIndex == 8)
        {
            _curIndex = 0;
        }
    }
    
    private void End()
    {
        Debug.Log("----------------------  End --------");
        UIManager.Instance.openDialogWindow<RewardItemWindow>(delegate(RewardItemWindow c)
        {
            c.UpdateWindow(_rewardId, _rewardNum);
        });
    }
    
    /// <summary>
    /// Ignored while a spin is running. It resets the stop state, sets the request time two seconds
    /// ahead and starts at one step every four frames.
    /// </summary>
    private void BeginTurn()
    {
        if (_bPause)
        {
            _curIndex = 0;
            _bSlowDown = false;
            _time = _beginTime + Time.time;
            _bPause = false;
            _sendRewardMsg = false;
            Invoke("SetPosIndex",3f);
            _rewardIndex = -1;
            _frameCount = 3;
        }
    }

    protected override bool HandlesOwnClose
    {
        get { return true; }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "TurnBtn":
                // With spins left, the button starts a spin. With none left, a confirm box
                // appears, but only when no spin is running.
                if (_num > 0)
                {
                    BeginTurn();
                }
                else
                {
                    if (!_bPause)
                    {
                        break;
                    }
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("Turntable1015"), LanguageRead.TextById("Turntable1009"), null);
                }
                break;
            case "CloseBtn":
                // Closing is blocked while the highlight is moving.
                if (_bPause)
                {
                    UIManager.Instance.removeWindow(this);
                }
                break;
        }
    }
    
    private void Update()
    {
        if (!_bPause)
        {
            Debug.Log("----------------------  _curFrameCount" + _curFrameCount + " --------");
            Debug.Log("----------------------  _frameCount" + _frameCount + " --------");
            if (!_sendRewardMsg)
            {
                // Sends the reward request once, when no more than 0.0001 seconds remain before
                // the request time. It also slows the step gap to one move every seven frames.
                float sendTime = _time - Time.time;
                if (sendTime - 0.0001 <= 0)
                {
                    Singleton<ActivityLogic>.Instance.SendLimitReward(_curActivityId, 0);
                    Debug.Log("!!!!!!!!!!!!!!!!!  _bSlowDown" + _bSlowDown +" !!!!!!!!!!!!!!");
                    _sendRewardMsg = true;
                    _frameCount = 6f;
                }
            }
            
            // In slow mode each step adds one frame to the gap. For example, the gaps after
            // _frameCount reaches 6 are 7, then 8, then 9 frames, until ChangeItem reaches the
            // reward slot and pauses.
            if (_bSlowDown)
            {
                Debug.Log("----------------------  _111111--------");
                Debug.Log("----------------------  _curFrameCount" + _curFrameCount + " --------");
                if (_curFrameCount >= 0)
                {
                    Debug.Log("----------------------  2222222--------");
                    if (_curFrameCount == _frameCount)
                    {
                        Debug.Log("----------------------  3333333333333--------");
                        ChangeItem();
                        _curFrameCount = 0;
                        _frameCount++;
                    }
                    else
                    {
                        Debug.Log("----------------------  4444444444444444--------");
                        _curFrameCount++;
                    }
                }
                if (_curFrameCount > _frameCount)
                {
                    _curFrameCount = 0;
                }
                
            }
            else
            {
                // Before the reply arrives, the gap stays fixed, either every four frames or every
                // seven frames once the request is sent.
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
}
