/*
 * Drives the character equipment screen for the hero and for the three mercenary slots of the
 * current mercenary queue. Start builds the screen once. EventManager events registered in
 * OnEnable then redraw single parts as game data changes. The shared m_eRoleType value decides
 * which character every refresh reads: Hero reads player and role data, and the mercenary values
 * index MercenaryData.CurQueueSlot.SlotList at value minus one. Button clicks arrive by GameObject
 * name in buttonEventBase. They either open dialog windows or send equip and status requests.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipWindow : WindowBase
{
    // UI 绑定
    public GameObject[] equipArr;       // 英雄的装备部位
    /// <summary>
    /// Six mercenary slot objects in the order main hand, off hand, chest, leg guard, helm, belt.
    /// ShowMercenaryEquip maps body part types onto this order, and SetUIEquip locks indexes 4 and
    /// 5. The hero array above differs: its index k always stands for body part k + 1.
    /// </summary>
    public GameObject[] equipMercenaryArr;     // 佣兵的装备部位
    public UILabel LvValue;             // 等级
    public UILabel DamageValue;         // 战力
    public UILabel HpValue;             // 血量
    public UILabel MagicValue;          // 法术强度
    public UILabel PowerValue;           // 力量
    public UILabel SmartValue;         // 敏捷
    public UILabel IntelligenceValue;  // 智力
    public UILabel PhysicalPowerValue; // 物理强度
    /// <summary>
    /// Its text switches between two language entries depending on whether the selected mercenary
    /// slot is empty; ShowMercenaryContainer sets it.
    /// </summary>
    public CustomLabel replaceHintLabel;
    /// <summary>
    /// Shown only while the selected mercenary slot holds no mercenary.
    /// </summary>
    public GameObject EmptyHint;    

    /// <summary>
    /// Spine model for the hero. Its child objects also carry the wing animation and the suit glow,
    /// so ShowHeroAnimation and ShowGuang look them up under this model even while a mercenary is
    /// displayed.
    /// </summary>
    [SerializeField]
    private SkeletonAnimation m_OHeroAnimation;
    [SerializeField]
    private SkeletonAnimation m_OMerAnimation;

    /// <summary>
    /// Hidden for an empty mercenary slot and also by ShowMercenaryState. Their clicks call
    /// ChangeMercInFight and ChangeMercInRest.
    /// </summary>
    public GameObject Cultivate1Btn;
    public GameObject Cultivate2Btn;
    /// <summary>
    /// Shown only when the selected slot holds a mercenary; its click runs WearBetterMercEquip.
    /// </summary>
    public GameObject MercWearButton;

    /// <summary>
    /// Shown for the hero when the account's regenerate level is above zero. ShowUIEquip always
    /// hides it while a mercenary is selected.
    /// </summary>
    public GameObject RegenMark;

    // 角色种类
    public RoleType m_eRoleType { get; set; }
    /// <summary>
    /// Hero portrait widget; ShowTop refreshes it with the icon name, career and regenerate level.
    /// </summary>
    public PlayerHeadItem headItem;
   
    /// <summary>
    /// Star row for the selected mercenary, hidden when the slot is empty.
    /// </summary>
    public Stars stars;

    /// <summary>
    /// Slot of the mercenary last drawn or opened. ShowMercenaryContainer and
    /// ShowMercstrengthenWindow overwrite it, and the strengthen window callback reads it when that
    /// callback runs.
    /// </summary>
    private MercenarySlotInfo mercenaryData;

    void Awake()
    {
        // Hero is the starting selection, and no code in this class assigns it afterwards, so
        // mercenary views depend on the public setter.
        m_eRoleType = RoleType.Hero;
        // Hero skill levels in ShowSkill add a bonus looked up by iRoleID, so iRoleID is set to
        // the player's account id before any refresh runs.
        Singleton<GameData>.Instance.iRoleID = Singleton<GameData>.Instance.playerData.iAccId;
    }

    // Use this for initialization
    void Start()
    {
        // Draws everything once: portraits, then the middle equipment area with attributes, skills
        // and guide, then the skill row again, then the wing label. ShowUIEquip already calls
        // ShowSkill, so the skill row is drawn twice here.
        ShowTop();
        ShowUIEquip();
        ShowSkill();
        ShowWingLv();
    }
   
    #region 窗口状态
    /// <summary>
    /// Each of the seven events maps to a narrower redraw. OnDisable and doDestroy remove the same
    /// seven pairs, so a new event needs a matching line in all three methods.
    /// </summary>
    void OnEnable()
    {
        // 注册事件
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateEffectUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateGuang, UpdateGuangUIHandel);
    }

    /// <summary>
    /// Because registration follows the enabled state, a disabled window gets no redraw events.
    /// Enabling it again does not redraw anything by itself.
    /// </summary>
    void OnDisable()
    {
        // 反注册事件
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateEffectUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGuang, UpdateGuangUIHandel);
    }

    /// <summary>
    /// Runs the base teardown first, then removes the same seven handlers that OnDisable removes.
    /// </summary>
    public override void doDestroy()
    {
        base.doDestroy();
        // 反注册事件
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid, UpdateSkillGridHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercEquipUI, UpdateMercEquipUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercenaryNewSign, UpdatemercenaryNewSignHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateEffectUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateWing, UpdateWingUIHandel);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateGuang, UpdateGuangUIHandel);
    }
    
    #region 事件监听方法
    /// <summary>
    /// The event arguments are ignored; any bag equipment change redraws the whole middle area for
    /// the current role.
    /// </summary>
    void UpdateEquipUIHandel(params object[] par)
    {
        ShowUIEquip();
    }

    void UpdateSkillGridHandel(params object[] par)
    {
        ShowSkill();
    }

    /// <summary>
    /// A mercenary equipment change can alter portraits, status buttons and attributes, so all of
    /// them are redrawn. ShowMercenaryState and ShowMercenaryContainer both return at once while
    /// the hero is selected.
    /// </summary>
    void UpdateMercEquipUIHandel(params object[] par)
    {
        ShowTop();
        ShowMercenaryState();
        SetAttrVal(m_eRoleType);
        ShowMercenaryContainer(m_eRoleType);
    }
        
    void UpdatemercenaryNewSignHandel(params object[] par)
    {
        // par[0] is a zero-based slot index and par[1] the wanted visibility. The child names are
        // one-based, so index 0 addresses MercenaryIcon1 and slot list entry 0.
        int index = (int)par[0];
        bool active = (bool)par[1];

        GameObject NewSign = transform.FindChild("TopWidget/MercenaryIcon" + (index + 1) + "/NewSign").gameObject;
        MercenaryQueueMember queMems = MercenaryData.CurQueueSlot;

        System.Collections.Generic.List<MercenarySlotInfo> mercenarySlotCopies = new System.Collections.Generic.List<MercenarySlotInfo>(queMems.SlotList);
        MercenarySlotInfo mercenarySlotInfo = mercenarySlotCopies[index];
        // An empty slot keeps the sign hidden whatever the event asked for, the same rule ShowTop
        // applies.
        if (mercenarySlotInfo.Ownmercnary == null)
        {
            NewSign.SetActive(false);
        }
        else
        {
            NewSign.SetActive(active);
        }
    }

    /// <summary>
    /// Soul changes only touch hero slot effects, so only the hero container is redrawn, even while
    /// a mercenary is selected.
    /// </summary>
    void UpdateEffectUIHandel(params object[] par)
    {
        ShowEquipIconContainer();
    }
    void UpdateWingUIHandel(params object[] par)
    {
        ShowWingLv();
    }
    void UpdateGuangUIHandel(params object[] par)
    {
        ShowGuang();
    }
    #endregion

    #region 按钮方法
    // 显示属性页面
    void ShowCharDetail()
    {
        // Each branch first asks GameLogic.ShowFuncEnableTip about its feature id, and a true
        // result stops the action. The hero view passes role data with its type, and the mercenary
        // view passes the slot info with its type, so the detail window knows how to read the
        // object.
        if (m_eRoleType == RoleType.Hero)
        {
            if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_ShowDetailMessage_Hero))
            {
                return;
            }

            Singleton<UIManager>.Instance.openDialogWindow<AttrDetailWindow>(delegate(AttrDetailWindow window)
            {
                window.ShowRoleInfo(Singleton<GameData>.Instance.roleData);
                window.addAttrDetailItem.TableAddItems(Singleton<GameData>.Instance.playerData.iLv, Singleton<GameData>.Instance.roleData, typeof(RoleData)); 
            });
        }
        else
        {
            if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_ShowDetailMessage_Mercenary))
            {
                return;
            }

            // The role value minus one is the slot index, the same arithmetic every mercenary
            // lookup in this class uses. This branch returns silently for an empty slot.
            MercenarySlotInfo info = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
            if (info.Ownmercnary == null)
            {
                return;
            }

            MercenaryInfo mercenaryInfo = info.Ownmercnary.MercInfo;

            Singleton<UIManager>.Instance.openDialogWindow<AttrDetailWindow>(delegate(AttrDetailWindow window)
            {
                window.ShowMercenaryInfo(mercenaryInfo);
                window.addAttrDetailItem.TableAddItems(Singleton<GameData>.Instance.playerData.iLv, info, typeof(MercenarySlotInfo));
            });
        }
    }

    // 显示技能页面
    void ShowCharSkill()
    {
        // Hero skills go to a separate window reached through MainWindow, and nothing happens when
        // MainWindow is not found. Mercenaries get a dialog built from the selected slot's
        // mercenary info.
        if (m_eRoleType == RoleType.Hero)
        {
            if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_SkillGridInfo_Hero))
            {
                return;
            }

            MainWindow mainWindow = Singleton<UIManager>.Instance.getWindow<MainWindow>();
            if (mainWindow != null)
            {
                mainWindow.gotoSkillWindow();
            }
        }
        else
        {
            if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_SkillGridInfo_Mercenary))
            {
                return;
            }

            MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
            // As with the other mercenary actions, an empty slot only shows a tip.
            if (slotInfo.Ownmercnary == null)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
                return;
            }
            MercenaryInfo mermInfo = slotInfo.Ownmercnary.MercInfo;

            Singleton<UIManager>.Instance.openDialogWindow<MercSkillWindow>((MercSkillWindow c) =>
            {
                c.Show(mermInfo);
            });
        }
    }

    // 穿上背包中更好的装备
    void WearBetterEquip()
    {
        // Better bag items are picked by the player's career and account id. The whole list goes
        // out as one batch request, and the success tip appears before any answer arrives.
        List<int> equip = Singleton<GameData>.Instance.equipBagListData.BetterEquips(Singleton<GameData>.Instance.playerData.iCareer, Singleton<GameData>.Instance.playerData.iAccId);
        if (equip.Count > 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("error1005"), R2Color.R2Color_Green);
            Singleton<EquipLogic>.Instance.SendWareEquipBatch(Singleton<GameData>.Instance.playerData.iAccId, equip);
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("error1006"), R2Color.R2Color_Green);
        }
    }
    void WearBetterMercEquip()
    {
        // The candidate list comes from the slot's own GetBestEquips, and one request is sent per
        // chosen id. MercWearButton, which leads here, is shown only for filled slots.
        MercenarySlotInfo mercenaryInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
        List<int> equip = mercenaryInfo.GetBestEquips();
        if (equip.Count > 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("error1005"), R2Color.R2Color_Green);
            for (int i = 0; i < equip.Count; i++)
            {
                // Every chosen equipment id is sent with op 1, wear (the main-hand part type has the
                // same value); the server finds its slot. One request per item.
                Singleton<EquipLogic>.Instance.SendMercenarySlotEquip(mercenaryInfo.roldId, (int)ItemBodyPartType.ItemBodyPartType_mainHand, equip[i]);            
            }
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("error1006"), R2Color.R2Color_Green);
        }
    }

    // 弹出技能信息窗口
    void ShowMercSkillWin()
    {
        // Opens the same dialog as the mercenary branch of ShowCharSkill, but gated by the
        // mercenary skill feature id instead of the skill grid one.
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_MercenarySkill)) 
        {
            return;
        }

        MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];

        if (slotInfo.Ownmercnary == null)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
            return;
        }
        MercenaryInfo mermInfo = slotInfo.Ownmercnary.MercInfo;
         Singleton<UIManager>.Instance.openDialogWindow<MercSkillWindow>((MercSkillWindow c) =>
        {
            c.Show(mermInfo);
        });
    }

    void ShowMercUpgradeWin()
    {
        // This action has no feature gate; only an empty slot stops it, with the same tip as the
        // other mercenary actions.
        MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];

        if (slotInfo.Ownmercnary == null)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
            return;
        }

        MercenaryInfo merc = slotInfo.Ownmercnary.MercInfo;
        Singleton<UIManager>.Instance.openDialogWindow<MercStarup>((MercStarup c) =>
        {
            c.Show(merc);
        });
    }

    void ShowMercenarySelectWindow()
    {
        // The select window receives the current queue id and the role type value narrowed to a
        // byte as the slot number.
        Singleton<UIManager>.Instance.openDialogWindow<MercenarySelectWindow>((MercenarySelectWindow w) =>
        {
            w.InitWindow(MercenaryData.Data.CurQueueId, (byte)(int)m_eRoleType);
        });
    }

    void ChangeMercInFight()
    {
        // The buttons are redrawn only when ChangeMercStatus returns true; otherwise they keep
        // their current state.
        MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];

        if (Singleton<MercLogic>.Instance.ChangeMercStatus(slotInfo, ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT))
        {
            ShowMercenaryState();
        }
    }

    void ChangeMercInRest()
    {
        MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];

        if (Singleton<MercLogic>.Instance.ChangeMercStatus(slotInfo, ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INREST))
        {
            ShowMercenaryState();
        }
    }

    void ShowSoulHorcruxWindow()
    {
        // Only the feature gate can stop this; the soul window opens with no setup callback.
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_Soulhorcrux)) 
        {
            return;
        }

        Singleton<UIManager>.Instance.openDialogWindow<SoulHorcruxWindow>();
    }

    void ShowMercenaryArrayWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_MercenaryQueue))
        {
            return;
        }
        // The array window gets the current queue id as its default and OnSaveQue as the callback
        // for the queue the player picks.
        Singleton<UIManager>.Instance.openDialogWindow<MercenaryArrayWindow>((MercenaryArrayWindow c) =>
        {
            c.SetDefultAndCallback(Singleton<GameData>.Instance.mercenaryData.CurQueueId, OnSaveQue);
        });
    }

    void ShowWingMainWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_WingMainWindow))
        {
            return;
        }
        // Opened with openWindow rather than as a dialog, unlike most actions in this class.
        Singleton<UIManager>.Instance.openWindow<WingMainWindow>();
    }

    void ShowMercstrengthenWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_MercstrengthenInfo))
        {
            return;
        }
        // The slot is stored in the shared mercenaryData field rather than a local. The callback
        // below reads that field when it runs, not at the moment of this call.
        mercenaryData = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
        if (mercenaryData.Ownmercnary == null)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Merce_40021"));
            return;
        }
        Singleton<UIManager>.Instance.openDialogWindow<MercstrengthenWindow>((MercstrengthenWindow c) =>
        {
            c.InitMerc(mercenaryData.Ownmercnary);
        });
    }

    private void ShowRegenerateWindow()
    {
        if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_Regenerate))
        {
            return;
        }
        // The window opens only while the account's regenerate level is still zero; any other
        // level shows the err3915 tip instead.
        if (Singleton<GameData>.Instance.playerData.accInfo.regenerateLv != 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err3915"));
            return;
        }
        Singleton<UIManager>.Instance.openWindow<RegenerateWindow>();
    }
    #endregion

    public override void buttonEventBase(GameObject go)
    {
        // Base handling runs first, then the clicked object's name picks the action. Names not
        // listed fall to default and do nothing, so renaming a button object disconnects it.
        base.buttonEventBase(go);

        String clickItemName = go.name;
        switch (clickItemName)
        {
            case "MoreAttributeBtn":
                ShowCharDetail();
                break;

            case "ReplaceButton":
                ShowMercenarySelectWindow();
                break;

            case "Cultivate1Btn":
                ChangeMercInFight();
                break;

            case "Cultivate2Btn":
                ChangeMercInRest();
                break;

            // These are the icon and placeholder objects that ShowSkill fills under Skill1 to
            // Skill4, so a click on any skill slot opens the skill view.
            case "Icon1":
            case "Icon2":
            case "Icon3":
            case "Icon4":
            case "IconNull1":
            case "IconNull2":
            case "IconNull3":
            case "IconNull4":
            case "SkillContainerBtn":
                ShowCharSkill();
                break;

            case "SoulsBtn":
                ShowSoulHorcruxWindow();
                break;

            case "WearBtn":
                WearBetterEquip();
                break;

            case "MercWearButton":
                WearBetterMercEquip();
                break;

            case "MercenaryArrayButton":
                ShowMercenaryArrayWindow();
                break;

            case "SkillBtn":
                ShowMercSkillWin();
                break;

            case "UpStarBtn":
                ShowMercUpgradeWin();
                break;
            case "Wings":
                ShowWingMainWindow();
                break;
            case "MercstrengthenBtn":
                ShowMercstrengthenWindow();
                break;
            case "RegenerateBtn":
                ShowRegenerateWindow();
                break;
            default:
                break;
        }
    }

    void OnSaveQue(int obj)
    {
        // The queue id chosen in the array window is narrowed to a byte before the switch request
        // is sent.
        Singleton<MercLogic>.Instance.SendSwitchQue((byte)obj);
    }
    #endregion

    #region UI刷新方法
    // 上部分刷新
    public void ShowTop()   
    {
        // The hero icon name comes from player data. The same name goes to the head item together
        // with career and regenerate level.
        PlayerData playerData = Singleton<GameData>.Instance.playerData;

        // 显示英雄头像
        UISprite icon = transform.FindChild("TopWidget/HeroIcon/mask/Icon").GetComponent<UISprite>();
        icon.spriteName = playerData.strIcon;
        headItem.UpdateItem(0,icon.spriteName, (ENUM_CAREER)playerData.iCareer, playerData.accInfo.regenerateLv);

        // 刷新佣兵的图片
        MercenaryQueueMember queMems = MercenaryData.CurQueueSlot;

        // Without a current queue, all three mercenary portraits show only their lock.
        if (queMems != null)
        {
            System.Collections.Generic.List<MercenarySlotInfo> mercenarySlotCopies = new System.Collections.Generic.List<MercenarySlotInfo>(queMems.SlotList);
            // Portraits MercenaryIcon1 to MercenaryIcon3 pair with slot list entries 0 to 2, so
            // the slot list must hold at least three entries.
            for (int i = 1; i <= 3; i++)
            {
                UISprite mercenaryIcon = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Icon").GetComponent<UISprite>();
                GameObject lvLabel = transform.FindChild("TopWidget/MercenaryIcon" + i + "/StrenthenLv").gameObject;
                UISprite lockSprite = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Lock").GetComponent<UISprite>();

                MercenarySlotInfo mercenarySlotInfo = mercenarySlotCopies[i - 1];
                // Each portrait has its own feature id, counted up from Button_Mercenary_1. A true
                // result shows the lock and hides the icon and level; the extra true argument is
                // passed only here.
                if (GameLogic.ShowFuncEnableTip((int)FuncOpenEnumDefine.Button_Mercenary_1 + i - 1, true))
                {
                    mercenaryIcon.gameObject.SetActive(false);
                    lockSprite.gameObject.SetActive(true);
                    lvLabel.SetActive(false);
                }
                else
                {
                    mercenaryIcon.gameObject.SetActive(true);
                    lockSprite.gameObject.SetActive(false);
                    lvLabel.SetActive(true);
                    // 显示图标
                    if (mercenarySlotInfo.Ownmercnary != null)
                    {
                        // A filled slot shows the avatar from the model config and the strengthen
                        // level reported by the server. An empty one uses the sprite named empty
                        // and hides the level.
                        mercenaryIcon.spriteName = DictionaryExtend.Get(R2ConfigBase<int, R2CfgModel>.dataMap, mercenarySlotInfo.Ownmercnary.MercInfo.mercBase.modelID).avatar;
                        lvLabel.GetComponentInChildren<UILabel>().text = mercenarySlotInfo.Ownmercnary.InfoFrServer.strenLv.ToString();
                    }
                    else
                    {
                        lvLabel.SetActive(false);  
                        mercenaryIcon.spriteName = "empty";
                    }
                }

                // The new-equipment sign is turned off for empty slots even when they are locked.
                // Filled slots keep whatever UpdatemercenaryNewSignHandel last set.
                if (mercenarySlotInfo.Ownmercnary == null)
                {
                    GameObject NewSign = transform.FindChild("TopWidget/MercenaryIcon" + i + "/NewSign").gameObject;
                    NewSign.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 1; i <= 3; i++)
            {
                UISprite mercenaryIcon = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Icon").GetComponent<UISprite>();
                UISprite lockSprite = transform.FindChild("TopWidget/MercenaryIcon" + i + "/Lock").GetComponent<UISprite>();
                mercenaryIcon.gameObject.SetActive(false);
                lockSprite.gameObject.SetActive(true);
            }
        }
    }

    // 中间部分刷新
    public void ShowUIEquip()
    {
        // Only the current role's middle container is redrawn. The hero branch leaves RegenMark to
        // ShowEquipIconContainer, while mercenaries always hide it. Attributes, the skill row and
        // the guide step follow for every role.
        switch (m_eRoleType)
        {
            case RoleType.Hero:
                ShowEquipIconContainer();
                break;
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                RegenMark.SetActive(false);
                ShowMercenaryContainer(m_eRoleType);
                break;
            default:
                break;
        }

        // 显示角色信息
        SetAttrVal(m_eRoleType);
        // 显示技能
        ShowSkill();
        // 引导
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EquipWindow);
    }

    public void ShowEquipIconContainer()
    {
        UILabel roleNameLabel = transform.FindChild("MiddleWidget/EquipIconContainer/Name").GetComponent<UILabel>();
        roleNameLabel.text = Singleton<GameData>.Instance.playerData.strRoleName;

        // Hero slots are indexed by body part minus one. For example, a worn item with body part 3
        // lands in equipIds[2] and is drawn by equipArr[2]. Ten entries cover body parts 1 to 10,
        // and entries left at 0 are drawn as empty slots.
        int[] equipIds = new int[10];
        // Only worn items are scanned, through equipWareKeyList. Mercenary items sit in the same
        // list, so only items whose role id equals the player's account id count here.
        for (int i = 0; i < Singleton<GameData>.Instance.equipWareKeyList.Count; i++)
        {
            int key = Singleton<GameData>.Instance.equipWareKeyList[i];

            EquipBagData data = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key];

            if (data.iRoleId == Singleton<GameData>.Instance.playerData.iAccId)
            {
                int bodyPart = data.iBodyPartType;
                equipIds[bodyPart - 1] = data.iUId;
            }
        }

        for (int k = 0; k < equipArr.Length; k++)
        {
            // The body part passed is k + 1, the inverse of the index rule above. Career and
            // account id go along so the better-equipment sign can be worked out per slot.
            SetUIEquip(RoleType.Hero, k, equipIds[k], k + 1, Singleton<GameData>.Instance.playerData.iCareer, Singleton<GameData>.Instance.playerData.iAccId);
        }

        if (Singleton<GameData>.Instance.playerData.accInfo.regenerateLv > 0)
        {
            RegenMark.SetActive(true);
        }
        else
        {
            RegenMark.SetActive(false);
        }
    }

    public void ShowMercenaryContainer(RoleType theType)
    {
        if (theType == RoleType.Hero )
        {
            return;
        }
        
        // The slot comes from m_eRoleType and the role id from theType. Every caller in this class
        // passes m_eRoleType, so the two agree.
        mercenaryData = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];

        // Worn mercenary items carry a role id built from queue and slot. For example, queue 2
        // with role type value 3 gives (2 - 1) * 100 + 3 = 103, and queue 1 with value 1 gives 1.
        // Only items stored with this id are drawn.
        int roleId = (MercenaryData.CurQueueSlot.queID - 1) * 100 + (int)theType;

        ShowMercenaryEquip(theType, roleId);

        UILabel roleNameLabel = transform.FindChild("MiddleWidget/MercenaryContainer/Name").GetComponent<UILabel>();
        // An empty slot hides the model, stars, status buttons and wear button and shows the empty
        // hint. A filled slot shows name, stars and status, then loads the config model at scale
        // 1, because bPlayer is false.
        if (mercenaryData.Ownmercnary == null)
        {
            replaceHintLabel.text = LanguageRead.TextById("mercenaryteam1006");
            ShowHeroAnimation(string.Empty, false, true);
            EmptyHint.SetActive(true);
            roleNameLabel.text = string.Empty;

            Cultivate1Btn.SetActive(false);
            Cultivate2Btn.SetActive(false);
            MercWearButton.SetActive(false);
            stars.gameObject.SetActive(false);
        }
        else
        {
            replaceHintLabel.text = LanguageRead.TextById("mercenaryteam1007");
            MercenaryInfo mercenaryInfo = mercenaryData.Ownmercnary.MercInfo;
            roleNameLabel.text = LanguageRead.TextById(mercenaryInfo.mercBase.lanNameID);
            EmptyHint.SetActive(false);
            MercWearButton.SetActive(true);
            stars.gameObject.SetActive(true);
            stars.Show(mercenaryInfo.CurStarNum, mercenaryInfo.CurStarType);
            ShowMercenaryState();

            ShowHeroAnimation(DictionaryExtend.Get(R2ConfigBase<int, R2CfgModel>.dataMap, mercenaryInfo.mercBase.modelID).model, true, false);
        }
    }

    private void ShowMercenaryEquip(RoleType roleType, int roleId)
    {
        // Mercenaries have six slots keyed by body part type instead of by body part minus one, so
        // the switch below turns each worn item's part into its UI index.
        int[] equipIds = new int[6];
        for (int i = 0; i < Singleton<GameData>.Instance.equipWareKeyList.Count; i++)
        {
            int key = Singleton<GameData>.Instance.equipWareKeyList[i];

            EquipBagData data = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key];

            if (data.iRoleId == roleId)
            {
                int bodyPartType = data.iBodyPartType;
                int k = 0;
                switch ((ItemBodyPartType)bodyPartType)
                {
                    case ItemBodyPartType.ItemBodyPartType_mainHand:
                        k=0;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_offHand:
                        k=1;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_chest:
                        k=2;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_legGuard:
                        k=3;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_helm:
                        k=4;
                        break;
                    case ItemBodyPartType.ItemBodyPartType_belt:
                        k=5;
                        break;
                    default:
                        break;
                }
                equipIds[k] = data.iUId;
            }
        }

        for (int i = 0; i < equipMercenaryArr.Length; i++)
        {
            // This second switch is the inverse mapping. It gives each UI index the body part type
            // that SetUIEquip passes on to the better-equipment sign.
            ItemBodyPartType bodyPartType = ItemBodyPartType.ItemBodyPartType_mainHand;
            switch (i)
            {
                case 0:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_mainHand;
                    break;
                case 1:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_offHand;
                    break;
                case 2:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_chest;
                    break;
                case 3:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_legGuard;
                    break;
                case 4:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_helm;
                    break;
                case 5:
                    bodyPartType = ItemBodyPartType.ItemBodyPartType_belt;
                    break;
                default:
                    break;
            }

            // For an empty slot the new-equipment sign is forced off. The career argument here is
            // the role type value narrowed to a byte, not a player career.
            bool isActive = true;
            MercenarySlotInfo info = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
            if (info.Ownmercnary == null)
            {
                isActive = false;
            }
            SetUIEquip(roleType, i, equipIds[i], (int)bodyPartType, (byte)(int)roleType, roleId, isActive);
        }
    }

    // 设置角色装备UI
    public void SetUIEquip(RoleType theType, int index, int id, int iBodyPartType, byte iRoleCareer, int iRoleId, bool signActive = true)
    {
        // Hero picks from equipArr and the three mercenary types pick from equipMercenaryArr by
        // index. Any other role type leaves equip null, and the method returns before touching the
        // UI.
        GameObject equip = null;
        switch (theType)
        {
            case RoleType.Hero:
                {
                    equip = equipArr[index];
                    break;
                }
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                {
                    equip = equipMercenaryArr[index];
                    break;
                }
            default:
                break;
        }
        if (equip == null)
        {
            return;
        }

        if (theType != RoleType.Hero)
        {
            // Mercenary indexes 4 and 5 are helm and belt. They stay locked with hope1001 for
            // mercenary ids equal to the three Button_Helmet_ values, and open at four stars or
            // more otherwise. For example, curStar 3 shows the hope1002 lock, curStar 4 no lock,
            // and an empty slot always shows hope1002.
            if (index==4 || index ==5)
            {
                MercenarySlotInfo info = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
                NewEquipDetail detail = equip.GetComponent<NewEquipDetail>();
                if (info.Ownmercnary != null)
                {
                    if (info.Ownmercnary.mercenarySlotInfo.mercenaryId == (int)FuncOpenEnumDefine.Button_Helmet_Schwarz ||
                        info.Ownmercnary.mercenarySlotInfo.mercenaryId == (int)FuncOpenEnumDefine.Button_Helmet_Gustav ||
                        info.Ownmercnary.mercenarySlotInfo.mercenaryId == (int)FuncOpenEnumDefine.Button_Helmet_Johann)
                    {
                        detail.ShowSuo(true, "hope1001");     
                    }
                    else
                    {
                        if (info.Ownmercnary.InfoFrServer.curStar >= 4)
                        {
                            detail.ShowSuo(false, string.Empty);
                        }
                        else
                        {
                            detail.ShowSuo(true, "hope1002");
                        }
                    }
                }
                else
                {
                    detail.ShowSuo(true, "hope1002");
                }
            }
        }

        // These lookups expect the slot object to have each child. Only SealFrame and SealFx may
        // be missing, since they are null-checked, and the Effect child is looked up for hero
        // slots only.
        UISprite icon = equip.transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
        UISprite Kuang = equip.transform.FindChild("Kuang").gameObject.GetComponent<UISprite>();
        UILabel EquipLv = equip.transform.FindChild("EquipLv").gameObject.GetComponent<UILabel>();
        UILabel StrenthLv = equip.transform.FindChild("StrenthLv").gameObject.GetComponent<UILabel>();
        UISprite Gem1 = equip.transform.FindChild("Gems/Gem1").gameObject.GetComponent<UISprite>();
        UISprite Gem1Sprite = equip.transform.FindChild("Gems/Gem1/Sprite").gameObject.GetComponent<UISprite>();
        UISprite Gem2 = equip.transform.FindChild("Gems/Gem2").gameObject.GetComponent<UISprite>();
        UISprite Gem2Sprite = equip.transform.FindChild("Gems/Gem2/Sprite").gameObject.GetComponent<UISprite>();
        UISprite Gem3 = equip.transform.FindChild("Gems/Gem3").gameObject.GetComponent<UISprite>();
        UISprite Gem3Sprite = equip.transform.FindChild("Gems/Gem3/Sprite").gameObject.GetComponent<UISprite>();
        UISprite Gem4 = equip.transform.FindChild("Gems/Gem4").gameObject.GetComponent<UISprite>();
        UISprite Gem4Sprite = equip.transform.FindChild("Gems/Gem4/Sprite").gameObject.GetComponent<UISprite>();
        Transform SealFrame = equip.transform.FindChild("SealFrame");
        Transform SealFx = equip.transform.FindChild("SealFx");
        GameObject hero_Effect = null;
        if (theType == RoleType.Hero)
        {
            hero_Effect = equip.transform.FindChild("Effect").gameObject;
        }
        GameObject Effect2 = equip.transform.FindChild("Effect2").gameObject;

        UISprite newSign = equip.transform.FindChild("NewSign").gameObject.GetComponent<UISprite>();

        if (null != icon)
        {
            // Id 0 marks an empty slot. Every piece is hidden, but the red dot is still worked out
            // by BetterSign for this body part and role.
            if (id == 0)
            {
                icon.spriteName = "equip_0";
                icon.gameObject.SetActive(false);
                Kuang.gameObject.SetActive(false);
                EquipLv.gameObject.SetActive(false);
                StrenthLv.gameObject.SetActive(false);
                Gem1.gameObject.SetActive(false);
                Gem1Sprite.gameObject.SetActive(false);
                Gem2.gameObject.SetActive(false);
                Gem2Sprite.gameObject.SetActive(false);
                Gem3.gameObject.SetActive(false);
                Gem3Sprite.gameObject.SetActive(false);
                Gem4.gameObject.SetActive(false);
                Gem4Sprite.gameObject.SetActive(false);
                if (hero_Effect != null)
                {
                    hero_Effect.SetActive(false);
                }
                Effect2.SetActive(false);
                //  显示角分装备红点
                newSign.gameObject.SetActive(Singleton<GameData>.Instance.equipBagListData.BetterSign(iBodyPartType, id, iRoleCareer, iRoleId));
                // A false signActive overrides BetterSign and keeps the dot off; a true one leaves
                // BetterSign's answer in place.
                if (!signActive)
                {
                    newSign.gameObject.SetActive(signActive);
                }

                if (SealFrame != null)
                {
                    SealFrame.gameObject.SetActive(false);
                }

                if (SealFx != null)
                {
                    SealFx.gameObject.SetActive(false);
                }
            }
            else
            {
                icon.gameObject.SetActive(true);
                // A non-zero id is read straight from the bag dictionary, so it must be a key
                // there.
                EquipBagData ea = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[id];
                icon.spriteName = ea.strIcon;
                // The quality picture table is indexed from quality 1: quality 1 uses
                // itemQualityPicNames[0].
                Kuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[ea.iQuality - 1];
                Kuang.gameObject.SetActive(true);
                EquipLv.text = LanguageRead.TextById("Basic_302") + ea.iLv.ToString();
                EquipLv.gameObject.SetActive(true);
                StrenthLv.text = "+" + ea.iStrenLv.ToString();
                StrenthLv.gameObject.SetActive(true);
                // Up to four gem sockets are drawn. Sockets up to gems.Count show their
                // background, and a socket shows an icon only when its gem id is non-zero and an
                // icon name exists. With gems [5, 0], socket 1 shows an icon, socket 2 only its
                // background, and sockets 3 and 4 are hidden.
                for (int j = 1; j <= 4; j++)
                {
                    UISprite gemBg = equip.transform.FindChild("Gems/Gem" + j).GetComponent<UISprite>();
                    if (gemBg != null)
                    {
                        if (j <= ea.gems.Count)
                        {
                            gemBg.gameObject.SetActive(true);
                            UISprite gemIcon = equip.transform.FindChild("Gems/Gem" + j + "/Sprite").gameObject.GetComponent<UISprite>();
                            if (ea.gems[j - 1] != 0 && j <= ea.gemIconNames.Count)
                            {
                                gemIcon.spriteName = ea.gemIconNames[j - 1];
                                gemIcon.gameObject.SetActive(true);
                            }
                            else
                            {
                                gemIcon.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gemBg.gameObject.SetActive(false);
                        }
                    }
                }

                // Only hero slots have the soul effect. It shows when soul data exists for this
                // body part and its level is above zero, so level 0 counts as no soul.
                if (hero_Effect != null)
                {
                    EquipSoulData soulInfo = null;

                    if (Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)iBodyPartType))
                    {
                        soulInfo = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)iBodyPartType];
                    }

                    bool isEffect = false;
                    if (soulInfo == null)
                    {
                        isEffect = false;
                    }
                    else
                    {
                        if (soulInfo.lv == 0)
                        {
                            isEffect = false;
                        }
                        else
                        {
                            isEffect = true;
                        }
                    }

                    if (isEffect)
                    {
                        hero_Effect.SetActive(true);
                    }
                    else
                    {
                        hero_Effect.SetActive(false);
                    }
                }

                // Red-quality items get the second effect, in hero and mercenary slots alike.
                if (ea.iQuality == (int)ItemQualityType.ItemQualityType_Red)
                {
                    Effect2.SetActive(true);
                }
                else
                {
                    Effect2.SetActive(false);
                }

                // Seal display follows the item: IsInSeal drives the frame and IsUnSeal the
                // effect.
                if (SealFrame != null)
                {
                    SealFrame.gameObject.SetActive(ea.IsInSeal);
                }

                if (SealFx != null)
                {
                    SealFx.gameObject.SetActive(ea.IsUnSeal);
                }

                //  显示角分装备红点
                newSign.gameObject.SetActive(Singleton<GameData>.Instance.equipBagListData.BetterSign(iBodyPartType, id, iRoleCareer, iRoleId));
                if (!signActive)
                {
                    newSign.gameObject.SetActive(signActive);
                }
            }
        }
        // The slot's detail component receives the drawn uid, which is 0 for an empty slot. The
        // main new-sign event then fires once per slot drawn, so a full hero redraw fires it
        // equipArr.Length times.
        NewEquipDetail newEquipDetail = equip.GetComponent<NewEquipDetail>();

        if (null != newEquipDetail)
        {
            newEquipDetail.iEquipmentUId = id;
        }
        // 刷新点
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);
    }

    public void ShowMercenaryState()
    {
        if (m_eRoleType == RoleType.Hero)
        {
            return;
        }
        
        MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
        // Both handled fight states hide both cultivate buttons. Any other status leaves them as
        // they were.
        switch (slotInfo.status)
        {
            case ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT:
                Cultivate1Btn.SetActive(false);
                Cultivate2Btn.SetActive(false);
                break;
            case ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INREST:
                Cultivate1Btn.SetActive(false);
                Cultivate2Btn.SetActive(false);
                break;
        }
    }

    public void SetAttrVal(RoleType type)
    {
        // Every value starts at -1 and is shown only when above zero, so missing data, a zero and
        // an empty mercenary slot all give blank labels. The level label gets a single space
        // rather than an empty string.
        short lv = -1;
        int Bt = -1;
        int hp = -1;
        int MgAtt = -1;
        int Str = -1;
        int Agi = -1;
        int Int = -1;
        int Atk = -1;
        switch (type)
        {
            case RoleType.Hero:
                {
                    PlayerData playerData = Singleton<GameData>.Instance.playerData;
                    RoleData record = Singleton<GameData>.Instance.roleData;
                    if (playerData != null)
                    {
                        lv = playerData.iLv;
                    }

                    if (record != null)
                    {
                        Bt = record.iBtScore;
                        hp = record.GetAttrValById((int)AttrType.AttrType_MaxHP);
                        MgAtt = record.GetAttrValById((int)AttrType.AttrType_MgAtt);
                        Str = record.GetAttrValById((int)AttrType.AttrType_Str);
                        Agi = record.GetAttrValById((int)AttrType.AttrType_Agi);
                        Int = record.GetAttrValById((int)AttrType.AttrType_Int);
                        Atk = record.GetAttrValById((int)AttrType.AttrType_Atk);
                    }
                    break;
                }
            case RoleType.Mercenary1:
            case RoleType.Mercenary2:
            case RoleType.Mercenary3:
                {
                    PlayerData playerData = Singleton<GameData>.Instance.playerData;
                    MercenarySlotInfo slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
                    if (slotInfo.Ownmercnary != null)
                    {
                        // A mercenary shows the player's level rather than a level of its own. Its
                        // attributes come from the slot's attribute list, and an id that appears
                        // twice keeps its last value.
                        lv = playerData.iLv;
                        Bt = slotInfo.btScore;
                        for (int i = 0; i < slotInfo.attrs.Count; i++)
                        {
                            INFO_ATTR attr = slotInfo.attrs[i];
                            if (attr.attrId == (int)AttrType.AttrType_MaxHP)
                            {
                                hp = attr.attrVal;
                            }
                            else if (attr.attrId == (int)AttrType.AttrType_MgAtt)
                            {
                                MgAtt = attr.attrVal;
                            }
                            else if (attr.attrId == (int)AttrType.AttrType_Str)
                            {
                                Str = attr.attrVal;
                            }
                            else if (attr.attrId == (int)AttrType.AttrType_Agi)
                            {
                                Agi = attr.attrVal;
                            }
                            else if (attr.attrId == (int)AttrType.AttrType_Int)
                            {
                                Int = attr.attrVal;
                            }
                            else if (attr.attrId == (int)AttrType.AttrType_Atk)
                            {
                                Atk = attr.attrVal;
                            }
                        }
                    }
                    else
                    {
                        // An empty slot sets everything to 0, which the display rule below turns
                        // into blanks, just like -1.
                        lv = 0;
                        Bt = 0;
                        hp = 0;
                        MgAtt = 0;
                        Str = 0;
                        Agi = 0;
                        Int = 0;
                        Atk = 0;
                    }

                    break;
                }
            default:
                break;
        }
      
        LvValue.text = lv > 0 ? lv.ToString() : " ";
        // Battle score is the only value formatted through Utils.NumConvert; the other values
        // print as plain integers.
        DamageValue.text = Bt > 0 ? Utils.NumConvert(Bt) : string.Empty;
        HpValue.text = hp > 0 ? hp.ToString() : string.Empty;
        MagicValue.text = MgAtt > 0 ? MgAtt.ToString() : string.Empty;
        PowerValue.text = Str > 0 ? Str.ToString() : string.Empty;
        SmartValue.text = Agi > 0 ? Agi.ToString() : string.Empty;
        IntelligenceValue.text = Int > 0 ? Int.ToString() : string.Empty;
        PhysicalPowerValue.text = Atk > 0 ? Atk.ToString() : string.Empty;


        // All three attribute highlights are cleared first, then at most one is turned on.
        // Mercenary1 or a career 1 hero lights strength, Mercenary2 or career 2 lights agility,
        // and Mercenary3 or career 3 lights intelligence. A hero with any other career gets none.
        GameObject warriorBg = PowerValue.transform.FindChild("Bg").gameObject;
        warriorBg.SetActive(false);
        GameObject hunterBg = SmartValue.transform.FindChild("Bg").gameObject;
        hunterBg.SetActive(false);
        GameObject magicianBg = IntelligenceValue.transform.FindChild("Bg").gameObject;
        magicianBg.SetActive(false);

        if (type == RoleType.Mercenary1 || (type == RoleType.Hero && Singleton<GameData>.Instance.playerData.iCareer == 1))
        {
            warriorBg.SetActive(true);
        }
        else if (type == RoleType.Mercenary2 || (type == RoleType.Hero && Singleton<GameData>.Instance.playerData.iCareer == 2))
        {
            hunterBg.SetActive(true);
        }
        else if (type == RoleType.Mercenary3 || (type == RoleType.Hero && Singleton<GameData>.Instance.playerData.iCareer == 3))
        {
            magicianBg.SetActive(true);
        }
    }

    public void ShowSkill()
    {
        // skillCount limits how many of the four slots read real data. The hero uses the length of
        // BossSkillGridList, a mercenary the skill count of its base data, and an empty mercenary
        // slot leaves it at 0.
        int skillCount = 0;
        MercenarySlotInfo slotInfo = null;
        if (m_eRoleType == RoleType.Hero)
        {
            skillCount = Singleton<GameData>.Instance.skillData.BossSkillGridList.Length;
        }
        else
        {
            slotInfo = MercenaryData.CurQueueSlot.SlotList[(int)m_eRoleType - 1];
            if (slotInfo.Ownmercnary != null)
            {
                skillCount = slotInfo.Ownmercnary.MercInfo.mercBase.skills.Count;
            }
        }


        // Each of the four slots first works out a skillID code and then draws from it. A positive
        // id shows the icon, 0 an open but empty slot, -1 a locked slot, and -2 a mercenary slot
        // past its skill count.
        for (int i = 1; i < 5; i++)
        {
            UIButton skillTexture = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Icon" + i).GetComponent<UIButton>();
            UILabel level = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Icon" + i + "/LvLabel").GetComponent<UILabel>();
            GameObject emptyIcon = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/IconNull" + i).gameObject;
            GameObject skillLock1 = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked1").gameObject;
            GameObject skillLock2 = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked2").gameObject;
            UILabel star = transform.FindChild("BottomWidget/SkillContainer/Skill" + i + "/Locked2/Starcount").GetComponent<UILabel>();
            string skillIcon = string.Empty;

            int skillID = -1;
            string star_Count = string.Empty;
            if (i <= skillCount)
            {
                if (m_eRoleType == RoleType.Hero)
                {
                    SkillGrid skillGrid = Singleton<GameData>.Instance.skillData.BossSkillGridList[i - 1];
                    bool skillGridOpened = skillGrid.isopen;
                    if (skillGridOpened)
                    {
                        if (skillGrid.skillDeatil != null)
                        {
                            skillID = skillGrid.skillDeatil.skillID;
                            skillIcon = skillGrid.skillDeatil.skillBase.skillIcon;
                            // The shown level is the base level plus the SkillLogic bonus for
                            // iRoleID, capped at 10. For example, base 8 with bonus 4 gives 12,
                            // shown as 10.
                            int lv = skillGrid.skillDeatil.level + Singleton<SkillLogic>.Instance.getLvByRoleIDSkillID(Singleton<GameData>.Instance.iRoleID, skillGrid.skillDeatil.skillID);
                            if (lv > 10)
                            {
                                lv = 10;
                            }

                            level.text = LanguageRead.TextById("Basic_302") + lv;
                        }
                        else
                        {
                            skillID = 0;
                        }
                    }
                    else
                    {
                        skillID = -1;
                    }
                }
                else
                {
                    // Mercenary skills come from slotInfo.skillSeq by the same index, so skillSeq
                    // must hold at least skillCount entries. The unlock star count is kept for the
                    // locked label.
                    MercSkillInfo skill = slotInfo.skillSeq[i - 1];
                    star_Count = skill.unlockStar.ToString();
                    if (!skill.IsLocked)
                    {
                        if (skill.skillBase != null)
                        {
                            skillID = skill.skillBase.skillId;
                            skillIcon = skill.skillBase.skillIcon;
                            // Mercenary bonuses are looked up by the mercenary id, with the same
                            // cap of 10.
                            int lv = skill.lv + Singleton<SkillLogic>.Instance.getLvByRoleIDSkillID(slotInfo.mercenaryId, skill.skillBase.skillId);
                            if (lv > 10)
                            {
                                lv = 10;
                            }

                            level.text = LanguageRead.TextById("Basic_302") + lv;
                        }
                        else
                        {
                            skillID = 0;
                        }
                    }
                    else
                    {
                        // A locked mercenary skill still records its icon, so the locked slot can
                        // show it under the star lock.
                        if (skill.skillBase != null)
                        {
                            skillIcon = skill.skillBase.skillIcon;
                        }
                        skillID = -1;
                    }
                }
            }
            else
            {
                // Slots past skillCount become -1 for the hero, which draws them locked, and -2
                // for a mercenary, which leaves them blank.
                skillID = -1;
                if (m_eRoleType != RoleType.Hero)
                {
                    skillID = -2;
                }
            }

            // The icon sprite is assigned even when it is empty, and the placeholder is reset
            // before the code below chooses what to show.
            skillTexture.normalSprite = skillIcon;
            emptyIcon.SetActive(false);
            if (skillID > 0)
            {
                skillTexture.gameObject.SetActive(true);
                skillLock1.SetActive(false);
                skillLock2.SetActive(false);
            }
            else if (skillID == 0)
            {
                emptyIcon.SetActive(true);
                skillTexture.gameObject.SetActive(false);
                skillLock1.SetActive(false);
                skillLock2.SetActive(false);
            }
            else if (skillID == -1)
            {
                skillTexture.gameObject.SetActive(false);
                if (m_eRoleType == RoleType.Hero)
                {
                    skillLock1.SetActive(true);
                    skillLock2.SetActive(false);
                }
                else
                {
                    // A locked mercenary skill keeps its icon visible next to the second lock,
                    // which shows the required star count. The hero shows only the first lock.
                    skillTexture.gameObject.SetActive(true);
                    skillLock1.SetActive(false);
                    skillLock2.SetActive(true);
                    star.text = star_Count;
                }

            }
            else if (skillID == -2)
            {
                // -2 hides the icon and both locks and leaves the slot blank. star_Count is still
                // empty here, because no skill was read.
                skillTexture.gameObject.SetActive(false);
                if (m_eRoleType != RoleType.Hero)
                {
                    skillTexture.gameObject.SetActive(false);
                    skillLock1.SetActive(false);
                    skillLock2.SetActive(false);
                    star.text = star_Count;
                }
            }
        }
    }

    // 显示英雄或者佣兵的模型
    public void ShowHeroAnimation(string strSkeleton, bool visiable = true, bool bPlayer = true)
    {
        // A false visiable hides both models and loads nothing. Otherwise the model matching
        // m_eRoleType is shown and the other hidden, and the skeleton loads from
        // Spine/name/name_SkeletonData.asset through a callback, so scale and data change only
        // when loading finishes. A true bPlayer scales the model by 2.22; false keeps scale 1.
        if (visiable)
        {
            if (m_eRoleType == RoleType.Hero)
            {
                m_OHeroAnimation.gameObject.SetActive(true);
                m_OHeroAnimation.IgnoreBattleSpeed = true;
                m_OMerAnimation.gameObject.SetActive(false);
                Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + strSkeleton + "/" + strSkeleton + "_SkeletonData.asset", delegate(SkeletonDataAsset skeletonDataAsset)
                {
                    if (bPlayer)
                    {
                        m_OHeroAnimation.transform.localScale = Vector3.one * 2.22f;
                    }
                    else
                    {
                        m_OHeroAnimation.transform.localScale = Vector3.one;
                    }

                    m_OHeroAnimation.skeletonDataAsset = skeletonDataAsset;
                    m_OHeroAnimation.Reset();
                });
            }
            else
            {
                m_OMerAnimation.gameObject.SetActive(true);
                m_OMerAnimation.IgnoreBattleSpeed = true;
                m_OHeroAnimation.gameObject.SetActive(false);
                Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + strSkeleton + "/" + strSkeleton + "_SkeletonData.asset", delegate(SkeletonDataAsset skeletonDataAsset)
                {
                    if (bPlayer)
                    {
                        m_OMerAnimation.transform.localScale = Vector3.one * 2.22f;
                    }
                    else
                    {
                        m_OMerAnimation.transform.localScale = Vector3.one;
                    }

                    m_OMerAnimation.skeletonDataAsset = skeletonDataAsset;
                    m_OMerAnimation.Reset();
                });
            }

            // The wing object sits under the hero model even when a mercenary is shown. It is
            // always looked up there and hidden for mercenaries.
            var wingAnimation = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root/root/WingAnimation").GetComponent<SkeletonAnimation>();
            if (m_eRoleType == RoleType.Hero)
            {
                if (Singleton<GameData>.Instance.wingData.lv > 0)
                {
                    wingAnimation.gameObject.SetActive(true);
                    // Wing models come from the hero config for the player's career, then from the
                    // model config entry chosen by the player's sex index.
                    R2CfgHero heroData = DictionaryExtend.Get(R2ConfigBase<int, R2CfgHero>.dataMap, (int)Singleton<GameData>.Instance.playerData.iCareer);
                    List<string> wingModels = DictionaryExtend.Get(R2ConfigBase<int, R2CfgModel>.dataMap, heroData.modelID[Singleton<GameData>.Instance.playerData.iSex]).wingModel;
                    //根据英雄翅膀等级显示不同翅膀模型 
                    int wingModelIndex = Singleton<GameData>.Instance.wingData.lv / 10;
                    // The wing model index is the wing level divided by 10, capped at 2. For
                    // example, level 9 picks entry 0, 15 entry 1, and 35 gives 3, which is capped
                    // to 2. Levels of 20 and above need at least three wing models.
                    if (wingModelIndex > 2)
                    {
                        wingModelIndex = 2;
                    }
                    var wingModel = wingModels[wingModelIndex];
                    Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + wingModel + "/" + wingModel + "_SkeletonData.asset", (skeletonDataAsset) =>
                    {
                        if (bPlayer)
                        {
                            // The wing is a child of the hero model, so with the model at 2.22 the
                            // wing is scaled by 1 / 2.22 to cancel the parent's scale.
                            wingAnimation.transform.localScale = Vector3.one / 2.22f;
                        }
                        else
                        {
                            wingAnimation.transform.localScale = Vector3.one;
                        }
                        wingAnimation.skeletonDataAsset = skeletonDataAsset;
                        wingAnimation.Reset();
                    });
                }
                else
                {
                    wingAnimation.gameObject.SetActive(false);
                }
            }
            else
            {
                wingAnimation.gameObject.SetActive(false);
            }
            // The suit glow is refreshed whenever a model is shown, and it hides itself while a
            // mercenary is selected.
            ShowGuang();
        }
        else
        {
            m_OHeroAnimation.gameObject.SetActive(false);
            m_OMerAnimation.gameObject.SetActive(false);
        }
    }
    // 显示翅膀等级
    public void ShowWingLv()
    {
        // Always shows the hero's wing level through the sign17 format, whichever role is
        // selected.
        UILabel wingsLilable = transform.FindChild("MiddleWidget/EquipIconContainer/Grid/Wings/WingsLv").GetComponent<UILabel>();
        wingsLilable.text = string.Format(LanguageRead.TextById("sign17"), Singleton<GameData>.Instance.wingData.lv);
    }
    //显示套装激活背景光效
    public void ShowGuang()
    {
        //光效  套装激活
        var guangEffect = m_OHeroAnimation.transform.FindChild("SkeletonUtility-Root2").GetComponent<BoneFollower>();
        // The glow shows only for the hero, and only when m_iSuitMax is an even count from 2 to
        // 10. The animation name is half that count, capped at 4: 6 plays 3, 8 plays 4, and 10
        // gives 5, capped to 4. The glow sits under the hero model at scale 1 / 2.222222.
        if (m_eRoleType == RoleType.Hero)
        {
            if (Singleton<GameData>.Instance.m_iSuitMax == 2 || Singleton<GameData>.Instance.m_iSuitMax == 4 || Singleton<GameData>.Instance.m_iSuitMax == 6 || Singleton<GameData>.Instance.m_iSuitMax == 8 || Singleton<GameData>.Instance.m_iSuitMax == 10)
            {
                guangEffect.gameObject.SetActive(true);
                var guangAnimation = guangEffect.transform.FindChild("GuangAnimation").GetComponent<SkeletonAnimation>();
                guangAnimation.transform.localScale = Vector3.one / 2.222222f;
                int effectIndex = Singleton<GameData>.Instance.m_iSuitMax / 2;
                if (effectIndex > 4)
                {
                    effectIndex = 4;
                }
                string strGuangAni = effectIndex.ToString();
                if (guangAnimation != null)
                {
                    // The name is assigned only when the animation already has one; an animation
                    // whose name is null is left unchanged.
                    if (guangAnimation.AnimationName != null)
                    {
                        guangAnimation.AnimationName = strGuangAni;
                    }
                }
            }
            else
            {
                guangEffect.gameObject.SetActive(false);
            }
        }
        else
        {
            guangEffect.gameObject.SetActive(false);
        }
    }
    #endregion


}
