/*
 * Keeps one panel active per tab and refreshes it from MineWarfareData through EventManager
 * events, which are registered once in OnAwake and removed in doDestroy. Showing a tab first draws
 * what is cached, then asks MineWarfareLogic for fresh data, and the reply arrives as one of the
 * registered events. The own-mine tab also listens to a countdown event and a completion event,
 * which tick the timer and reveal the harvest button without a full redraw. Robbery record rows
 * are pooled and reused across replies.
 */
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using UnityEngine;

/// <summary>
/// The mine war, in three tabs (Tab0..Tab2 buttons): 0 the player's own mine (start, countdown,
/// harvest), 1 robbery (find a victim, shown in VictimInfo), 2 the robbed records, each with a
/// RevengeBtn that opens that player's profile on its mine tab. Each tab asks the server for its
/// data when shown.
/// </summary>
public class MineWarfareWindow : WindowBase
{
    public GameObject[] tabs;
    public SpriteSwitch mineType;
    public UILabel mineNumLabel;
    public UILabel percentLabel;
    public UILabel timeLabel;
    public GameObject startBtn;
    public GameObject harvestBtn;
    public VictimInfo victimInfo;
    public UIGrid recordGrid;
    public GameObject recordPrefab;

    private List<GameObject> records = new List<GameObject>();

    public override void OnAwake()
    {
        base.OnAwake();
        recordPrefab.SetActive(false);
        EventManager em = Singleton<EventManager>.Instance;
        em.RegisterEvent(EventManager.EventType.UpdateMine, OnUpdateMine);
        em.RegisterEvent(EventManager.EventType.UpdateMineTimer, OnMineTimer);
        em.RegisterEvent(EventManager.EventType.MineTimerComplete, OnMineComplete);
        em.RegisterEvent(EventManager.EventType.UpdateRobbery, OnUpdateRobbery);
        em.RegisterEvent(EventManager.EventType.UpdateRobberyResult, OnUpdateRobbery);
        em.RegisterEvent(EventManager.EventType.OnGetMineRecordInfo, OnRecords);
        // Opening on tab 0 draws the own mine at once and requests its info.
        ShowTab(0);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        EventManager em = Singleton<EventManager>.Instance;
        em.UnRegisterEvent(EventManager.EventType.UpdateMine, OnUpdateMine);
        em.UnRegisterEvent(EventManager.EventType.UpdateMineTimer, OnMineTimer);
        em.UnRegisterEvent(EventManager.EventType.MineTimerComplete, OnMineComplete);
        em.UnRegisterEvent(EventManager.EventType.UpdateRobbery, OnUpdateRobbery);
        em.UnRegisterEvent(EventManager.EventType.UpdateRobberyResult, OnUpdateRobbery);
        em.UnRegisterEvent(EventManager.EventType.OnGetMineRecordInfo, OnRecords);
    }

    public void ShowTab(int tab)
    {
        // The tabs array is indexed by tab number, so an index outside it hides every panel and
        // requests nothing.
        for (int i = 0; i < tabs.Length; i++)
            tabs[i].SetActive(i == tab);
        switch (tab)
        {
            case 0:
                OnUpdateMine();
                Singleton<MineWarfareLogic>.Instance.ReqMineInfo();
                break;
            case 1:
                OnUpdateRobbery();
                Singleton<MineWarfareLogic>.Instance.ReqRobberyInfo();
                break;
            // This tab has no cached data to draw first; its rows appear only when OnRecords
            // receives the reply.
            case 2:
                Singleton<MineWarfareLogic>.Instance.ReqRobbedRecordMine();
                break;
        }
    }

