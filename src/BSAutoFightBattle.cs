/*
 * Runs one automatic battle as a chain of skill actions. Entering sets every team actor idle and
 * builds the first action. Each tick drives the current action; when it reports complete, the tick
 * exits it and builds the next one. Attackers are taken in slot order 1 to 6, skipping empty or
 * dead slots, and each attacker aims at a living actor in slots of the other parity. When no
 * living attacker or target is found, no action is stored, so bComplete turns true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using OBRANOR.Config;

public class BSAutoFightBattle : IBattleState
{
    public BSAutoFightBattle(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    private SceneMgr    m_sceneMgr;
    /// <summary>
    /// Next slot (1 to 6) to try as attacker. It moves past every slot examined and wraps from 6
    /// back to 1.
    /// </summary>
    private int m_attackerIndex = 0;
    /// <summary>
    /// Skill action now playing. Null means the battle is over, which is what bComplete reports.
    /// </summary>
    private IBattleState m_stateSkillAct;

    /*战斗状态机
    */
    public void StateEnter()
    {
        m_sceneMgr.SceneAnimation.enabled = false;
        foreach (XActor actor in m_sceneMgr.TeamList.Values)
        {
            actor.SetAction("idle",true,false);
        }

        // Each entry restarts the attacker rotation from slot 1.
        m_attackerIndex = 1;
        CreateNewSkillAct();
    }

    private bool CreateNewSkillAct()
    {
        if (m_sceneMgr.TeamList.Count <= 0 || m_sceneMgr.EnermyList.Count <= 0)
        {
            return false;
        }
        
        //行动者
        XActor caster = null;
        int tryCount = 0;
        // Tries at most six slots, one full lap. For example, with the index at 5, slot 5 dead and
        // slot 6 empty, a live actor in slot 1 is taken and the index is left at 2.
        while (tryCount++ < 6)
        {
            caster = m_sceneMgr.GetActorByPos(m_attackerIndex);
            m_attackerIndex = m_attackerIndex == 6 ? 1 : m_attackerIndex + 1;

            if (caster != null && caster.Hp > 0)
            {
                break;
            }
        }

        if (caster == null || caster.Hp<=0)
        {
            return false;
        }

        //预定攻击目标
        XActor target = null;
        int targetIndex;
        int damage;
        // The index has already moved past the caster, so an odd index means the caster stood in
        // an even slot (slot 6 wraps to index 1). Even-slot casters hit odd slots for a fixed 1
        // damage; odd-slot casters hit even slots with damage from GetDamage.
        if ((m_attackerIndex & 0x01) == 0x01)
        {
            // Range's int upper bound is exclusive, so 0..2 becomes slot 1, 3 or 5.
            targetIndex = (Random.Range(0, 3) << 1) + 1;
            damage = 1;
        }
        else
        {
            // 1..3 doubled gives slot 2, 4 or 6.
            targetIndex = Random.Range(1, 4) << 1;
            damage  = m_sceneMgr.GetDamage(caster);
        }


        tryCount = 0;
        while (tryCount++ < 6)
        {
            target = m_sceneMgr.GetActorByPos(targetIndex);
            // Steps within the same parity, wrapping 5 to 1 and 6 to 2. From slot 3 the order is
            // 3, 5, 1, 3, and so on, so six tries visit each slot twice.
            targetIndex = targetIndex >= 5 ? targetIndex - 4 : targetIndex + 2;
            if (target != null && target.Hp > 0)
            {
                break;
            }
        }
        if (target == null || target.Hp <= 0)
        {
            return false;
        }

        //决定使用哪个技能
        List<int> skills = new List<int>();
        switch(caster.actorType)
        {
            case ActorType.Monster:
                {
                    R2CfgMonster monster = (R2CfgMonster)caster.datasource;
                    if(monster.skills != null)
                        skills.AddRange(monster.skills);
                }
                break;
            case ActorType.Mercenary:
                {
                    R2CfgMercenary pet = (R2CfgMercenary)(caster.datasource);
                    foreach (string skillsstr in pet.skills)
                    {
                        // Each mercenary entry is a comma-separated string, and only its first
                        // field is used as the skill id.
                        int skillid = int.Parse(skillsstr.Split(',')[0]);
                        skills.Add(skillid);
                    }
                }
                break;
            case ActorType.Player:
                {
                    R2CfgHero hero = (R2CfgHero)caster.datasource;
                    if (hero.skillList != null)
                        skills.AddRange(hero.skillList);
                }
                break;
        }

        // Half the time, or whenever the caster has no skills, skill id 0 is passed instead of a
        // random entry from the list.
        int skillacttype = Random.Range(0,2);
        if (skillacttype == 0 || skills.Count == 0)
        {
            m_stateSkillAct = new BattleStateAutoSkillAct(caster,target,damage,0);
        }
        else
        {
            m_stateSkillAct = new BattleStateAutoSkillAct(caster, target, damage, skills[Random.Range(0, skills.Count)]);
        }
        m_stateSkillAct.StateEnter();

        return true;
    }

    public void StateExit()
    {
        if (m_stateSkillAct != null)
        {
            m_stateSkillAct.StateExit();
            m_stateSkillAct = null;
        }


        // Leaving battle resumes scene animation, drops the enemies, and refills every team actor
        // to full HP before setting it running.
        m_sceneMgr.SceneAnimation.enabled = true;
        m_sceneMgr.ClearEnermys();

        foreach (XActor actor in m_sceneMgr.TeamList.Values)
        {
            actor.Hp = actor.MaxHp;
            actor.SetAction("run", true, false);
        }
    }

    /// <summary>
    /// If building the next action fails, m_stateSkillAct stays null, so bComplete becomes true on
    /// this same tick.
    /// </summary>
    public void StateExcute()
    {
        if (m_stateSkillAct != null)
        {
            if (m_stateSkillAct.bComplete)
            {
                m_stateSkillAct.StateExit();
                m_stateSkillAct = null;

                CreateNewSkillAct();
            }
            else
            {
                m_stateSkillAct.StateExcute();
            }
        }
    }

    public bool bComplete
    {
        get
        {
            return m_stateSkillAct == null;
        }
    }

    /// <summary>
    /// 状态细分类型
    /// </summary>
    public BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.AutoFight; }
    }
}
