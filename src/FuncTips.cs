/// <summary>The functions whose buttons can carry a tip mark (red dot).</summary>
public enum funcEnum
{
    Activity, FreeGold, Friend, GuideTask, GuildActivityOpen, GuildChat, KingTask, Mail, MercExplore,
    Mercenary, MineRe, Mine_Record, Pack, Skill_Boss, Skill_GVG, Skill_PVP_A, Skill_PVP_D, Suit_Record,
    TaskDaily, TaskGrowth, Valley,
}

/// <summary>Whether one function's button shows its tip mark.</summary>
public class FuncTips
{
    public funcEnum func;
    public bool show;
}

/// <summary>How the function-open table shows an opening: on reaching a new map.</summary>
public enum Levedis
{
    MapChange = 1,
}
