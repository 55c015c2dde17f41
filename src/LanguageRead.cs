using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Texts from the R2CfgLanText table in the language chosen in the settings; English when the
/// chosen column is empty, the id itself when the row is missing.
/// </summary>
public static class LanguageRead
{
    /// <summary>Two-letter code of the current language, as in the table's lan_xx columns.</summary>
    public static string lanType()
    {
        switch (Singleton<GameData>.Instance.settingData.CurLanguageType)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional: return "zh";
            case SystemLanguage.ChineseSimplified: return "gb";
            case SystemLanguage.German: return "ge";
            case SystemLanguage.French: return "fr";
            case SystemLanguage.Spanish: return "sp";
            case SystemLanguage.Portuguese: return "po";
            case SystemLanguage.Russian: return "ru";
            case SystemLanguage.Thai: return "th";
            default: return "en";
        }
    }

    static string Column(R2CfgLanText row, string lan)
    {
        switch (lan)
        {
            case "zh": return row.lan_zh;
            case "gb": return row.lan_gb;
            case "ge": return row.lan_ge;
            case "fr": return row.lan_fr;
            case "sp": return row.lan_sp;
            case "po": return row.lan_po;
            case "ru": return row.lan_ru;
            case "th": return row.lan_th;
            default: return row.lan_en;
        }
    }

    static string Format(string text, object[] args)
    {
        if (args == null || args.Length == 0)
            return text;
        try { return string.Format(text, args); }
        catch (System.FormatException) { return text; }
    }

    /// <summary>The text, filled with args; an id without a row comes back as the id.</summary>
    public static string TextById(string id, params object[] args)
    {
        string text = OnlyTextById(id, args);
        return string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(id) ? id : text;
    }

    /// <summary>The text, filled with args; empty when the id has no row.</summary>
    public static string OnlyTextById(string id, params object[] args)
    {
        if (string.IsNullOrEmpty(id))
            return string.Empty;
        R2CfgLanText row;
        if (!R2ConfigBase<string, R2CfgLanText>.dataMap.TryGetValue(id, out row) || row == null)
            return string.Empty;
        string text = Column(row, lanType());
        if (string.IsNullOrEmpty(text))
            text = row.lan_en;
        return Format(text ?? string.Empty, args);
    }
}
