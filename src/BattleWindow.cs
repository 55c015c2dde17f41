/*
 * Drives the battle screen's heads-up display: level and experience, rush and boss progress bars,
 * scene name, mercenary avatars, buff icons, the tab strip and the scripted dialog queue. OnStart
 * subscribes handlers to EventManager events and doDestroy unsubscribes the same set, so any new
 * subscription must be added to both. Most handlers end in UpdateBattleUIStatus, which sets the
 * buttons for the current BattleLogic status. DoUpdate polls apple and buff state every frame.
 * Dialog lines advance through the Mask click, ShowNextDialog and HideDialogs, which reports the
 * end to BattleLogic.
 */
using OBRANOR;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using LanveTo;

public class BattleWindow : WindowBase
{
    public BattleCountdown Countdown;
    public UILabel LevelLabel;
    public UILabel ExpLabel;
    public UILabel ExpLvUpTime;
    public GameObject ExpLvUp;
    public UIButton RushBtn;
    public GameObject RushProgress;
    public UISlider RushProgress1;
    public UISlider RushProgress2;
    public UISlider RushProgress3;
    public GameObject BossBtn;
    public UISlider LBossProgress;
    public UISlider RBossProgress;
    public UILabel BossCountDownLabel;
    public GameObject SkipBtn;
    public GameObject FireFx;
    public UILabel SceneName;
    public GameObject BattleMsgGO;
    public UILabel BattleMsg;

    /// <summary>
    /// Set true at the end of OnStart's event and pool setup and false again in doDestroy.
    /// </summary>
    public bool bInited = false;

    public UIToggle[] Toggles;
    public GameObject[] TabShowGOs;
    public MapPanel mapPanel;

    /// <summary>
    /// Index of the last tab the player was allowed to open; ShowToggle restores it when a gated
    /// tab is refused.
    /// </summary>
    int toggleIndex = 0;
    /// <summary>
    /// One flag per tab: the first onChange call for each tab is swallowed, so the default tab
    /// selection in OnStart skips the gate checks.
    /// </summary>
    private bool[] m_tabFirstSign = new bool[] {true, true, true, true};

    public Transform DialogItem_Type1, DialogItem_Type2; //剧情对话prefab
    public GameObject Dialog; //剧情对话根物体
	
	public UISprite LeftMercAvatar;
	public UISprite RightMercAvatar;
	public GameObject LeftMercAvatarGO;
	public GameObject RightMercAvatarGO;

    public UIButton partyButton;
    public UILabel partyTimeLabel;
    public UnityEngine.GameObject goldAppleMark;
    public UISprite appleSprite;
    
    public List<GameObject> attrBuffs;
    public UIGrid buffGrid;
    public GameObject expBuff;
    public GameObject coinBuff;

    /// <summary>
    /// Result of the last experience-rate update. It is kept here because UpdateBattleUIStatus
    /// reapplies it when the battle returns to a non-fighting state.
    /// </summary>
    private bool m_explvupVisible = false;

    private enum ButtonState
    {
        BattleMessage,
        Chat,
    }
    
    /// <summary>
    /// Toggles must hold at least four entries, one per tab callback, in the same order as
    /// BattleTabType.
    /// </summary>
    void InitCallBack()
    {
        EventDelegate.Add(Toggles[0].onChange, Tab1Callback);
        EventDelegate.Add(Toggles[1].onChange, Tab2Callback);
        EventDelegate.Add(Toggles[2].onChange, Tab3Callback);
        EventDelegate.Add(Toggles[3].onChange, Tab4Callback);
    }    

