namespace LanveTo
{
    /// <summary>
    /// A feather request between friends; itemId is the feather item.
    /// </summary>
    public class INFO_REQ_FEATHER : IMsgReader
    {
        public int frdId;
        public int itemId;
        public byte state;
        public INFO_REQ_FEATHER() {}
        public void Read(ByteArray bytes)
        {
            frdId = bytes.ReadInt();
            itemId = bytes.ReadInt();
            state = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10060;
        }
    }
}
