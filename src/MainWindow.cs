/*
 * Acts as the main hub window. Its bottom buttons under "Common" open sub-windows, and the
 * highlight sprite m_OGetImg is moved onto the selected button. While enabled, it listens for
 * events that recompute new-equipment signs for the player and queued mercenaries, scroll notice
 * text across a bar, show the level-up effect and toggle the pack-full marker. OnStart opens the
 * main town and requests both bag lists. On Android, the back key asks before quitting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OBRANOR;

public class MainWindow : WindowBase
{
    public UIButton buttonAnnouncement;
    public UIButton buttonGoddess;
    public UIButton buttonStarSoul;
    public UIButton PackBtn;
    public UISprite m_OGetImg;
    public GameObject m_ONoticeBg;
    public UILabel m_OnoticeLabel;
    public GameObject levelUpEffect;
    private static CallBack<BattleWindow> EnterBattle;
    private static CallBack<BattleWindow> EnterWorld;
    private static Dictionary<string, int> MapName2ID;
    private static Action<bool> backToMainTownCallback;
    private static Action<bool> enterWorldBossCallback;
    // Use this for initialization

    void Awake()
    {
        // int.Parse throws if curSeverID is not a plain integer string.
        Singleton<SettingManager>.Instance.SetServerID(int.Parse(Singleton<GameData>.Instance.curSeverID));
        m_ONoticeBg.SetActive(false);
        // A new UIEventListener is added on each Awake; clicking the notice bar opens the battle
        // window on its chat tab.
        m_ONoticeBg.AddComponent<UIEventListener>().onClick = OnClickNoticeBg;
    }

    void Start()
    {
    }
    void OnClickNoticeBg(GameObject go)
    {
        Singleton<UIManager>.Instance.openWindow<BattleWindow>(c =>
        {
            c.SetDefultTab(BattleTabType.chat);
        });
    }
    void OnEnable()
    {
        // Task info is re-requested every time the window is enabled.
        Singleton<TaskLogic>.Instance.SendDailyTaskInfo();

        Singleton<TaskLogic>.Instance.SendGrowthTaskInfo();

        // Each registration here is paired with an UnRegisterEvent in OnDisable and doDestroy;
        // keep all three lists in step when adding events.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnLvChange, ShowLeveUpEffect);

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, ShowPackFull);

        Singleton<GuideManager>.Instance.GetGuideProgress();
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnLvChange, ShowLeveUpEffect);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, ShowPackFull);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainUI, UpdateUIHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMainNewSign, UpdateNewSignHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMsgUI, UpdateMsgUIHandel);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.OnLvChange, ShowLeveUpEffect);

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, ShowPackFull);
    }

    void UpdateUIHandel(params object[] par)
    {
        // Any UpdateMainUI event moves the highlight to the battle button, whatever its arguments.
        m_OGetImg.transform.position = transform.Find("Common/BattleBtn").position;
    }


    /// <summary>
    /// Works out whether better gear exists for the player or for any of the first three mercenary
    /// slots. It raises one UpdateMercenaryNewSign event per filled slot and then a Pack function
    /// tip that reflects the combined result.
    /// </summary>
    void UpdateNewSignHandel(params object[] par)
    {
        bool canUp = false;
        // Holds the equipped item uid per body part for the player, 0 for an empty part. Part type
        // t is stored at t - 1, so types must lie in 1 to 10 or indexing throws.
        int[] userArr = new int[10];
        foreach (int i in Singleton<GameData>.Instance.equipWareKeyList)
        {
            EquipBagData tmp = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[i];
            if (tmp.iRoleId == Singleton<GameData>.Instance.playerData.iAccId)
            {
                int j = tmp.iBodyPartType;
                userArr[j - 1] = tmp.iUId;
            }
        }
        for (int i = 0; i < userArr.Length; i++)
        {
            if (Singleton<GameData>.Instance.equipBagListData.BetterSign(i + 1, userArr[i], Singleton<GameData>.Instance.playerData.iCareer, Singleton<GameData>.Instance.playerData.iAccId))
            {
                canUp = true;
                // One better part is enough to set the player's flag.
                break;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            // With no current queue, mercenaries are skipped entirely.
            if (MercenaryData.CurQueueSlot == null) break;
            bool haveSign = false;
            MercenarySlotInfo tmp = MercenaryData.CurQueueSlot.SlotList[i];
            // An empty slot hits continue, so no UpdateMercenaryNewSign event is raised for it.
            if (tmp.Ownmercnary == null) continue;
            int[] user = new int[6];
            foreach (int k in Singleton<GameData>.Instance.equipWareKeyList)
            {
                EquipBagData tmpd = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[k];
                
                if (tmpd.iRoleId == tmp.roldId)
                {
                    int j = tmpd.iBodyPartType;

                    int useknum = 0;
                    // Maps the six mercenary body parts to indices 0 to 5; any other part leaves
                    // useknum at 0 and writes into the main-hand entry.
                    switch((ItemBodyPartType)j)
                    {
                        case ItemBodyPartType.ItemBodyPartType_mainHand:
                            useknum = 0;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_offHand:
                            useknum = 1;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_chest:
                            useknum = 2;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_legGuard:
                            useknum = 3;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_helm:
                            useknum = 4;
                            break;
                        case ItemBodyPartType.ItemBodyPartType_belt:
                            useknum = 5;
                            break;
                        default:
                            break;
                    }
                    user[useknum] = tmpd.iUId;
                }
            }
            for (int j = 0; j < user.Length; j++)
            {
                ItemBodyPartType iop = ItemBodyPartType.ItemBodyPartType_mainHand;
                // Reverse of the mapping above, turning the index back into a body part for
                // BetterSign.
                switch(j)
                {
                    case 0:
                        iop = ItemBodyPartType.ItemBodyPartType_mainHand;
                        break;
                    case 1:
                        iop = ItemBodyPartType.ItemBodyPartType_offHand;
                        break;
                    case 2:
                        iop = ItemBodyPartType.ItemBodyPartType_chest;
                        break;
                    case 3:
                        iop = ItemBodyPartType.ItemBodyPartType_legGuard;
                        break;
                    case 4:
                        iop = ItemBodyPartType.ItemBodyPartType_helm;
                        break;
                    case 5:
                        iop = ItemBodyPartType.ItemBodyPartType_belt;
                        break;
                    default:
                        break;
                }
                if (Singleton<GameData>.Instance.equipBagListData.BetterSign((int)iop, user[j],
                    tmp.career, tmp.roldId))
                {
                    
                    // Helm and belt count only when the mercenary has at least 4 stars and its
                    // mercenaryId is not 1001, 2001 or 3001; other parts count at once.
                    if (j == 4 || j == 5)
                    {
                        if (j == 4 || j == 5)
                        {
                            if (tmp.Ownmercnary.InfoFrServer.curStar >= 4 && tmp.Ownmercnary.mercenarySlotInfo.mercenaryId != 1001 && tmp.Ownmercnary.mercenarySlotInfo.mercenaryId != 2001 && tmp.Ownmercnary.mercenarySlotInfo.mercenaryId != 3001)
                            {
                                canUp = true;
                                haveSign = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        canUp = true;
                        haveSign = true;
                        break;
                    }

                }
            }
            // Sends the slot index and whether that mercenary has any better part.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercenaryNewSign, i, haveSign);
        }
        // canUp is true if the player or any checked mercenary has a better item.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.Pack, canUp);

    }

    public void OpenBattleWindow()
    {
        m_OGetImg.transform.position = transform.Find("Common/BattleBtn").position;
        // Opens the battle window and asks it to show its battle message once created.
        Singleton<UIManager>.Instance.openWindow<BattleWindow>(c =>
        {
            c.ShowBattleMsg();
        });
    }

    /// <summary>
    /// Moves the highlight onto the button that belongs to a window name, e.g. "PackWindow" gives
    /// "Common/PackBtn". Unknown names return without moving it.
    /// </summary>
    public void UpdateSelectPos(string name)
    {
        string btnname = "Common/";
        switch (name)
        {
            case "MainTownWindow":
                btnname = btnname + "MainTownBtn";
                break;
            case "BattleWindow":
                btnname = btnname + "BattleBtn";
                break;
            case "EquipWindow":
                btnname = btnname + "EquipBtn";
                break;
            case "PackWindow":
                btnname = btnname + "PackBtn";
                break;
            case "SkillWindow":
                btnname = btnname + "SkillBtn";
                break;
            case "MercWindow":
                btnname = btnname + "MercBtn";
                break;
            default:
                return;
        }
        if (transform.Find(btnname) != null)
        {
            m_OGetImg.transform.position = transform.Find(btnname).position;
        }
        else
        {
            // A known name whose button is missing only logs; the highlight stays put.
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!   transform cant find  !!!!!!!!!!!!!!!!!");
        }
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Each button except MainTownBtn first calls ShowFuncEnableTip with its function id. A
        // true result returns without opening anything.
        switch (go.name)
        {
            case "MainTownBtn":
                Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
                break;
            case "BattleBtn":
                if (GameLogic.ShowFuncEnableTip(2001)) return;
                Singleton<UIManager>.Instance.openWindow<BattleWindow>();
                break;
            case "EquipBtn":
                if (GameLogic.ShowFuncEnableTip(3001)) return;
				// If the equipment bag is not yet initialised, it is requested before opening; the
				// window opens either way.
				if (Singleton<GameData>.Instance.equipBagListData.InitSign()) {
					Singleton<UIManager>.Instance.openWindow<EquipWindow>();
				} else {
					Singleton<PackLogic>.Instance.SendEquipBag();
					Singleton<UIManager>.Instance.openWindow<EquipWindow>();
				}
                break;
            case "PackBtn":
                if (GameLogic.ShowFuncEnableTip(4001)) return;
                // Both bags must be initialised to skip the two requests.
                if (Singleton<GameData>.Instance.equipBagListData.InitSign() && Singleton<GameData>.Instance.consumeItemBagListData.InitSign()) {
					Singleton<UIManager>.Instance.openWindow<PackWindow>();
				} else {
					Singleton<PackLogic>.Instance.SendEquipBag();
					Singleton<PackLogic>.Instance.SendConsumeItemBag();
					Singleton<UIManager>.Instance.openWindow<PackWindow>();
				}
                // After the pack opens, a full equipment bag (count at or above capacity) brings
                // up a confirm box offering the smelt dialog, unless the 4005 check returns true.
                if (Singleton<GameData>.Instance.equipBagKeyList.Count >= Singleton<GameData>.Instance.capcity)
                {
                    if (GameLogic.ShowFuncEnableTip(4005, true)) return;
                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt,
                    LanguageRead.TextById("Backpack1040"),
                    LanguageRead.TextById("Backpack1041"),
                    (bool ok) =>
                    {

                        if (ok)
                        {
                            //openSmeltWindow
                            Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>();
                        }
                    }
                    );
                }
                break;
            case "SkillBtn":
                if (GameLogic.ShowFuncEnableTip(5001)) return;
                Singleton<UIManager>.Instance.openWindow<SkillWindow>();

                break;
            case "MercBtn":
                if (GameLogic.ShowFuncEnableTip(6001)) return;
                Singleton<UIManager>.Instance.openWindow<MercWindow>();
                break;
            default:
                return;
        }
    }

    public void packShake()
    {
        AudioManager.Instance.PlayAudio(AudioResType.AT_Mechanical);
        // Plays the default clip of the Animation on the pack button.
        PackBtn.GetComponent<Animation>().Play();
    }
    public void gotoSkillWindow()
    {
        // FindChild must find this path, or reading gameObject throws.
        GameObject frame = transform.FindChild("Common/SkillBtn").gameObject;
        m_OGetImg.transform.position = frame.transform.position;
        Singleton<UIManager>.Instance.openWindow<SkillWindow>();

    }
    public void gotoMercenaryWindow()
    {

        GameObject frame = transform.FindChild("Common/MercBtn").gameObject;
        m_OGetImg.transform.position = frame.transform.position;
        Singleton<UIManager>.Instance.openWindow<MercWindow>();
    }
    public override void OnStart()
    {
        base.OnStart();
        Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
		// Both bag lists are requested up front so later button clicks usually find them
		// initialised.
		Singleton<PackLogic>.Instance.SendEquipBag();
		Singleton<PackLogic>.Instance.SendConsumeItemBag();
        
        // The level-up effect starts hidden.
        HideLeveUpEffect();
    }
    public override void DoUpdate()
    {
        base.DoUpdate();
    }

    public void UpdateMsgUIHandel(params object[] par)
    {
        m_ONoticeBg.SetActive(true);
        m_OnoticeLabel.gameObject.SetActive(true);
        // par[0] must be a string, or the cast throws.
        string Text = (string)par[0];
        m_OnoticeLabel.text = Text;

        float speed = 60;
        float StartPos = 375;
        // The text scrolls from x 375 until its right edge passes -375 at 60 units per second.
        // Example: width 150 gives a stop of -525, a distance of 900 and a duration of 15 seconds.
        float StopPos = -375 - m_OnoticeLabel.width;
        TweenPosition tp = m_OnoticeLabel.GetComponent<TweenPosition>();
        tp.from = new Vector3(StartPos, 0, 0);
        tp.to = new Vector3(StopPos, 0, 0);
        tp.duration = (StartPos - StopPos) / speed;
        tp.ResetToBeginning();
        tp.Play(true);
        // bShowSign stays true while a notice scrolls; MsgPlayFinish clears it.
        Singleton<MessageLogic>.Instance.bShowSign = true;
        // AddOnFinished adds one more finish callback on each call.
        tp.AddOnFinished(MsgPlayFinish);

    }

    public void MsgPlayFinish()
    {
        m_ONoticeBg.SetActive(false);
        m_OnoticeLabel.gameObject.SetActive(false);
        Singleton<MessageLogic>.Instance.bShowSign = false;

        // Asks MessageLogic to show its next message once the current one has finished.
        Singleton<MessageLogic>.Instance.ShowMsg();

    }
    void ShowLeveUpEffect(params object[] par)
    {
        FuncTipsManger.Instance.ShowLevelUpEffect();
    }

    public void HideLeveUpEffect()
    {
        // Pauses the figure animation and clears the level-number tween's finish callbacks before
        // hiding the whole effect.
        UISpriteAnimation sa = levelUpEffect.transform.FindChild("Figure").GetComponent<UISpriteAnimation>();
        sa.Pause();
        UITweener tw = levelUpEffect.transform.FindChild("LvNum").GetComponent<UITweener>();
        tw.onFinished.Clear();
        levelUpEffect.SetActive(false);
    }

    public void ShowPackFull(params object[] par)
    {
        GameObject full = PackBtn.gameObject.transform.FindChild("FullSprite").gameObject;
        // Same full test as PackBtn: equipment count at or above capacity.
        if (Singleton<GameData>.Instance.equipBagKeyList.Count >= Singleton<GameData>.Instance.capcity)
        {
            full.SetActive(true);
        }
        else
        {
            full.SetActive(false);
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, Unity reports the back button as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Singleton<MsgBoxMgr>.Instance.ShowConfirmBox2(LanguageRead.TextById("buchong1002"),
                LanguageRead.TextById("Basic_304"),
                (bool ok) =>
                {
                    if (ok)
                    {
                        Application.Quit();

                    }
                });

            }
        }
    }
   
}
