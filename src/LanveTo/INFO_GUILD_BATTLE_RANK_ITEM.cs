namespace LanveTo
{
    /// <summary>
    /// One guild of the guild war ranking (W2C_GUILD_BATTLE_RANK.rank); the first is the last winner.
    /// </summary>
    public class INFO_GUILD_BATTLE_RANK_ITEM : IMsgReader
    {
        public string gname;
        public INFO_GUILD_BATTLE_RANK_ITEM() {}
        public void Read(ByteArray bytes)
        {
            gname = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return 10050;
        }
    }
}
