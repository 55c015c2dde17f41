/*
 * Reads two ints in fixed order, expRate first and goldRate second, with no count, header or
 * nested record.
 */
namespace LanveTo
{
    /// <summary>
    /// Idle gains per hour.
    /// </summary>
    public class W2C_EXPGOLDRATE : IMsgReader
    {
        public int expRate;
        public int goldRate;
        public W2C_EXPGOLDRATE() {}
        public void Read(ByteArray bytes)
        {
            expRate = bytes.ReadInt();
            goldRate = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 4191;
        }
    }
}
