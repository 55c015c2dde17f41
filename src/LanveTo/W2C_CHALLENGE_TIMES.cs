/*
 * Decodes the challenge counts as two shorts read in order: times, then buyTimes.
 */
namespace LanveTo
{
    public class W2C_CHALLENGE_TIMES : IMsgReader
    {
        public short times;
        public short buyTimes;
        public W2C_CHALLENGE_TIMES() {}
        public void Read(ByteArray bytes)
        {
            times = bytes.ReadShort();
            buyTimes = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4069;
        }
    }
}
