/*
 * Reads an int itemGuid followed by one locked byte; the two reads must stay in this order.
 */
namespace LanveTo
{
    public class W2C_EQUIP_LOCK : IMsgReader
    {
        public int itemGuid;
        public byte locked;
        public W2C_EQUIP_LOCK() {}
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
            locked = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4026;
        }
    }
}
