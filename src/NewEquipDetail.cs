/*
 * Clickable equipment or item slot that opens the matching detail or change dialog. ShowSuo can
 * lock a slot, and clicks on a locked slot show the stored tip instead. Otherwise the click
 * branches on the pack type and on whether the slot holds an item uid, passing that uid to the
 * dialogs through GameData.itemGuid.
 */
using UnityEngine;
using LanveTo;
using OBRANOR;

public class NewEquipDetail : MonoBehaviour
{
    public int iEquipmentUId;

    public GameObject m_oItem;

    public ItemBodyPartType partType;

    private string m_sTipSuo = string.Empty;

    public PackType m_iGoodsType;

    public GameObject m_oSuo;

    private bool m_bSuoSign;


    void Start()
    {
        // A slot with no m_oItem is treated as an equipment slot regardless of the inspector
        // value.
        if (m_oItem == null)
            m_iGoodsType = PackType.PackType_equip;
        else
        {
        }
    }

    /// <summary>
    /// 显示关闭锁(装备类型等级不够)
    /// </summary>
    /// <param name="sign"></param>
    /// <param name="tip"></param>
    public void ShowSuo(bool sign, string tip = "")
    {
        if (m_oSuo != null)
        {
            m_oSuo.SetActive(sign);
            m_bSuoSign = sign;
            // The tip is stored as a language id and resolved with LanguageRead only when a locked
            // slot is clicked. Without an m_oSuo object the call does nothing, and the slot stays
            // unlocked.
            m_sTipSuo = tip;
        }
    }


    private void OnClick()
    {
        if (GameLogic.ShowFuncEnableTip((int)FncMergedRules.FncMergedEnum.ClickEquipDetail))
        {
            return;
        }
        if (m_oSuo != null && m_bSuoSign)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById(m_sTipSuo));
            return;
        }

        WindowBase wb = Singleton<UIManager>.Instance.getWindow<EquipWindow>();
        if (wb == null)
            wb = Singleton<UIManager>.Instance.getWindow<PackWindow>();

        switch (m_iGoodsType)
        {
            //装备物品
            case PackType.PackType_equip:
                //空装备
                if (iEquipmentUId == 0)
                {
                    // A uid of 0 means an empty slot: the body part is stored and itemGuid is
                    // cleared before the change window opens for that part.
                    Singleton<GameData>.Instance.partType = partType;
                    Singleton<GameData>.Instance.itemGuid = 0;
                    Singleton<UIManager>.Instance.openDialogWindow<EquipChangeWindow>();
                }
                else
                {
                    Singleton<GameData>.Instance.itemGuid = iEquipmentUId;
                    Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>((c) => { c.showEquipDetailByType(EquipDetailType.equipSelf); });
                }
                break;
            //消耗物品
            case PackType.PackType_consumeItem:
                Singleton<GameData>.Instance.itemGuid = iEquipmentUId;
                Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>();
                break;
            //时间物品
            case PackType.PackType_timeItem:
                // Time items open nothing.
                break;
            default:
                break;
        }
    }
}
