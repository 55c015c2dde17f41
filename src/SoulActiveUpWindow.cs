/*
 * Drives a window for the soul attached to one equipment body part, which SetPartType picks before
 * Start draws it. ShowUI reads the part's EquipSoulData and chooses the activate or upgrade panel.
 * Each panel method writes attribute labels from R2CfgSoul rows keyed by part*100+level and sets
 * affordability flags. buttonEventBase checks those flags before it sends a request through
 * EquipLogic and records the request kind in m_iOperation. When UpdateSoul is raised, the window
 * redraws, and ShowActiveUpgradeSuccessUI uses the new level, the double-attribute state and
 * m_iOperation to pick a success popup, while ShowXinxin rebuilds the star rows.
 */
using OBRANOR;
using UnityEngine;
using System.Collections;

/// <summary>
/// Inspector references form three panel groups (m_OActive, m_OUpgrade, m_OAdvance) and two popup
/// groups; each panel method switches all three panel roots, so only one panel is visible after a
/// draw.
/// </summary>
public class SoulActiveUpWindow : WindowBase
{
    /// <summary>
    /// Root of the activate panel, shown when the part has no soul entry or its level is 0.
    /// </summary>
    public GameObject m_OActive;

    /// <summary>
    /// Activate row 1: name of the first attribute, its current value (always +0 on this panel) and
    /// its value at level 1.
    /// </summary>
    public UILabel m_OLabel1_1;
    public UILabel m_OLabel1_2;
    public UILabel m_OLabel1_3;

    /// <summary>
    /// Activate row 2: the same three labels for the second attribute.
    /// </summary>
    public UILabel m_OLabel2_1;
    public UILabel m_OLabel2_2;
    public UILabel m_OLabel2_3;

    /// <summary>
    /// Cover on the activate panel, hidden only when a soul entry exists with isDoubleAttr 1;
    /// m_OLabel3 holds its text formatted with m_iTupoStarNum.
    /// </summary>
    public GameObject m_OCover;
    public UILabel m_OLabel3;

    /// <summary>
    /// Activate panel icon, star count text, soul item cost label and gold cost label.
    /// </summary>
    public UISprite m_OIcon;
    public UILabel m_OStarNum;
    public UILabel m_OEquipSoulNum;
    public UILabel m_OJinbiNum;

    /// <summary>
    /// Activation popup; ziBg1 and ziBg2 are its two attribute rows, toggled and moved by
    /// isDoubleAttr, and m_OActiveSuccessTip stays hidden for one second and gates dismissal of the
    /// popup.
    /// </summary>
    public GameObject m_OActiveSuccess;
    public UISprite m_OActiveSuccessIcon;
    public GameObject m_OActiveSuccess_star;
    public UILabel m_OActiveSuccess_starNum;
    public GameObject m_OActiveSuccess_ziBg1;
    public UILabel m_OActiveSuccessLabel1_1;
    public UILabel m_OActiveSuccessLabel1_2;
    public UILabel m_OActiveSuccessLabel1_3;
    public GameObject m_OActiveSuccess_ziBg2;
    public UILabel m_OActiveSuccessLabel2_1;
    public UILabel m_OActiveSuccessLabel2_2;
    public UILabel m_OActiveSuccessLabel2_3;
    public GameObject m_OActiveSuccessTip;

    /// <summary>
    /// Root of the upgrade panel, shown for any soul level above 0.
    /// </summary>
    public GameObject m_OUpgrade;

    /// <summary>
    /// Upgrade row 1: first attribute name, its value at the current level and its value at the
    /// next level.
    /// </summary>
    public UILabel m_OLabel1_1_Upgrade;
    public UILabel m_OLabel1_2_Upgrade;
    public UILabel m_OLabel1_3_Upgrade;

    /// <summary>
    /// Upgrade row 2: second attribute name, current value and next value; the current value is
    /// forced to +0 while isDoubleAttr is 0.
    /// </summary>
    public UILabel m_OLabel2_1_Upgrade;
    public UILabel m_OLabel2_2_Upgrade;
    public UILabel m_OLabel2_3_Upgrade;

    /// <summary>
    /// Upgrade cover; SoulGlassSpineUI looks up its children GlassBtn, Sprite, Label and GlassSpine
    /// by name, so those names must stay as they are in the scene.
    /// </summary>
    public GameObject m_OCover_Upgrade;
    public UILabel m_OLabel3_Upgrade;

    /// <summary>
    /// Star row parent for the upgrade panel, which ShowXinxin draws with a grey next-star
    /// requested.
    /// </summary>
    public GameObject m_OStar_Upgrade;
    public UISprite m_OIcon_Upgrade;
    public UILabel m_OStarNum_Upgrade;

    public UILabel m_OEquipSoulNum_Upgrade;
    public UILabel m_OJinbiNum_Upgrade;

    /// <summary>
    /// Button caption, switched between the soul1007 and soul1013 texts depending on the max-level
    /// state.
    /// </summary>
    public UILabel m_OBtnLabel_Upgrade;

    /// <summary>
    /// Upgrade popup; both Spine animations are reset every time it opens.
    /// </summary>
    public GameObject m_OUpgradeSuccess;
    public SkeletonAnimation m_OUpgradeSuccessAni1;
    public SkeletonAnimation m_OUpgradeSuccessAni2;
    public UISprite m_OUpgradeSuccessIcon;
    public GameObject m_OUpgradeSuccess_star;
    public UILabel m_OUpgradeSuccess_starNum;
    public GameObject m_OUpgradeSuccess_ziBg1;
    public UILabel m_OUpgradeSuccessLabel1_1;
    public UILabel m_OUpgradeSuccessLabel1_2;
    public UILabel m_OUpgradeSuccessLabel1_3;
    public GameObject m_OUpgradeSuccess_ziBg2;
    public UILabel m_OUpgradeSuccessLabel2_1;
    public UILabel m_OUpgradeSuccessLabel2_2;
    public UILabel m_OUpgradeSuccessLabel2_3;


    /// <summary>
    /// Root of the advance panel; only ShowAdvanceUI switches it on.
    /// </summary>
    public GameObject m_OAdvance;
    public UILabel m_OLabel1_1_Advance;
    public UILabel m_OLabel1_2_Advance;
    public UILabel m_OLabel1_3_Advance;

    public UILabel m_OLabel2_1_Advance;
    public UILabel m_OLabel2_2_Advance;
    public UILabel m_OLabel2_3_Advance;


    public UISprite m_OCoverBgAdvance;
    public SkeletonAnimation m_OGlassSpineAdvance;

