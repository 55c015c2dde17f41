/*
 * Applies one target's hit. It clones the act's TargetInfo, sets the hurt actor from the target
 * position, and runs one BSFightEffect per effect concurrently. A merc-replace effect is held back
 * instead and carried out after all effects have exited.
 */
using OBRANOR;
using LanveTo;
using UnityEngine;

public sealed class BSFightTarget : BattleStateConcurrentContainer
{
    private BSFightSkillAct.TargetInfo m_targetInfo;
    private int m_replacePosition;
    private int m_replaceIndex;

    public BSFightTarget(LanveTo.INFO_TARGET_HIT info_target, BSFightSkillAct.TargetInfo target_info)
    {
        if (null != target_info)
        {
            // Cloned so that setting Hurter here does not overwrite the info shared by the act's
            // other targets.
            m_targetInfo = target_info.Clone();
        }
        else
        {
            m_targetInfo = new BSFightSkillAct.TargetInfo();
        }

        m_replacePosition = info_target.pos;
        // 通过位置和战队确定是哪位actor
        m_targetInfo.Hurter = BattleLogic.Instance.SceneMgr.GetActorByPos(info_target.pos);

        for (int i = 0; i < info_target.effects.Count; i++)
        {
            INFO_EFFECT effect = info_target.effects[i];
            if ((int) BSFightEffect.BattleEffect.EFFECT_Merc_Replace == effect.etype)
            {
                // Only the value is kept; if several replace effects arrive, the last one wins,
                // and 0 or less means no replacement.
                m_replaceIndex = effect.val;
            }
            else
            {
                StateList.Add(new BSFightEffect(effect, m_targetInfo));
            }
        }
    }

    public override void StateExit()
    {
        // The replacement runs only after base.StateExit has exited the effect children.
        base.StateExit();

        if (m_replaceIndex > 0)
        {
            BattleLogic.Instance.SceneMgr.ReplaceMerc(m_replacePosition, m_replaceIndex);
        }
    }
}
