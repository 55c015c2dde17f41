/*
 * Reads one guild summary: an int gid, a byte level, the name, then member count and limit bytes.
 * That is 9 bytes plus the name, so both counts are at most 255.
 */
namespace LanveTo
{
    public class INFO_GUILD_BRIEF_INFO : IMsgReader
    {
        public int gid;
        public byte lv;
        public string name;
        public byte mCnt;
        public byte mLimit;
        public INFO_GUILD_BRIEF_INFO() {}
        public void Read(ByteArray bytes)
        {
            gid = bytes.ReadInt();
            lv = bytes.ReadByte();
            name = bytes.ReadString();
            mCnt = bytes.ReadByte();
            mLimit = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10044;
        }
    }
}
