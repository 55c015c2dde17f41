/*
 * Reads a dropped item id (short) and amount (int), 6 bytes per drop.
 */
namespace LanveTo
{
    public class INFO_FEATHER_DROP : IMsgReader
    {
        public short itemId;
        public int num;
        public INFO_FEATHER_DROP() {}
        public void Read(ByteArray bytes)
        {
            itemId = bytes.ReadShort();
            num = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10064;
        }
    }
}