    /// <summary>
    /// Advance star row; ShowXinxin compares its parent argument with this object and then skips
    /// the last-star nudge and the glow effect.
    /// </summary>
    public GameObject m_OStar_Advance;
    public UISprite m_OIcon_Advance;
    public UILabel m_OStarNum_Advance;

    /// <summary>
    /// Icon of the advance cost item and the have/need prestige label.
    /// </summary>
    public UISprite m_OItemIcon_Advance;
    public UILabel m_OItemNum_Advance;

    /// <summary>
    /// Clickable material slots; Awake gives Goods1GO and Goods3GO one tip handler, Goods2GO and
    /// Goods4GO another, and Goods5GO a third.
    /// </summary>
    public GameObject Goods1GO;
    public GameObject Goods2GO;
    public GameObject Goods3GO;
    public GameObject Goods4GO;
    public GameObject Goods5GO;

    /// <summary>
    /// Body part this window serves; its byte value keys the soul dictionary and the icon table,
    /// forms the config id base and is sent with every request.
    /// </summary>
    private ItemBodyPartType m_OPartType;

    /// <summary>
    /// Affordability flags written by the panel methods on each draw and read by buttonEventBase;
    /// they hold the result of the last draw and are not re-checked at click time. GlassBtn also
    /// overwrites m_bItemNumSign.
    /// </summary>
    private bool m_bSoulNumSign;
    private bool m_bJinbiNumSign;
    /// <summary>
    /// Cost item id from the current level's R2CfgSoulRes row, set in ShowAdvanceUI and used to
    /// name the item in the AdvanceSoulBtn tip.
    /// </summary>
    private int m_bItem_ID;
    private bool m_bItemNumSign;
    /// <summary>
    /// Top level, equal to the R2CfgSoulRes row count minus one; at or above it the upgrade panel
    /// enters the max state and m_bMaxXinSign is set.
    /// </summary>
    private int m_iMaxXinNum;
    private bool m_bMaxXinSign;
    /// <summary>
    /// Level of the first R2CfgSoulRes row whose toGrade is above 0, found in Awake, or 0 if none
    /// is found; it splits star sprites, fills cover texts and marks the level where an advance
    /// shows the activation popup.
    /// </summary>
    private int m_iTupoStarNum;

    /// <summary>
    /// Kind of the last request sent: 1 activate, 2 upgrade, 3 advance. It keeps its value until
    /// the next request, and ShowActiveUpgradeSuccessUI only tests for 3.
    /// </summary>
    private int m_iOperation;

    /// <summary>
    /// Runs before Start, so the level bounds are ready before the first ShowUI.
    /// </summary>
    void Awake()
    {
        //初始化突破星级
        m_iTupoStarNum = 0;

        // For example, 11 rows give a top level of 10.
        m_iMaxXinNum = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSoulRes>.dataMap.Count - 1;
        // Scans keys 0 to max-1 in order and stops at the first row with toGrade above 0; if rows
        // 0 to 5 have toGrade 0 and row 6 has a positive toGrade, m_iTupoStarNum becomes 6. The
        // last row is never examined.
        for (int i = 0; i < m_iMaxXinNum; i++)
        {
            // Rows are fetched by level number, the same keys the panel methods use for their cost
            // rows.
            OBRANOR.Config.R2CfgSoulRes cfgSoulWash = OBRANOR.Config.R2CfgSoulRes.dataMap.Get(i);
            if (cfgSoulWash.toGrade > 0)
            {
                m_iTupoStarNum = i;
                break;
            }
        }

        // Goods3GO reuses the Goods1 handler and Goods4GO reuses the Goods2 handler, so those
        // pairs open the same tip.
        UIEventListener.Get(Goods1GO).onClick = Goods1GOClick;
        UIEventListener.Get(Goods3GO).onClick = Goods1GOClick;
        UIEventListener.Get(Goods2GO).onClick = Goods2GOClick;
        UIEventListener.Get(Goods4GO).onClick = Goods2GOClick;
        UIEventListener.Get(Goods5GO).onClick = Goods5GOClick;
    }

    // Use this for initialization
    void Start()
    {
        // ShowUI reads m_OPartType, so SetPartType has to run before Start; otherwise the zero
        // value of ItemBodyPartType is drawn.
        ShowUI();

        // Both popups start hidden, whatever their state in the scene.
        HideActiveSuccessUI();

        HideUpgradeSuccessUI();

        GuideManager.Instance.BeginGuide(UIManager.WindowID.SoulActiveUpWindow);
    }

