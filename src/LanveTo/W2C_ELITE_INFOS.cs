/*
 * Decodes elite map state as four fields in order: mapid (short), times and buyTimes (one byte
 * each, so 0 to 255), and sweepid (short).
 */
namespace LanveTo
{
    public class W2C_ELITE_INFOS : IMsgReader
    {
        public short mapid;
        public byte times;
        public byte buyTimes;
        public short sweepid;
        public W2C_ELITE_INFOS() {}
        public void Read(ByteArray bytes)
        {
            mapid = bytes.ReadShort();
            times = bytes.ReadByte();
            buyTimes = bytes.ReadByte();
            sweepid = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4083;
        }
    }
}
