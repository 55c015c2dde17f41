namespace LanveTo
{
    /// <summary>
    /// One row of the guild boss damage ranking.
    /// </summary>
    public class INFO_GUILD_BOSSFIGHT_RANK_INFO : IMsgReader
    {
        public string name;
        public int dmg;
        public INFO_GUILD_BOSSFIGHT_RANK_INFO() {}
        public void Read(ByteArray bytes)
        {
            name = bytes.ReadString();
            dmg = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10047;
        }
    }
}
