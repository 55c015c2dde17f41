/*
 * Shows the details of one equipment item and turns the window's button clicks into requests to
 * change, transform, share, take off, smelt, lock or sell it. A caller picks a display mode
 * through showEquipDetailByType. The chosen Show* method loads m_equipBagData from the bag, the
 * first-recharge reward table, friend data, a chat payload or an item id, and records the mode in
 * GameData.equipSign. ShowUI then fills the labels, sprites and buttons from that data, and
 * ShowBottomUI shows or hides the action area. The item key iUId is copied from GameData.itemGuid
 * in Awake, so that global must be set before the window is created. While enabled, the window
 * listens for UpdatePackEquip and redraws only in mode 1.
 */
using System;
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;
using UnityEngine.UI;

public class EquipDetailWindow : WindowBase
{
    /// <summary>
    /// Bag key of the shown item, read once in Awake. ShowSelfUI and ShowUI index the bag with it,
    /// and the change and transform actions write it back to GameData.itemGuid so the next window
    /// can read it.
    /// </summary>
    private int iUId;
    /// <summary>
    /// ShowUI shows these four buttons in two pairs: unwield and change when iRoleId is nonzero,
    /// smelt and sell when it is 0.
    /// </summary>
    public UIButton unwieldBtn;
    public UIButton smeltBtn;
    public UIButton changeBtn;
    public UIButton sellBtn;
    /// <summary>
    /// UpdateLockUI sets this sprite and the label below from m_equipBagData.iLocked.
    /// </summary>
    public UISprite lockSprite;
    public UILabel lockLabel;
    /// <summary>
    /// UpdateSealFrame drives these two independently: the frame follows IsInSeal and the effect
    /// follows IsUnSeal.
    /// </summary>
    public GameObject sealFrame;
    public GameObject sealFx;
    /// <summary>
    /// The list under this scroll view is redrawn through its AddEquipDetailItem component when
    /// UpdatePackEquip fires.
    /// </summary>
    public UIScrollView detailScrollView;
    /// <summary>
    /// Data currently shown. One of the Show* methods must set it before the buttons are used,
    /// because the handlers read it without a null check.
    /// </summary>
    [HideInInspector]
    public EquipBagData m_equipBagData;

    /// <summary>
    /// The key is captured at creation only, so later writes to itemGuid, such as the one in
    /// ShowOtherUI, do not change iUId.
    /// </summary>
    private void Awake()
    {
        this.iUId = Singleton<GameData>.Instance.itemGuid;
    }

