/*
 * Starts the team entry phase. The team is rebuilt and old enemies are cleared, then each team
 * actor slides in from 400 units left of its standard position, with scene animation paused until
 * exit.
 */
using UnityEngine;

public class BSAutoFightTeamates : BattleStateConcurrentContainer
{
    private SceneMgr m_sceneMgr;
    public BSAutoFightTeamates(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    static Vector3 m_from = new Vector3(-400, 0, 0);
    static Vector3 m_to = new Vector3(0, 0, 0);
    public override void StateEnter()
    {
        m_sceneMgr.SceneAnimation.enabled = false;

        m_sceneMgr.CreateTeamInfo();
        m_sceneMgr.ClearEnermys();

        foreach (XActor actor in m_sceneMgr.TeamList.Values)
        {
            BattleStateMove state = new BattleStateMove(actor, actor.StandardPosition + m_from, actor.StandardPosition + m_to, m_sceneMgr.SceneSpeed);
            state.StateEnter();
            StateList.Add(state);
        }
    }

    public override void StateExit()
    {
        // The base exit runs first; after it, scene animation resumes and teammate positions are
        // updated.
        base.StateExit();
        
        m_sceneMgr.SceneAnimation.enabled = true;
        m_sceneMgr.UpdateTeamatesPosition();
    }
}
