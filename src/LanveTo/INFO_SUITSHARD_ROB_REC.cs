namespace LanveTo
{
    /// <summary>
    /// One raid on the player's suit shards, laid out like INFO_MINE_ROB_REC with the shard in place of the mine.
    /// </summary>
    public class INFO_SUITSHARD_ROB_REC : IMsgReader
    {
        public byte rs;
        public int robTime;
        public short shardId;
        public int pid;
        public short lv;
        public byte career;
        public string name;
        public byte sex;
        public int btScore;
        public byte regenerateLv;
        public INFO_SUITSHARD_ROB_REC() {}
        public void Read(ByteArray bytes)
        {
            rs = bytes.ReadByte();
            robTime = bytes.ReadInt();
            shardId = bytes.ReadShort();
            pid = bytes.ReadInt();
            lv = bytes.ReadShort();
            career = bytes.ReadByte();
            name = bytes.ReadString();
            sex = bytes.ReadByte();
            btScore = bytes.ReadInt();
            regenerateLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10066;
        }
    }
}
