/*
 * Turns one server round into a serial sequence of BSFightBehaviour states and publishes its round
 * number in the static CurrentRound, which behaviours and skill nodes read when writing battle
 * messages.
 */
using OBRANOR;
using LanveTo;
using UnityEngine;

public sealed class BSFightRound : BattleStateSerialContainer
{
    public static int CurrentRound;

    private LanveTo.W2C_BATTLE_ROUND m_roundInfo;

    public BSFightRound(LanveTo.W2C_BATTLE_ROUND roundInfo)
    {
        m_roundInfo = roundInfo;
    }
    
    public override void StateEnter()
    {
        CurrentRound = m_roundInfo.round;
        int iLen = m_roundInfo.actions.Count;
        for (int i = 0; i < iLen; ++i)
        {
            // Behaviours are built on entry rather than in the constructor, so their actor lookups
            // by position run when this round starts.
            StateList.Add(new BSFightBehaviour(m_roundInfo.actions[i]));
        }

        base.StateEnter();
    }
}