    /// <summary>
    /// The pool registers the two dialog prefabs here, and later code fetches and removes them by
    /// the names "DialogItem_Type1" and "DialogItem_Type2", so the prefab object names must match
    /// those strings. InitCallBack runs before SetDefultTab so the default selection reaches the
    /// tab callbacks and is absorbed by m_tabFirstSign.
    /// </summary>
    public override void OnStart()
    {
        BattleLogic.Instance.BattleCamera.SetActive(true);
        BattleLogic.Instance.SceneMgr.PlayCurMapBGM();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.CompleteBossDelay, OnBossComplete);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateBossProgress, UpdateBossProgress);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateRushProgress, UpdateRushProgress);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ExpChange, OnExpChange);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, OnCountdown);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_exit, OnCountdownExit);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeBattleState, OnBattleStateChanged);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChanged);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowDialog, ShowDialog);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercAlternate, UpdateMercAlternate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ExpGoldRateUpdate, OnExpGoldRateUpdate);

        Singleton<GameObjectPool>.Instance.RegisterTransform(DialogItem_Type1, null);
        Singleton<GameObjectPool>.Instance.RegisterTransform(DialogItem_Type2, null);

        bInited = true;
        InitCallBack();
		Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.BattleWindow);
        SetDefultTab(BattleTabType.chat);
        PlayerLogic.SendGetExpGoldRate();
    }
	
	/// <summary>
	/// 切换战斗页签
	/// </summary> 
	public void ShowBattleMsg()
	{
		StartCoroutine(DelayShowBattleMsg());
	}
	
	/// <summary>
	/// Yielding a plain value makes Unity resume the coroutine on the next frame, so the log tab is
	/// selected one frame after the call.
	/// </summary>
	IEnumerator DelayShowBattleMsg()
	{
		yield return 1;
		SetDefultTab(BattleTabType.log);
	}

    /// <summary>
    /// Reverses OnStart. Each RegisterEvent there needs a matching UnRegisterEvent here, or the
    /// handlers stay attached after the window is gone.
    /// </summary>
    public override void doDestroy()
    {
        BattleLogic.Instance.BattleCamera.SetActive(false);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.CompleteBossDelay, OnBossComplete);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateBossProgress, UpdateBossProgress);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateRushProgress, UpdateRushProgress);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_Excute, OnCountdown);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.Fighting_Boss_Countdown_exit, OnCountdownExit);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ExpChange, OnExpChange);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeBattleState, OnBattleStateChanged);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChanged);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ShowDialog, ShowDialog);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercAlternate, UpdateMercAlternate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ExpGoldRateUpdate, OnExpGoldRateUpdate);
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("DialogItem_Type1");
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("DialogItem_Type2");
        bInited = false;
    }
	
	
	
	public override void DoUpdate()
	{
		base.DoUpdate();

		// The sprite is chosen only when the mark switches on. While the mark stays active a later
		// apple type change is not picked up, and types other than 1 and 2 keep whatever sprite
		// was last set.
		if(EXPAppleData.IsAppleTakeEffect)
		{
            if(!goldAppleMark.activeInHierarchy)
            {
                goldAppleMark.SetActive(true);

			    switch(EXPAppleData.Data.appleEffect.appleType)
			    {
			    case 1:
                    appleSprite.spriteName = "GoldenApple";
                    break;
			    case 2:
                    appleSprite.spriteName = "SilverApple";
                    break;
			    } 
            }
		}
		else
		{
			if(goldAppleMark.activeInHierarchy)
				goldAppleMark.SetActive(false);
		}

        // attrBuffs is indexed in step with R2CfgAttrBuff.dataList, so it needs at least as many
        // icons as there are config rows. The grid is repositioned every frame so the active icons
        // close up any gaps.
        CheckPlayerBuff(PlayerBuffType.EXPBoost, 0, expBuff);
        CheckPlayerBuff(PlayerBuffType.CoinBoost, 0, coinBuff);
        for(int i = 0; i < R2CfgAttrBuff.dataList.Count; i++)
        {
            R2CfgAttrBuff data = R2CfgAttrBuff.dataList[i];
            CheckPlayerBuff(PlayerBuffType.AttBuff, data.attrId, attrBuffs[i]);
        }
        buffGrid.Reposition();
	}

    /// <summary>
    /// Toggles the icon only when its active state differs from the buff state, so the per-frame
    /// poll does not call SetActive repeatedly.
    /// </summary>
    private void CheckPlayerBuff(PlayerBuffType buffType, int attrId, GameObject target)
    {
        if(PlayerData.IsPlayerBuffTackEffect(buffType, attrId))
        {
            if(!target.activeInHierarchy)
                target.SetActive(true);
        }
        else
        {
            if(target.activeInHierarchy)
                target.SetActive(false);
        }
    }

	/// <summary>
	/// During a fight both sides show their alternate mercenary. In any other state the left slot
	/// shows SceneMgr.MercAlternateID and the right slot is hidden by passing 0.
	/// </summary>
	private void UpdateMercAlternate(params object[] param)
	{
		BattleStateStatus status = BattleLogic.Instance.CurrentStatus;
		if(status == BattleStateStatus.Fight)
		{
			SetMercAvatar(LeftMercAvatarGO, LeftMercAvatar, BattleLogic.Instance.SceneMgr.GetMercAlternate(false));
			SetMercAvatar(RightMercAvatarGO, RightMercAvatar, BattleLogic.Instance.SceneMgr.GetMercAlternate(true));
		}
		else
		{
			SetMercAvatar(LeftMercAvatarGO, LeftMercAvatar, BattleLogic.Instance.SceneMgr.MercAlternateID);
			SetMercAvatar(RightMercAvatarGO, RightMercAvatar, 0);
		}
	}
	
	/// <summary>
	/// An id of 0, or one with no mercenary config entry, hides the avatar. Otherwise the sprite
	/// comes from the model config entry of that mercenary's modelID.
	/// </summary>
	private void SetMercAvatar(GameObject AvatarGO, UISprite Avatar, int mercID)
	{
		if(mercID == 0)
		{
			AvatarGO.SetActive(false);
			return;
		}
		
		R2CfgMercenary data = DictionaryExtend.Get(R2CfgMercenary.dataMap, mercID);
		if(data != null)
		{
			AvatarGO.SetActive(true);
			Avatar.spriteName = DictionaryExtend.Get(R2CfgModel.dataMap, data.modelID).avatar;
		}
		else
		{
			AvatarGO.SetActive(false);
		}
	}

    /// <summary>
    /// The skip button is hidden while the boss countdown runs and shown again when it exits.
    /// </summary>
    void OnCountdownExit(params object[] par)
    {
        SkipBtn.SetActive(true);
        Countdown.OnCountdownExit();
    }
    /// <summary>
    /// par[0] must be a boxed ENUM_BTLTYPE and par[1] a boxed int, or the unboxing casts throw.
    /// </summary>
    private void OnCountdown(params object[] par)
    {
		UpdateMercAlternate();
        SkipBtn.SetActive(false);
        Countdown.OnCountdown((CommEnum.ENUM_BTLTYPE)par[0], (int)par[1]);
    }

    /// <summary>
    /// A null or empty message hides the hint panel; any other text shows it.
    /// </summary>
    void ShowBattleHint(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            BattleMsgGO.SetActive(false);
        }
        else
        {
            BattleMsgGO.SetActive(true);
            BattleMsg.text = msg;
        }
    }

    /// <summary>
    /// Selects a tab by casting the enum to an index, so BattleTabType values must match positions
    /// in Toggles.
    /// </summary>
    public void SetDefultTab(BattleTabType tabtype)
    {
        Toggles[(int) tabtype].value = true;
    }

        /// <summary>
        /// Opens the map tab, then sets the elite toggle after a 0.1 second wait rather than in the
        /// same frame.
        /// </summary>
        public void DefulteElite()
    {   
        SetDefultTab(BattleTabType.map);
        StartCoroutine(DelaySetEliteMap());
    }

        IEnumerator DelaySetEliteMap()
        {
            yield return new WaitForSeconds(0.1f);
            mapPanel.EliteToggle.value = true;
        }

        /// <summary>
        /// Switches to the chat tab and hands the equipment item to the chat data.
        /// </summary>
        public void ShowChat(INFO_EQUIP equip)
    {
        SetDefultTab(BattleTabType.chat);
        Singleton<GameData>.Instance.chatData.SetSendEquip(equip);
    }

	/// <summary>
	/// If there is no current map or no container config, the method returns early and the scene
	/// name and fire effect keep their previous state.
	/// </summary>
	private void OnMapChanged(params object[] par)
	{
		R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
		if (map == null)
		{
			return;
		}
		
		R2CfgMapContainer container = DictionaryExtend.Get(R2CfgMapContainer.dataMap, map.ContainerID);
		if (container == null)
		{
			return;
		}
		
		// Shows the localized container name, a space, then the map rank; for example a name of
		// "Forest" and rank 3 gives "Forest 3".
		SceneName.text = LanguageRead.TextById(container.lanNameID) + " " + map.maprank;
		
		if (Singleton<GameData>.Instance.mapdata.LatestMap == null)
		{
			FireFx.SetActive(false);
			return;
		}
		
		// The effect shows only when the battle score is strictly greater than the latest map's
		// score; an equal score hides it.
		if (Singleton<GameData>.Instance.roleData.iBtScore > Singleton<GameData>.Instance.mapdata.LatestMap.mapbtscore)
		{
			FireFx.SetActive(true);
		}
		else
		{
			FireFx.SetActive(false);
		}
        
	}

    /// <summary>
    /// The estimate is hidden when the account has no regenerate level and the player is level 60
    /// or higher, or has one and is level 70 or higher. Otherwise it is shown only when the
    /// experience rate is positive, which also prevents a division by zero.
    /// </summary>
    void OnExpGoldRateUpdate(object[] par)
    {
        if(Singleton<GameData>.Instance.playerData.accInfo.regenerateLv < 1 && PlayerData.Data.iLv >= 60)//初次飞升
        {
            m_explvupVisible = false;
        }
        else if(Singleton<GameData>.Instance.playerData.accInfo.regenerateLv >= 1 && PlayerData.Data.iLv >= 70)//二次飞升
        {
            m_explvupVisible = false;
        }
        else
        {
            if(PlayerData.Data.expgoldRate.expRate > 0)
            {
                int need = DictionaryExtend.Get(R2ConfigBase<int, R2CfgRoleExp>.dataMap, (int)Singleton<GameData>.Instance.playerData.iLv).lvexp - (int)Singleton<GameData>.Instance.playerData.iExpr;//经验差
                // Converts the missing experience into seconds at a per-hour rate, computed in
                // long so need times 3600 cannot overflow. For example, 5000 missing at a rate of
                // 1000 gives 18000 seconds.
                int time = (int)((long)need * 60 * 60 / PlayerData.Data.expgoldRate.expRate);//小时换算成经验差，即效率的单位
                ExpLvUpTime.text = TimeKit.TimeTransformMaxUnit(time, TimeKit.TimeUnit.Second);
                m_explvupVisible = true;
            }
            else
                m_explvupVisible = false;
        }

        // Outside the None state the value is only stored; UpdateBattleUIStatus applies it once
        // the battle leaves Fight or Rush.
        if(BattleLogic.Instance.CurrentStatus == BattleStateStatus.None)
            ExpLvUp.SetActive(m_explvupVisible);
    }

    /// <summary>
    /// Refreshes every part of the display each time the window is enabled, since events may have
    /// fired while it was hidden.
    /// </summary>
    protected override void DoEnable()
    {
        base.DoEnable();
        UpdateExp();
        UpdateRushProgress();
        UpdateBattleUIStatus();
		UpdateMercAlternate();
    }

    private void OnExpChange(params object[] par)
    {
        UpdateExp();
    }

    /// <summary>
    /// Also calls OnMapChanged, so any experience change refreshes the scene name and the fire
    /// effect that compares battle score.
    /// </summary>
    private void UpdateExp()
    {
        LevelLabel.text = LanguageRead.TextById("Basic_302") + Singleton<GameData>.Instance.playerData.iLv;
        // Multiplies by 100 in long before the integer division, which truncates; for example 2345
        // of 10000 shows "23%".
        ExpLabel.text = 100L * Singleton<GameData>.Instance.playerData.iExpr / DictionaryExtend.Get(R2CfgRoleExp.dataMap, (int)Singleton<GameData>.Instance.playerData.iLv).lvexp + "%";
        OnMapChanged();
    }

    /// <summary>
    /// par[0], when present, is the new state. Entering Fight closes any open guide window.
    /// </summary>
    private void OnBattleStateChanged(params object[] par)
    {
        UpdateBattleUIStatus();
		UpdateMercAlternate();
        
        if (par.Count() > 0)
        {
            BattleStateStatus state = (BattleStateStatus) par[0];
            if (state == BattleStateStatus.Fight)
            {
                GuideWindow uiWindow = Singleton<UIManager>.Instance.getWindow<GuideWindow>();
                if (uiWindow != null)
                {
                    uiWindow.EndGuideWindow();
                }
            }
        }
    }

    /// <summary>
    /// UpdateBattleUIStatus runs afterwards and can hide the boss button again depending on the
    /// status and on the boss bar value.
    /// </summary>
    private void OnBossComplete(params object[] par)
    {
        BossBtn.SetActive(true);
        BossCountDownLabel.gameObject.SetActive(false);
        UpdateBattleUIStatus();
    }

    private void UpdateBossProgress(params object[] par)
    {
        // The remaining time adds one second. For example, maxtime 300 and PassTime 120 give 181,
        // shown in MM:SS form.
        int time = (int)(Singleton<GameData>.Instance.mapdata.maxtime - Singleton<GameData>.Instance.mapdata.PassTime + 1);
        float progress = Singleton<GameData>.Instance.mapdata.PassTime/ Singleton<GameData>.Instance.mapdata.maxtime;

        // The button is hidden first; UpdateBattleUIStatus shows it again outside Fight and Rush
        // once LBossProgress reaches 1.
        BossBtn.gameObject.SetActive(false);
        LBossProgress.value = progress;
        RBossProgress.value = progress;
        BossCountDownLabel.gameObject.SetActive(true);
        BossCountDownLabel.text = TimeKit.TimeTransformHHMMSS(time, TimeKit.HHMMSSType.MMSS);
        UpdateBattleUIStatus();
    }

    /// <summary>
    /// Fight and Rush lock the rush button and hide the progress and level-up widgets. Only Rush
    /// hides the skip button; in Fight the countdown events control it. All other states enable
    /// rush, restore the experience estimate and show the boss button once the boss bar is full.
    /// </summary>
    private void UpdateBattleUIStatus()
    {
        BattleStateStatus status = BattleLogic.Instance.CurrentStatus;
        switch (status)
        {
            case BattleStateStatus.Fight:
                BossBtn.SetActive(false);
                RushBtn.isEnabled = false;
                U3DUtils.ChangeSpriteGrey(RushBtn.GetComponent<UISprite>(), true);
                RushProgress.SetActive(false);
                ExpLvUp.SetActive(false);
                ShowBattleHint(null);
                break;
            case BattleStateStatus.Rush:
                BossBtn.SetActive(false);
                RushBtn.isEnabled = false;
                U3DUtils.ChangeSpriteGrey(RushBtn.GetComponent<UISprite>(), true);
                SkipBtn.SetActive(false);
                RushProgress.SetActive(false);
                ExpLvUp.SetActive(false);
                ShowBattleHint(null);
                break;
            default:
                if (LBossProgress.value >= 1)
                {
                    BossBtn.SetActive(true);
                }
                else
                {
                    BossBtn.SetActive(false);
                }
                RushBtn.isEnabled = true;
                U3DUtils.ChangeSpriteGrey(RushBtn.GetComponent<UISprite>(), false);
                // Rush stays clickable even when greyed here; a click is then stopped by the
                // ShowFuncEnableTip check in buttonEventBase.
                if (GameLogic.CheckFuncEnable(2006, true))
                {
                    U3DUtils.ChangeSpriteGrey(RushBtn.GetComponent<UISprite>(), false);
                } 
                else
                {
                    U3DUtils.ChangeSpriteGrey(RushBtn.GetComponent<UISprite>(), true);
                }
                SkipBtn.SetActive(false);
                RushProgress.SetActive(true);
                ExpLvUp.SetActive(m_explvupVisible);
                // Every branch hides the battle hint, so no state currently shows a hint.
                switch (status)
                {
                    case BattleStateStatus.None:
                    case BattleStateStatus.Bing:
                        ShowBattleHint(null);
                        break;
                    case BattleStateStatus.Idle:
                    default:
                        ShowBattleHint(null);
                        break;
                }
                break;
        }
    }

    private void UpdateRushProgress(params object[] par)
    {
        // The division binds before the addition, so the value is RushCnt plus RushPoint/1000. For
        // example, 1 charge and 500 points give 1.5, filling bar one and half of bar two, with bar
        // three at minus 0.5. Bars two and three depend on the slider clamping values outside 0 to
        // 1.
        float progress = Singleton<GameData>.Instance.mapdata.RushCnt + 1.0f * Singleton<GameData>.Instance.mapdata.RushPoint / 1000.0f;
        RushProgress1.value = progress;
        RushProgress2.value = progress - 1;
        RushProgress3.value = progress - 2;
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so the object names in the scene must match these
    /// case labels.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "RushBtn":
                if (GameLogic.ShowFuncEnableTip(2006, false))
                {
                    break;
                }
                // With stored charges the confirm box requests ReqRush(0). Without charges the
                // cost of the next purchase is looked up in R2CfgCounter by purchase count plus
                // one and confirmed as ReqRush(1).
                if (Singleton<GameData>.Instance.mapdata.RushCnt > 0)
                {
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("rush1002"),
                        delegate (bool ok)
                        {
                            if (ok)
                            {
                                BattleLogic.Instance.ReqRush(0);
                            }
                        },
                        "F_Rush_Point01", "x1", false, BoxStyle.simple, AtlasManager.Instance.common1, true, "help1028");
                }
                else
                {
                    // If no counter entry exists for the next purchase, a not-enough-diamonds tip
                    // and a hint box are shown instead.
                    R2CfgCounter data = DictionaryExtend.Get(R2CfgCounter.dataMap, Singleton<GameData>.Instance.mapdata.RushBuy + 1);
                    if (data != null)
                    {
                        int cost = data.diamondRush;
                        string tip = string.Format(LanguageRead.TextById("Basic_311"), Singleton<GameData>.Instance.playerData.iVipLv, Singleton<GameData>.Instance.mapdata.RushBuy, Singleton<VipLogic>.Instance.GetVipRightValue(CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_RUSH));
                        Singleton<MsgBoxMgr>.Instance.ShowIconBoxVip(LanguageRead.TextById("buchong1002"), 
                            LanguageRead.TextById("rush1001"),
                            delegate (bool ok)
                            {
                                if (ok)
                                {
                                    BattleLogic.Instance.ReqRush(1);
                                }
                            },
                        "Diamond_s", "x" + cost, tip);
                    }
                    else
                    {
                        Singleton<MsgBoxMgr>.Instance.DiamondNotEnouthTips();
                        Singleton<MsgBoxMgr>.Instance.ShowHintBox(LanguageRead.TextById("buchong1002"), LanguageRead.TextById("buchong1003"), null);
                    }
                }
                break;
            case "BossBtn":
                if (GameLogic.ShowFuncEnableTip(2007, false))
                {
                    break;
                }
                BattleLogic.Instance.ReqBossFight();
                // After requesting the boss fight, the log tab is selected one frame later.
                ShowBattleMsg();
                break;
            case "SkipBtn":
                if (GameLogic.CheckFuncEnable(9002, false))
                {
                    BattleLogic.Instance.AutoFight();
                }
                break;
            case "Mask":
                // A click acts on the newest dialog line. A finished line advances to the next
                // one; an unfinished line gets StopDialog instead.
                if (m_existDialogs.Count > 0)
                {
                    PlotDialogItem item = m_existDialogs[m_existDialogs.Count - 1];
                    if (item.Finished)
                    {
                        ShowNextDialog();
                    }
                    else
                    {
                        item.StopDialog();
                    }
                }
                break;
            case "LeftTeam":
                // Team buff details open only during a fight: 1 for the left side, 2 for the
                // right.
                if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                {
                    Singleton<UIManager>.Instance.openWindow<ActorBuffInfo>(c => { c.ShowTeam(1); });
                }
                break;
            case "RightTeam":
                if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                {
                    Singleton<UIManager>.Instance.openWindow<ActorBuffInfo>(c => { c.ShowTeam(2); });
                }
                break;
        }
    }

    /// <summary>
    /// If the gate check returns true, ShowToggle puts the selection back on the last accepted tab.
    /// Otherwise this tab becomes the one to restore later.
    /// </summary>
    public void Tab1Callback()
    {
        if (m_tabFirstSign[0])
        {
            m_tabFirstSign[0] = false;
            return;
        }
        if (GameLogic.ShowFuncEnableTip(2003, false))
        {
            ShowToggle();
            return;
        }
        toggleIndex = 0;
    }

    public void Tab2Callback()
    {
        if (m_tabFirstSign[1])
        {
            m_tabFirstSign[1] = false;
            return;
        }
        if (GameLogic.ShowFuncEnableTip(2002, false))
        {
            ShowToggle();
            return;
        }
        toggleIndex = 1;
    }

    public void Tab3Callback()
    {
        if (m_tabFirstSign[2])
        {
            m_tabFirstSign[2] = false;
            return;
        }
        if (GameLogic.ShowFuncEnableTip(2005, false))
        {
            ShowToggle();
            return;
        }
        toggleIndex = 2;
    }

    /// <summary>
    /// The fourth tab has no gate check, so after its first call it always becomes the selected
    /// tab.
    /// </summary>
    public void Tab4Callback()
    {
        if (m_tabFirstSign[3])
        {
            m_tabFirstSign[3] = false;
            return;
        }
        toggleIndex = 3;
    }

    /// <summary>
    /// Setting these values can call the tab callbacks again while the loop runs.
    /// </summary>
    void ShowToggle()
    {
        for (int i = 0; i < Toggles.Length; i++)
        {
            if (i == toggleIndex)
            {
                Toggles[i].value = true;
            }
            else
            {
                Toggles[i].value = false;
            }
        }
    }

    /// <summary>
    /// Dialog ids for the current map, the index of the next one to show, the items on screen
    /// (oldest first), and the monster id passed to each item.
    /// </summary>
    int m_currentDialog;
    List<int> m_dialogs;
    private List<PlotDialogItem> m_existDialogs = new List<PlotDialogItem>();
    int m_monsterID;

    private void ShowDialog(params object[] param)
    {
		
        if (param.Length > 0)
        {
            // The parameter must be a boxed short; unboxing any other type throws. A map is used
            // only if it has dialogs and at least one monster, and the first monster is passed to
            // the items.
            int id = (short) param[0];
            R2CfgMap map = DictionaryExtend.Get(R2CfgMap.dataMap, id);
            if (map != null && map.Dialogs != null && map.monsters != null && map.monsters.Count > 0)
            {
                Dialog.SetActive(true);
                ResetDialogs(map.Dialogs, map.monsters[0]);
                ShowNextDialog();
            }
            else
            {
                Dialog.SetActive(false);
            }
        }
        else
        {
            Dialog.SetActive(false);
        }
    }

    /// <summary>
    /// Only replaces the queue; items already on screen stay until ShowNextDialog trims them or
    /// HideDialogs recycles them.
    /// </summary>
    public void ResetDialogs(List<int> dialogs, int monsterID)
    {
        m_dialogs = dialogs;
        m_currentDialog = 0;
        m_monsterID = monsterID;
    }

    public void ShowNextDialog()
    {
        if (m_dialogs == null)
        {
            return;
        }
        // Reaching the end of the queue closes the dialog and notifies BattleLogic through
        // HideDialogs.
        if (m_currentDialog >= m_dialogs.Count)
        {
            HideDialogs();
            return;
        }
        // The index advances before the lookup, so an id with no config entry is skipped silently
        // and the next click moves on.
        R2CfgDialog data = DictionaryExtend.Get(R2CfgDialog.dataMap, m_dialogs[this.m_currentDialog++]);
        if (data == null)
        {
            return;
        }
        PlotDialogItem item;
        // An IsLeft value of 1 picks the Type2 prefab; any other value picks Type1.
        if(data.IsLeft == 1)
        {
            item = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("DialogItem_Type2").GetComponent<PlotDialogItem>();
        }
        else
        {
            item = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("DialogItem_Type1").GetComponent<PlotDialogItem>();
        }
        item.SetDialog(data, m_monsterID);
        item.SetIndex(0);
        m_existDialogs.Add(item);
        // At most four lines stay on screen; the oldest are returned to the pool first.
        while(m_existDialogs.Count > 4)
        {
            PlotDialogItem deleteItem = m_existDialogs[0];
            Singleton<GameObjectPool>.Instance.RecycleGameObject(deleteItem.gameObject);
            m_existDialogs.RemoveAt(0);
        }
        // The newest item keeps index 0 and older ones count up by age. With three items the
        // oldest gets 2, the middle 1 and the newest 0.
        for(int i = 0; i < m_existDialogs.Count - 1; i++)
        {
            PlotDialogItem changeItem = m_existDialogs[i];
            changeItem.SetIndex(m_existDialogs.Count - 1 - i);
        }
    }
    
    public void HideDialogs()
    {
        for (int i = 0; i < m_existDialogs.Count; i++)
        {
            // Each item's finish callbacks are cleared before the item goes back to the pool, so a
            // reused item starts without them.
            m_existDialogs[i].LabelEffect.onFinished.Clear();
            Singleton<GameObjectPool>.Instance.RecycleGameObject(m_existDialogs[i].gameObject);
        }
        m_existDialogs.Clear();
        Dialog.SetActive(false);
        BattleLogic.Instance.DialogEnds();
    }
}
