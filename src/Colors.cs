/*
 * Fixed RGBA colours with components from 0 to 1 and full alpha, read-only. Each label colour sits
 * beside an outline or effect colour of the same tone family.
 */
using UnityEngine;

/// <summary>Label colours of enabled and disabled function buttons.</summary>
public static class Colors
{
    public static readonly Color LABEL_COLOR_YELLOW = new Color(1f, 0.87f, 0.4f, 1f);
    public static readonly Color LABEL_EFFECTCOLOR_BROWN = new Color(0.4f, 0.25f, 0.1f, 1f);
    public static readonly Color LABEL_COLOR_GRAY = new Color(0.6f, 0.6f, 0.6f, 1f);
    public static readonly Color LABEL_EFFECTCOLOR_GRAY = new Color(0.3f, 0.3f, 0.3f, 1f);
    public static readonly Color LABEL_COLOR_WHITE = Color.white;
    public static readonly Color LABEL_COLOR_DARKGRAY = new Color(0.35f, 0.35f, 0.35f, 1f);
}
