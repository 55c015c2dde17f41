/*
 * Reads a stack of items: an int guid, a short item id and an int stack, 10 bytes per entry.
 */
namespace LanveTo
{
    public class INFO_ITEM : IMsgReader
    {
        public int itemGuid;
        public short itemId;
        public int stack;
        public INFO_ITEM() {}
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
            itemId = bytes.ReadShort();
            stack = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10003;
        }
    }
}
