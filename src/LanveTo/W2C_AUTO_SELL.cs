namespace LanveTo
{
    /// <summary>
    /// Auto-sell switches per quality, the same four flags that C2W_AUTO_SELL_SET sends.
    /// </summary>
    public class W2C_AUTO_SELL : IMsgReader
    {
        public byte white;
        public byte green;
        public byte blue;
        public byte purple;
        public W2C_AUTO_SELL() {}
        public void Read(ByteArray bytes)
        {
            white = bytes.ReadByte();
            green = bytes.ReadByte();
            blue = bytes.ReadByte();
            purple = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4066;
        }
    }
}
