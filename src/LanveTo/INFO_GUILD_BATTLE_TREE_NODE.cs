namespace LanveTo
{
    /// <summary>
    /// One bracket slot of the guild war tree; gid 0 is an empty slot.
    /// </summary>
    public class INFO_GUILD_BATTLE_TREE_NODE : IMsgReader
    {
        public int gid;
        public byte flag;
        public string gname;
        public INFO_GUILD_BATTLE_TREE_NODE() {}
        public void Read(ByteArray bytes)
        {
            gid = bytes.ReadInt();
            flag = bytes.ReadByte();
            gname = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return 10048;
        }
    }
}
