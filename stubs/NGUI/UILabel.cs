// Stand-in for NGUI's UILabel: keeps its text and style; ProcessText sizes it by a plain glyph measure.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

    [SerializeField] protected string mText = "";
    public int fontSize = 16;
    public FontStyle fontStyle;
    public Font trueTypeFont;
    public NGUIText.Alignment alignment;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            ProcessText();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ProcessText();
    }

    /// <summary>Glyphs are fontSize wide (half for ASCII), lines fontSize high; colour codes take no room.</summary>
    private float GlyphWidth(char c)
    {
        return c < 128 ? fontSize * 0.5f : fontSize;
    }

    private static readonly Regex ColorCode = new Regex(@"\G\[([0-9a-fA-F]{6}|-)\]");

    /// <summary>The text broken into lines no wider than maxWidth (no limit when 0), with the widest line's width.</summary>
    private List<string> WrapLines(string text, float maxWidth, out float widest)
    {
        List<string> lines = new List<string>();
        widest = 0f;
        foreach (string line in text.Split('\n'))
        {
            StringBuilder sb = new StringBuilder();
            float w = 0f;
            for (int i = 0; i < line.Length; i++)
            {
                Match code = ColorCode.Match(line, i);
                if (code.Success)
                {
                    sb.Append(code.Value);
                    i += code.Length - 1;
                    continue;
                }
                float g = GlyphWidth(line[i]);
                if (maxWidth > 0f && w > 0f && w + g > maxWidth)
                {
                    lines.Add(sb.ToString());
                    sb.Clear();
                    w = 0f;
                }
                sb.Append(line[i]);
                w += g;
                widest = Mathf.Max(widest, w);
            }
            lines.Add(sb.ToString());
        }
        return lines;
    }

    /// <summary>Resizes the label to its text when its overflow method says so.</summary>
    public void ProcessText()
    {
        if (overflowMethod != Overflow.ResizeFreely && overflowMethod != Overflow.ResizeHeight)
            return;
        float widest;
        List<string> lines = WrapLines(mText, overflowMethod == Overflow.ResizeHeight ? mWidth : 0f, out widest);
        if (overflowMethod == Overflow.ResizeFreely)
            width = Mathf.CeilToInt(widest);
        height = lines.Count * fontSize;
    }

    /// <summary>Wraps text to this label's width; final keeps the lines that fit in height. False if some did not fit.</summary>
    public bool Wrap(string text, out string final, int height)
    {
        float widest;
        List<string> lines = WrapLines(text ?? "", mWidth, out widest);
        int max = Mathf.Max(1, height / Mathf.Max(1, fontSize));
        bool fits = lines.Count <= max;
        final = string.Join("\n", fits ? lines : lines.GetRange(0, max));
        return fits;
    }
}
