/*
 * Drives one slot of an exploration list, which shows either an in-progress quest (Part1) or an
 * unlock entry (Part2). UpdateItem stores an index into ExploreData's running tasks and fills the
 * name, duration, mercenaries, monster and rewards from config tables. Update then ticks the
 * remaining-time label each frame. Child objects are looked up by path on every property access,
 * except the merc and reward item lists, which Awake collects once from their grids. The skip and
 * collect buttons both send the same completion request for the current task.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using OBRANOR;
using OBRANOR.Config;
using UnityEngine;

public class ExploreInQuestItem : MonoBehaviour
{
    private List<MercenaryItem> mercItems;
    private List<RewardItem> rewardItems;

    private void Awake()
    {
        // Slot counts are fixed here; UpdateItem shows as many slots as the data needs and hides
        // the rest.
        mercItems = new List<MercenaryItem>(mercGrid.gameObject.GetComponentsInChildren<MercenaryItem>());
        rewardItems = new List<RewardItem>(rewardGrid.gameObject.GetComponentsInChildren<RewardItem>());
        skipButton.AddComponent<UIEventListener>().onClick = OnSkipButtonClick;
        finishButton.AddComponent<UIEventListener>().onClick = OnSkipButtonClick;
        unlockButton.AddComponent<UIEventListener>().onClick = OnUnlockButtonClick;
    }

    private void OnUnlockButtonClick(GameObject go)
    {
        ExploreLogic.ReqExpandMerExplore();
    }

    private void OnSkipButtonClick(GameObject go)
    {
        ExploreLogic.ReqCompleteMercExploer(inQuestInfo);
    }

    private GameObject part1 { get { return U3DUtils.GetObject(transform, "Part1"); } }

    private GameObject part2 { get { return U3DUtils.GetObject(transform, "Part2"); } }

    private UILabel questNameLabel { get { return U3DUtils.GetObject(part1.transform, "Title/NameLabel").GetComponent<UILabel>(); } }

    private UILabel questTimeLabel { get { return U3DUtils.GetObject(part1.transform, "Title/TimeLabel").GetComponent<UILabel>(); } }

    private UIGrid rewardGrid { get { return U3DUtils.GetObject(part1.transform, "Reward/Grid").GetComponent<UIGrid>(); } }

    private UIGrid mercGrid { get { return U3DUtils.GetObject(part1.transform, "Content/MercGrid").GetComponent<UIGrid>(); } }

    private MonsterItem monsterItem { get { return U3DUtils.GetObject(part1.transform, "Content/Monster").GetComponent<MonsterItem>(); } }

    private GameObject skipButton { get { return U3DUtils.GetObject(part1.transform, "SkipButton"); } }

    private GameObject finishButton { get { return U3DUtils.GetObject(part1.transform, "CollectButton"); } }

    private UILabel leftTimeLabel { get { return U3DUtils.GetObject(skipButton.transform, "TimeLabel").GetComponent<UILabel>(); } }

    private GameObject unlockButton { get { return U3DUtils.GetObject(part2.transform, "UnlockButton"); } }

    /// <summary>
    /// Index into ExploreData.Data.exploreInfo.taskDo; the task itself is read fresh each time
    /// through inQuestInfo.
    /// </summary>
    private int inQuestIndex;

    private LanveTo.INFO_MER_EXPLORE_ING inQuestInfo
    {
        get
        {
            // Out-of-range indexes, including negative ones, yield null so callers can stop early.
            if (inQuestIndex < ExploreData.Data.exploreInfo.taskDo.Count && inQuestIndex >= 0)
            {
                return ExploreData.Data.exploreInfo.taskDo[inQuestIndex];
            }
            else
            {
                return null;
            }
        }
    }

    public void UpdateUnlockItem()
    {
        part2.SetActive(true);
        part1.SetActive(false);
    }

    public void UpdateItem(int _inQuestIndex)
    {
        part1.SetActive(true);
        part2.SetActive(false);
        inQuestIndex = _inQuestIndex;

        // Part1 is already shown at this point, so an invalid index leaves Part1's previous
        // contents in place.
        if (inQuestInfo == null)
        {
            return;
        }

        var mercExploreConfig = R2CfgMerExplore.dataMap.Get((int)inQuestInfo.taskId);
        var mercExploreRequireConfig = R2CfgMerExploreRequire.dataMap.Get((int)inQuestInfo.reqId);
        string prefixColor = string.Empty;
        // Only blue, purple and orange levels get a color prefix; any other level shows the name
        // uncolored.
        switch ((ExploreQuestLV)mercExploreConfig.lv)
        {
            case ExploreQuestLV.BLUE_LV:
                prefixColor = ColorUtil.GetColor(R2Color.second_blue);
                break;
            case ExploreQuestLV.PURPLE_LV:
                prefixColor = ColorUtil.GetColor(R2Color.second_purple);
                break;
            case ExploreQuestLV.ORANGE_LV:
                prefixColor = ColorUtil.GetColor(R2Color.second_orange);
                break;
        }
        questNameLabel.text = prefixColor + LanguageRead.TextById(mercExploreConfig.taskDescLan);
        // The duration is built from whole hours, e.g. 8 becomes 08:00:00.
        questTimeLabel.text = mercExploreRequireConfig.hour.ToString("D2") + ":00:00";
        for (int i = 0; i < mercItems.Count; i++)
        {
            if (i < inQuestInfo.merIdList.Count)
            {
                mercItems[i].gameObject.SetActive(true);
                int merId = inQuestInfo.merIdList[i];
                MercenaryInfo mercInfo = MercenaryData.FindMercenaryInfo(merId);
                // If a merc id is not found, the slot stays active but is not refreshed.
                if (mercInfo == null) { continue; } mercItems[i].Show(mercInfo, false);
            }
            else
            {
                mercItems[i].gameObject.SetActive(false);
            }
        }
        mercGrid.Reposition();
        monsterItem.UpdateItem(mercExploreConfig.monster[0], false);
        // The two buttons are exclusive: skip shows while the deadline is in the future, and
        // collect shows once server time reaches it. This is checked only when UpdateItem runs.
        skipButton.SetActive(inQuestInfo.deadline > Singleton<TimeManager>.Instance.GetServerTime_UTC());
        finishButton.SetActive(inQuestInfo.deadline <= Singleton<TimeManager>.Instance.GetServerTime_UTC());

        List<string> questRewards = ExploreData.GetInQuestReward(inQuestInfo);
        for (int i = 0; i < rewardItems.Count; i++)
        {
            if (i < questRewards.Count)
            {
                string _reward = questRewards[i];
                // Each reward string is comma-separated with the type first and the id second,
                // e.g. "1,2003" gives type 1 and id 2003.
                int rewardItemType = int.Parse(_reward.Split(',')[0]);
                int rewardItemId = int.Parse(_reward.Split(',')[1]);
                rewardItems[i].UpdateInfo(rewardItemType, rewardItemId, false, true, false);
                rewardItems[i].gameObject.SetActive(true);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
        rewardGrid.Reposition();
    }

    private void Update()
    {
        if (ExploreData.Data.exploreInfo == null || inQuestInfo == null)
        {
            return;
        }
        // Once the deadline passes, the label is no longer refreshed and keeps its last text.
        if (inQuestInfo.deadline <= Singleton<TimeManager>.Instance.GetServerTime_UTC())
        {
            return;
        }
        // The difference is read as seconds, e.g. 3725 becomes 1 hour, 2 minutes and 5 seconds
        // before formatting.
        TimeSpan time = TimeSpan.FromSeconds(inQuestInfo.deadline - Singleton<TimeManager>.Instance.GetServerTime_UTC());
        leftTimeLabel.text = Singleton<TimeManager>.Instance.FormatTimeSpan3(time);
    }
}
