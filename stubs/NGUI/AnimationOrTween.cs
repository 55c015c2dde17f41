// Stand-in for NGUI's AnimationOrTween enums (play direction and what to do with the object around a clip).
namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Forward = 1 }
    public enum EnableCondition { EnableThenPlay = 1, IgnoreDisabledState }
    public enum DisableCondition { DoNotDisable = 0 }
}
