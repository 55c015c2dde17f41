namespace LanveTo
{
    /// <summary>
    /// Elite map won: the next map and sweep map, attempts left, and the drops (equip 0 is none).
    /// </summary>
    public class W2C_ELITE_CHALLENGE_WIN : IMsgReader
    {
        public short mapid;
        public short curMapId;
        public short maxSweepId;
        public byte restTime;
        public int gold;
        public short equip;
        public int strenCrystal;
        public W2C_ELITE_CHALLENGE_WIN() {}
        public void Read(ByteArray bytes)
        {
            mapid = bytes.ReadShort();
            curMapId = bytes.ReadShort();
            maxSweepId = bytes.ReadShort();
            restTime = bytes.ReadByte();
            gold = bytes.ReadInt();
            equip = bytes.ReadShort();
            strenCrystal = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 4081;
        }
    }
}
