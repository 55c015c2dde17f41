/*
 * Decodes the bag's new capacity, read as a single short into capcity.
 */
namespace LanveTo
{
    public class W2C_BAG_EXPAND : IMsgReader
    {
        public short capcity;
        public W2C_BAG_EXPAND() {}
        public void Read(ByteArray bytes)
        {
            capcity = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4010;
        }
    }
}
