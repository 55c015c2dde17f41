/*
 * Tracks the player's learned skills and four parallel sets of four skill slots (boss, PVP attack,
 * PVP defence, tame fight), and keeps their function tips in sync. The constructor builds the
 * slots and subscribes to map and level changes, and both events recompute which slots are open
 * from SkillFuncOpenID. Init runs once: it loads the career's skills from config into
 * skillInfoDic, refreshes the slots, then asks SkillLogic for skill info. Slot contents arrive
 * through UpdateSkillGrid(type, idList), which resolves ids against skillInfoDic, so skills must
 * be loaded before slots are filled.
 */
using OBRANOR.Util;
using System;
using System.Collections.Generic;
using OBRANOR.Config;

public class SkillData
{
    /// <summary>
    /// Guards Init so the hero skills are loaded and appended only once; a second load would
    /// duplicate entries in skillInfoDic.
    /// </summary>
    private bool HasInit;
    public int skillSpecLv
    {
        get;
        set;
    }

    /// <summary>
    /// Unlock ids for slots 0 to 3, shared by all four slot sets; entry i decides whether slot i is
    /// open in every set.
    /// </summary>
    public int[] SkillFuncOpenID = new int[] { 5011, 5012, 5013, 5014 };
    public string[] TabDesIdList = new string[] { "Basic_251", "Basic_252", "Basic_253", "Basic_254" }; 

    /// <summary>
    /// Learned skills, sorted by openLv ascending after loading and searched linearly by GetSkill.
    /// </summary>
    public List<SkillInfo_detail> skillInfoDic = new List<SkillInfo_detail>();
    public SkillGrid[] BossSkillGridList = new SkillGrid[4];
    public SkillGrid[] PVPDefSkillGridList = new SkillGrid[4];
    public SkillGrid[] PVPAttSkillGridList = new SkillGrid[4];
    public SkillGrid[] TameFightSkillGridList = new SkillGrid[4];



