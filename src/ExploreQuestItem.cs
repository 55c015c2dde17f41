/*
 * Shows one waiting exploration quest, bound by index to ExploreData.Data.exploreInfo.taskWait.
 * UpdateItem looks up that entry's quest and requirement config and fills in the level-coloured
 * title, the duration, the last reward entry and one requirement slot per required mercenary. The
 * quest button clears the current mercenary pick and opens ExploreQuestWindow for the same index.
 * Awake caches requireItems, so it must run before UpdateItem.
 */
using OBRANOR;
using OBRANOR.Config;
using LanveTo;
using System.Collections.Generic;
using UnityEngine;

public class ExploreQuestItem : MonoBehaviour
{
    #region private

    private UILabel questNameLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Title/NameLabel").GetComponent<UILabel>(); }
    }

    private UILabel questTimeLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Title/TimeLabel").GetComponent<UILabel>(); }
    }

    private RewardItem questReward
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Reward/RewardItem").GetComponent<RewardItem>(); }
    }

    private UILabel rewardNameLabel
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Reward/Label").GetComponent<UILabel>(); }
    }

    private GameObject questButton
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "QuestButton"); }
    }

    private UIGrid requireGrid
    {
        get { return Assets.Scripts.R2Core.U3DUtils.GetObject(transform, "Require/Grid").GetComponent<UIGrid>(); }
    }

    /// <summary>
    /// Requirement slots found once under the grid; their count is fixed by the prefab.
    /// </summary>
    private List<MercRequireItem> requireItems;
    private int questIndex;

    private INFO_MER_EXPLORE_ING questInfo
    {
        get
        {
            // An out-of-range index yields null, and UpdateItem then leaves the row unchanged.
            if (questIndex < ExploreData.Data.exploreInfo.taskWait.Count && questIndex >= 0)
            {
                return ExploreData.Data.exploreInfo.taskWait[questIndex];
            }
            return null;
        }
    }

    #endregion

    void Awake()
    {
        questButton.AddComponent<UIEventListener>().onClick = OnClickQuestButton;
        requireItems = new List<MercRequireItem>(requireGrid.gameObject.GetComponentsInChildren<MercRequireItem>());
    }

    void OnClickQuestButton(GameObject go)
    {
        // 打开任务派遣窗体
        ExploreData.Data.curExploreMercs.Clear();
        // The window opens with an empty mercenary pick and is filled by its UpdateWindow using
        // this row's index.
        Singleton<UIManager>.Instance.openWindow<ExploreQuestWindow>(c => { c.UpdateWindow(questIndex); });
    }

    public void UpdateItem(int _questIndex)
    {
        questIndex = _questIndex;
        if (questInfo == null)
        {
            return;
        }

        R2CfgMerExplore cfg_quest = R2CfgMerExplore.dataMap.Get(questInfo.taskId);
        R2CfgMerExploreRequire cfg_req = R2CfgMerExploreRequire.dataMap.Get(questInfo.reqId);

        string color_head = string.Empty;
        // A level outside the three listed cases leaves color_head empty, so the name is shown
        // uncoloured.
        switch ((ExploreQuestLV)cfg_quest.lv)
        {
            case ExploreQuestLV.BLUE_LV:
                color_head = ColorUtil.GetColor(R2Color.second_blue);
                break;
            case ExploreQuestLV.PURPLE_LV:
                color_head = ColorUtil.GetColor(R2Color.second_purple);
                break;
            case ExploreQuestLV.ORANGE_LV:
                color_head = ColorUtil.GetColor(R2Color.second_orange);
                break;
        }

        questNameLabel.text = color_head + LanguageRead.TextById(cfg_quest.taskDescLan);
        // The hour is padded to two digits, e.g. 8 becomes "08:00:00".
        questTimeLabel.text = cfg_req.hour.ToString("D2") + ":00:00";

        // Reward entries are "id,count" strings; only the last one is shown here, e.g. "1001,5"
        // gives item 1001 with count 5.
        string item_str = cfg_req.reward[cfg_req.reward.Count - 1];
        int item_id = int.Parse(item_str.Split(',')[0]);
        int item_num = int.Parse(item_str.Split(',')[1]);
        R2CfgItem cfg_item = R2CfgItem.dataMap.Get(item_id);
        if (cfg_item == null)
        {
            // An unknown item ends the update early, so the reward and requirement slots keep
            // their previous content.
            return;
        }
        questReward.UpdateInfo(item_id, item_num, false, true);
        rewardNameLabel.text = LanguageRead.TextById(cfg_item.lanNameID);

        // 更新需求
        for (int i = 0; i < requireItems.Count; ++i)
        {
            // Slots beyond mercNum are hidden; each mercJobs entry is parsed as an int career, and
            // every slot shows the quest's average star and level.
            if (i < cfg_req.mercNum)
            {
                requireItems[i].gameObject.SetActive(true);
                requireItems[i].UpdateItem((ENUM_CAREER)(int.Parse(cfg_req.mercJobs[i])), questInfo.avgStar, questInfo.avgLv);
            }
            else
            {
                requireItems[i].gameObject.SetActive(false);
            }
        }
        // The grid is repositioned after slots change visibility so the visible ones close up.
        requireGrid.Reposition();
    }
}
