/*
 * Runs child states one after another, advancing m_currentState as each completes. The container
 * is complete once the index passes the last child, so an empty list is complete at once.
 */
using System.Collections.Generic;

public class BattleStateSerialContainer : IBattleState
{
    public List<IBattleState> StateList = new List<IBattleState>();
    protected int m_currentState;

    public virtual void StateEnter()
    {
        m_currentState = 0;
        if (StateList.Count > 0)
        {
            StateList[0].StateEnter();
        }
    }

    public virtual void StateExit()
    {
        // Only an unfinished current child is exited; finished ones were exited as the index
        // advanced.
        if (!bComplete)
        {
            StateList[m_currentState].StateExit();
        }
    }

    public virtual void StateExcute()
    {
        // A finished child is exited and the next one entered in the same call, but the next child
        // first executes on the following call. Callers must check bComplete first, since the
        // index is used without a bound check.
        if (StateList[m_currentState].bComplete)
        {
            StateList[m_currentState].StateExit();
            ++m_currentState;
            if (!bComplete)
            {
                StateList[m_currentState].StateEnter();
            }
        }
        else
        {
            StateList[m_currentState].StateExcute();
        }
    }

    public virtual bool bComplete 
    { 
        get 
        { 
            return m_currentState >= StateList.Count; 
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
