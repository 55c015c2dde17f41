namespace LanveTo
{
    /// <summary>
    /// One monster of the current guild dungeon map and its remaining hp.
    /// </summary>
    public class INFO_GUILD_COPY_MAP_MER_INFO : IMsgReader
    {
        public short merId;
        public int hp;
        public INFO_GUILD_COPY_MAP_MER_INFO() {}
        public void Read(ByteArray bytes)
        {
            merId = bytes.ReadShort();
            hp = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10061;
        }
    }
}
