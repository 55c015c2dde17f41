/*
 * Portrait button in the equipment screen that selects the hero or one of three mercenary slots. A
 * click moves the highlight onto its icon, switches between the hero and mercenary widgets, tells
 * EquipWindow which role and model to show, and records the selected role id and career in
 * GameData. The instance whose clickType is HeroIcon clicks itself in Start, so the hero is
 * selected when the screen opens.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class HeroChoose : MonoBehaviour
{
    public UISprite m_OGetImg;
    public UISprite m_OHeroIcon;
    public ClickObjectType clickType;

    public UIWidget m_OHeroWidget;
    public UIWidget m_OMerWidget;

    private void Awake()
    {
        m_OHeroWidget.gameObject.SetActive(true);
        m_OMerWidget.gameObject.SetActive(false);
        // Each instance starts by setting the player's own career, so GameData has a role career
        // before any click.
        Singleton<GameData>.Instance.roleCareer = Singleton<GameData>.Instance.playerData.iCareer;
    }

    private void Start()
    {
        if (clickType == ClickObjectType.HeroIcon)
        {
            OnClick();
        }
    }

    public void OnClick()
    {
        var mercSlotInfoList = new List<MercenarySlotInfo>();
        // Without a current slot queue the list stays empty, and UpdateUI then returns before
        // touching the display.
        if (MercenaryData.CurQueueSlot != null)
        {
            mercSlotInfoList = new List<MercenarySlotInfo>(MercenaryData.CurQueueSlot.SlotList);
        }

        EquipWindow uiEquip = Singleton<UIManager>.Instance.getWindow<EquipWindow>();
        switch (clickType)
        {
            case ClickObjectType.HeroIcon:
                {
                    m_OGetImg.spriteName = "Light2";
                    m_OGetImg.transform.localScale = new Vector3(1f, 1f, 1f);

                    m_OHeroWidget.gameObject.SetActive(true);
                    m_OMerWidget.gameObject.SetActive(false);

                    string strHeroModel = string.Empty;

                    R2CfgHero roleData = R2ConfigBase<int, R2CfgHero>.dataMap.Get((int)Singleton<GameData>.Instance.playerData.iCareer);
                    strHeroModel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(roleData.modelID[Singleton<GameData>.Instance.playerData.iSex]).model;

                    //设置选中的角色数据  
                    if (uiEquip != null)
                    {
                        uiEquip.m_eRoleType = RoleType.Hero;
                        uiEquip.ShowUIEquip();
                        uiEquip.ShowHeroAnimation(strHeroModel, true, true);

                    }
                    // For the hero, the role id is the account id; the mercenary path stores the
                    // clickType value instead.
                    Singleton<GameData>.Instance.iRoleID = Singleton<GameData>.Instance.playerData.iAccId;
                    Singleton<GameData>.Instance.roleCareer = Singleton<GameData>.Instance.playerData.iCareer;
                    break;
                }
            case ClickObjectType.MercenaryIcon1:
                {
                    // When this returns true the click stops here, so neither the display nor the
                    // highlight position changes.
                    if (GameLogic.ShowFuncEnableTip((int)FncMergedRules.FncMergedEnum.ClickMerenary1))
                    {
                        return;
                    }
                    UpdateUI(mercSlotInfoList, uiEquip);
                    break;
                }
            case ClickObjectType.MercenaryIcon2:
                {
                    if (GameLogic.ShowFuncEnableTip((int)FncMergedRules.FncMergedEnum.ClickMerenary2))
                    {
                        return;
                    }
                    UpdateUI(mercSlotInfoList, uiEquip);
                    break;
                }
            case ClickObjectType.MercenaryIcon3:
                {
                    if (GameLogic.ShowFuncEnableTip((int)FncMergedRules.FncMergedEnum.ClickMerenary3))
                    {
                        return;
                    }
                    UpdateUI(mercSlotInfoList, uiEquip);
                    break;
                }
            default:
                break;
        }

        //获取时候的特效定位 
        m_OGetImg.transform.position = m_OHeroIcon.transform.position;
    }

    private void UpdateUI(List<MercenarySlotInfo> mercSlotInfoList, EquipWindow equipWindow)
    {
        if (mercSlotInfoList.Count == 0)
        {
            return;
        }

        // The enum value minus one is the slot index, so a clickType worth 2 reads slot 1. The
        // slot list must hold at least that many entries.
        var mercSlotInfo = mercSlotInfoList[(int)clickType - 1];
        m_OGetImg.spriteName = "Light3";
        m_OGetImg.transform.localScale = new Vector3(0.73f, 0.73f, 0.73f);
        m_OHeroWidget.gameObject.SetActive(false);
        m_OMerWidget.gameObject.SetActive(true);
        string strHeroModel = string.Empty;
        bool hasMerc = true;
        // An empty slot leaves the model name empty and passes hasMerc as false to EquipWindow.
        if (mercSlotInfo.Ownmercnary != null)
        {
            strHeroModel = R2ConfigBase<int, R2CfgModel>.dataMap.Get(mercSlotInfo.Ownmercnary.MercInfo.mercBase.modelID).model;
        }
        else
        {
            hasMerc = false;
        }

        if (equipWindow != null)
        {
            // clickType is cast straight to RoleType and to byte, so the mercenary enum values
            // serve as the role type and as GameData's role id and career.
            equipWindow.m_eRoleType = (RoleType)clickType;
            equipWindow.ShowUIEquip();
            equipWindow.ShowHeroAnimation(strHeroModel, hasMerc, false);
        }
        Singleton<GameData>.Instance.iRoleID = (byte)clickType;
        Singleton<GameData>.Instance.roleCareer = (byte)clickType;
    }
}
