/*
 * Runs child battle states side by side, entering, executing and exiting them in list order.
 * During execution, children that report completion are exited and dropped. The container is
 * complete once no unfinished child remains, which also holds for an empty list.
 */
using System.Collections.Generic;

public class BattleStateConcurrentContainer : IBattleState
{
    public List<IBattleState> StateList = new List<IBattleState>();
    public virtual void StateEnter()
    {
        for(int i = 0;i < StateList.Count;++i)
        {
            StateList[i].StateEnter();
        }
    }

    public virtual void StateExit()
    {
        for (int i = 0; i < StateList.Count; ++i)
        {
            StateList[i].StateExit();
        }
        // Clearing after exit means a later StateEnter runs nothing until states are added again.
        StateList.Clear();
    }

    public virtual void StateExcute()
    {
        for(int i = 0;i < StateList.Count;++i)
        {
            if (!StateList[i].bComplete)
            {
                StateList[i].StateExcute();
            }
            else
            {
                StateList[i].StateExit();
                // Decrementing i keeps the loop on the element that slid down: with [A, B, C] and
                // B complete at i 1, C moves to index 1 and still runs this pass.
                StateList.RemoveAt(i--);
            }
        }
    }

    public virtual bool bComplete 
    { 
        get 
        {
            for(int i = 0;i < StateList.Count;++i)
            {
                if (!StateList[i].bComplete)
                {
                    return false;
                }
            }
            return true;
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
