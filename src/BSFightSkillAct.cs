/*
 * Plays one hit group of a skill node. The attacker's animation starts on entry, and the
 * concurrent BSFightTarget children, one per hit target, start only once the hurt effects are
 * triggered. The trigger is the Spine "hit_start" animation event or a 2-second timeout when the
 * skill has an action, and it happens at once when there is none. HurtEffects runs once per
 * instance, guarded by m_hitStart, and StateExcute holds back the children until it has. With no
 * targets, a single 0.5-second wait is the only child.
 */
using OBRANOR;
using LanveTo;
using Spine;
using System.Collections.Generic;
using UnityEngine;

public sealed class BSFightSkillAct : BattleStateConcurrentContainer
{
    private bool m_hitStart;
    private BattleStateWaitForTime m_timer;

    private  TargetInfo m_targetInfo;

    public BSFightSkillAct(TargetInfo info, List<INFO_TARGET_HIT> targets)
    {
        // Cloned so the "skill" override below changes only this act, not the TargetInfo shared by
        // the node's other acts; the HurtEffect list is still the same list object.
        m_targetInfo = info.Clone();

        if (targets.Count > 0)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                // Targets get the original info, not the clone, so they do not see the "skill"
                // override.
                StateList.Add(new BSFightTarget(targets[i], info));
            }
            // Only the first target's effects decide the action: a heal or buff effect there
            // switches the attacker to the "skill" animation.
            List<INFO_EFFECT> effets = targets[0].effects;
            for (int i = 0; i < effets.Count; i++)
            {
                BSFightEffect.BattleEffect eft = 
                    (BSFightEffect.BattleEffect)effets[i].etype;
                if ( eft == BSFightEffect.BattleEffect.EFFECT_SUIT_HEAL_HP ||
                    eft == BSFightEffect.BattleEffect.EFFECT_SUIT_BUFF )
                {
                    m_targetInfo.skillAct = "skill";
                    break;
                }
            }
        }
        else
        {
            BattleStateWaitForTime wait = new BattleStateWaitForTime();
            wait.RepeatTimes = 1;
            wait.WaitTime = 0.5f;
            StateList.Add(wait);
        }

        // A single 2-second wait for "hit_start"; it is only entered when an animation is played.
        m_timer = new BattleStateWaitForTime();
        m_timer.WaitTime = 2f;
        m_timer.RepeatTimes = 1;
    }

    public override void StateEnter()
    {
        // An empty action means there is no animation to wait for, so the hits start at once.
        if (string.IsNullOrEmpty(m_targetInfo.skillAct))
        {
            HurtEffects();
        }
        else
        {
            XActor attacker = m_targetInfo.Attacker;

            // Type 0 skills add no skill name to the attacker.
            if (m_targetInfo.SkillType != 0)
            {
                attacker.AddSkillName(m_targetInfo.SkillName);
            }

            if (attacker.CheckHasAnimation(m_targetInfo.skillAct))
            {
                attacker.SetAction(m_targetInfo.skillAct, false, true);
            }
            else
            {
                // A missing animation falls back to the generic attack animation, and its name is
                // logged.
                attacker.SetAction("attack", false, true);
                Debug.LogFormat("技能动作不存在:{0}", m_targetInfo.skillAct);
            }

            if (!string.IsNullOrEmpty(attacker.Model.attackSound))
            {
                attacker.PlayAudio(attacker.Model.attackSound);
            }

            // Removing first keeps the handler from being subscribed twice if the act is entered
            // again.
            attacker.Animation.state.Event -= Event;
            attacker.Animation.state.Event += Event;

            // 启动计时器，如果在2秒内没有收到hit_start，说明spine挂死。
            m_timer.StateEnter();
        }
    }

    void HurtEffects()
    {
        if (m_hitStart)
        {
            return;
        }

        // Set before anything else so a later event or timeout cannot run the hits a second time.
        m_hitStart = true;

        var enemylist = BattleLogic.Instance.SceneMgr.EnermyList;
        var teamlist = BattleLogic.Instance.SceneMgr.TeamList;
        // Every actor's flag is cleared before base.StateEnter starts the target children, so only
        // actors whose flag is true after that call play the hurt effects below.
        foreach (var e in enemylist.Values)
        {
            e.ShowHurtEffect = false;
        }
        foreach (var t in teamlist.Values)
        {
            t.ShowHurtEffect = false;
        }

        base.StateEnter();
        if (m_targetInfo.HurtEffect != null)
        {
            // Each configured effect id is played on each flagged actor; a null list plays
            // nothing.
            for (int i = 0; i < m_targetInfo.HurtEffect.Count; i++)
            {
                foreach (var e in enemylist.Values)
                {
                    if (e.ShowHurtEffect)
                    {
                        e.EffectContainer.PlayEffect(m_targetInfo.HurtEffect[i]);
                    }
                }
                foreach (var t in teamlist.Values)
                {
                    if (t.ShowHurtEffect)
                    {
                        t.EffectContainer.PlayEffect(m_targetInfo.HurtEffect[i]);
                    }
                }
            }
                
            
        }
    }

    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Matched by the event's string form, the same check BattleStateAutoSkillAct uses.
        if (e.ToString() == "hit_start")
        {
            HurtEffects();
        }
    }

    public override void StateExcute()
    {
        // Children advance only after the hits have started; on the call where the timer is found
        // complete the hits are forced, but the children first run on the next call.
        if (m_hitStart)
        {
            // 效果显示完毕再走动作流程。
            base.StateExcute();
        }
        else if (m_timer.bComplete)
        {
            // 超时未收到hit_start
            HurtEffects();
        }
        else
        {
            m_timer.StateExcute();
        }
    }

    public override void StateExit()
    {
        // Unsubscribes even when no animation was played; removing an absent handler from a C#
        // event does nothing.
        m_targetInfo.Attacker.Animation.state.Event -= Event;

        m_timer.StateExit();
    
        base.StateExit();
    }

    /// <summary>
    /// Per-hit description passed from skill node to acts, targets and effects; Hurter is filled in
    /// per target on a clone.
    /// </summary>
    public class TargetInfo
    {
        public XActor Attacker;
        public XActor Hurter;
        public string SkillLanNameID;
        public int SkillType;
        public List<int> HurtEffect;
        public int DamageType;
        public string skillAct;

        public string SkillName
        {
            get { return LanguageRead.TextById(SkillLanNameID); }
        }

        /// <summary>
        /// Shallow copy: the actor references and the HurtEffect list are shared with the source.
        /// </summary>
        public BSFightSkillAct.TargetInfo Clone()
        {
            return new BSFightSkillAct.TargetInfo
            {
                Attacker = this.Attacker,
                Hurter = this.Hurter,
                SkillLanNameID = this.SkillLanNameID,
                HurtEffect = this.HurtEffect,
                DamageType = this.DamageType,
                skillAct = this.skillAct,
                SkillType = this.SkillType,
            };
        }
    }
}
