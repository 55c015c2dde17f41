/*
 * Window listing an owned mercenary's skill slots. Show fills the header from config and the
 * player's level, then UpdateList binds each slot's MercSkillInfo to a pooled MercSkillItem. An
 * upgrade calls SkillUp on the mercenary data and sends the unlocked skill ids to MercLogic. It
 * then rebuilds the list and refreshes UIMercenaryDetail when that window is open.
 */
#region Using Directives

using System.Collections.Generic;
using UnityEngine;

#endregion
public class MercSkillWindow : WindowBase
{
    public UISprite Icon;
    public UILabel NameLable;
    public SpriteSwitch career;
    public UILabel careerLable;
    public UILabel Lv;
    public GameObject ItemPrefab;
    public UIGrid grid;
    public UIButton CloseBtn;

    /// <summary>
    /// Set when UpdateList creates items, so the grid is repositioned only after rows were added.
    /// </summary>
    bool ChangeItem;

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
    }
    void OnCloseBtnClick()
    {
        Singleton<UIManager>.Instance.removeWindow(this);
    }
    MercenaryInfo m_merc;

    List<MercSkillItem> skillList = new List<MercSkillItem>();
    public void Show(MercenaryInfo merc)
    {
        m_merc = merc;
        gameObject.SetActive(true);
        var mercData = merc.mercBase;
        Icon.spriteName = DictionaryExtend.Get(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgModel>.dataMap, mercData.modelID).avatar;
        NameLable.text = LanguageRead.TextById(mercData.lanNameID);
        career.ChangeSprite(mercData.career);
        careerLable.text = LanguageRead.TextById(DictionaryExtend.Get(Singleton<GameData>.Instance.mercenaryData.CareerDic, mercData.career));
        // Lv shows the player's level, not the mercenary's.
        Lv.text = "LV:" + Singleton<GameData>.Instance.playerData.iLv;
        UpdateList(merc);
    }

    /// <summary>
    /// Items are created on demand and reused, and rows past the current skill count stay hidden.
    /// Without an owned mercenary or slot info, the list is left empty.
    /// </summary>
    void UpdateList(MercenaryInfo info)
    {
        HideAllItem();
        List<MercSkillInfo> skills = null;
        if (info.OwnMercanry != null&& info.OwnMercanry.mercenarySlotInfo != null)
        {
            skills = info.OwnMercanry.mercenarySlotInfo.skillSeq;
            for (int i = 0, n = skills.Count; i < n; i++)
            {
                if (i >= skillList.Count)
                {
                    var item = GameObjectTools.InstantiateToPoint(ItemPrefab, grid.transform).GetComponent<MercSkillItem>();
                    skillList.Add(item);
                    item.callBack = OnSkillUp;
                    ChangeItem = true;
                }
                // Rows get a 1-based index, which OnSkillUp later passes to SkillUp.
                skillList[i].UpdateUI(skills[i], i + 1);
                skillList[i].gameObject.SetActive(true);
            }
            if (ChangeItem)
            {
                ChangeItem = false;
                grid.Reposition();
            }
        }
    }
    void OnSkillUp(int skillid,int index)
    {
        if (m_merc.OwnMercanry == null)
        {
            return;
        }
        Singleton<GameData>.Instance.mercenaryData.SkillUp(m_merc, index);

        List<short> skillids = new List<short>();
        // Collects ids of unlocked skills in slot order, leaving locked slots out of the request.
        for (int i = 0; i < m_merc.OwnMercanry.mercenarySlotInfo.skillSeq.Count; i++)
        {
            if (!m_merc.OwnMercanry.mercenarySlotInfo.skillSeq[i].IsLocked)
            {
                skillids.Add((short)m_merc.OwnMercanry.mercenarySlotInfo.skillSeq[i].skillBase.skillId);
            }
        }
        // queIdx names the slot, and the career is sent as a byte.
        Singleton<MercLogic>.Instance.Requestupskill(m_merc.OwnMercanry.mercenarySlotInfo.queIdx, (byte)m_merc.mercBase.career, skillids);
        // The list is rebuilt from m_merc after SkillUp has run.
        UpdateList(m_merc);
        UIMercenaryDetail detail = Singleton<UIManager>.Instance.getWindow<UIMercenaryDetail>();
        if (detail != null)
            detail.UpdateSkill();

    }

    void HideAllItem()
    {
        foreach (MercSkillItem item in skillList)
        {
            item.gameObject.SetActive(false);
        }
    }
}
