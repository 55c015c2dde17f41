using UnityEngine;
using LanveTo;
using OBRANOR.Config;

/// <summary>The player's settings: language (kept in PlayerPrefs), battle speed and which qualities are sold automatically.</summary>
public class SettingData
{
    public float BattleSpeed = 1f;
    public bool white;
    public bool green;
    public bool blue;
    public bool purple;

    SystemLanguage curLanguageType;
    Font curFont;

    public SettingData()
    {
        string saved = PlayerPrefs.GetString("LanguageType", "");
        curLanguageType = saved == "" ? Application.systemLanguage : (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), saved);
    }

    public SystemLanguage CurLanguageType
    {
        get { return curLanguageType; }
        set
        {
            curLanguageType = value;
            curFont = null;
            PlayerPrefs.SetString("LanguageType", value.ToString());
        }
    }

    /// <summary>The R2cfgLantype row of the current language.</summary>
    public R2cfgLantype CurLantypeData { get { return R2ConfigBase<string, R2cfgLantype>.dataMap.Get(curLanguageType.ToString()); } }

    /// <summary>The font of the current language, from Resources/Font/&lt;language&gt;.</summary>
    public Font CurFont
    {
        get
        {
            if (curFont == null) curFont = Resources.Load<Font>("Font/" + curLanguageType);
            return curFont;
        }
    }

    /// <summary>Takes the server's auto-sell flags (1 = sold).</summary>
    public void SetSellData(W2C_AUTO_SELL info)
    {
        white = info.white == 1;
        green = info.green == 1;
        blue = info.blue == 1;
        purple = info.purple == 1;
    }
}
