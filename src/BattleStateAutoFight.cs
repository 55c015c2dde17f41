/*
 * Drives auto-fight as a queue of sub-states that run one at a time. Entering queues the team
 * entry, and MeetEnermys queues the enemy entry followed by the battle. Each tick either starts
 * the next queued state, or runs the current one until it completes. A completed state is exited
 * and a ChangeBattleState event fires with its status. bComplete is never true, so the owner must
 * call StateExit, which kills enemies, exits the current sub-state and empties the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using OBRANOR.Config;

public class BattleStateAutoFight : IBattleState
{
    private SceneMgr m_sceneMgr;
    private IBattleState m_curState = null;
    private Queue<IBattleState> m_stateQueue = new Queue<IBattleState> ();

    public BattleStateAutoFight()
    {
        m_sceneMgr = BattleLogic.Instance.SceneMgr;
    }

	/// <summary>
	/// Order matters: the battle state ends at once when no enemies exist, and the entry state
	/// queued before it creates them.
	/// </summary>
	public void MeetEnermys()
	{
		m_stateQueue.Enqueue (new BSAutoFightRandomEnermy (m_sceneMgr));
		m_stateQueue.Enqueue (new BSAutoFightBattle (m_sceneMgr));
	}

    public void StateEnter()
    {
        m_sceneMgr.SceneSpeed = 150.0f;
        m_stateQueue.Enqueue(new BSAutoFightTeamates(m_sceneMgr));

        R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
        if (map != null)
        {
            BattleMsgMgr.AddSysInfos(LanguageRead.TextById("buchong1001", LanguageRead.TextById(map.lanNameID)));
            BattleMsgMgr.AddSysInfos(" ");
            BattleMsgMgr.AddSysInfos(" ");
        }
        BattleLogic.Instance.SceneMgr.UpdateMapData();
    }

    public void StateExit()
    {
        m_sceneMgr.KillEnermys();
        if (m_curState != null)
        {
            m_curState.StateExit();
            m_curState = null;
        }
        m_stateQueue.Clear();
    }

    public void StateExcute()
    {
        if (m_curState == null)
        {
            if (m_stateQueue.Count > 0)
            {
                BattleStateStatus state = BattleStateStatus.None;
                if (m_curState != null)
                {
                    state = m_curState.StateStatus;
                }
                m_curState = m_stateQueue.Dequeue();
                m_curState.StateEnter();
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState, state);
            }
        }
        else
        {
            if (m_curState.bComplete == false)
            {
                m_curState.StateExcute();
            }
            else
            {
                // The status is read before exit. The next queued state is only dequeued on the
                // following tick.
                BattleStateStatus oldstate = m_curState.StateStatus;

                m_curState.StateExit();
                m_curState = null;

                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState, oldstate);
            }
        }
    }

    public bool bComplete
    {
        get { return false; }
    }

    public BattleStateStatus StateStatus
    {
        get {
            if (m_curState != null)
            {
                return m_curState.StateStatus;
            }
            return BattleStateStatus.None;
        }
    }
}
