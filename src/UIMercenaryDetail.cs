/*
 * Shows one mercenary's details, whether the player owns it or not. An id the player's data lacks
 * is wrapped in a bare MercenaryInfo built from its config row, so both cases take the same Show
 * path. Show stores the mercenary in m_merc, which the button handlers and the compose-success
 * redraw reuse. The skill row uses the prefab itself as its first icon, adds clones under
 * skillGrid when a mercenary has more skills, and hides any that are left over.
 */
using System.Collections.Generic;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Detail of one mercenary, owned or not: head, name, career, stars, skills and companion bonds.
/// For an owned one it leads to skills and star-up; one not owned is composed from its pieces.
/// </summary>
public class UIMercenaryDetail : WindowBase
{
    public UISprite Icon;
    public UILabel NameLable;
    public SpriteSwitch career;
    public Stars stars;
    public UIGrid skillGrid;
    public MercSkillIconItem skillPrefab;
    public Relevancy relevancy;
    public GameObject ownedButtons;
    public GameObject composeButton;

    /// <summary>
    /// The mercenary last shown. OnComposed redraws it and every button case passes it on, so Show
    /// must have run before those handlers fire.
    /// </summary>
    private MercenaryInfo m_merc;
    /// <summary>
    /// Skill icons in grid order. Index 0 is skillPrefab itself, so the prefab is one of the
    /// visible icons rather than a hidden template.
    /// </summary>
    private List<MercSkillIconItem> skillItems = new List<MercSkillIconItem>();

    public override void OnAwake()
    {
        base.OnAwake();
        // A successful compose redraws the stored mercenary through Show, which refreshes its
        // stars, buttons, bonds and skills.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ComposeMercSuccess, OnComposed);
    }

    public override void doDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ComposeMercSuccess, OnComposed);
    }

    private void OnComposed(params object[] par)
    {
        Show(m_merc);
    }

    public void Show(int mercId)
    {
        MercenaryInfo merc = Singleton<GameData>.Instance.mercenaryData.FindMercInfo(mercId);
        // The player has no such mercenary, so a new MercenaryInfo carrying only the config row is
        // shown in its place.
        if (merc == null)
        {
            merc = new MercenaryInfo();
            merc.mercBase = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(mercId);
        }
        Show(merc);
    }

    public void Show(MercenaryInfo merc)
    {
        m_merc = merc;
        R2CfgMercenary cfg = merc.mercBase;
        Icon.spriteName = R2ConfigBase<int, R2CfgModel>.dataMap.Get(cfg.modelID).avatar;
        NameLable.text = LanguageRead.TextById(cfg.lanNameID);
        career.ChangeSprite(cfg.career);
        stars.Show(merc.CurStarNum, merc.CurStarType);
        // Owned (OwnMercanry set) shows the skill and star-up buttons. The compose button needs
        // both not owned and an unlock item, so UnlockItemId 0 on an unowned mercenary hides both
        // sets.
        ownedButtons.SetActive(merc.OwnMercanry != null);
        composeButton.SetActive(merc.OwnMercanry == null && merc.UnlockItemId != 0);
        relevancy.Show(merc);
        UpdateSkill();
    }

    public void UpdateSkill()
    {
        // On the first call, the prefab already in the scene becomes item 0.
        if (skillItems.Count == 0)
            skillItems.Add(skillPrefab);
        List<MercSkillInfo> skills = m_merc.GetBaseSkillInfo();
        for (int i = 0; i < skills.Count; i++)
        {
            // Grows the pool by cloning the prefab under skillGrid. For example, 3 skills with
            // only 1 item clones two more.
            if (i >= skillItems.Count)
                skillItems.Add(NGUITools.AddChild(skillGrid.gameObject, skillPrefab.gameObject).GetComponent<MercSkillIconItem>());
            skillItems[i].gameObject.SetActive(true);
            skillItems[i].Show(skills[i]);
        }
        // Icons left over from a mercenary with more skills are hidden, not destroyed, so later
        // calls can reuse them.
        for (int i = skills.Count; i < skillItems.Count; i++)
            skillItems[i].gameObject.SetActive(false);
        skillGrid.Reposition();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "SkillBtn":
                Singleton<UIManager>.Instance.openDialogWindow<MercSkillWindow>(c => c.Show(m_merc));
                break;
            case "StarUpBtn":
                Singleton<UIManager>.Instance.openDialogWindow<MercStarup>(c => c.Show(m_merc));
                break;
            case "ComposeBtn":
                // Only the unlock item id is sent; the redraw arrives later through the
                // ComposeMercSuccess event.
                MercLogic.SendComposeMercenary(m_merc.UnlockItemId);
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
