/*
 * Reads a guild id (int), its highest map (short) and a player name string, 8 bytes plus the name.
 */
namespace LanveTo
{
    public class INFO_GUILD_COPY_RANK_INFO : IMsgReader
    {
        public int guildId;
        public short maxMap;
        public string playName;
        public INFO_GUILD_COPY_RANK_INFO() {}
        public void Read(ByteArray bytes)
        {
            guildId = bytes.ReadInt();
            maxMap = bytes.ReadShort();
            playName = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return 10062;
        }
    }
}