    public override void OnStart()
    {
        base.OnStart();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.EquipDetailWindow);
    }

    /// <summary>
    /// The handler is only subscribed while the object is enabled, so a hidden window does not
    /// redraw on bag updates.
    /// </summary>
    private void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    private void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    /// <summary>
    /// Unsubscribes here as well as in OnDisable, so destroying the window also removes the
    /// handler.
    /// </summary>
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipUIHandel);
    }

    /// <summary>
    /// Only mode 1, the player's own bag, reloads. ShowUI(false) fetches the current bag entry for
    /// iUId, so lock or seal changes made elsewhere appear here.
    /// </summary>
    private void UpdateEquipUIHandel(params object[] par)
    {
        if (Singleton<GameData>.Instance.equipSign == 1)
        {
            ShowUI(fromChat: false);
            if (detailScrollView != null)
            {
                detailScrollView.GetComponent<AddEquipDetailItem>().ShowUI();
            }
        }
    }

    /// <summary>
    /// Picks the action by the clicked GameObject's name. Names that match no case do nothing
    /// beyond the base handler.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "ChangeBtn":
                {
                    // A true result from the check for function 3004 drops the click. The same
                    // pattern guards transform (1030) and smelt (7004).
                    if (GameLogic.ShowFuncEnableTip(3004))
                    {
                        return;
                    }
                    // Passes the body part and item key through GameData. EquipChangeWindow is
                    // opened before this window is removed.
                    Singleton<GameData>.Instance.partType = (ItemBodyPartType)m_equipBagData.iBodyPartType;
                    Singleton<GameData>.Instance.itemGuid = iUId;
                    Singleton<UIManager>.Instance.openDialogWindow<EquipChangeWindow>();
                    Singleton<UIManager>.Instance.removeWindow(this);
                    break;
                }
            case "TransformBtn":
                {
                    if (GameLogic.ShowFuncEnableTip(1030))
                    {
                        return;
                    }
                    // Only an unlocked item (0) opens TransformWindow, and a locked one (1) only
                    // shows a tip. Either way this window stays open, and other iLocked values do
                    // nothing.
                    if (m_equipBagData.iLocked == 0)
                    {
                        Singleton<GameData>.Instance.itemGuid = iUId;
                        Singleton<UIManager>.Instance.openDialogWindow<TransformWindow>();
                    }
                    else if (m_equipBagData.iLocked == 1)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform2011"));
                    }
                    return;
                }
            case "SendEquipBtn":
                {
                    // The payload is copied into a local first. The open callback, which may run
                    // after this window is removed, then uses that value rather than this window's
                    // field.
                    EquipBagData equipBagData = m_equipBagData;
                    LanveTo.INFO_EQUIP source = equipBagData.source;
                    Singleton<UIManager>.Instance.removeWindow(this);
                    Singleton<UIManager>.Instance.openWindow<BattleWindow>(delegate (BattleWindow c)
                    {
                        c.ShowChat(source);
                    });
                    Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainUI);
                    return;
                }
            case "UnwieldBtn":
                {
                    // When the current role id equals the account id, the take-off request goes
                    // out for the player's own character. Otherwise a mercenary-slot request is
                    // sent with mercenaryRoleID and the constant 2.
                    if (Singleton<GameData>.Instance.iRoleID == Singleton<GameData>.Instance.playerData.iAccId)
                    {
                        Singleton<EquipLogic>.Instance.SendTakeoffEquip(Singleton<GameData>.Instance.iRoleID, iUId);
                    }
                    else
                    {
                        Singleton<EquipLogic>.Instance.SendMercenarySlotEquip(Singleton<GameData>.Instance.mercenaryRoleID, 2, iUId);
                    }
                    Singleton<UIManager>.Instance.removeWindow(this);
                    break;
                }
            case "SmeltBtn":
                {
                    if (GameLogic.ShowFuncEnableTip(7004))
                    {
                        return;
                    }
                    // The shared smelt list is reset to hold only this item, so the loop below
                    // sees exactly one entry.
                    Singleton<GameData>.Instance.equipSmeltKeyList.Clear();
                    Singleton<GameData>.Instance.equipSmeltKeyList.Add(iUId);
                    if (Singleton<GameData>.Instance.equipSmeltKeyList.Count > 0)
                    {
                        bool bQualityOrange = false;
                        bool bQualityDarkgreen = false;
                        bool failure = false;
                        int failureItems = 0;
                        // Collects quality flags and a seal cost from each listed item. For
                        // example, a quality 6 item that is both IsInSeal and IsUnSeal adds 10 +
                        // 15 = 25. A quality 5 item that is only in seal adds 2.
                        for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyList.Count; i++)
                        {
                            EquipBagData smeltData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipSmeltKeyList[i]];
                            if (smeltData.iQuality == 5)
                            {
                                bQualityOrange = true;
                            }
                            else if (smeltData.iQuality == 6)
                            {
                                bQualityDarkgreen = true;
                            }
                            if (smeltData.IsInSeal)
                            {
                                failure = true;
                                if (smeltData.iQuality == 6)
                                    failureItems += 10;
                                else
                                    failureItems += 2;
                            }
                            if (smeltData.IsUnSeal)
                            {
                                failure = true;
                                if (smeltData.iQuality == 6)
                                    failureItems += 15;
                                else
                                    failureItems += 3;
                            }
                        }
                        // If any listed item is sealed, the seal confirmation comes first. The
                        // quality confirmations below only run after it is accepted.
                        if (failure)
                        {
                            // The confirm box shows the icon of item config 10200, with
                            // failureItems as the count beside it.
                            var failItemCfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(10200);
                            Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt3, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1012"), failItemCfg.icon, failureItems, delegate (bool ok3)
                            {
                                if (ok3)
                                {
                                    // Same quality branching as the unsealed path below, nested
                                    // inside the seal confirmation.
                                    if (bQualityOrange && !bQualityDarkgreen)
                                    {
                                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), delegate (bool ok)
                                        {
                                            if (ok)
                                            {
                                                Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                                Singleton<UIManager>.Instance.removeWindow(this);
                                            }
                                        });
                                    }
                                    else if (bQualityOrange && bQualityDarkgreen)
                                    {
                                        // Both dialogs are opened at once. Each callback sets its
                                        // own flag, and only the callback that completes the pair
                                        // sends, so the request goes out once after both are
                                        // accepted, in either order.
                                        bool theSign1 = false;
                                        bool theSign2 = false;
                                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), delegate (bool ok)
                                        {
                                            if (ok)
                                            {
                                                theSign1 = true;
                                                if (theSign1 && theSign2)
                                                {
                                                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                                    Singleton<UIManager>.Instance.removeWindow(this);
                                                }
                                            }
                                        });
                                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1009"), delegate (bool ok2)
                                        {
                                            if (ok2)
                                            {
                                                theSign2 = true;
                                                if (theSign1 && theSign2)
                                                {
                                                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                                    Singleton<UIManager>.Instance.removeWindow(this);
                                                }
                                            }
                                        });
                                    }
                                    else if (!bQualityOrange && bQualityDarkgreen)
                                    {
                                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1009"), delegate (bool ok2)
                                        {
                                            if (ok2)
                                            {
                                                Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                                Singleton<UIManager>.Instance.removeWindow(this);
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Neither quality 5 nor 6, so there is no extra prompt and
                                        // the smelt request is sent right after the seal
                                        // confirmation.
                                        Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                        Singleton<UIManager>.Instance.removeWindow(this);
                                    }
                                }
                            });
                        }
                        else if (bQualityOrange && !bQualityDarkgreen)
                        {
                            Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), delegate (bool ok)
                            {
                                if (ok)
                                {
                                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                    Singleton<UIManager>.Instance.removeWindow(this);
                                }
                            });
                        }
                        else if (bQualityOrange && bQualityDarkgreen)
                        {
                            // Same two-flag handshake as in the sealed branch: the second accepted
                            // dialog sends the smelt request.
                            bool theSign1 = false;
                            bool theSign2 = false;
                            Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), delegate (bool ok)
                            {
                                if (ok)
                                {
                                    theSign1 = true;
                                    if (theSign1 && theSign2)
                                    {
                                        Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                        Singleton<UIManager>.Instance.removeWindow(this);
                                    }
                                }
                            });
                            Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1009"), delegate (bool ok2)
                            {
                                if (ok2)
                                {
                                    theSign2 = true;
                                    if (theSign1 && theSign2)
                                    {
                                        Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                        Singleton<UIManager>.Instance.removeWindow(this);
                                    }
                                }
                            });
                        }
                        else if (!bQualityOrange && bQualityDarkgreen)
                        {
                            Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt2, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1009"), delegate (bool ok2)
                            {
                                if (ok2)
                                {
                                    Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                                    Singleton<UIManager>.Instance.removeWindow(this);
                                }
                            });
                        }
                        else
                        {
                            // Unsealed item of any quality other than 5 or 6: smelt at once
                            // without asking.
                            Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
                            Singleton<UIManager>.Instance.removeWindow(this);
                        }
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"));
                    }
                    break;
                }
            case "LockBtn":
                {
                    // The window stays open after this request. The lock sprite only changes when
                    // UpdateLockUI runs again through ShowUI, for example from the UpdatePackEquip
                    // handler.
                    Singleton<PackLogic>.Instance.SendEquipLock(iUId);
                    break;
                }
            case "SellBtn":
                {
                    // Locked items are refused with a tip, and the window stays open.
                    if (m_equipBagData.iLocked == 1)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("err1203"));
                        break;
                    }
                    // sendSellEquip takes a list, so the single key is wrapped in one.
                    List<int> equipSellKeyList = new List<int>();
                    equipSellKeyList.Add(m_equipBagData.iUId);
                    string text = string.Empty;
                    bool isOrange = false;
                    // The two quality checks are exclusive, so text holds the message for the one
                    // that matched.
                    if (m_equipBagData.iQuality == 5)
                    {
                        isOrange = true;
                        text = LanguageRead.TextById("Backpack1035");
                    }
                    bool isDarkgreen = false;
                    if (m_equipBagData.iQuality == 6)
                    {
                        isDarkgreen = true;
                        text = LanguageRead.TextById("suit1003");
                    }
                    // Quality 5 sells only after confirmation. Quality 6 shows its tip and closes
                    // without sending a sell request. Any other quality sells at once.
                    if (isOrange)
                    {
                        Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.EquipDetail, LanguageRead.TextById("Backpack1036"), text, delegate (bool ok)
                        {
                            if (ok)
                            {
                                Singleton<PackLogic>.Instance.sendSellEquip(equipSellKeyList);
                                Singleton<UIManager>.Instance.removeWindow(this);
                            }
                        });
                    }
                    else if (isDarkgreen)
                    {
                        TipsManager.Instance.ShowTips(text);
                        Singleton<UIManager>.Instance.removeWindow(this);
                    }
                    else
                    {
                        Singleton<PackLogic>.Instance.sendSellEquip(equipSellKeyList);
                        Singleton<UIManager>.Instance.removeWindow(this);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Each mode reads only its own arguments: bodyType for friend, equip for chat, itemID and
    /// param for preview. A type not listed does nothing.
    /// </summary>
    public void showEquipDetailByType(EquipDetailType type, int bodyType = 0, LanveTo.INFO_EQUIP equip = null, int itemID = 0, object param = null)
    {
        switch (type)
        {
            case EquipDetailType.equipSelf:
                ShowSelfUI();
                break;
            case EquipDetailType.equipFriend:
                ShowOtherUI(bodyType);
                break;
            case EquipDetailType.equipChat:
                ShowChatEquipUI(equip);
                break;
            case EquipDetailType.equipReward:
                ShowRewardEquipUI();
                break;
            case EquipDetailType.equipPreview:
                ShowEquipPreviewUI(itemID, param);
                break;
        }
    }

    /// <summary>
    /// Mode 1 indexes the bag without a ContainsKey check, unlike ShowUI, so iUId must already be a
    /// bag key.
    /// </summary>
    public void ShowSelfUI()
    {
        Singleton<GameData>.Instance.equipSign = 1;
        m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iUId];
        ShowUI(fromChat: false);
        // Only this mode passes true, so only the player's own items get the bottom action frame.
        ShowBottomUI(sign: true);
    }

    /// <summary>
    /// Mode 4 reads from the first-recharge reward table by iUId. Passing fromChat: true stops
    /// ShowUI from swapping in a bag entry with the same key.
    /// </summary>
    public void ShowRewardEquipUI()
    {
        Singleton<GameData>.Instance.equipSign = 4;
        m_equipBagData = Singleton<GameData>.Instance.rechageData.mFirstRechageRewardEquipDic[iUId];
        ShowUI(fromChat: true);
        ShowBottomUI(sign: false);
    }

    /// <summary>
    /// Mode 2 looks up the friend's item by body part and writes bodyType into GameData.itemGuid.
    /// iUId itself is unchanged.
    /// </summary>
    public void ShowOtherUI(int bodyType)
    {
        Singleton<GameData>.Instance.equipSign = 2;
        m_equipBagData = Singleton<GameData>.Instance.friendData.FindEquipData(bodyType);
        Singleton<GameData>.Instance.itemGuid = bodyType;
        ShowUI(fromChat: true);
        ShowBottomUI(sign: false);
    }

    public void ShowChatEquipUI(LanveTo.INFO_EQUIP equip)
    {
        // A null payload returns before any state changes, so the window keeps whatever it showed
        // before.
        if (equip == null)
        {
            return;
        }
        // Mode 3 builds a fresh EquipBagData from the chat packet, so nothing here refers to the
        // player's bag.
        Singleton<GameData>.Instance.equipSign = 3;
        m_equipBagData = new EquipBagData();
        m_equipBagData.DataParse(equip);
        ShowUI(fromChat: true);
        ShowBottomUI(sign: false);
    }

    public void ShowEquipPreviewUI(int itemID, object param = null)
    {
        // An item id of 0 is ignored, in the same way as a null chat payload.
        if (itemID == 0)
        {
            return;
        }
        Singleton<GameData>.Instance.equipSign = 5;
        m_equipBagData = new EquipBagData();
        if (param != null)
        {
            // The explicit cast throws InvalidCastException if param is not an INFO_ACTIVITY_ITEM.
            var activityItem = (LanveTo.INFO_ACTIVITY_ITEM)param;
            // Packs item and seal into one id, for example itemID 1234 and sealId 5 give 123405.
            // sealId values from 0 to 99 keep each pair distinct. The value is assigned before
            // Init is called.
            m_equipBagData.iSealId = activityItem.itemID * 100 + activityItem.sealId;
        }
        m_equipBagData.Init(itemID);
        ShowUI(fromChat: true);
        ShowBottomUI(sign: false);
    }

    private void ShowUI(bool fromChat = false)
    {
        // From the own bag, the entry is re-read if it still exists. Otherwise the already set
        // m_equipBagData is kept.
        if (!fromChat && Singleton<GameData>.Instance.equipBagListData.m_equipBagListData.ContainsKey(iUId))
        {
            m_equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[iUId];
        }
        if (m_equipBagData == null)
        {
            return;
        }
        UILabel qualityLabel = base.transform.FindChild("BgFrame/CenterFrame/LableBg/Label").GetComponent<UILabel>();
        if (qualityLabel != null)
        {
            // Quality is 1-based here, so quality 1 reads index 0. A quality of 0 would index -1
            // and throw.
            qualityLabel.text = ColorUtil.SetSecondTextColorByQuality(LanguageRead.TextById(Singleton<GameData>.Instance.itemQualityNames[m_equipBagData.iQuality - 1]), m_equipBagData.iQuality);
        }
        UISprite iconSprite = base.transform.FindChild("BgFrame/TopFrame/Icon").GetComponent<UISprite>();
        if (iconSprite != null)
        {
            iconSprite.spriteName = m_equipBagData.strIcon;
        }
        UISprite frameSprite = base.transform.FindChild("BgFrame/TopFrame/Icon/Kuang").GetComponent<UISprite>();
        if (frameSprite != null)
        {
            frameSprite.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[m_equipBagData.iQuality - 1];
            // The first child of the quality frame is a glow that is shown only for quality 6.
            Transform frameEffect = frameSprite.transform.GetChild(0);
            if (frameEffect != null)
            {
                frameEffect.gameObject.SetActive(m_equipBagData.iQuality == 6);
            }
        }
        GameObject lockedObject = base.transform.FindChild("BgFrame/TopFrame/Icon/Locked").gameObject;
        lockedObject.SetActive((m_equipBagData.iLocked == 1) ? true : false);
        UILabel levelLabel = base.transform.FindChild("BgFrame/TopFrame/Icon/LvLabel").GetComponent<UILabel>();
        if (levelLabel != null)
        {
            levelLabel.text = LanguageRead.TextById("Basic_302") + m_equipBagData.iLv;
        }
        UILabel nameLabel = base.transform.FindChild("BgFrame/TopFrame/NameBg/Name").GetComponent<UILabel>();
        if (nameLabel != null)
        {
            ColorUtil.SetItemGradientColor(nameLabel, m_equipBagData.iItemID);
        }
        UILabel strenLabel = base.transform.FindChild("BgFrame/TopFrame/NameBg/StrenLv").GetComponent<UILabel>();
        if (strenLabel != null)
        {
            strenLabel.text = "+" + m_equipBagData.iStrenLv;
        }
        UILabel instructionLabel = base.transform.FindChild("BgFrame/TopFrame/Instruction").GetComponent<UILabel>();
        if (instructionLabel != null)
        {
            // The label key is built from the body part, for example part 3 gives "Basic_212".
            instructionLabel.text = LanguageRead.TextById("Basic_" + (209 + m_equipBagData.iBodyPartType));
        }
        UISprite jobSprite = base.transform.FindChild("BgFrame/TopFrame/WarriorPic/Sprite").GetComponent<UISprite>();
        // A job type of 0 hides the whole WarriorPic group. Any other value picks the icon by that
        // index in careerIconName.
        if (m_equipBagData.iJobType == 0)
        {
            jobSprite.transform.parent.gameObject.SetActive(value: false);
        }
        else
        {
            jobSprite.transform.parent.gameObject.SetActive(value: true);
            jobSprite.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
        }
        // Fills the fixed slots Gem1 to Gem4 from gemIconNames and hides the rest. For example,
        // two names show Gem1 and Gem2 and hide Gem3 and Gem4. Any names after the fourth are not
        // shown.
        for (int i = 1; i <= 4; i++)
        {
            UISprite gemSprite = base.transform.FindChild("BgFrame/TopFrame/GemFrame/Gem" + i).GetComponent<UISprite>();
            if (gemSprite != null)
            {
                if (i <= m_equipBagData.gemIconNames.Count)
                {
                    gemSprite.spriteName = m_equipBagData.gemIconNames[i - 1];
                    gemSprite.gameObject.SetActive(value: true);
                }
                else
                {
                    gemSprite.gameObject.SetActive(value: false);
                }
            }
        }
        // These toggles are only visible in mode 1, since the other modes hide the bottom frame
        // through ShowBottomUI.
        if (m_equipBagData.iRoleId == 0)
        {
            unwieldBtn.gameObject.SetActive(value: false);
            smeltBtn.gameObject.SetActive(value: true);
            changeBtn.gameObject.SetActive(value: false);
            sellBtn.gameObject.SetActive(value: true);
        }
        else
        {
            unwieldBtn.gameObject.SetActive(value: true);
            smeltBtn.gameObject.SetActive(value: false);
            changeBtn.gameObject.SetActive(value: true);
            sellBtn.gameObject.SetActive(value: false);
        }
        // Lock and seal visuals are refreshed last, from the same data.
        UpdateLockUI();
        UpdateSealFrame();
    }

    /// <summary>
    /// true shows the bottom frame and BottomBg and hides BottomBg2. false does the reverse, so
    /// exactly one background is active.
    /// </summary>
    public void ShowBottomUI(bool sign)
    {
        base.transform.FindChild("BgFrame/BottomFrame").gameObject.SetActive(sign);
        GameObject bottomBg = base.transform.FindChild("BgFrame/Bg/BottomBg").gameObject;
        bottomBg.SetActive(sign);
        GameObject bottomBg2 = base.transform.FindChild("BgFrame/Bg/BottomBg2").gameObject;
        bottomBg2.SetActive(!sign);
    }

    public void UpdateLockUI()
    {
        // Only iLocked values 0 and 1 are handled. Any other value leaves the previous sprite and
        // text in place.
        if (m_equipBagData.iLocked == 0)
        {
            lockSprite.spriteName = "SuoDing";
            lockLabel.text = LanguageRead.TextById("Backpack1043");
        }
        else if (m_equipBagData.iLocked == 1)
        {
            lockSprite.spriteName = "JieSuo";
            lockLabel.text = LanguageRead.TextById("Backpack1044");
        }
    }

    public void UpdateSealFrame()
    {
        sealFrame.SetActive(m_equipBagData.IsInSeal);
        sealFx.SetActive(m_equipBagData.IsUnSeal);
    }
}
