namespace LanveTo
{
    /// <summary>
    /// One duel of a guild war battle: the two fighters and the result.
    /// </summary>
    public class INFO_GUILD_BATTLE_FIGHT_RS : IMsgReader
    {
        public string lname;
        public string rname;
        public byte rs;
        public INFO_GUILD_BATTLE_FIGHT_RS() {}
        public void Read(ByteArray bytes)
        {
            lname = bytes.ReadString();
            rname = bytes.ReadString();
            rs = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10049;
        }
    }
}
