using System.Collections.Generic;
using LanveTo;

/// <summary>One server battle as it arrives: the head, the rounds in order, then the tail.</summary>
public class OneBattleInfo
{
    public W2C_BATTLE_HEAD Battle_Head;
    public List<W2C_BATTLE_ROUND> Battle_Round = new List<W2C_BATTLE_ROUND>();
    public W2C_BATTLE_TAIL Battle_Tail;
}
