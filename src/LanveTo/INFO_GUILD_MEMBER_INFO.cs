/*
 * Reads one guild member: pid, level, career and sex, the name, then score, guildGold, duty and
 * state. That is 20 bytes plus the name's UTF-8 bytes.
 */
namespace LanveTo
{
    public class INFO_GUILD_MEMBER_INFO : IMsgReader
    {
        public int pid;
        public short lv;
        public byte career;
        public byte sex;
        public string name;
        public int btScore;
        public int guildGold;
        public byte duty;
        public byte state;
        public INFO_GUILD_MEMBER_INFO() {}
        /// <summary>
        /// The name sits mid-record, so the fields after it are only aligned once its length prefix
        /// has been read.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            pid = bytes.ReadInt();
            lv = bytes.ReadShort();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            name = bytes.ReadString();
            btScore = bytes.ReadInt();
            guildGold = bytes.ReadInt();
            duty = bytes.ReadByte();
            state = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10045;
        }
    }
}
