/// <summary>The daily arena reward of a rank: diamonds, honor and prestige (from R2CfgArenaReward).</summary>
public class ArenaInfoAward
{
    public int gem;
    public int honor;
    public int soul;
}