    void OnEnable()
    {
        // Registration follows the enabled state, so a disabled window gets no soul updates;
        // OnDisable and doDestroy remove the same two handlers.
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
        EventManager.Instance.RegisterEvent(EventManager.EventType.SoulGlassSpine, SoulGlassSpineUI);
    }

    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SoulGlassSpine, SoulGlassSpineUI);
    }

    /// <summary>
    /// Removes both handlers again, so destroying the window through doDestroy also drops them, as
    /// OnDisable does.
    /// </summary>
    public override void doDestroy()
    {
        base.doDestroy();
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateUIHandel);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.SoulGlassSpine, SoulGlassSpineUI);
    }

    /// <summary>
    /// Handler for UpdateSoul, which SoulGlassSpineComplete also raises.
    /// </summary>
    private void UpdateUIHandel(params object[] par)
    {
        // Redrawing first makes the panel and the affordability flags match the new soul data
        // before the popup is chosen from that same data.
        ShowUI();

        ShowActiveUpgradeSuccessUI();
    }

    /// <summary>
    /// Swaps the upgrade cover's button, sprite and label for its GlassSpine animation and plays a
    /// sound; the redraw waits until the animation completes.
    /// </summary>
    private void SoulGlassSpineUI(params object[] par)
    {
		GameObject tempGlassBtnGO = m_OCover_Upgrade.transform.FindChild("GlassBtn").gameObject;
		tempGlassBtnGO.SetActive(false);
		GameObject tempGlassSpriteGO = m_OCover_Upgrade.transform.FindChild("Sprite").gameObject;
		tempGlassSpriteGO.SetActive(false);
		GameObject tempGlassLabelGO = m_OCover_Upgrade.transform.FindChild("Label").gameObject;
		tempGlassLabelGO.SetActive(false);

        SkeletonAnimation tempGlassSpine = m_OCover_Upgrade.transform.FindChild("GlassSpine").GetComponent<SkeletonAnimation>();
        tempGlassSpine.gameObject.SetActive(true);

		AudioManager.Instance.PlayAudio(12);

        // The completion callback, not this method, raises the update that refreshes the window.
        tempGlassSpine.state.Complete += SoulGlassSpineComplete;
    }

    /// <summary>
    /// Ignores its Spine arguments and only raises UpdateSoul, which reaches UpdateUIHandel while
    /// the window is enabled.
    /// </summary>
    private void SoulGlassSpineComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
		EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }

    /// <summary>
    /// Runs the base handling, then dispatches on the clicked object's name; each request branch
    /// checks its conditions in a fixed order and sends nothing when one fails.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);

        // Branches match scene object names exactly, so renaming a button in the scene silently
        // disables its branch.
        string tempName = go.name;
        if (tempName == "ActiveSoulBtn")
        {
            // The soul count is checked before gold, so a player short of both sees only the soul
            // tip.
            if (!m_bSoulNumSign)
            {
                string temp1 = LanguageRead.TextById("tips1003");
                // The tip names the soul item by looking GameData.soulID up in the item table and
                // formatting that name into tips1003.
                string temp2 = LanguageRead.TextById(OBRANOR.Config.R2CfgItem.dataMap.Get(GameData.soulID).lanNameID);
                string temp3 = string.Format(temp1, temp2);
                TipsManager.Instance.ShowTips(temp3, (R2Color)15);
            }
            else if (!m_bJinbiNumSign)
            {
                // A gold shortage shows a confirm box; only OK opens BuyGoldWindow.
                MsgBoxMgr.Instance.ShowConfirmBox2(LanguageRead.TextById("dialog1002"), LanguageRead.TextById("dialog1004"), (bool ok) =>
                {//显示金币不足提示
                    if (ok)
                    {
                        UIManager.Instance.openWindow<BuyGoldWindow>();
                    }
                });
            }
            else
            {
                // Activation uses the same SendSoulUpdate call as upgrading; only m_iOperation
                // records which button sent it.
                EquipLogic.Instance.SendSoulUpdate((byte)m_OPartType);

                m_iOperation = 1;
            }
        }
        else if (tempName == "ActiveSuccessBgBtn")
        {
            // Background clicks do nothing until the coroutine shows the tip, one second after the
            // popup opens.
            if (!m_OActiveSuccessTip.activeSelf)
            {
                return;
            }

            HideActiveSuccessUI();
        }
        else if (tempName == "UpgradeSoulBtn")
        {
            // The max level is checked first, so no cost tip appears once the top level is
            // reached.
            if (m_bMaxXinSign)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err1222"), (R2Color)15);
            }
            else if (!m_bSoulNumSign)
            {
                string temp1 = LanguageRead.TextById("tips1003");
                string temp2 = LanguageRead.TextById(OBRANOR.Config.R2CfgItem.dataMap.Get(GameData.soulID).lanNameID);
                string temp3 = string.Format(temp1, temp2);
                TipsManager.Instance.ShowTips(temp3, (R2Color)15);
            }
            else if (!m_bJinbiNumSign)
            {
                // Upgrading uses the shared gold-shortage prompt instead of the confirm box used
                // for activation.
                MsgBoxMgr.Instance.GoldNotEnouthTips();
            }
            else
            {
                EquipLogic.Instance.SendSoulUpdate((byte)m_OPartType);

                m_iOperation = 2;
            }
        }
        else if (tempName == "UpgradeSuccessBgBtn")
        {
            // The upgrade popup closes on any background click, with no delay gate.
            HideUpgradeSuccessUI();
        }
        else if (tempName == "AdvanceSoulBtn")
        {
            if (!m_bItemNumSign)
            {
                string temp1 = LanguageRead.TextById("tips1003");
                // The item named here is whatever m_bItem_ID the last ShowAdvanceUI stored.
                string temp2 = LanguageRead.TextById(OBRANOR.Config.R2CfgItem.dataMap.Get(m_bItem_ID).lanNameID);
                string temp3 = string.Format(temp1, temp2);
                TipsManager.Instance.ShowTips(temp3, (R2Color)15);
            }
            else
            {
                // Advance request for this part, recorded as operation 3 for popup selection.
                EquipLogic.Instance.SendSoulAdvance((byte)m_OPartType);

                m_iOperation = 3;
            }
        }
        else if (tempName == "GlassBtn")
        {//突破按钮的处理
            // Row 5 of R2CfgSoulRes supplies the item whose icon and name this dialog uses,
            // whatever the current level is.
            OBRANOR.Config.R2CfgSoulRes cfgSoulWash = OBRANOR.Config.R2CfgSoulRes.dataMap.Get(5);
            int itemID = cfgSoulWash.resID;
            OBRANOR.Config.R2CfgItem cfgItem = OBRANOR.Config.R2CfgItem.dataMap.Get(itemID);

            // The prestige cost grows with getDoubleAttrNum: a count of 2 gives 1500*3+1000 =
            // 5500.
            int starNowNum = GameData.Instance.equipSoulListData.getDoubleAttrNum();
            int needPrestigeTemp = 1500 * (starNowNum + 1) + 1000;
            int allPrestige = GameData.Instance.playerData.iPrestige;

            // Builds an NGUI color-tagged have/need string: the owned amount in red (dd0000) when
            // short or green (00dd1f) when enough, then a white slash and the need, for example
            // 4000/5500 in red.
            string strFalsePrestige = string.Empty;
            if (needPrestigeTemp > allPrestige)
            {
                strFalsePrestige = "[dd0000]" + allPrestige + "[ffffff]/" + needPrestigeTemp;
                // Writes the shared m_bItemNumSign that the confirm callback reads, replacing any
                // value ShowAdvanceUI left there.
                m_bItemNumSign = false;
            }
            else
            {
                strFalsePrestige = "[00dd1f]" + allPrestige + "[ffffff]/" + needPrestigeTemp;
                m_bItemNumSign = true;
            }

            // The second text formats soul1019 with the next count, starNowNum+1.
            MsgBoxMgr.Instance.ShowIconBox(LanguageRead.TextById("buchong1002"), string.Format(LanguageRead.TextById("soul1019"), starNowNum + 1),
                (bool ok) =>
                {
                    // The check runs again on OK, so the dialog still opens when prestige is short
                    // and the tip appears only after the player confirms.
                    if (ok)
                    {
                        if (!m_bItemNumSign)
                        {
                            string temp1 = LanguageRead.TextById("tips1003");
                            string temp2 = LanguageRead.TextById(OBRANOR.Config.R2CfgItem.dataMap.Get(itemID).lanNameID);
                            string temp3 = string.Format(temp1, temp2);
                            TipsManager.Instance.ShowTips(temp3, (R2Color)15);
                        }
                        else
                        {
                            // Sends the same advance request as AdvanceSoulBtn and records
                            // operation 3.
                            EquipLogic.Instance.SendSoulAdvance((byte)m_OPartType);

                            m_iOperation = 3;
                        }
                    }
                }, cfgItem.icon, strFalsePrestige, false,BoxStyle.simple);
        }
    }

    /// <summary>
    /// Only stores the part and redraws nothing; call it before Start, or rely on a later
    /// UpdateSoul to refresh the panels.
    /// </summary>
    public void SetPartType(ItemBodyPartType type)
    {
        m_OPartType = type;
    }

    /// <summary>
    /// A missing soul entry or level 0 shows the activate panel; any level above 0 shows the
    /// upgrade panel, whatever isDoubleAttr holds.
    /// </summary>
    void ShowUI()
    {
        EquipSoulData tempEquipSoulData = null;
        // The entry is read only when IsEquipSoulByBodyId reports one, so tempEquipSoulData stays
        // null for parts without a soul.
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        bool bEquipSignTemp = false;
        if (tempEquipSoulData == null)
        {
            bEquipSignTemp = false;
        }
        else if (tempEquipSoulData.lv == 0)
        {
            bEquipSignTemp = false;
        }
        else
        {
            bEquipSignTemp = true;
        }

        if (bEquipSignTemp)
        {
            if (tempEquipSoulData.isDoubleAttr == 1)
            {
                ShowUpgradeUI();
            }
            else
            {
                ShowUpgradeUI();
            }
        }
        else
        {
            ShowActiveUI();
        }
    }

    /// <summary>
    /// Draws the activate panel from the level-1 row, with +0 as every current value, and refreshes
    /// the soul and gold flags.
    /// </summary>
    void ShowActiveUI()
    {
        m_OActive.SetActive(true);
        m_OUpgrade.SetActive(false);
        m_OAdvance.SetActive(false);

        // May stay null here; it is used only in the null-guarded cover check below.
        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        // The config id is part*100+level; part 3 gives 301 for level 1.
        int tempLvNum = (byte)m_OPartType * 100 + 1;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNum);

        m_OLabel1_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp.mainAttrID1);
        m_OLabel1_2.text = "+" + 0;
        string tempStr1 = string.Empty;
        // ATTR_ARM_PEN, ATTR_PR_PEN and ATTR_MR_PEN print their fixed value as is; any other
        // attribute is printed times 100 with a percent sign, so 0.25 becomes +25%. The same rule
        // is repeated for every value label in this class.
        if ((AttrEnum)cfgAddSoulTemp.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr1 = "+" + cfgAddSoulTemp.mainAttrFixedVal1;
        }
        else
        {
            tempStr1 = "+" + (cfgAddSoulTemp.mainAttrFixedVal1 * 100) + "%";
        }
        m_OLabel1_3.text = tempStr1;

        m_OLabel2_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp.mainAttrID2);
        m_OLabel2_2.text = "+" + 0;
        string tempStr2 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr2 = "+" + cfgAddSoulTemp.mainAttrFixedVal2;
        }
        else
        {
            tempStr2 = "+" + (cfgAddSoulTemp.mainAttrFixedVal2 * 100) + "%";
        }
        m_OLabel2_3.text = tempStr2;

        // The cover hides only when the part already has the double attribute; a null entry counts
        // as not having it.
        if (tempEquipSoulData != null && tempEquipSoulData.isDoubleAttr == 1)
        {
            m_OCover.SetActive(false);
        }
        else
        {
            m_OCover.SetActive(true);
            string strTemp2 = LanguageRead.TextById("soul1021");
            // The {0} placeholder in soul1021 receives m_iTupoStarNum.
            string strTemp3 = string.Format(strTemp2, m_iTupoStarNum);
            m_OLabel3.text = strTemp3;
        }

        // Index 2 of soulIcon is used before activation; the other panels index it with
        // isDoubleAttr, 0 or 1.
        m_OIcon.spriteName = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((byte)m_OPartType).soulIcon[2];
        m_OStarNum.text = "x" + 0;

        // The activation cost comes from row 0: expr soul items plus 10000 gold per item, so an
        // expr of 3 needs 30000 gold.
        OBRANOR.Config.R2CfgSoulRes cfgSoulResTemp = OBRANOR.Config.R2CfgSoulRes.dataMap.Get(0);
        int needSoulTemp = cfgSoulResTemp.expr;
        int allSoulTemp = GameData.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);
        string strFalseSoulTemp = string.Empty;
        // Short only when the need exceeds what is held; equal amounts count as enough.
        if (needSoulTemp > allSoulTemp)
        {
            strFalseSoulTemp = "[dd0000]" + allSoulTemp + "[ffffff]/" + needSoulTemp;
            m_bSoulNumSign = false;
        }
        else
        {
            strFalseSoulTemp = "[00dd1f]" + allSoulTemp + "[ffffff]/" + needSoulTemp;
            m_bSoulNumSign = true;
        }
        m_OEquipSoulNum.text = strFalseSoulTemp;

        long needJinbiTemp = 10000 * needSoulTemp;
        long allJinbi = GameData.Instance.playerData.iGold;
        string strFalseJinbiTemp = string.Empty;
        if (needJinbiTemp > allJinbi)
        {
            strFalseJinbiTemp = "[dd0000]" + allJinbi + "[ffffff]/" + needJinbiTemp;
            m_bJinbiNumSign = false;
        }
        else
        {
            strFalseJinbiTemp = "[00dd1f]" + allJinbi + "[ffffff]/" + needJinbiTemp;
            m_bJinbiNumSign = true;
        }
        m_OJinbiNum.text = strFalseJinbiTemp;
    }

    /// <summary>
    /// Expects the part to have a soul entry, which ShowUI guarantees by calling this only above
    /// level 0; it compares the current level's row with the next one and sets the max-level state.
    /// </summary>
    void ShowUpgradeUI()
    {
        m_OActive.SetActive(false);
        m_OUpgrade.SetActive(true);
        m_OAdvance.SetActive(false);

        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        // Part 2 at level 4 reads rows 204 and 205.
        int tempLvNumNow = (byte)m_OPartType * 100 + tempEquipSoulData.lv;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp1 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNumNow);

        int tempLvNumNext = (byte)m_OPartType * 100 + tempEquipSoulData.lv + 1;
        // At level m_iMaxXinNum or higher the next row is the current row, so both value columns
        // show the same numbers.
        if (tempEquipSoulData.lv >= m_iMaxXinNum)
        {
            tempLvNumNext = tempLvNumNow;
            m_OBtnLabel_Upgrade.text = LanguageRead.TextById("soul1013");
            // This flag has to be set before ShowXinxin below, which reads it to drop the grey
            // next-star.
            m_bMaxXinSign = true;
        }
        else
        {
            m_OBtnLabel_Upgrade.text = LanguageRead.TextById("soul1007");
            m_bMaxXinSign = false;
        }
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp2 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNumNext);

        // Row 1 compares the first attribute between the current row and the next row.
        m_OLabel1_1_Upgrade.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID1);
        string tempStr1 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr1 = "+" + cfgAddSoulTemp1.mainAttrFixedVal1;
        }
        else
        {
            tempStr1 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal1 * 100) + "%";
        }
        m_OLabel1_2_Upgrade.text = tempStr1;
        string tempStr2 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr2 = "+" + cfgAddSoulTemp2.mainAttrFixedVal1;
        }
        else
        {
            tempStr2 = "+" + (cfgAddSoulTemp2.mainAttrFixedVal1 * 100) + "%";
        }
        m_OLabel1_3_Upgrade.text = tempStr2;

        // Row 2 compares the second attribute the same way.
        m_OLabel2_1_Upgrade.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID2);
        string tempStr3 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr3 = "+" + cfgAddSoulTemp1.mainAttrFixedVal2;
        }
        else
        {
            tempStr3 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal2 * 100) + "%";
        }
        m_OLabel2_2_Upgrade.text = tempStr3;
        string tempStr4 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr4 = "+" + cfgAddSoulTemp2.mainAttrFixedVal2;
        }
        else
        {
            tempStr4 = "+" + (cfgAddSoulTemp2.mainAttrFixedVal2 * 100) + "%";
        }
        m_OLabel2_3_Upgrade.text = tempStr4;

        // Without the double attribute the cover is shown and the second attribute's current value
        // becomes +0, while its next value still shows the next row's figure.
        if (tempEquipSoulData.isDoubleAttr == 0)
        {
            m_OCover_Upgrade.SetActive(true);
            string strTemp2 = LanguageRead.TextById("soul1005");
            string strTemp3 = string.Format(strTemp2, m_iTupoStarNum);
            m_OLabel3_Upgrade.text = strTemp3;
            m_OLabel2_2_Upgrade.text = "+" + 0;
        }
        else if (tempEquipSoulData.isDoubleAttr == 1)
        {
            m_OCover_Upgrade.SetActive(false);
        }

        // The icon depends on isDoubleAttr, and the star count and star row use the current level.
        m_OIcon_Upgrade.spriteName = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((byte)m_OPartType).soulIcon[tempEquipSoulData.isDoubleAttr];
        m_OStarNum_Upgrade.text = "x" + tempEquipSoulData.lv;
        ShowXinxin(m_OStar_Upgrade, tempEquipSoulData.lv, true);

        // The cost row is keyed by the current level, so level 4 reads row 4; gold is again 10000
        // per soul item.
        OBRANOR.Config.R2CfgSoulRes cfgSoulResTemp = OBRANOR.Config.R2CfgSoulRes.dataMap.Get(tempEquipSoulData.lv);
        int needSoulTemp = cfgSoulResTemp.expr;
        int allSoulTemp = GameData.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);
        string strFalseSoulTemp = string.Empty;
        if (needSoulTemp > allSoulTemp)
        {
            strFalseSoulTemp = "[dd0000]" + allSoulTemp + "[ffffff]/" + needSoulTemp;
            m_bSoulNumSign = false;
        }
        else
        {
            strFalseSoulTemp = "[00dd1f]" + allSoulTemp + "[ffffff]/" + needSoulTemp;
            m_bSoulNumSign = true;
        }
        m_OEquipSoulNum_Upgrade.text = strFalseSoulTemp;

        long needJinbiTemp = 10000 * needSoulTemp;
        long allJinbi = GameData.Instance.playerData.iGold;
        string strFalseJinbiTemp = string.Empty;
        if (needJinbiTemp > allJinbi)
        {
            strFalseJinbiTemp = "[dd0000]" + allJinbi + "[ffffff]/" + needJinbiTemp;
            m_bJinbiNumSign = false;
        }
        else
        {
            strFalseJinbiTemp = "[00dd1f]" + allJinbi + "[ffffff]/" + needJinbiTemp;
            m_bJinbiNumSign = true;
        }
        m_OJinbiNum_Upgrade.text = strFalseJinbiTemp;
    }

    /// <summary>
    /// Draws the advance panel: the first attribute shows its current value in both columns, the
    /// second goes from +0 to its value in the current row, and the cost is prestige taken from the
    /// current level's cost row.
    /// </summary>
    void ShowAdvanceUI()
    {
        m_OActive.SetActive(false);
        m_OUpgrade.SetActive(false);
        m_OAdvance.SetActive(true);

        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        int tempLvNumNow = (byte)m_OPartType * 100 + tempEquipSoulData.lv;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp1 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNumNow);

        m_OLabel1_1_Advance.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID1);
        string tempStr1 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr1 = "+" + cfgAddSoulTemp1.mainAttrFixedVal1;
        }
        else
        {
            tempStr1 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal1 * 100) + "%";
        }
        // Both columns get the same string, since advancing leaves the first attribute unchanged.
        m_OLabel1_2_Advance.text = tempStr1;
        m_OLabel1_3_Advance.text = tempStr1;

        m_OLabel2_1_Advance.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID2);
        string tempStr3 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr3 = "+" + cfgAddSoulTemp1.mainAttrFixedVal2;
        }
        else
        {
            tempStr3 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal2 * 100) + "%";
        }
        // The current column is +0, and tempStr3 is the value the second attribute would gain.
        m_OLabel2_2_Advance.text = "+" + 0;
        m_OLabel2_3_Advance.text = tempStr3;


        m_OIcon_Advance.spriteName = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((byte)m_OPartType).soulIcon[tempEquipSoulData.isDoubleAttr];
        m_OStarNum_Advance.text = "x" + tempEquipSoulData.lv;
        // Because the parent is m_OStar_Advance, ShowXinxin skips the last-star nudge and the glow
        // for this row.
        ShowXinxin(m_OStar_Advance, tempEquipSoulData.lv, false);

        OBRANOR.Config.R2CfgSoulRes cfgSoulResTemp = OBRANOR.Config.R2CfgSoulRes.dataMap.Get(tempEquipSoulData.lv);
        int tempItemID = cfgSoulResTemp.resID;
        // Stored for the AdvanceSoulBtn tip, which names this item when prestige is short.
        m_bItem_ID = tempItemID;
        OBRANOR.Config.R2CfgItem cfgItem = OBRANOR.Config.R2CfgItem.dataMap.Get(tempItemID);
        m_OItemIcon_Advance.spriteName = cfgItem.icon;

        // resNum is compared with the player's prestige, not with a bag count, while the icon
        // shown belongs to the resID item.
        int needPrestigeTemp = cfgSoulResTemp.resNum;
        int allPrestige = GameData.Instance.playerData.iPrestige;
        string strFalseItemTemp = string.Empty;
        if (needPrestigeTemp > allPrestige)
        {
            strFalseItemTemp = "[dd0000]" + allPrestige + "[ffffff]/" + needPrestigeTemp;
            m_bItemNumSign = false;
        }
        else
        {
            strFalseItemTemp = "[00dd1f]" + allPrestige + "[ffffff]/" + needPrestigeTemp;
            m_bItemNumSign = true;
        }
        m_OItemNum_Advance.text = strFalseItemTemp;
    }

    void HideActiveSuccessUI()
    {
        m_OActiveSuccess.SetActive(false);
    }

    /// <summary>
    /// Opens the activation popup with its tip hidden and starts a new one-second coroutine on each
    /// call; it relies on the soul entry that ShowActiveUpgradeSuccessUI has already found.
    /// </summary>
    void ShowActiveSuccessUI()
    {
        AudioManager.Instance.PlayAudio(3);
        m_OActiveSuccess.SetActive(true);
        m_OActiveSuccessTip.SetActive(false);
        StartCoroutine(ShowShowActiveSuccessUITip());

        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        // Icon, star count and star row all reflect the level after activation.
        m_OActiveSuccessIcon.spriteName = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((byte)m_OPartType).soulIcon[tempEquipSoulData.isDoubleAttr];
        m_OActiveSuccess_starNum.text = "x" + tempEquipSoulData.lv;
        ShowXinxin(m_OActiveSuccess_star, tempEquipSoulData.lv, false);


        // Only the current level's row is read, because activation shows each value rising from
        // +0.
        int tempLvNum1 = (byte)m_OPartType * 100 + tempEquipSoulData.lv;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp1 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNum1);
        if (tempEquipSoulData.isDoubleAttr == 0)
        {
            m_OActiveSuccess_ziBg1.SetActive(true);
            m_OActiveSuccess_ziBg2.SetActive(false);
            // Puts ziBg1 half of ziBg2's height below ziBg2's y: ziBg2 at y -40 with height 60
            // puts ziBg1 at -70.
            float y1 = m_OActiveSuccess_ziBg2.transform.localPosition.y - m_OActiveSuccess_ziBg2.GetComponent<UISprite>().localSize.y / 2;
            m_OActiveSuccess_ziBg1.transform.localPosition = new Vector3(m_OActiveSuccess_ziBg1.transform.localPosition.x, y1, m_OActiveSuccess_ziBg1.transform.localPosition.z);

            // Effect1 is used for the single-attribute case and Effect2 for the double case; each
            // branch switches both.
            GameObject tempEffect1 = m_OActiveSuccess_ziBg1.transform.FindChild("Sprite/Effect1").gameObject;
            tempEffect1.SetActive(true);
            GameObject tempEffect2 = m_OActiveSuccess_ziBg1.transform.FindChild("Sprite/Effect2").gameObject;
            tempEffect2.SetActive(false);

            m_OActiveSuccessLabel1_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID1);
            m_OActiveSuccessLabel1_2.text = "+" + 0;
            string tempStr1 = string.Empty;
            if ((AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
            {
                tempStr1 = "+" + cfgAddSoulTemp1.mainAttrFixedVal1;
            }
            else
            {
                tempStr1 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal1 * 100) + "%";
            }
            m_OActiveSuccessLabel1_3.text = tempStr1;
        }
        else if (tempEquipSoulData.isDoubleAttr == 1)
        {
            m_OActiveSuccess_ziBg1.SetActive(true);
            m_OActiveSuccess_ziBg2.SetActive(true);
            // Puts ziBg1 a full height plus 10 below ziBg2: y -40 with height 60 gives -110.
            float y1 = m_OActiveSuccess_ziBg2.transform.localPosition.y - m_OActiveSuccess_ziBg2.GetComponent<UISprite>().localSize.y - 10;
            m_OActiveSuccess_ziBg1.transform.localPosition = new Vector3(m_OActiveSuccess_ziBg1.transform.localPosition.x, y1, m_OActiveSuccess_ziBg1.transform.localPosition.z);

            GameObject tempEffect1 = m_OActiveSuccess_ziBg1.transform.FindChild("Sprite/Effect1").gameObject;
            tempEffect1.SetActive(false);
            GameObject tempEffect2 = m_OActiveSuccess_ziBg1.transform.FindChild("Sprite/Effect2").gameObject;
            tempEffect2.SetActive(true);

            m_OActiveSuccessLabel2_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID1);
            string tempStr1 = string.Empty;
            if ((AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
            {
                tempStr1 = "+" + cfgAddSoulTemp1.mainAttrFixedVal1;
            }
            else
            {
                tempStr1 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal1 * 100) + "%";
            }
            m_OActiveSuccessLabel2_3.text = tempStr1;

            // The row 2 labels take the first attribute's value, and the third row 1 label takes
            // the second attribute's value. Row
            // 1 names the second attribute with a current value of +0.
            m_OActiveSuccessLabel2_2.text = tempStr1;
            m_OActiveSuccessLabel1_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID2);
            m_OActiveSuccessLabel1_2.text = "+" + 0;
            string tempStr2 = string.Empty;
            if ((AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
            {
                tempStr2 = "+" + cfgAddSoulTemp1.mainAttrFixedVal2;
            }
            else
            {
                tempStr2 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal2 * 100) + "%";
            }
            m_OActiveSuccessLabel1_3.text = tempStr2;
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a time scale of 0 also holds back the tip and, with
    /// it, dismissal of the popup.
    /// </summary>
    private IEnumerator ShowShowActiveSuccessUITip()
    {
        yield return new WaitForSeconds(1f);
        m_OActiveSuccessTip.SetActive(true);
    }

    void HideUpgradeSuccessUI()
    {
        m_OUpgradeSuccess.SetActive(false);
    }

    /// <summary>
    /// Runs after the level has risen, so it compares the previous level's row with the current
    /// one, from old value to new.
    /// </summary>
    void ShowUpgradeSuccessUI()
    {
        AudioManager.Instance.PlayAudio(7);
        m_OUpgradeSuccess.SetActive(true);
        // Resetting makes both animations start again each time the popup opens.
        m_OUpgradeSuccessAni1.Reset();
        m_OUpgradeSuccessAni2.Reset();

        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        m_OUpgradeSuccess_starNum.text = "x" + tempEquipSoulData.lv;
        ShowXinxin(m_OUpgradeSuccess_star, tempEquipSoulData.lv, false);

        m_OUpgradeSuccessIcon.spriteName = OBRANOR.Config.R2CfgSoulIcon.dataMap.Get((byte)m_OPartType).soulIcon[tempEquipSoulData.isDoubleAttr];


        // Part 1 at level 6 reads rows 105 and 106.
        int tempLvNum1 = (byte)m_OPartType * 100 + tempEquipSoulData.lv - 1;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp1 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNum1);

        int tempLvNum2 = (byte)m_OPartType * 100 + tempEquipSoulData.lv;
        OBRANOR.Config.R2CfgSoul cfgAddSoulTemp2 = OBRANOR.Config.R2CfgSoul.dataMap.Get(tempLvNum2);

        m_OUpgradeSuccessLabel1_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID1);
        string tempStr1 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr1 = "+" + cfgAddSoulTemp1.mainAttrFixedVal1;
        }
        else
        {
            tempStr1 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal1 * 100) + "%";
        }
        m_OUpgradeSuccessLabel1_2.text = tempStr1;

        string tempStr2 = string.Empty;
        if ((AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID1 == AttrEnum.ATTR_MR_PEN)
        {
            tempStr2 = "+" + cfgAddSoulTemp2.mainAttrFixedVal1;
        }
        else
        {
            tempStr2 = "+" + (cfgAddSoulTemp2.mainAttrFixedVal1 * 100) + "%";
        }
        m_OUpgradeSuccessLabel1_3.text = tempStr2;

        // Single attribute: ziBg1 moves to half a height above ziBg2 and ziBg2 is hidden; y -40
        // with height 60 gives -10.
        if (tempEquipSoulData.isDoubleAttr == 0)
        {
            float y1 = m_OUpgradeSuccess_ziBg2.transform.localPosition.y + m_OUpgradeSuccess_ziBg2.GetComponent<UISprite>().localSize.y / 2;
            m_OUpgradeSuccess_ziBg1.transform.localPosition = new Vector3(m_OUpgradeSuccess_ziBg1.transform.localPosition.x, y1, m_OUpgradeSuccess_ziBg1.transform.localPosition.z);
            m_OUpgradeSuccess_ziBg2.SetActive(false);
        }
        else if (tempEquipSoulData.isDoubleAttr == 1)
        {
            // Double attribute: ziBg1 goes a full height plus 10 above ziBg2 (-40 and 60 give 30),
            // and ziBg2 shows the second attribute's change.
            float y2 = m_OUpgradeSuccess_ziBg2.transform.localPosition.y + m_OUpgradeSuccess_ziBg2.GetComponent<UISprite>().localSize.y + 10;
            m_OUpgradeSuccess_ziBg1.transform.localPosition = new Vector3(m_OUpgradeSuccess_ziBg1.transform.localPosition.x, y2, m_OUpgradeSuccess_ziBg1.transform.localPosition.z);
            m_OUpgradeSuccess_ziBg2.SetActive(true);
            m_OUpgradeSuccessLabel2_1.text = AttrData.GetAttName((AttrEnum)cfgAddSoulTemp1.mainAttrID2);
            string tempStr3 = string.Empty;
            if ((AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp1.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
            {
                tempStr3 = "+" + cfgAddSoulTemp1.mainAttrFixedVal2;
            }
            else
            {
                tempStr3 = "+" + (cfgAddSoulTemp1.mainAttrFixedVal2 * 100) + "%";
            }
            m_OUpgradeSuccessLabel2_2.text = tempStr3;

            string tempStr4 = string.Empty;
            if ((AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_ARM_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_PR_PEN || (AttrEnum)cfgAddSoulTemp2.mainAttrID2 == AttrEnum.ATTR_MR_PEN)
            {
                tempStr4 = "+" + cfgAddSoulTemp2.mainAttrFixedVal2;
            }
            else
            {
                tempStr4 = "+" + (cfgAddSoulTemp2.mainAttrFixedVal2 * 100) + "%";
            }
            m_OUpgradeSuccessLabel2_3.text = tempStr4;
        }

        // Levels up to 5 play ui1002 and higher levels play ui1003, in addition to the
        // PlayAudio(7) call made on opening.
        if (tempEquipSoulData.lv <= 5)
        {
            AudioManager.Instance.PlayAudioByName("ui1002");
        }
        else
        {
            AudioManager.Instance.PlayAudioByName("ui1003");
        }
    }

    /// <summary>
    /// Chooses which success popup follows a soul update, always hiding the other one; it expects
    /// the part to have a soul entry.
    /// </summary>
    void ShowActiveUpgradeSuccessUI()
    {
        EquipSoulData tempEquipSoulData = null;
        if (GameData.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)m_OPartType))
        {
            tempEquipSoulData = GameData.Instance.equipSoulListData.m_equipSoulListData[(byte)m_OPartType];
        }

        byte lvNowTemp = tempEquipSoulData.lv;
        // Shows the activation popup on the first activation (level 1, no double attribute) or
        // after an advance (operation 3) that leaves the part at m_iTupoStarNum with the double
        // attribute; with m_iTupoStarNum 6, an advance at level 6 shows it, while an upgrade to
        // level 6 falls through to the upgrade popup.
        if (((lvNowTemp == 1 && tempEquipSoulData.isDoubleAttr == 0) || (lvNowTemp == m_iTupoStarNum && tempEquipSoulData.isDoubleAttr == 1 && m_iOperation == 3)))
        {//显示激活成功
            HideUpgradeSuccessUI();
            ShowActiveSuccessUI();
        }
        else if (lvNowTemp > 1 || (lvNowTemp == 1 && tempEquipSoulData.isDoubleAttr == 1))
        {//显示升级成功
            HideActiveSuccessUI();
            ShowUpgradeSuccessUI();
        }
    }

    /// <summary>
    /// 显示星星的方法
    /// </summary>
    /// <param name="parentXinxin">所有星星的父物体</param>
    /// <param name="NowNum">显示几颗星星</param>
    /// <param name="addSign">显示一颗灰色的星星</param>
    void ShowXinxin(GameObject parentXinxin, int NowNum, bool addSign)
    {
        // Clears the previous stars first; Destroy takes effect at the end of the frame, so the
        // loop over childCount is not disturbed and the old children linger until then.
        for (int i = 0; i < parentXinxin.transform.childCount; i++)
        {
            GameObject tempChild = parentXinxin.transform.GetChild(i).gameObject;
            Destroy(tempChild);
        }

        // At max level no grey next-star is drawn, whatever the caller passed.
        if (m_bMaxXinSign)
        {
            addSign = false;
        }

        Vector3 tempVector3 = parentXinxin.transform.localPosition;
        float tempOffsetX = 0;
        float widthSpri = 0;
        // Up to 5 stars are spaced 50 apart; more are spaced 20 apart.
        if (NowNum > 5)
        {
            widthSpri = 20f;
        }
        else
        {
            widthSpri = 50f;
        }

        // The atlas is loaded on every call; if Resources.Load returns null, no stars are built
        // and only the final recentering runs, with offset 0, which puts the row at x 0.
        UIAtlas tempCommonAtlas = Resources.Load("Textures/Common/Common1", typeof(UIAtlas)) as UIAtlas;
        if (tempCommonAtlas != null)
        {
            // Above 10 stars no child stars are made: the parent's own sprite becomes Star3 and
            // the offset is fixed at 50.
            if (NowNum > 10)
            {//如果星星数目大于10，显示某一颗彩色星星
                parentXinxin.GetComponent<UISprite>().spriteName = "Star3";
                widthSpri = 50f;
                tempOffsetX = 50;
            }
            else
            {
                // Children start at slot 1, one spacing right of the parent's origin, so NowNum-1
                // sprites are made; NowNum 4 at spacing 50 puts them at 50, 100 and 150.
                for (int i = 1; i < NowNum; i++)
                {
                    UISprite oUISpriXinXin = new UISprite();
                    // Indexes below m_iTupoStarNum use Star1 and the rest use Star3, so the look
                    // changes at the m_iTupoStarNum slot.
                    if (i < m_iTupoStarNum)
                    {
                        oUISpriXinXin = NGUITools.AddSprite(this.gameObject, tempCommonAtlas, "Star1");
                    }
                    else
                    {
                        oUISpriXinXin = NGUITools.AddSprite(this.gameObject, tempCommonAtlas, "Star3");
                    }
                    oUISpriXinXin.transform.parent = parentXinxin.transform;
                    // New stars take the parent sprite's depth and a 0.42 scale.
                    oUISpriXinXin.depth = parentXinxin.GetComponent<UISprite>().depth;
                    oUISpriXinXin.transform.localScale = new Vector3(0.42f, 0.42f, 1f);
                    oUISpriXinXin.transform.localPosition = new Vector3(widthSpri * i, 0, 0);

                    // The last star moves 16 to the right when no grey star follows, except on the
                    // advance row and when NowNum equals m_iTupoStarNum; 150 becomes 166, where
                    // the glow is placed below.
                    if (i == NowNum - 1 && !addSign)
                    {
                        if (m_OStar_Advance != parentXinxin)
                        {
                            if (NowNum != m_iTupoStarNum)
                            {
                                oUISpriXinXin.transform.localPosition = new Vector3(widthSpri * i + 16, 0, 0);
                            }
                        }
                    }
                }
                // The offset is the full row width, NowNum times the spacing: 4 stars at 50 give
                // 200.
                tempOffsetX = widthSpri * NowNum;
            }

            if (addSign)
            {
                UISprite oUISpriXinXin2 = NGUITools.AddSprite(this.gameObject, tempCommonAtlas, "Star2");
                oUISpriXinXin2.transform.parent = parentXinxin.transform;
                oUISpriXinXin2.depth = parentXinxin.GetComponent<UISprite>().depth;
                oUISpriXinXin2.transform.localScale = new Vector3(0.42f, 0.42f, 1f);
                // The grey star sits 10 past the offset, at 210 in that example.
                oUISpriXinXin2.transform.localPosition = new Vector3(tempOffsetX + 10, 0, 0);
            }
            else
            {
                if (m_OStar_Advance != parentXinxin)
                {
                    if (NowNum != m_iTupoStarNum)
                    {
                        // The glow is cloned from the window's child named Effect, which is
                        // switched off first, so the clone starts inactive and is switched on only
                        // after it is placed; the template stays inactive.
                        GameObject tempPingguFaguang = this.transform.FindChild("Effect").gameObject;
                        tempPingguFaguang.SetActive(false);

                        GameObject tempPingguFaguang2 = GameObject.Instantiate(tempPingguFaguang);
                        tempPingguFaguang2.transform.parent = parentXinxin.transform;
                        // The glow sits at 0 for more than 10 stars or for a single star;
                        // otherwise it sits on the nudged last star at spacing*(NowNum-1)+16.
                        if (NowNum > 10)
                        {
                            tempPingguFaguang2.transform.localPosition = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            if (NowNum == 1)
                            {
                                tempPingguFaguang2.transform.localPosition = new Vector3(0, 0, 0);
                            }
                            else
                            {
                                tempPingguFaguang2.transform.localPosition = new Vector3(widthSpri * (NowNum - 1) + 16, 0, 0);
                            }
                        }
                        tempPingguFaguang2.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        tempPingguFaguang2.gameObject.SetActive(true);
                        UISprite tempSprite = tempPingguFaguang2.transform.FindChild("EffectSprite").gameObject.GetComponent<UISprite>();
                        UISpriteAnimation tempUISpriteAnimation = tempPingguFaguang2.transform.FindChild("EffectSprite").gameObject.GetComponent<UISpriteAnimation>();

                        // The frame prefix depends on whether the last star's index, NowNum-1, is
                        // below m_iTupoStarNum.
                        if (NowNum - 1 < m_iTupoStarNum)
                        {
                            tempSprite.spriteName = "EFF_Star_0";
                            tempUISpriteAnimation.namePrefix = "EFF_Star_";
                        }
                        else
                        {
                            tempSprite.spriteName = "EF_Star2_";
                            tempUISpriteAnimation.namePrefix = "EFF_Star2_";
                        }
                    }
                }

                // Without a grey star the width shrinks by one spacing: 200 becomes 150, and above
                // 10 stars 50 becomes 0.
                tempOffsetX = tempOffsetX - widthSpri;
            }
        }

        // Centers the row by moving the parent left by half the offset while keeping y and z: an
        // offset of 200 gives x -100 and 150 gives -75.
        parentXinxin.transform.localPosition = new Vector3(-(tempOffsetX / 2), tempVector3.y, tempVector3.z);
    }

    #region 材料物品提示
    /// <summary>
    /// 金色点击回调
    /// </summary>
    /// <param name="go"></param>
    void Goods1GOClick(GameObject go)
    {
        // Opens ItemTipsWindow as a dialog and, in its ready callback, shows goods item 10085 at
        // the pointer position read when the callback runs.
        UIManager.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 10085, Input.mousePosition);
        });
    }

    /// <summary>
    /// 紫色点击回调
    /// </summary>
    /// <param name="go"></param>
    void Goods2GOClick(GameObject go)
    {
        // Same dialog flow as Goods1GOClick, with goods id 1; it also serves Goods4GO.
        UIManager.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 1, Input.mousePosition);
        });
    }

    /// <summary>
    /// 橘色点击回调
    /// </summary>
    /// <param name="go"></param>
    void Goods5GOClick(GameObject go)
    {
        // Same dialog flow, with goods id 5, bound only to Goods5GO.
        UIManager.Instance.openDialogWindow<ItemTipsWindow>((c) =>
        {
            c.ShowUI(ItemType.ItemType_goods, 5, Input.mousePosition);
        });
    }
    #endregion
}
