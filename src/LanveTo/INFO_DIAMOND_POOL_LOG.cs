/*
 * Reads one diamond pool log line: a name string, then an item id short and two ints. That is 12
 * bytes plus the name's UTF-8 bytes.
 */
namespace LanveTo
{
    public class INFO_DIAMOND_POOL_LOG : IMsgReader
    {
        public string name;
        public short itemId;
        public int num;
        public int ts;
        public INFO_DIAMOND_POOL_LOG() {}
        public void Read(ByteArray bytes)
        {
            name = bytes.ReadString();
            itemId = bytes.ReadShort();
            num = bytes.ReadInt();
            ts = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10073;
        }
    }
}
