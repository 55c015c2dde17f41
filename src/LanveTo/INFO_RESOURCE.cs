/*
 * Decodes one resource amount as a short resource id followed by an int count. Battle and boss
 * awards arrive as lists of these.
 */
namespace LanveTo
{
    public class INFO_RESOURCE : IMsgReader
    {
        public short resId;
        public int count;
        public INFO_RESOURCE() {}
        public void Read(ByteArray bytes)
        {
            resId = bytes.ReadShort();
            count = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10004;
        }
    }
}
