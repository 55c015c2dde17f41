/*
 * Timed base state that calls Tick on the first execute after entry and again after each WaitTime
 * of elapsed time, and completes once RepeatTimes intervals have passed.
 */
using UnityEngine;

public class BattleStateWaitForTime : IBattleState
{
    public float WaitTime;
    protected float m_timer;
    protected int m_counter;
    private bool m_shouldTick;
    public int RepeatTimes =1;
    /// <summary>
    /// When true, frame time is counted unscaled instead of being multiplied by
    /// BattleLogic.BattleSpeed.
    /// </summary>
    protected bool IgnoreBattleSpeed  = false;

    public BattleStateWaitForTime()
    { 
        
    }
    public virtual void StateEnter()
    {
        // StateEnter must run before the first execute to arm the first Tick.
        m_timer = 0;
        m_counter = 0;
        m_shouldTick = true;
    }

    public virtual void StateExcute()
    {
        if(m_shouldTick)
        {
            m_shouldTick = false;
            Tick();
        }

        if(IgnoreBattleSpeed)
        {
            m_timer += Time.deltaTime;
        }
        else
        {
            m_timer += Time.deltaTime * BattleLogic.BattleSpeed;
        }
        // Subtracting WaitTime keeps the overshoot: WaitTime 0.5 and timer 0.6 leave 0.1 and count
        // one interval. At most one interval counts per call, even after a long frame.
        if(m_timer > WaitTime)
        {
            ++m_counter;
            m_timer -= WaitTime;
            m_shouldTick = true;
        }
        

    }

    protected virtual void Tick()
    {
    }

    public virtual void StateExit()
    {
        
    }

    public virtual bool bComplete
    {
        get
        {
            return m_counter >= RepeatTimes;
        }
    }

    public virtual BattleStateStatus StateStatus
    {
        get
        {
            return BattleStateStatus.None;
        }
    }
}
