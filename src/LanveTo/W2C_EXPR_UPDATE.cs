/*
 * Reads a fixed-size record in order: short op, int val, short lv and a 64-bit expr.
 */
namespace LanveTo
{
    public class W2C_EXPR_UPDATE : IMsgReader
    {
        public short op;
        public int val;
        public short lv;
        public long expr;
        public W2C_EXPR_UPDATE() {}
        public void Read(ByteArray bytes)
        {
            op = bytes.ReadShort();
            val = bytes.ReadInt();
            lv = bytes.ReadShort();
            // expr is read as a 64-bit value while val is only an int, so the two fields cannot
            // hold the same range.
            expr = bytes.ReadInt64();
        }
        public short GetProtoID()
        {
            return 4023;
        }
    }
}
