namespace GameDefine
{
    /// <summary>Tip colours of the error and warning messages.</summary>
    public static class R2ErrorCode
    {
        public const R2Color WORDCOLOR_RED = R2Color.red;
    }
}
