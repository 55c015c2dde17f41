// Stand-in for NGUI's NGUIText: text alignment and colour codes.
using System.Globalization;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    /// <summary>"rrggbb" or "rrggbbaa" hex (a leading # is skipped) to a colour; white if not hex.</summary>
    public static Color ParseColor(string text)
    {
        text = (text ?? "").TrimStart('#');
        uint v;
        if ((text.Length != 6 && text.Length != 8) || !uint.TryParse(text, NumberStyles.HexNumber, null, out v))
            return Color.white;
        if (text.Length == 6)
            v = (v << 8) | 0xff;
        return new Color((v >> 24) / 255f, ((v >> 16) & 0xff) / 255f, ((v >> 8) & 0xff) / 255f, (v & 0xff) / 255f);
    }
}
