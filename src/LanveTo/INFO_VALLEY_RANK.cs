/*
 * Decodes one ranking row: the rank as a short, the role name, the win count as a short and the
 * team as a byte, read in that order.
 */
namespace LanveTo
{
    public class INFO_VALLEY_RANK : IMsgReader
    {
        public short rank;
        public string roleName;
        public short win;
        public byte team;
        public INFO_VALLEY_RANK() {}
        public void Read(ByteArray bytes)
        {
            rank = bytes.ReadShort();
            roleName = bytes.ReadString();
            win = bytes.ReadShort();
            team = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10041;
        }
    }
}