    void OnUpdateMine(params object[] par)
    {
        MineInfo mine = Singleton<GameData>.Instance.mineWarfareData.mineInfo;
        // The start button shows when there is no mine or it is not mining. Harvest stays hidden
        // unless the mine is mining with restATime at 0.
        startBtn.SetActive(mine == null || !mine.isMining);
        harvestBtn.SetActive(false);
        if (mine == null)
            return;
        mineType.ChangeSprite((int)mine.mineType);
        mineNumLabel.text = Utils.NumConvert(mine.mineNum, 0);
        percentLabel.text = mine.percent + "%";
        timeLabel.text = mine.isMining ? TimeKit.TimeTransformHHMMSS(mine.restATime) : string.Empty;
        harvestBtn.SetActive(mine.isMining && mine.restATime == 0);
    }

    void OnMineTimer(params object[] par)
    {
        // The timer event carries the remaining seconds as a float in par[0]. Rounding up keeps
        // 0.4 seconds showing as 1 until the completion event sets 0.
        timeLabel.text = TimeKit.TimeTransformHHMMSS(Mathf.CeilToInt((float)par[0]));
    }

    void OnMineComplete(params object[] par)
    {
        timeLabel.text = TimeKit.TimeTransformHHMMSS(0);
        harvestBtn.SetActive(true);
    }

    void OnUpdateRobbery(params object[] par)
    {
        MineWarfareData data = Singleton<GameData>.Instance.mineWarfareData;
        // The victim panel shows only when both the victim and the robber info are present; if
        // either is missing, it closes.
        if (data.VictimInfo != null && data.RobberInfo != null)
            victimInfo.Show();
        else
            victimInfo.Close();
    }

    void OnRecords(params object[] par)
    {
        List<INFO_MINE_ROB_REC> list = ((W2C_MINE_RET_ROB_REC)par[0]).recList;
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= records.Count)
                records.Add(GameObjectTools.InstantiateToPoint(recordPrefab, recordGrid.transform));
            INFO_MINE_ROB_REC rec = list[i];
            Transform row = records[i].transform;
            records[i].SetActive(true);
            row.ChangeLabelTex("Name", rec.name);
            row.ChangeLabelTex("Lv", LanguageRead.TextById("Basic_302") + rec.lv);
            row.ChangeLabelTex("Num", Utils.NumConvert(rec.mineNum, 0));
            row.ChangeSprite("Head", PlayerData.GetPlayerIconByCareer(rec.career, rec.sex));
            row.Find("Win").gameObject.SetActive(rec.rs == 1);
            // Each row's handler captures its own pid, and reassigning onClick replaces the
            // handler a reused row held for an earlier record.
            int pid = rec.pid;
            UIEventListener.Get(row.Find("RevengeBtn").gameObject).onClick = go =>
                Singleton<UIManager>.Instance.openWindow<FriendEquipWindow>(c => c.SetPlayerUID(pid, 2));
        }
        for (int i = list.Count; i < records.Count; i++)
            records[i].SetActive(false);
        recordGrid.Reposition();
        // Saves the first record's robTime under a setting key, then sends false for the
        // Mine_Record function tip, even when the list is empty.
        if (list.Count > 0)
            Singleton<SettingManager>.Instance.SetInt("INFO_MINE_ROB_REC_Time", list[0].robTime);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, new object[] { funcEnum.Mine_Record, false });
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Tab0":
            case "Tab1":
            case "Tab2":
                // The fourth character of the button name gives the tab, so "Tab2" yields '2' -
                // '0' = 2.
                ShowTab(go.name[3] - '0');
                break;
            case "StartBtn":
                Singleton<MineWarfareLogic>.Instance.ReqStartMine();
                break;
            case "HarvestBtn":
                Singleton<MineWarfareLogic>.Instance.ReqHarvest();
                break;
            case "FindBtn":
                // Finding a victim also requests robbery info, and its reply redraws the victim
                // panel through OnUpdateRobbery.
                Singleton<MineWarfareLogic>.Instance.ReqFindVictim();
                Singleton<MineWarfareLogic>.Instance.ReqRobberyInfo();
                break;
            case "CloseBtn":
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
        }
    }
}
