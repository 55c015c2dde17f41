/*
 * Reads one arena opponent. Eleven fixed bytes come first, then role and guild names, then score
 * and a level byte.
 */
namespace LanveTo
{
    /// <summary>
    /// Arena opponent. For a robot accId is the monster config id.
    /// </summary>
    public class INFO_ENEMY : IMsgReader
    {
        public int accId;
        public short rank;
        public byte isRobot;
        public byte career;
        public byte sex;
        public short lv;
        public string roleName;
        public string guildName;
        public int btScore;
        public byte regenerateLv;
        public INFO_ENEMY() {}
        /// <summary>
        /// With two strings in the record, 20 fixed bytes plus both names' UTF-8 bytes are
        /// consumed. guildName's start depends on roleName's length prefix being read first.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            accId = bytes.ReadInt();
            rank = bytes.ReadShort();
            isRobot = bytes.ReadByte();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            lv = bytes.ReadShort();
            roleName = bytes.ReadString();
            guildName = bytes.ReadString();
            btScore = bytes.ReadInt();
            regenerateLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10025;
        }
    }
}
