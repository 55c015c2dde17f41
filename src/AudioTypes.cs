/// <summary>Sound ids of equipment actions (files Audio/&lt;id&gt;).</summary>
public enum SoundVC
{
    YOUXI = 7,
    DAOJU = 9,
}

/// <summary>Sound ids of machine-like UI sounds.</summary>
public enum AudioResType
{
    AT_Mechanical = 17,
}

public class ConfigAudio
{
    /// <summary>Sound ids of player events.</summary>
    public enum EAudio
    {
        _levelup = 18,
    }
}
