/// <summary>
/// Shared action names; fight effects pass Hit and Die to an actor's SetAction.
/// </summary>
public class ActDefine
{
    public const string Idle = "idle";
    public const string Run = "run";
    public const string Attack = "attack";
    public const string Skill = "skill";
    public const string Hit = "hit";
    public const string Die = "die";
    public const string Victory = "victory";
}
