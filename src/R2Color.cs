/// <summary>
/// A colour of the game's text palette. A plain number picks the palette entry of that index, as
/// (R2Color)15 does; the named members are the palette entries the views name.
/// </summary>
public struct R2Color
{
    /// <summary>
    /// Member values 0 to 16 are the indexes into hexes, so the two lists must keep the same order
    /// and length.
    /// </summary>
    public enum Type : short
    {
        /// <summary>
        /// WHITE is 0, so default(R2Color) is white.
        /// </summary>
        WHITE, RED, GREEN, BLUE, YELLOW, ORANGE, PURPLE, DARKRED, REDWINE, LIME,
        GRAY, LIGHTRED, PINKRED, BROWN, LIGHTBLUE, TIPRED, TIPGREEN,
    }

    static readonly string[] hexes =
    {
        "ffffff", "ff0000", "00ff00", "0080ff", "ffff00", "ff9900", "cc33ff", "990000", "8b1a1a", "80ff00",
        "808080", "ff6666", "ff3366", "653f1b", "66ccff", "ff4040", "40ff40",
    };

    /// <summary>
    /// The palette index; it can hold a value that no member names, since the int conversion does
    /// not check it.
    /// </summary>
    public readonly Type type;

    public R2Color(Type type) { this.type = type; }

    /// <summary>
    /// Casts without a range check: 15 gives TIPRED, while 40 gives an unnamed value that Hex shows
    /// as white.
    /// </summary>
    public static implicit operator R2Color(int index) { return new R2Color((Type)index); }

    /// <summary>Six hex digits, rrggbb; white for an index outside the palette.</summary>
    public string Hex
    {
        get
        {
            int i = (int)type;
            // Negative indexes and indexes of 17 or more fall back to entry 0.
            return i >= 0 && i < hexes.Length ? hexes[i] : hexes[0];
        }
    }

    /// <summary>
    /// Many names below give the same entry: eleven of them return RED, and Tip_Round_Red, C15 and
    /// R2Color2 all return TIPRED (15); each call builds a new value holding only that short.
    /// </summary>
    public static R2Color White { get { return new R2Color(Type.WHITE); } }
    public static R2Color R2White { get { return new R2Color(Type.WHITE); } }
    public static R2Color red { get { return new R2Color(Type.RED); } }
    public static R2Color Red { get { return new R2Color(Type.RED); } }
    public static R2Color RED { get { return new R2Color(Type.RED); } }
    public static R2Color R2_Red { get { return new R2Color(Type.RED); } }
    public static R2Color cRed { get { return new R2Color(Type.RED); } }
    public static R2Color kR { get { return new R2Color(Type.RED); } }
    public static R2Color ItemRed { get { return new R2Color(Type.RED); } }
    public static R2Color first_red { get { return new R2Color(Type.RED); } }
    public static R2Color PROPOMPT_BAD { get { return new R2Color(Type.RED); } }
    public static R2Color COLOR_PROGRESS_RED { get { return new R2Color(Type.RED); } }
    public static R2Color EquipComStrenFail { get { return new R2Color(Type.RED); } }
    public static R2Color Tip_Round_Red { get { return new R2Color(Type.TIPRED); } }
    public static R2Color C15 { get { return new R2Color(Type.TIPRED); } }
    /// <summary>
    /// R2Color1 and C16 both return TIPGREEN, index 16.
    /// </summary>
    public static R2Color R2Color1 { get { return new R2Color(Type.TIPGREEN); } }
    /// <summary>
    /// RED1 is LIGHTRED (11) and RED3 is PINKRED (12), not RED.
    /// </summary>
    public static R2Color RED1 { get { return new R2Color(Type.LIGHTRED); } }
    public static R2Color RED3 { get { return new R2Color(Type.PINKRED); } }
    public static R2Color DarkRed { get { return new R2Color(Type.DARKRED); } }
    public static R2Color REDWINE { get { return new R2Color(Type.REDWINE); } }
    public static R2Color green { get { return new R2Color(Type.GREEN); } }
    public static R2Color Green { get { return new R2Color(Type.GREEN); } }
    public static R2Color kG { get { return new R2Color(Type.GREEN); } }
    public static R2Color R2Color_Green { get { return new R2Color(Type.GREEN); } }
    public static R2Color COLOR_POSTIVE { get { return new R2Color(Type.GREEN); } }
    public static R2Color C16 { get { return new R2Color(Type.TIPGREEN); } }
    public static R2Color R2Color2 { get { return new R2Color(Type.TIPRED); } }
    public static R2Color yellow { get { return new R2Color(Type.YELLOW); } }
    public static R2Color Yellow { get { return new R2Color(Type.YELLOW); } }
    public static R2Color Level_5 { get { return new R2Color(Type.YELLOW); } }
    public static R2Color Blue { get { return new R2Color(Type.BLUE); } }
    public static R2Color BLUE { get { return new R2Color(Type.BLUE); } }
    /// <summary>
    /// second_blue is LIGHTBLUE (14), not BLUE (3).
    /// </summary>
    public static R2Color second_blue { get { return new R2Color(Type.LIGHTBLUE); } }
    public static R2Color second_purple { get { return new R2Color(Type.PURPLE); } }
    public static R2Color ORANGE { get { return new R2Color(Type.ORANGE); } }
    public static R2Color second_orange { get { return new R2Color(Type.ORANGE); } }
}
