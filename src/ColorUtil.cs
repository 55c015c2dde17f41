using System.Text.RegularExpressions;
using OBRANOR.Config;
using UnityEngine;

/// <summary>Colour codes for label texts, in NGUI's [rrggbb]text[-] form.</summary>
public static class ColorUtil
{
    // Item quality 1..6: white, green, blue, purple, orange, dark green.
    static readonly string[] qualityHex = { "ffffff", "3cdc3c", "3ca0ff", "c850ff", "ff9600", "1e8c46" };
    static readonly string[] secondQualityHex = { "e6e6e6", "78f078", "78c8ff", "dc96ff", "ffbe5a", "50b478" };

    static string QualityHex(string[] table, int quality)
    {
        return table[Mathf.Clamp(quality, 1, table.Length) - 1];
    }

    public static string SetTextColor(this string text, R2Color color)
    {
        return SetTextColor(text, color.Hex);
    }

    public static string SetTextColor(string text, string hex)
    {
        return "[" + hex + "]" + text + "[-]";
    }

    /// <summary>The opening colour code alone, for a text that follows it.</summary>
    public static string GetColor(R2Color color)
    {
        return "[" + color.Hex + "]";
    }

    public static string SetTextColorByQuality(string text, int quality)
    {
        return SetTextColor(text, QualityHex(qualityHex, quality));
    }

    public static string SetSecondTextColorByQuality(string text, int quality)
    {
        return SetTextColor(text, QualityHex(secondQualityHex, quality));
    }

    /// <summary>Turns rich-text colour tags of a language text (&lt;color=#rrggbb&gt;..&lt;/color&gt;) into NGUI codes.</summary>
    public static string DealWithLanguageText(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        text = Regex.Replace(text, "<color=#?([0-9a-fA-F]{6,8})>", "[$1]");
        return text.Replace("</color>", "[-]");
    }

    /// <summary>The item's name on its name label, in a light-to-quality gradient.</summary>
    public static void SetItemGradientColor(UILabel label, int itemId)
    {
        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
        if (label == null || item == null)
            return;
        label.text = LanguageRead.TextById(item.lanNameID);
        label.applyGradient = true;
        label.gradientTop = Color.white;
        label.gradientBottom = NGUIText.ParseColor(QualityHex(qualityHex, item.quality));
    }
}
