namespace LanveTo
{
    /// <summary>
    /// Diamond change: val is the delta, balance the new total, op the operation that caused it.
    /// </summary>
    public class W2C_DIAMOND_UPDATE : IMsgReader
    {
        public short op;
        public int val;
        public int balance;
        public W2C_DIAMOND_UPDATE() {}
        public void Read(ByteArray bytes)
        {
            op = bytes.ReadShort();
            val = bytes.ReadInt();
            balance = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 4018;
        }
    }
}
