/*
 * Shows the player's hell progress: the current floor, the next floor with extra rewards,
 * remaining challenges, losses with their stamina penalty, and the current boss with its skills
 * and reward lists. Opening the window registers two events and five button handlers and then
 * builds everything in UpdateWindow; doDestroy removes both sets of registrations. Later
 * HellInfoUpdate and HellFightResultUpdate events only refresh the text through UpdateInfo, so the
 * boss, skill and reward rows stay as first built. Skill rows are stored in bossSkillItemList in
 * the same order as shownBossSkillList, which is how a clicked row finds its skill.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

public class HellWindow : WindowBase
{
    public UIButton hellshopButton;
    public UIButton hellfightButton;
    public UIButton hellboxButton;
    public UIButton backButton;
    public UIButton addButton;

    public UILabel hellLevelLabel;

    public UISprite hellBossSprite;

    public UILabel hellBossLevelLabel;

    public UILabel hellBossNameLabel;

    public UILabel hellStatLabel;

    public UILabel challengeCountLabel;

    public UILabel awardExtLabel;

    public GameObject skillItemPrefab;

    public UIGrid gridSkill;

    public GameObject rewardItemPrefab;

    public UIGrid gridReward;

    public UIGrid gridRewardExt;

    /// <summary>
    /// Filled in step with shownBossSkillList. Both lists must keep the same length and order for
    /// OnHellBossSkillItemClick to work.
    /// </summary>
    public List<HellBossSkillItem> bossSkillItemList = new List<HellBossSkillItem>();

    public List<RewardItem> rewardItemList = new List<RewardItem>();

    public List<RewardItem> extraRewardItemList = new List<RewardItem>();

    /// <summary>
    /// Holds only the skills that were given rows; skills with skillType 0 are left out.
    /// </summary>
    private List<INFO_SKILL_ITEM> shownBossSkillList = new List<INFO_SKILL_ITEM>();

    public override void OnStart()
    {
        base.OnStart();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.HellWindow);
    }

    public override void OnWindowOpened()
    {
        base.OnWindowOpened();
        // The events and button handlers are added each time the window opens and removed only in
        // doDestroy.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.HellInfoUpdate, HellInfoUpdateHandler);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.HellFightResultUpdate, HellFightResultUpdateHandler);

        EventDelegate.Add(hellshopButton.onClick, OnHellShopButtonClick);
        EventDelegate.Add(hellfightButton.onClick, OnHellFightButtonClick);
        EventDelegate.Add(hellboxButton.onClick, OnHellBoxButtonClick);
        EventDelegate.Add(backButton.onClick, OnBackButtonClick);
        EventDelegate.Add(addButton.onClick, OnAddButtonClick);

        UpdateWindow();
    }

    public override void doDestroy()
    {
        base.doDestroy();

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.HellInfoUpdate, HellInfoUpdateHandler);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.HellFightResultUpdate, HellFightResultUpdateHandler);

        EventDelegate.Remove(hellshopButton.onClick, OnHellShopButtonClick);
        EventDelegate.Remove(hellfightButton.onClick, OnHellFightButtonClick);
        EventDelegate.Remove(hellboxButton.onClick, OnHellBoxButtonClick);
        EventDelegate.Remove(backButton.onClick, OnBackButtonClick);
        EventDelegate.Remove(addButton.onClick, OnAddButtonClick);
    }

    private void HellInfoUpdateHandler(object[] par)
    {
        UpdateInfo();
    }

    private void HellFightResultUpdateHandler(object[] par)
    {
        UpdateInfo();
    }

    private void OnAddButtonClick()
    {
        Singleton<HellLogic>.Instance.RequestHellBuy();
    }

    private void OnBackButtonClick()
    {        
        AudioManager.Instance.PlayAudio(1);
        // Back plays sound 1, then opens MainTownWindow followed by PVEEntrance.
        Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
        Singleton<UIManager>.Instance.openWindow<PVEEntrance>();
    }

    void OnHellFightButtonClick()
    {
        // MainTownWindow is opened only when RequestHellFight returns true.
        if (Singleton<HellLogic>.Instance.RequestHellFight())
        {
            Singleton<UIManager>.Instance.openWindow<MainTownWindow>();
        }
    }

    void OnHellShopButtonClick()
    {
        Singleton<UIManager>.Instance.openWindow<HellShopWindow>();
    }

    void OnHellBoxButtonClick()
    {
        Singleton<UIManager>.Instance.openWindow<HellBoxPreviewWindow>();
    }

    /// <summary>
    /// Repeats the text part of UpdateWindow and leaves the boss, skill and reward rows untouched.
    /// </summary>
    void UpdateInfo()
    {
        W2C_HELL_INFO hellInfo = Singleton<GameData>.Instance.hellData.curHellInfo;

        // floor is floorId + 1 and is the number shown, except when hellData reports the max
        // floor; then floorId is shown as it is.
        int floor = hellInfo.floorId + 1;

        if (Singleton<GameData>.Instance.hellData.isInHellMaxFloor)
        {
            hellLevelLabel.text = LanguageRead.TextById("hell1002", hellInfo.floorId.ToString());
        }
        else
        {
            hellLevelLabel.text = LanguageRead.TextById("hell1002", floor.ToString());
        }

        // This gives the next multiple of ten at or above floor. Floor 23 gives (2 + 1) * 10 = 30,
        // and floor 30 stays 30 instead of becoming 40.
        int nextAwardLevel = (floor / 10 + 1) * 10;
        if (floor % 10 == 0)
        {
            nextAwardLevel = floor;
        }
        awardExtLabel.text = LanguageRead.TextById("hell1006", nextAwardLevel);

        challengeCountLabel.text = LanguageRead.TextById("hell1007", hellInfo.leftCnt.ToString());

        // The penalty is three per loss, capped at 10. Two losses give 6, and four losses give 12,
        // which is capped to 10.
        int punishStamina = hellInfo.lostCnt * 3 < 10 ? hellInfo.lostCnt * 3 : 10;
        hellStatLabel.text = LanguageRead.TextById("hell1004", hellInfo.lostCnt.ToString(), punishStamina.ToString());
    }

    private void UpdateWindow()
    {
        W2C_HELL_INFO hellInfo = Singleton<GameData>.Instance.hellData.curHellInfo;

        int floor = hellInfo.floorId + 1;

        if (Singleton<GameData>.Instance.hellData.isInHellMaxFloor)
        {
            hellLevelLabel.text = LanguageRead.TextById("hell1002", hellInfo.floorId.ToString());
        }
        else
        {
            hellLevelLabel.text = LanguageRead.TextById("hell1002", floor.ToString());
        }

        int nextAwardLevel = (floor / 10 + 1)*10;
        if (floor%10 == 0)
        {
            nextAwardLevel = floor;
        }
        awardExtLabel.text = LanguageRead.TextById("hell1006", nextAwardLevel);

        challengeCountLabel.text = LanguageRead.TextById("hell1007", hellInfo.leftCnt.ToString());

        int punishStamina = hellInfo.lostCnt*3 < 10 ? hellInfo.lostCnt*3 : 10;
        hellStatLabel.text = LanguageRead.TextById("hell1004", hellInfo.lostCnt.ToString(), punishStamina.ToString());

        // If the boss config is missing, the boss labels and sprite keep their previous values.
        // The model config, however, is used without a check.
        R2CfgMonster bossConfig = R2CfgMonster.dataMap.Get( Singleton<GameData>.Instance.hellData.curHellConfig.bossId );

        if ( bossConfig != null )
        {
            hellBossLevelLabel.text = LanguageRead.TextById("Basic_302") + bossConfig.lv.ToString();
            hellBossNameLabel.text = LanguageRead.TextById(bossConfig.lanNameID);

            R2CfgModel modelcfg = R2CfgModel.dataMap.Get(bossConfig.modelID);
            string modelString = modelcfg.avatar;

            hellBossSprite.spriteName = modelString;
        }


        // For each skill whose config has a non-zero skillType, this makes a row, wires its button
        // click, and appends the row and the skill to the two lists at the same position.
        foreach (INFO_SKILL_ITEM skillInfo in Singleton<GameData>.Instance.hellData.curHellBossSkills)
        {
            R2CfgSkill config = R2CfgSkill.dataMap.Get((int)skillInfo.skillId);
            if (config.skillType == 0) continue;

            GameObject o = UnityEngine.Object.Instantiate<GameObject>(skillItemPrefab);
            o.transform.SetParent( gridSkill.transform );
            o.SetActive(true);
            o.transform.localScale = Vector3.one;
            HellBossSkillItem item = o.GetComponent<HellBossSkillItem>();
            item.UpdateItem(skillInfo);
            UIEventListener.Get(item.skillButton.gameObject).onClick = OnHellBossSkillItemClick;
            bossSkillItemList.Add(item);
            shownBossSkillList.Add(skillInfo);
        }
        // Reposition runs once, after all skill rows are added.
        gridSkill.Reposition();

        // Normal rewards and extra rewards go into separate grids through the same row builder.
        List<HellAward> hellAwardList = Singleton<GameData>.Instance.hellData.GetHellAwardList();
        for (int i = 0; i < hellAwardList.Count; ++i)
        {
            AddRewardItem(hellAwardList[i], gridReward.transform);
        }

        List<HellAward> hellAwardExtList = Singleton<GameData>.Instance.hellData.GetHellAwardExtList();
        for (int i = 0; i < hellAwardExtList.Count; ++i)
        {
            AddRewardItem( hellAwardExtList[i], gridRewardExt.transform );
        }
    }

    /// <summary>
    /// The clone is parented before it is activated and before its scale is reset to one.
    /// </summary>
    private void AddRewardItem( HellAward info, Transform parent )
    {
        GameObject o = UnityEngine.Object.Instantiate<GameObject>(rewardItemPrefab);
        o.transform.SetParent(parent);
        o.SetActive(true);
        o.transform.localScale = Vector3.one;
        RewardItem item = o.GetComponent<RewardItem>();
        item.UpdateInfo( info.itemId, info.itemNum, false, true, false );
    }

    private void OnHellBossSkillItemClick(GameObject go)
    {
        // The row position is used to index the list of skills that were given rows.
        int index = bossSkillItemList.FindIndex( e => e.gameObject == go );
        // FindIndex returns -1 when go is not one of the skill rows, and then nothing opens.
        if ( index != -1 )
        {
            INFO_SKILL_ITEM _skill = shownBossSkillList[index];
            if ( _skill != null )
            {
                SkillInfo_detail skill = new SkillInfo_detail();
                skill.skillID = _skill.skillId;
                skill.level = _skill.skillLv;
                skill.skillBase = R2CfgSkill.dataMap.Get((int)_skill.skillId);

                // The detail dialog gets the skill id, level and config, and the parent object of
                // its OpenLv is hidden.
                Singleton<UIManager>.Instance.openDialogWindow<SkillDetailWindow>( c =>
                {
                    c.Show( skill );
                    c.OpenLv.transform.parent.gameObject.SetActive( false );
                } );
            }
        }
    }
}
