/*
 * Drives a whole battle as a chain of single states: a pre-fight phase, then one BSFightRound per
 * server round in order, then a BSFightResult when the battle has a tail. Each state is exited as
 * soon as it completes, and the next is entered in the same call. SetBattleInfo must run before
 * StateExcute, since it loads the scene and creates the first state. When no state is left,
 * bComplete turns true.
 */
using OBRANOR;
using System;
using UnityEngine;

public sealed class BattleStateFight : IBattleState
{
    private OneBattleInfo m_battleInfo;

    private IBattleState m_currentState;
    private int m_currentIndex;

    public BattleStateFight()
    {
    }

    public void SetBattleInfo(OneBattleInfo battleinfo)
    {
        m_battleInfo = battleinfo;
        // 加载初始怪物敌人。
        BattleLogic.Instance.SceneMgr.LoadServerBattleInfo(battleinfo.Battle_Head);

        // 1. 预处理阶段，播放Boss动画
        m_currentState = new BSFightPreFight(battleinfo.Battle_Head.btype);
        // Entered here rather than in StateEnter, so the pre-fight starts as soon as battle info
        // is set.
        m_currentState.StateEnter();
    }

    public void StateEnter()
    {
        // Battle speed comes from the player's settings for this battle and is reset to 1 on exit.
        BattleLogic.BattleSpeed = GameData.Instance.settingData.BattleSpeed;
    }

    public void StateExcute()
    {
        if (m_currentState.bComplete)
        {
            m_currentState.StateExit();

            // 提取当前Round并添加到战斗流程中
            if (m_currentIndex < m_battleInfo.Battle_Round.Count)
            {
                m_currentState = new BSFightRound(m_battleInfo.Battle_Round[m_currentIndex]);
                m_currentState.StateEnter();
                m_currentIndex++;
            }
            else
            {
                // 当没有下一个流程时，查看是否存在战斗结束时的状态
                if (null != m_battleInfo.Battle_Tail && !(m_currentState is BSFightResult))
                {
                    m_currentState = new BSFightResult(m_battleInfo.Battle_Tail);
                    m_currentState.StateEnter();
                }
                else
                {
                    m_currentState = null;
                }
            }
        }
        else
        {
            m_currentState.StateExcute();
        }
    }

    public void StateExit()
    {   
        BattleLogic.BattleSpeed = 1f;

        if (m_currentState != null)
        {
            // A state that is still live here means the battle was cut short.
            m_currentState.StateExit();

            // 如果异常退出时(关闭窗口跳出)，有结束画面，则需要继续显示胜利
            if (!(m_currentState is BSFightResult) && null != m_battleInfo.Battle_Tail)
            {
                // The result is entered and exited at once so that its message and win animations
                // still take effect.
                m_currentState = new BSFightResult(m_battleInfo.Battle_Tail);
                m_currentState.StateEnter();
                m_currentState.StateExit();
            }
        }

        // The callback is guarded so that a failure is logged and the actors are still cleared.
        try
        {
            BattleLogic.Instance.ExcuteCallback();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }

		BattleLogic.Instance.SceneMgr.ClearActors();
    }

    public bool bComplete
    {
        get { return null == m_currentState; }
    }

    public BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.Fight; }
    }
}
