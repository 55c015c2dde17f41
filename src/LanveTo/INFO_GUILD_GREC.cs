namespace LanveTo
{
    /// <summary>
    /// One guild log line; param is the donation or building type*100+level, as op says.
    /// </summary>
    public class INFO_GUILD_GREC : IMsgReader
    {
        public int timestamp;
        public byte op;
        public string name;
        public byte duty;
        public int param;
        public INFO_GUILD_GREC() {}
        public void Read(ByteArray bytes)
        {
            timestamp = bytes.ReadInt();
            op = bytes.ReadByte();
            name = bytes.ReadString();
            duty = bytes.ReadByte();
            param = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10071;
        }
    }
}
