/*
 * Holds the suit-shard rob state: remaining buy and rob counts, the target list and a countdown to
 * the next reset. SetBaseInfo copies an incoming W2C_SUITSHARD_ROB_INFO in, and assigning
 * NextResetTime restarts the countdown timer, whose ticks and completion are rebroadcast as events
 * for listeners.
 */
using System.Collections.Generic;
using OBRANOR.Config;

public class SuitData
{

    public int NextResetTime
    {
        get
        {
            return nextResetTime;
        }
        // Clears the MineRe tip and stops any running timer before starting a new one, so an
        // earlier countdown stops reporting.
        set
        {
            nextResetTime = value;
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.MineRe, false);
            if (ResetTimer != null)
            {
                ResetTimer.stop();
            }
            ResetTimer = TimerManager.Instance.getTimer(0.1f, value);
            ResetTimer.addOnTimer(OnSuitTimerUpdate);
            ResetTimer.addOnComplete(OnSuitTimerComplete);
            ResetTimer.start();
        }
    }

    public LanveTo.INFO_SUITSHARD_ROBTARGET CurRobTarget;

    public List<LanveTo.INFO_SUITSHARD_ROBTARGET> CurTargetList;

    public bool BaseInfoHasBeReq = false;

    public short buyTimes;

    public short robTimes;

    private int nextResetTime;

    public Timer ResetTimer;

    public float RecTime;

    public int MercQueID;

    /// <summary>
    /// Linear search by tid that returns null when no target matches; CurTargetList must be set
    /// first.
    /// </summary>
    public LanveTo.INFO_SUITSHARD_ROBTARGET GetTarget(int id)
    {
        LanveTo.INFO_SUITSHARD_ROBTARGET result = null;
        for (int i = 0; i < CurTargetList.Count; i++)
        {
            if (CurTargetList[i].tid == id)
            {
                result = CurTargetList[i];
                break;
            }
        }
        return result;
    }

    private void OnSuitTimerComplete()
    {
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.SuitRobTimerComplete);

    }

    private void OnSuitTimerUpdate(float obj)
    {
        // Broadcasts nextResetTime minus the timer value; for example 60 and 12.5 give 47.5.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.updateSuitRobTimer, nextResetTime - obj); 
    }

    public void SetBaseInfo(LanveTo.W2C_SUITSHARD_ROB_INFO BaseData)
    {
        BaseInfoHasBeReq = true;
        buyTimes = BaseData.buyTimes;
        robTimes = BaseData.robTimes;
        NextResetTime = BaseData.nextResetTime;
        // A queIdx of 0 falls back to the mercenary data's current queue id.
        if (BaseData.queIdx == 0)
        {
            MercQueID = Singleton<GameData>.Instance.mercenaryData.CurQueueId;
            
        }
        else
        {
            MercQueID = BaseData.queIdx;
        }
    }

}

public class TargetPlayer
{
    public int pid;
    public int sex;
    public int Career;
}
