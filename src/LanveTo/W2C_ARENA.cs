/*
 * Decodes a message whose whole body is one INFO_ARENA, which is created fresh on every Read.
 */
namespace LanveTo
{
    public class W2C_ARENA : IMsgReader
    {
        public INFO_ARENA arena;
        public W2C_ARENA() {}
        public void Read(ByteArray bytes)
        {
            arena = new INFO_ARENA();
            arena.Read(bytes);
        }
        public short GetProtoID()
        {
            return 4067;
        }
    }
}
