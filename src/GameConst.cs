/// <summary>Sound ids of common UI sounds (files Audio/&lt;id&gt;).</summary>
public static class GameConst
{
    public const int UI_AUDIO_BUTTON_CLICK_SURE = 1;
    public const int UI_AUDIO_BUTTON_CLICK_CANCEL = 2;
    public const int UI_AUDIO_CD_SKILL = 3;
}
