/*
 * Runs one skill as a serial chain of BSFightSkillNode states, one per node index, and deducts the
 * skill's MP cost from the caster when the chain is entered, before any node plays.
 */
using OBRANOR;
using LanveTo;
using UnityEngine;

public sealed class BSFightSkill : BattleStateSerialContainer
{
    private XActor m_actor;
    private int m_useMp;

    public BSFightSkill(LanveTo.INFO_SKILL info_skill, XActor actor)
    {
        m_actor = actor;
        m_useMp = info_skill.usemp;

        int iLen = info_skill.nodes.Count;
        for (int i = 0; i < iLen; i++)
        {
            StateList.Add(new BSFightSkillNode(info_skill, i, m_actor));
        }
    }

    public override void StateEnter()
    {
        m_actor.Mp -= m_useMp;
        base.StateEnter();
    }
}
