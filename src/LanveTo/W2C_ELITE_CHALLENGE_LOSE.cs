/*
 * Decodes an elite map loss as the map id, read as a short, followed by the remaining attempts as
 * one byte.
 */
namespace LanveTo
{
    public class W2C_ELITE_CHALLENGE_LOSE : IMsgReader
    {
        public short mapid;
        public byte restTime;
        public W2C_ELITE_CHALLENGE_LOSE() {}
        public void Read(ByteArray bytes)
        {
            mapid = bytes.ReadShort();
            restTime = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4082;
        }
    }
}
