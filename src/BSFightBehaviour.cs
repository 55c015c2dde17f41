/*
 * Plays one actor's turn within a round. It queues an optional pre-action target state, then one
 * BSFightSkill per usable skill, and the serial container base runs them in order. The acting
 * actor is resolved from the action's position when the behaviour is built. On entry a dead actor
 * skips everything, a living one ticks its buffs, and an actor with no skills gets a round message
 * saying why its turn was skipped.
 */
using OBRANOR;
using LanveTo;
using UnityEngine;

public sealed class BSFightBehaviour : BattleStateSerialContainer
{
    private XActor m_actor;
    private int m_jumpReason;

    public BSFightBehaviour(LanveTo.INFO_ACTION info_action)
    {
        // 1. 获取上场的actor信息，可以方便添加对应信息。
        m_actor = BattleLogic.Instance.SceneMgr.GetActorByPos(info_action.pos);

        // 3. 添加施法前的论断信息。
        if (info_action.preCalc.effects.Count > 0)
        {
            // Null target info makes BSFightTarget start from an empty TargetInfo, so these
            // pre-cast effects carry no attacker or skill data.
            StateList.Add(new BSFightTarget(info_action.preCalc, null));
        }

        // 4. 添加技能信息，加载怪物或者英雄技能。
        int iSkillLen = info_action.skills.Count;
        if (iSkillLen > 0)
        {
            for (int i = 0; i < iSkillLen; ++i)
            {
                // Skills with a negative id are left out; id 0 is kept and later mapped to a
                // default attack in BSFightSkillNode.
                if (info_action.skills[i].skillId >= 0)
                {
                    StateList.Add(new BSFightSkill(info_action.skills[i], m_actor));
                }
            }
        }
        else
        {
            // Recorded only when the action carries no skills; otherwise the reason keeps its
            // default value.
            m_jumpReason = info_action.sReason;
        }
    }

    public override void StateEnter()
    {
        if (m_actor.Hp <= 0)
        {
            // Puts the container's counter at the child count, one past the last child, and
            // returns before buffs tick, messages are posted or base.StateEnter runs.
            m_currentState = StateList.Count;
            return;
        }

        if (m_actor.Hp > 0)
        {
            m_actor.TickAllBuff();
        }

        switch (m_jumpReason)
        {
            case (int)CommEnum.SKIP_RESON.SKIP_RESON_DEAD:
                BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1002", BSFightRound.CurrentRound, m_actor.ColorName));
                break;
            case (int)CommEnum.SKIP_RESON.SKIP_RESON_STUN:
                BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1004", BSFightRound.CurrentRound, m_actor.ColorName));
                break;
            case (int)CommEnum.SKIP_RESON.SKIP_RESON_TURN:
                BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1003", BSFightRound.CurrentRound, m_actor.ColorName));

                break;
        }

        base.StateEnter();
    }

    public override void StateExit()
    {
        base.StateExit();
    }
}
