namespace GameDefine
{
    /// <summary>Tip colours of the error and warning messages.</summary>
    public static class R2ErrorCode
    {
        public static R2Color WORDCOLOR_RED { get { return R2Color.red; } }
    }
}
