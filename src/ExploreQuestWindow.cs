/*
 * Dispatch window for one waiting exploration quest, chosen by its index in taskWait. UpdateWindow
 * fills in monsters, requirements, rewards and forecast thresholds. The mercenary choice lives in
 * ExploreData.Data.curExploreMercs: the add buttons open ExploreMercSelectWindow and the auto
 * button calls AutoSelectExploreMercs. The UpdateSelectExploreMercs event, registered in OnAwake
 * and removed in doDestroy, redraws the chosen mercenaries and tweens the success forecast slider.
 * Effect objects light up at 40, 70 and 100 percent. Start sends the request through ExploreLogic
 * and closes the window only if that call returns true.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务派遣窗体
/// </summary>
public class ExploreQuestWindow : WindowBase
{
    private List<MonsterItem> monsterItems;
    private List<MercRequireItem> requireItems;
    private List<UIButton> addMercButtons;
    private List<MercenaryItem> mercButtons;
    private List<RewardItem> rewardItems;

    private int questIndex;

    /// <summary>
    /// Effect objects and threshold labels, indexed 0 to 2 by the code, so each list needs at least
    /// three entries.
    /// </summary>
    public List<GameObject> effgos = new List<GameObject>();
    public List<UILabel> rewardLabels = new List<UILabel>();

    #region private

    private Transform panelRoot
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetTransform(transform, "Offset"); }
    }

    private UILabel questNameLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelBg/Title/Label").GetComponent<UILabel>(); }
    }

    private UIGrid monGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelTop/MonGrid").GetComponent<UIGrid>(); }
    }

    private UIGrid requireGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelCenter/ReqGrid").GetComponent<UIGrid>(); }
    }

    private UIGrid addMercGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelCenter/SelectMerc/AddMercGrid").GetComponent<UIGrid>(); }
    }

    private UIGrid mercGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelCenter/SelectMerc/MercGrid").GetComponent<UIGrid>(); }
    }

    private GameObject autoMercButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelCenter/SelectMerc/AutoSelectButton"); }
    }

    private UISlider forecastSlider
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelCenter/ForecastSlider").GetComponent<UISlider>(); }
    }

    private UILabel forecastValueLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(forecastSlider.transform, "ForecastValue/Label").GetComponent<UILabel>(); }
    }

    private GameObject rewardGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(forecastSlider.transform, "Rewards"); }
    }

    private GameObject startButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelBottom/StartButton"); }
    }

    private UILabel questTimeLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelTop/Time1/Label").GetComponent<UILabel>(); }
    }

    private UILabel questTimeLabel2
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(panelRoot, "PanelBottom/StartButton/Time/Label").GetComponent<UILabel>(); }
    }

    private INFO_MER_EXPLORE_ING questInfo
    {
        get
        {
            // The taskWait entry is read again on every access, so it always reflects the current
            // list.
            return ExploreData.Data.exploreInfo.taskWait[questIndex];
        }
    }

    #endregion

    public override void OnAwake()
    {
        base.OnAwake();
        // Child components are collected once, so slot counts are fixed by the prefab.
        monsterItems = new List<MonsterItem>(monGrid.gameObject.GetComponentsInChildren<MonsterItem>());

        addMercButtons = new List<UIButton>(addMercGrid.gameObject.GetComponentsInChildren<UIButton>());
        addMercButtons.ForEach(e => { e.gameObject.AddComponent<UIEventListener>().onClick = OnClickAddMercs; });

        mercButtons = new List<MercenaryItem>(mercGrid.gameObject.GetComponentsInChildren<MercenaryItem>());
        // Mercenary buttons stay hidden until a selection is shown.
        mercButtons.ForEach(e => { e.gameObject.SetActive(false); });

        requireItems = new List<MercRequireItem>(requireGrid.gameObject.GetComponentsInChildren<MercRequireItem>());
        rewardItems = new List<RewardItem>(rewardGrid.GetComponentsInChildren<RewardItem>());

        autoMercButton.AddComponent<UIEventListener>().onClick = OnClickAutoMercButton;
        startButton.AddComponent<UIEventListener>().onClick = OnClickStartButton;

        // The slider starts at zero, so the first forecast tween rises from 0%.
        forecastSlider.value = 0;
        forecastValueLabel.text = "0%";

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSelectExploreMercs, SelectExploreMercsUpdateHandler);
    }

    void SelectExploreMercsUpdateHandler(params object[] par)
    {
        // Button i shows curExploreMercs[i]; an id that FindMercenaryInfo cannot resolve is
        // skipped and that button keeps its state, and buttons past the selection are hidden.
        for (int i = 0; i < mercButtons.Count; i++)
        {
            if (i < ExploreData.Data.curExploreMercs.Count)
            {
                int mercId = ExploreData.Data.curExploreMercs[i];
                MercenaryInfo info = MercenaryData.FindMercenaryInfo(mercId);
                if (info == null)
                {
                    continue;
                }

                mercButtons[i].gameObject.SetActive(true);
                mercButtons[i].Show(info);
            }
            else
            {
                mercButtons[i].gameObject.SetActive(false);
            }
        }

        // 需求
        R2CfgMerExploreRequire cfg_req = R2CfgMerExploreRequire.dataMap.Get(questInfo.reqId);
        // The grid is repositioned only once the selection count matches the required number.
        if (ExploreData.Data.curExploreMercs.Count == cfg_req.mercNum)
        {
            mercGrid.Reposition();
        }

        float expectValue = ExploreData.CalQuestProgressForecast(questInfo, ExploreData.Data.curExploreMercs);
        // The slider tweens from its current value to the forecast over 1.5 s, and iTween calls
        // OnValueShowUpdate and OnShowComplete by name, so those strings must match the method
        // names.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", forecastSlider.value, "to", expectValue, "time", 1.5f,
            "easetype", iTween.EaseType.easeInSine, "onupdate", "OnValueShowUpdate", "oncompletetarget", gameObject, "oncomplete", "OnShowComplete"));
    }

    void OnValueShowUpdate(float newValue)
    {
        forecastSlider.value = newValue;
        forecastValueLabel.text = Mathf.CeilToInt(newValue * 100) + "%";

        // Values are rounded up, e.g. 0.395 gives 39.5, then 40, which shows "40%" and turns on
        // the first effect.
        int percent = Mathf.CeilToInt(newValue * 100);
        int GEMstep = 40;
        int GOLDstep = 70;
        int SCROLLstep = 100;

        // Below 40 no effect shows, from 40 to 69 the first, from 70 to 99 the first two, and at
        // 100 or more all three.
        if (percent < GEMstep)
        {
            effgos.ForEach(e => { e.SetActive(false); });
        }
        if (percent >= GEMstep && percent < GOLDstep)
        {
            effgos[0].SetActive(true);
            effgos[1].SetActive(false);
            effgos[2].SetActive(false);
        }
        else if (percent >= GOLDstep && percent < SCROLLstep)
        {
            effgos[0].SetActive(true);
            effgos[1].SetActive(true);
            effgos[2].SetActive(false);
        }
        else if (percent >= SCROLLstep)
        {
            effgos[0].SetActive(true);
            effgos[1].SetActive(true);
            effgos[2].SetActive(true);
        }
    }

    /// <summary>
    /// Completion target for the forecast tween.
    /// </summary>
    void OnShowComplete()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
        // Unregistering keeps the event from calling into this window after it is destroyed.
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSelectExploreMercs, SelectExploreMercsUpdateHandler);
    }

    // 开始任务
    void OnClickStartButton(GameObject go)
    {
        // If the request returns false, the window stays open with the same selection.
        if (ExploreLogic.ReqDoMercExplore(questInfo, ExploreData.Data.curExploreMercs))
        {
            Singleton<UIManager>.Instance.removeWindowByName(gameObject.name);
        }
    }

    // 自动派遣
    void OnClickAutoMercButton(GameObject go)
    {
        R2CfgMerExploreRequire cfg_req = R2CfgMerExploreRequire.dataMap.Get(questInfo.reqId);
        // Auto selection is asked for exactly the number of mercenaries the requirement needs.
        ExploreData.AutoSelectExploreMercs(cfg_req.mercNum, questInfo);
    }

    // 选择佣兵
    void OnClickAddMercs(GameObject go)
    {
        // With no available mercenaries a tip is shown and the selection window is not opened.
        if (ExploreData.GetAvailableMercs().Count == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryexpedition1011"), R2Color.first_red);
            return;
        }

        R2CfgMerExploreRequire cfg_req = R2CfgMerExploreRequire.dataMap.Get(questInfo.reqId);
        Singleton<UIManager>.Instance.openWindow<ExploreMercSelectWindow>((ExploreMercSelectWindow c) =>
        {
            // The selection window is capped at the required count and copies the current pick,
            // which it writes back on confirm.
            c.UpdateWindow(cfg_req.mercNum, ExploreData.Data.curExploreMercs);
        });
    }

    public void UpdateWindow(int _questIndex)
    {
        // The index must be set first, because every questInfo read below uses it.
        questIndex = _questIndex;

        R2CfgMerExplore cfg_quest = R2CfgMerExplore.dataMap.Get(questInfo.taskId);
        R2CfgMerExploreRequire cfg_req = R2CfgMerExploreRequire.dataMap.Get(questInfo.reqId);

        questNameLabel.text = LanguageRead.TextById(cfg_quest.taskDescLan);
        questTimeLabel.text = cfg_req.hour.ToString("D2") + ":00:00";
        questTimeLabel2.text = cfg_req.hour.ToString("D2") + ":00:00";

        // Monster slots beyond the quest's monster list are hidden.
        for (int i = 0; i < monsterItems.Count; ++i)
        {
            if (i < cfg_quest.monster.Count)
            {
                monsterItems[i].gameObject.SetActive(true);
                monsterItems[i].UpdateItem(cfg_quest.monster[i], true);
            }
            else
            {
                monsterItems[i].gameObject.SetActive(false);
            }
        }
        monGrid.Reposition();

        // Requirement, add-button and mercenary slots share the same index, so slots past mercNum
        // are hidden in all three grids.
        for (int i = 0; i < requireItems.Count; ++i)
        {
            if (i < cfg_req.mercNum)
            {
                requireItems[i].gameObject.SetActive(true);
                requireItems[i].UpdateItem((ENUM_CAREER)(int.Parse(cfg_req.mercJobs[i])), questInfo.avgStar, questInfo.avgLv);
            }
            else
            {
                requireItems[i].gameObject.SetActive(false);
                addMercButtons[i].gameObject.SetActive(false);
                mercButtons[i].gameObject.SetActive(false);
            }
        }
        requireGrid.Reposition();
        addMercGrid.Reposition();
        mercGrid.Reposition();

        // Each reward slot takes the reward entry at its own index, parsed from "id,count", so the
        // reward list is expected to be at least as long as the slots.
        for (int i = 0; i < rewardItems.Count; ++i)
        {
            string item_str = cfg_req.reward[i];
            int item_id = int.Parse(item_str.Split(',')[0]);
            int item_num = int.Parse(item_str.Split(',')[1]);
            rewardItems[i].UpdateInfo(item_id, item_num, false, true);
        }

        // The thresholds here must match those in OnValueShowUpdate, because the labels show the
        // points where the effects switch on.
        effgos.ForEach(e => { e.SetActive(false); });
        int GEMstep = 40;
        int GOLDstep = 70;
        int SCROLLstep = 100;

        rewardLabels[0].text = GEMstep.ToString() + "%";
        rewardLabels[1].text = GOLDstep.ToString() + "%";
        rewardLabels[2].text = SCROLLstep.ToString() + "%";

        // Buttons for the required count are switched on, and the grid is laid out with them
        // visible.
        for (int i = 0; i < mercButtons.Count; ++i)
        {
            if (i < cfg_req.mercNum)
            {
                mercButtons[i].gameObject.SetActive(true);
            }
            else
            {
                mercButtons[i].gameObject.SetActive(false);
            }
        }
        mercGrid.Reposition();

        // After 0.1 s every mercenary button is hidden again; buttons reappear only when the
        // selection event shows chosen mercenaries.
        StartCoroutine(DelayHideMerc());
    }

    IEnumerator DelayHideMerc()
    {
        yield return new WaitForSeconds(0.1f);
        mercButtons.ForEach(e => { e.gameObject.SetActive(false); });
    }
}
