/*
 * A three-byte pair: a short skill id and a byte of extra level, so extraLv is 0–255.
 */
namespace LanveTo
{
    public class INFO_EXTRA_SKILL : IMsgReader
    {
        public short skillId;
        public byte extraLv;
        public INFO_EXTRA_SKILL() {}
        public void Read(ByteArray bytes)
        {
            skillId = bytes.ReadShort();
            extraLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10052;
        }
    }
}
