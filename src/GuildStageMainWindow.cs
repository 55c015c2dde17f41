/*
 * Runs two views of the guild dungeon from the shared GuildStageData: a stage list, and the stage
 * picked from it. ShowUI switches views, draws cached data at once and then asks the server, whose
 * replies come back as the two events handled here. The chosen stage is kept in
 * GuildStageData.Data.mapId. The stage view, its request, and the challenge, sweep and buy buttons
 * all read it. Handlers are registered in OnAwake and removed in doDestroy.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using UnityEngine;

/// <summary>
/// The guild dungeon. View 1 lists the guild's stages (GuildStageData.mapList), a tap on one opens
/// it in view 2; view 2 shows the current stage (GuildStageData): its number, the monsters still
/// standing, the first guild to beat it and today's free challenges, with challenge, sweep and buy
/// buttons. RankBtn opens the guild ranking.
/// </summary>
public class GuildStageMainWindow : WindowBase
{
    public GameObject[] views;
    public UIGrid stageGrid;
    public GameObject stageItemPrefab;
    public UILabel stageLabel;
    public UILabel monsterLabel;
    public UILabel firstLabel;
    public UILabel freeTimesLabel;
    public UILabel sweepCostLabel;

    /// <summary>
    /// List rows are pooled. They are created only when the list grows past the pool, hidden when
    /// it shrinks, and never destroyed here.
    /// </summary>
    private List<GameObject> stageItems = new List<GameObject>();

    public override void OnAwake()
    {
        base.OnAwake();
        stageItemPrefab.SetActive(false);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildStageUpdate, OnStageUpdate);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GuildStageListUpdate, OnListUpdate);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildStageUpdate, OnStageUpdate);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GuildStageListUpdate, OnListUpdate);
    }

    /// <summary>Shows view 1 (the stage list) or 2 (the current stage) and asks the server for it.</summary>
    public void ShowUI(int view)
    {
        for (int i = 0; i < views.Length; i++)
            views[i].SetActive(i == view - 1);
        if (view == 1)
        {
            OnListUpdate();
            Singleton<GuildStageLogic>.Instance.SendGuildCopyMapList();
        }
        else
        {
            OnStageUpdate();
            Singleton<GuildStageLogic>.Instance.SendGuildCopyInfo(GuildStageData.Data.mapId);
        }
    }

    void OnListUpdate(params object[] par)
    {
        List<INFO_MAP_PASS_INFO> maps = GuildStageData.Data.mapList;
        for (int i = 0; i < maps.Count; i++)
        {
            if (i >= stageItems.Count)
            {
                GameObject go = GameObjectTools.InstantiateToPoint(stageItemPrefab, stageGrid.transform);
                int index = i;
                // The row's index is captured, not its map id, so a tap reads the id the list
                // holds at tap time. After a refresh that reorders the maps, row 0 opens whichever
                // map is first then.
                UIEventListener.Get(go).onClick = g => OpenStage(GuildStageData.Data.mapList[index].mapId);
                stageItems.Add(go);
            }
            stageItems[i].SetActive(true);
            stageItems[i].transform.ChangeLabelTex("Name", string.Format(LanguageRead.TextById("guildfb1016"), maps[i].mapId));
        }
        // Rows beyond the current list are hidden. For example, 5 pooled rows and 3 maps leave
        // rows 3 and 4 inactive.
        for (int i = maps.Count; i < stageItems.Count; i++)
            stageItems[i].SetActive(false);
        stageGrid.Reposition();
    }

    void OpenStage(short mapId)
    {
        // mapId must be set before ShowUI(2), because both the stage view and its server request
        // read it.
        GuildStageData.Data.mapId = mapId;
        ShowUI(2);
    }

    void OnStageUpdate(params object[] par)
    {
        GuildStageData data = GuildStageData.Data;
        stageLabel.text = string.Format(LanguageRead.TextById("guildfb1016"), data.mapId);
        // Counts monsters with hp above zero against all of them. For example, hp values 0, 10, 0
        // and 5 give "2/4".
        monsterLabel.text = data.mers.FindAll(m => m.hp > 0).Count + "/" + data.mers.Count;
        firstLabel.text = data.firstRoleName;
        freeTimesLabel.text = data.freeTimes.ToString();
        sweepCostLabel.text = data.diamond.ToString();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Every stage action targets the stage last opened, read once before the switch.
        short mapId = GuildStageData.Data.mapId;
        switch (go.name)
        {
            case "ChallengeBtn":
                Singleton<GuildStageLogic>.Instance.SendGuildCopyChallenge(0, mapId);
                break;
            case "SweepBtn":
                Singleton<GuildStageLogic>.Instance.SendGuildCopyChallenge(1, mapId);
                break;
            case "BuyBtn":
                Singleton<GuildStageLogic>.Instance.SendGuildCopyBuy(mapId);
                break;
            case "StageListBtn":
                ShowUI(1);
                break;
            case "RankBtn":
                Singleton<UIManager>.Instance.openDialogWindow<GuildRecordWindow>();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
