namespace LanveTo
{
    /// <summary>
    /// A guild dungeon map the guild has passed.
    /// </summary>
    public class INFO_MAP_PASS_INFO : IMsgReader
    {
        public short mapId;
        public INFO_MAP_PASS_INFO() {}
        public void Read(ByteArray bytes)
        {
            mapId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 10063;
        }
    }
}
