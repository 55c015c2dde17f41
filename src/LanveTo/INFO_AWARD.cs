/*
 * Reads an item id (short) and stack (int): 6 bytes per award.
 */
namespace LanveTo
{
    public class INFO_AWARD : IMsgReader
    {
        public short itemId;
        public int stack;
        public INFO_AWARD() {}
        public void Read(ByteArray bytes)
        {
            itemId = bytes.ReadShort();
            stack = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10068;
        }
    }
}
