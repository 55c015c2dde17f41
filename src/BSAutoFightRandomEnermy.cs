/*
 * Starts the enemy entry phase. Random enemies are created, and each gets a move state that slides
 * it from 400 units right of its standard position into place at the scene speed.
 */
using UnityEngine;

public class BSAutoFightRandomEnermy : BattleStateConcurrentContainer
{
    private SceneMgr m_sceneMgr;
    public BSAutoFightRandomEnermy(SceneMgr mgr)
    {
        m_sceneMgr = mgr;
    }

    static Vector3 m_from = new Vector3(400, 0, 0);
    static Vector3 m_to = new Vector3(0, 0, 0);
    public override void StateEnter()
    {
        m_sceneMgr.CreateRandomEnermys();

        foreach (XActor actor in m_sceneMgr.EnermyList.Values)
        {
            BattleStateMove state = new BattleStateMove(actor, actor.StandardPosition + m_from, actor.StandardPosition + m_to, m_sceneMgr.SceneSpeed);
            state.StateEnter();
            StateList.Add(state);
        }
    }
}
