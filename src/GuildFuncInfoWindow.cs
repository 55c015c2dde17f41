/*
 * Lists the guild's skills and then its buildings as rows cloned from a hidden template, each with
 * an icon and an upgrade button. OnAwake first draws what GameData already holds, then asks the
 * server for both lists. UpdateItems rebuilds every row from scratch, so repeated calls leave no
 * stale rows.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// The guild's skills and buildings with their levels; each row opens GuildFuncUpGradeWindow.
/// GuildLogic calls UpdateItems when a skill or building list arrives.
/// </summary>
public class GuildFuncInfoWindow : WindowBase
{
    public UIGrid grid;
    public GameObject itemPrefab;

    private List<GameObject> m_lRows = new List<GameObject>();

    public override void OnAwake()
    {
        base.OnAwake();
        // The template stays hidden so that only clones show. AddRow activates each clone.
        itemPrefab.SetActive(false);
        UpdateItems();
        Singleton<GuildLogic>.Instance.SendSkillInfo();
        Singleton<GuildLogic>.Instance.SendBuildingInfo();
    }

    public void UpdateItems()
    {
        // Old rows are destroyed before the lists are read again, so a second call replaces the
        // rows instead of adding to them.
        foreach (GameObject row in m_lRows)
            Destroy(row);
        m_lRows.Clear();
        foreach (INFO_SKILL_ITEM skill in Singleton<GameData>.Instance.guildData.skillList)
            AddRow(skill.skillId, skill.skillLv, true);
        foreach (INFO_GUILD_BUILDING_INFO building in Singleton<GameData>.Instance.guildData.buildingList)
            AddRow(building.id, building.lv, false);
        grid.Reposition();
    }

    private void AddRow(short id, int lv, bool bSkill)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, itemPrefab);
        go.SetActive(true);
        go.GetComponent<GuildFuncItem>().UpdateItem(id, lv, bSkill);
        // The icon comes from the skill or building level table by id. A missing table row gives
        // null through ?., and the sprite is then left as the template's.
        string icon = bSkill ? R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Get(id)?.iconName
            : R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(id)?.iconName;
        if (icon != null)
            U3DUtils.ChangeSprite(go.transform.FindChild("FuncIcon"), icon);
        // id, lv and bSkill are captured per row, so the upgrade dialog opens with the values this
        // row was drawn with.
        UIEventListener.Get(go.transform.FindChild("UpBtn").gameObject).onClick = g =>
            Singleton<UIManager>.Instance.openDialogWindow<GuildFuncUpGradeWindow>(c => c.Init(id, lv, bSkill));
        m_lRows.Add(go);
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        if (go.name == "CloseBtn")
            Singleton<UIManager>.Instance.removeWindow(this);
    }
}
