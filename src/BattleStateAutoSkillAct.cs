/*
 * Plays a single attack outside the server-driven round flow. The attacker's animation starts on
 * entry, and the Spine "hit_start" event plays the hurt actor's hit animation, subtracts the
 * damage and shows a hurt effect. Completion is time based: the state ends 1.5 seconds after entry
 * if no hit arrives, or 0.5 seconds after the hit. On exit a hurter at 0 HP or less dies with
 * rewards.
 */
using UnityEngine;

public class BattleStateAutoSkillAct : IBattleState
{
    private XActor m_attacker;
    private XActor m_hurter;
    private int m_damage;
    private float m_timer;
    private float m_waitTime = 2.0f;
    private int m_skillid;

    public BattleStateAutoSkillAct(XActor attacker,XActor hurter, int damage,int skillid=0)
    {
        m_attacker = attacker;
        m_hurter = hurter;
        m_damage = damage;
        m_skillid = skillid;
    }

    public void StateEnter()
    {
        m_attacker.Animation.state.Event -= Event;
        m_attacker.Animation.state.Event += Event;

        // Skill id 0 plays "attack"; a non-zero id plays "skill" only for heroes, and others still
        // use "attack".
        if (m_skillid == 0)
        {
            m_attacker.SetAction("attack", false, false);
        }
        else
        {
            if (m_attacker.actorType == ActorType.HERO)
            {
                m_attacker.SetAction("skill", false, false);
            }
            else
            {
                m_attacker.SetAction("attack", false, false);
            }
        }
        m_timer = 0;
        // Overrides the field's initial 2 seconds; this is the wait allowed for hit_start.
        m_waitTime = 1.5f;
    }

    void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "hit_start")
        {
            m_hurter.SetAction("hit", false, false);
            m_hurter.Hp -= m_damage;
            if (m_skillid == 0)
            {
                m_hurter.EffectContainer.PlayEffect(1010);
            }
            else
            {
                // Reads the level-1 row of the skill, keyed skillid times 100 plus 1; for example,
                // skill 5 reads 501.
                var skilllevelcfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get(m_skillid*100+1);
                if (skilllevelcfg.hurtEffect1==null)
                {
                    m_hurter.EffectContainer.PlayEffect(1010);
                }
                else
                {
                    // Only the first listed effect is played.
                    m_hurter.EffectContainer.PlayEffect(skilllevelcfg.hurtEffect1[0]);
                }
            }

            // Restarting the clock on the hit gives the hit animation 0.5 seconds before
            // completion.
            m_timer = 0;
            m_waitTime = 0.5f;
        }
    }

    public void StateExit()
    {
        m_attacker.Animation.state.Event -= Event; 
        if (m_hurter.Hp <= 0)
        {
            m_hurter.DieWithReward();
        }
    }

    public void StateExcute()
    {
        // Scaled by BattleSpeed, so at a speed of 2 the 1.5-second wait ends after 0.75 real
        // seconds.
        m_timer += Time.deltaTime * BattleLogic.BattleSpeed;
    }

    public bool bComplete
    {
        // The comparison is strictly greater, so completion comes on the first frame past the
        // wait.
        get { return m_timer > m_waitTime; }
    }

    public BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.None; }
    }
}
