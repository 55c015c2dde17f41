/*
 * Shows the upgrade panel for one guild skill or one guild building and sends the upgrade request
 * when the player confirms. Init stores the config id and level and then calls UpdateInfo, which
 * fills the current and next-level items, the cost and the amount owned from the skill-level or
 * building-level config tables. After an upgrade succeeds, UpfradeInfo finds the entry in the same
 * id/1000 group in the guild data lists and redraws the panel. The next level exists exactly when
 * the config table holds the key _id + 1, and the display and button checks both rely on that
 * test.
 */
using UnityEngine;
using System.Collections;
using LanveTo;
using OBRANOR;
using Assets.Scripts.Common;
using Guilds;
using Assets.Scripts.R2Core;
using OBRANOR.Config;
using System.Collections.Generic;

public class GuildFuncUpGradeWindow : WindowBase
{
    private Transform _Root;
    private Transform _FuncIcon;
    private Transform _FuncIconNext;
    private Transform _CostIcon;

    /// <summary>
    /// _id is the config key of the current level, and _id + 1 is looked up as the next level;
    /// _severId is _id / 1000 and is used to find the same entry again after an upgrade.
    /// </summary>
    private short _id;
    private int _lv;
    private int _severId;
    private int _type;//0 技能 1建筑

    /// <summary>
    /// Selects the skill tables and skill list when true, and the building tables and building list
    /// when false.
    /// </summary>
    private bool _bSkill = true;
    private void Awake()
    {
        // _Root is only set here, so Init and UpdateInfo work only after Awake has run.
        _Root = transform;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public override void doDestroy()
    {
        base.doDestroy();
    }


    /// <summary>
    /// bSkill为TRUE：技能 否则建筑
    /// </summary>
    public void Init(short id, int lv, bool bSkill)
    {
        _bSkill = bSkill;
        _id = id;
        _lv = lv;
        // Integer division groups ids by thousands, for example id 2005 gives 2 and id 2006 also
        // gives 2.
        _severId = _id / 1000;

        // These child lookups must happen before UpdateInfo, which writes sprites into them.
        _FuncIcon = _Root.FindChild("GuildFuncItem/FuncIcon");
        _FuncIconNext = _Root.FindChild("GuildFuncItemNext/FuncIcon");
        _CostIcon = _Root.FindChild("CostIcon");

        UpdateInfo();
    }


    //升级成功
    public void UpfradeInfo(bool bSkill)
    {
        // Relies on _severId from Init; if no list entry has a matching id / 1000, nothing is
        // updated and the panel keeps its old values.
        _bSkill = bSkill;
        if (bSkill)
        {
            for (int i = 0; i < Singleton<GameData>.Instance.guildData.skillList.Count; i++)
            {
                INFO_SKILL_ITEM tItem = Singleton<GameData>.Instance.guildData.skillList[i];
                // The first entry in the same thousand group is taken as the upgraded item, and
                // its new id, level and group are stored before the redraw.
                if (tItem.skillId / 1000 == this._severId)
                {
                    this._id = tItem.skillId;
                    this._lv = tItem.skillLv;
                    this._severId = this._id / 1000;
                    this.UpdateInfo();
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Singleton<GameData>.Instance.guildData.buildingList.Count; i++)
            {
                INFO_GUILD_BUILDING_INFO tItem = Singleton<GameData>.Instance.guildData.buildingList[i];
                if (tItem.id / 1000 == this._severId)
                {
                    this._id = tItem.id;
                    this._lv = tItem.lv;
                    this._severId = this._id / 1000;
                    this.UpdateInfo();
                    break;
                }
            }
        }
    }
    

    public void UpdateInfo()
    {
        // Both amounts stay 0 when the next level is missing, so a maxed item shows a cost of 0
        // and the owned amount in green.
        int iNeedGold = 0;
        int iHaveGold = 0;
        //技能升级
        if (_bSkill)
        {
            U3DUtils.ChangeLabelTex(_Root, "TitleName", LanguageRead.TextById("guild1057"));
            if (R2Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.ContainsKey(_id + 1))
            {
                OBRANOR.Config.R2CfgGuildSkillLv tSkillLv = OBRANOR.Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Get(_id);

                U3DUtils.ChangeSprite(_FuncIcon, tSkillLv.iconName);
                U3DUtils.ChangeSprite(_FuncIconNext, tSkillLv.iconName);

                List<string> listCost = tSkillLv.upgradeRes;
                // The first upgradeRes entry is split on commas, and its second value is read as
                // the cost; for "x,500" the list is [x, 500] and the cost is 500.
                if (null != listCost[0])
                {
                    string sCost = listCost[0];
                    ArrayList list = Utils.GetIntListKeys(sCost, ',');
                    if (list.Count > 1)
                    {
                        iNeedGold = (int)list[1];
                    }
                }
            }
            // Skill upgrades compare against the player's iGuideGold, while building upgrades
            // compare against the guild fund below.
            iHaveGold = Singleton<GameData>.Instance.playerData.iGuideGold;
        }//工会建筑升级
        else
        {
            U3DUtils.ChangeLabelTex(_Root, "TitleName", LanguageRead.TextById("guild1018"));
            if (OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.ContainsKey(_id + 1))
            {
                OBRANOR.Config.R2CfgGuildBuildingLv tGuildLv = OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(_id + 1);

                U3DUtils.ChangeSprite(_FuncIcon, tGuildLv.iconName);
                U3DUtils.ChangeSprite(_FuncIconNext, tGuildLv.iconName);

                // For buildings the cost is the fund value of the next-level row.
                iNeedGold = tGuildLv.fund;
            }
            iHaveGold = Singleton<GameData>.Instance.guildData.fund;
        }

        // The current item always shows _id and _lv; the next item is filled only when a next
        // level exists, and it shows _id + 1 and _lv + 1.
        GuildFuncItem tFuncItem = _Root.Find("GuildFuncItem").GetComponent<GuildFuncItem>();
        tFuncItem.UpdateItem(_id, _lv, _bSkill);
        GuildFuncItem tFuncItemNext = _Root.Find("GuildFuncItemNext").GetComponent<GuildFuncItem>();
        if (_bSkill)
        {
            if (OBRANOR.Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.ContainsKey(_id + 1))
            {
                U3DUtils.SetActive(_Root, "GuildFuncItemNext", true);
                U3DUtils.SetActive(_Root, "GuildFuncMax", false);
                tFuncItemNext.UpdateItem((short)(_id + 1), _lv + 1, _bSkill);
            }
            else
            {
                // At max level the next item is hidden and replaced by the max panel with its own
                // text.
                U3DUtils.SetActive(_Root, "GuildFuncItemNext", false);
                U3DUtils.SetActive(_Root, "GuildFuncMax", true);
                U3DUtils.ChangeLabelTex(_Root, "GuildFuncMax/DetailsLab", LanguageRead.TextById("guild1102"));
            }

            U3DUtils.ChangeSprite(_CostIcon, "gold_6");
        }
        else
        {
            if (OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.ContainsKey(_id + 1))
            {
                U3DUtils.SetActive(_Root, "GuildFuncItemNext", true);
                U3DUtils.SetActive(_Root, "GuildFuncMax", false);
                tFuncItemNext.UpdateItem((short)(_id + 1), _lv + 1, _bSkill);
            }
            else
            {
                U3DUtils.SetActive(_Root, "GuildFuncItemNext", false);
                U3DUtils.SetActive(_Root, "GuildFuncMax", true);
                U3DUtils.ChangeLabelTex(_Root, "GuildFuncMax/DetailsLab", LanguageRead.TextById("guild1103"));
            }

            U3DUtils.ChangeSprite(_CostIcon, "gold_10");
        }

        U3DUtils.ChangeLabelTex(_Root, "CostValueLab", Utils.NumConvert(iNeedGold,0));
        U3DUtils.ChangeLabelTex(_Root, "HaveValueLab", Utils.NumConvert(iHaveGold,0));

        // The owned amount turns red only when it is strictly below the cost, so equal amounts
        // show green.
        if (iHaveGold < iNeedGold)
        {
            U3DUtils.ChangeLabelColor(_Root, "HaveValueLab", Color.red);
        }
        else
        {
            U3DUtils.ChangeLabelColor(_Root, "HaveValueLab", Color.green);
        }

        if (_bSkill)
        {
            // The cost label and separator are hidden only when there is no next level; this
            // method never sets them active again.
            if (!OBRANOR.Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.ContainsKey(_id + 1))
            {
                U3DUtils.SetActive(_Root, "CostValueLab", false);
                U3DUtils.SetActive(_Root, "Seperator", false);
            }
        }
        else
        {
            if (!OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.ContainsKey(_id + 1))
            {
                U3DUtils.SetActive(_Root, "CostValueLab", false);
                U3DUtils.SetActive(_Root, "Seperator", false);
            }
        }
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "UpGradeBtn":
                GuildData data = Singleton<GameData>.Instance.guildData;
                //技能升级
                if (_bSkill)
                {
                    // A skill's next level is capped by the level of one guild building, found
                    // below in the building list.
                    int iNeedguildlv = 0;
                    for (int i = 0; i < Singleton<GameData>.Instance.guildData.buildingList.Count; i++)
                    {
                        INFO_GUILD_BUILDING_INFO tInfo = Singleton<GameData>.Instance.guildData.buildingList[i];
                        // Matches the first building whose id is from 2000 to 3999, since id /
                        // 2000 equals 1 only in that range, and uses its id as the building-level
                        // config key.
                        if (tInfo.id / 2000 == 1)
                        {
                            iNeedguildlv = tInfo.id;
                            break;
                        }
                    }
                    //工会等级
                    OBRANOR.Config.R2CfgGuildBuildingLv tGuildLv = OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(iNeedguildlv);

                    if (OBRANOR.Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.ContainsKey(_id + 1))
                    {
                        OBRANOR.Config.R2CfgGuildSkillLv tSkillNextLv = OBRANOR.Config.R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Get(_id + 1);
                        // Sends the request when the next skill level does not exceed that
                        // building's level; otherwise a tip shows the building name and the needed
                        // level.
                        if (tSkillNextLv.lv <= tGuildLv.lv)
                        {
                            Singleton<GuildLogic>.Instance.SendUpgradeSkill(_id);
                        }
                        else
                        {
                            string sBuildName = LanguageRead.TextById(tGuildLv.nameId);
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("guild1099", sBuildName, tSkillNextLv.lv));
                        }
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("guild1102"));
                    }

                }
                //工会建筑升级
                else
                {
                    if (OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.ContainsKey(_id + 1))
                    {
                        OBRANOR.Config.R2CfgGuildBuildingLv tGuildLv = OBRANOR.Config.R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(_id + 1);


                        // A building can be upgraded only when the guild level is at least the glv
                        // of the next-level row; otherwise a tip shows the level required.
                        if (data.glv >= tGuildLv.glv)
                        {
                            Singleton<GuildLogic>.Instance.SendGuildBuildingUpgrade(_id);
                        }
                        else
                        {
                            TipsManager.Instance.ShowTips(LanguageRead.TextById("guild1098", tGuildLv.glv));
                        }
                    }
                    else
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("guild1103"));
                    }

                }
                break;
        }
    }

 
}