    public SkillData()
    {
        InitGrid();
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.OnLvChange, OnLvChange);
    }

    private void OnLvChange(params object[] par)
    {
        UpdateSkillGrid();
    }

    private void OnMapChange(params object[] par)
    {
        UpdateSkillGrid();
    }

    public void Init()
    {

        LoggerHelper.Debug("Skill Init", false);
        if (!HasInit)
        {
            InitHeroSkill();
            UpdateSkillGrid();
            HasInit = true;
        }
    }

    private void InitGrid()
    {
        for (int i = 0; i < 4; i++)
        {
            BossSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            PVPDefSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            PVPAttSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            TameFightSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
        }
    }

    /// <summary>
    /// Every set uses the same unlock check per index, so slot i is open in all four sets or in
    /// none; the tip check runs afterward so it sees the new open flags.
    /// </summary>
    public void UpdateSkillGrid()
    {
        for (int i = 0; i < 4; i++)
        {
            BossSkillGridList[i].isopen = GameLogic.CheckFuncEnable(SkillFuncOpenID[i], true);
            PVPDefSkillGridList[i].isopen = GameLogic.CheckFuncEnable(SkillFuncOpenID[i], true);
            PVPAttSkillGridList[i].isopen = GameLogic.CheckFuncEnable(SkillFuncOpenID[i], true);
            TameFightSkillGridList[i].isopen = GameLogic.CheckFuncEnable(SkillFuncOpenID[i], true);
        }

        CheckAllSkillGridTipsFunc();

    }
 
    private void CheckAllSkillGridTipsFunc()
    {
        CheckSkillGrid(BossSkillGridList, funcEnum.Skill_Boss);
        CheckSkillGrid(PVPAttSkillGridList, funcEnum.Skill_PVP_A);
        CheckSkillGrid(PVPDefSkillGridList, funcEnum.Skill_PVP_D);
        CheckSkillGrid(TameFightSkillGridList, funcEnum.Skill_GVG);
    }

    /// <summary>
    /// Raises the tip as soon as one slot is open but empty and stops there; it clears the tip only
    /// when no such slot exists. Example: open flags true,true,false,false with slot 1 empty turns
    /// the tip on; both open slots filled turns it off.
    /// </summary>
    private void CheckSkillGrid(SkillGrid[] grid, funcEnum funenum)
    {
        for (int j = 0; j < 4; j++)
        {
            if (grid[j].isopen == true && grid[j].skillDeatil == null)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funenum, true);
                return;
            }
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funenum, false);
    }

    /// <summary>
    /// Slots take ids in order; ids past the fourth are ignored and slots past the list end are
    /// emptied. An id missing from skillInfoDic leaves its slot null. Example: ids {101, 205} fill
    /// slots 0 and 1 and clear 2 and 3.
    /// </summary>
    public void UpdateSkillGrid(SkillGridType type, List<short> idList)
    {
        SkillGrid[] grids = GetSkillGridList(type);
        int count = idList.Count;
        for (int i = 0; i < 4; i++)
        {
            if (i < count)
            {
                SkillInfo_detail detail = GetSkill(idList[i]);
                grids[i].skillDeatil = detail;
            }
            else
            {
                grids[i].skillDeatil = null;
            }
        }
        CheckSkillGrid(grids, GetFuncEnum(type));
    }

    /// <summary>
    /// Swaps the skill at gridIndex with the one just above it at gridIndex - 1. Index 0 has no
    /// slot above and 4 or more lies past the array, so both are ignored, as is a closed slot.
    /// Example: gridIndex 2 on A,B,C,D gives A,C,B,D.
    /// </summary>
    public void SkillUp(SkillGridType type, int gridIndex)
    {
        if (gridIndex == 0 || gridIndex >= 4)
        {
            return;
        }
        SkillGrid[] grids = GetSkillGridList(type);
        if (grids[gridIndex].isopen == false)
        {
            return;
        }
        SkillInfo_detail temp = grids[gridIndex].skillDeatil;
        grids[gridIndex].skillDeatil = grids[gridIndex-1].skillDeatil;
        grids[gridIndex-1].skillDeatil = temp;
    }

    public SkillGrid[] GetSkillGridList(SkillGridType type)
    {
        // Any type other than the three cases below falls back to the boss slots; GetFuncEnum uses
        // the same mapping.
        SkillGrid[] skillGrids = BossSkillGridList;
        switch (type)
        {
            case SkillGridType.PVP_Att:
                skillGrids = PVPAttSkillGridList;
                break;
            case SkillGridType.PVP_Def:
                skillGrids = PVPDefSkillGridList;
                break;
            case SkillGridType.TameFight:
                skillGrids = TameFightSkillGridList;
                break;
        }
        return skillGrids;
    }

    public funcEnum GetFuncEnum(SkillGridType type)
    {
        funcEnum funcEnum = funcEnum.Skill_Boss;
        switch (type)
        {
            case SkillGridType.PVP_Att:
                funcEnum = funcEnum.Skill_PVP_A;
                break;
            case SkillGridType.PVP_Def:
                funcEnum = funcEnum.Skill_PVP_D;
                break;
            case SkillGridType.TameFight:
                funcEnum = funcEnum.Skill_GVG;
                break;
        }
        return funcEnum;
    }

    public List<SkillInfo_detail> GetSkillFromGridList(SkillGridType type)
    {
        List<SkillInfo_detail> detail = new List<SkillInfo_detail>();
        foreach (var item in GetSkillGridList(type))
        {
            if (item.skillDeatil != null)
            {
                detail.Add(item.skillDeatil);
            }
        }
        return detail;
    }

    private void InitHeroSkill()
    {
        R2CfgHero R2CfgHero;
        // Looks up the hero config by the player's career; if there is none, no skills are added
        // but the sort and the SkillLogic request still run.
        if (R2ConfigBase<int, R2CfgHero>.dataMap.TryGetValue((int)Singleton<GameData>.Instance.playerData.iCareer, out R2CfgHero))
        {
            for (int i = 0, max = R2CfgHero.skillList.Count; i < max; i++)
            {
                R2CfgSkill R2CfgSkill;
                int skillId = R2CfgHero.skillList[i];
                if (R2ConfigBase<int, R2CfgSkill>.dataMap.TryGetValue(skillId, out R2CfgSkill))
                {
                    SkillInfo_detail skilldetail = new SkillInfo_detail();
                    skilldetail.skillBase = R2CfgSkill;
                    skilldetail.skillID   = skillId;
                    skilldetail.level     = 1;
                    Singleton<GameData>.Instance.skillData.skillInfoDic.Add(skilldetail);
                }
                else
                {
                    LoggerHelper.Debug("找不到ID=" + skillId + "的技能", false);
                }
            }
           
        }
        // Ascending by openLv: openLv 5 sorts before 10 because 5 - 10 is negative.
        skillInfoDic.Sort((SkillInfo_detail x, SkillInfo_detail y) => { return x.skillBase.openLv - y.skillBase.openLv; });
        Singleton<SkillLogic>.Instance.RequestSkillInfo();
    }

    public SkillInfo_detail GetSkill(short SkillID)
    {
        SkillInfo_detail skill = null;
        for (int i = 0, max = skillInfoDic.Count; i < max; i++)
        {
            if (skillInfoDic[i].skillID == SkillID)
            {
                skill = skillInfoDic[i];
                break;
            }
        }
        return skill;
    }

    /// <summary>
    /// Counts unlock entries that exist in config. When regenerateLv is 0 an entry counts only if
    /// its roleLv is at most the player's level; otherwise every configured entry counts. Example:
    /// roleLv 10,20,30,40 at level 25 gives 2.
    /// </summary>
    public int GetOpenedSkillGridCount()
    {
        int acount = 0;
        for (int i = 0; i<SkillFuncOpenID.Length; i++)
        {
            R2CfgFuncEnable detail = R2ConfigBase<Int32, R2CfgFuncEnable>.dataMap.Get(SkillFuncOpenID[i]);
            if (detail != null)
            {
                if (PlayerData.Data.accInfo.regenerateLv == 0)
                {
                    if (detail.roleLv <= PlayerData.Data.iLv)
                    {
                        acount++;
                    }
                }
                else
                {
                    acount++;
                }
            }

        }
        return acount;
    }
}

public class SkillInfo_detail
{
    public int skillID;
    public R2CfgSkill skillBase;
    public int level;
}

public class SkillGrid
{
    public int index;
    public bool isopen;
    public SkillInfo_detail skillDeatil;
}
