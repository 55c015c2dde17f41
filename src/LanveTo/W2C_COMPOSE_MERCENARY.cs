/*
 * Decodes a mercenary compose reply that carries only a result byte.
 */
namespace LanveTo
{
    public class W2C_COMPOSE_MERCENARY : IMsgReader
    {
        public byte result;
        public W2C_COMPOSE_MERCENARY() {}
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4164;
        }
    }
}
