/// <summary>
/// Keeps the player's mine state built from server messages, along with defense force, robbery and
/// victim info. SetMineInfo copies each mine message into one reused MineInfo and branches on its
/// state. If mining has time left, it restarts a countdown whose ticks and completion raise events
/// through EventManager. If mining has no time left, it completes at once. If not mining, it only
/// hides the tip.
/// </summary>
public class MineWarfareData
{
    //守矿防守力
    public int DefForce = 0;
    //矿信息
    public MineInfo mineInfo;
    // 矿计时器
    private Timer MineTimer;
    //抢夺信息
    public LanveTo.W2C_MINE_RET_ROBBERY_INFO RobberInfo;
    //被抢夺信息
    public LanveTo.W2C_MINE_VICTIM_INFO VictimInfo;

    public void SetMineInfo(LanveTo.W2C_MINE_RET_MINE_INFO msg)
    {
        if (mineInfo == null)
        {
            mineInfo = new MineInfo();
        }
        mineInfo.ReciveTime = UnityEngine.Time.realtimeSinceStartup;
        mineInfo.isMining = msg.isMining == 1;
        mineInfo.mineType = (MineWarfareType)msg.mineType;
        mineInfo.mineNum = msg.mineNum;
        mineInfo.percent = msg.percent;
        mineInfo.restRTime = msg.restRTime;
        mineInfo.restATime = msg.restATime;
        mineInfo.curDefender = msg.curDefender;
        if (mineInfo.isMining)
        {
            //还在采集
            if (mineInfo.restATime == 0)
            {
                //已经结束
                OnMineComplete();
            }
            else
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.MineRe, false);
                //触发计时、开启计时
                if (MineTimer != null)
                {
                    // Stops the previous countdown so a repeated message does not leave two timers
                    // raising events.
                    MineTimer.stop();
                }
                MineTimer = TimerManager.Instance.getTimer(0.1f, (float)msg.restATime);
                MineTimer.addOnTimer(OnMineTimer);
                MineTimer.addOnComplete(OnMineComplete);
                MineTimer.start();
            }
        }
        else
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.MineRe, false);
        }
    }
    //挖矿结束
    private void OnMineComplete()
    {
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.MineTimerComplete);
        // The mining tip is shown only here, on completion; every other branch hides it.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.MineRe, true);
    }
    //计时事件
    private void OnMineTimer(float obj)
    {
        // Reports restATime minus the tick value, e.g. 30 minus 12.5 sends 17.5.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMineTimer, mineInfo.restATime-obj);
    }
}
