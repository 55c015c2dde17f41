/*
 * Decodes the challenge cooldown as a single short into cd.
 */
namespace LanveTo
{
    public class W2C_CHALLENGE_CD : IMsgReader
    {
        public short cd;
        public W2C_CHALLENGE_CD() {}
        public void Read(ByteArray bytes)
        {
            cd = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4070;
        }
    }
}
