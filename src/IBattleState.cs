/// <summary>
/// One state of the battle state machine that BattleLogic runs: entered once, executed every frame
/// until complete, then exited.
/// </summary>
public interface IBattleState
{
    void StateEnter();

    void StateExcute();

    void StateExit();

    bool bComplete { get; }

    BattleStateStatus StateStatus { get; }
}
