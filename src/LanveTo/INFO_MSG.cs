/*
 * Decodes a message entry as a type byte followed by three strings, read in this order: language
 * id, content, then parameters.
 */
namespace LanveTo
{
    public class INFO_MSG : IMsgReader
    {
        public byte msgType;
        public string msgLanId;
        public string msgContent;
        public string msgParams;
        public INFO_MSG() {}
        public void Read(ByteArray bytes)
        {
            msgType = bytes.ReadByte();
            msgLanId = bytes.ReadString();
            msgContent = bytes.ReadString();
            msgParams = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return 10031;
        }
    }
}
