/*
 * Decodes one round's record: a result byte followed by the opponent's name as a string.
 */
namespace LanveTo
{
    public class INFO_VALLEY_ROUND_INFO : IMsgReader
    {
        public byte result;
        public string enemy;
        public INFO_VALLEY_ROUND_INFO() {}
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadByte();
            enemy = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return 10043;
        }
    }
}
