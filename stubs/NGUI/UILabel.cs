// Stand-in for NGUI's UILabel: keeps its text and style; ProcessText sizes it by a plain glyph measure.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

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

    /// <summary>Resizes the label to its text when its overflow method says so.</summary>
    public void ProcessText()
    {
        if (overflowMethod != Overflow.ResizeFreely && overflowMethod != Overflow.ResizeHeight)
            return;
        string plain = Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "");
        float widest = 0;
        int lines = 0;
        foreach (string line in plain.Split('\n'))
        {
            float w = 0;
            lines++;
            foreach (char c in line)
            {
                float g = GlyphWidth(c);
                if (overflowMethod == Overflow.ResizeHeight && w > 0 && w + g > mWidth)
                {
                    lines++;
                    w = 0;
                }
                w += g;
            }
            widest = Mathf.Max(widest, w);
        }
        if (overflowMethod == Overflow.ResizeFreely)
            width = Mathf.CeilToInt(widest);
        height = lines * fontSize;
    }
}
