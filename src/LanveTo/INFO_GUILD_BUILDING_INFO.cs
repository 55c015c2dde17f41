/*
 * Reads a building id (short) and level (byte), 3 bytes per building.
 */
namespace LanveTo
{
    public class INFO_GUILD_BUILDING_INFO : IMsgReader
    {
        public short id;
        public byte lv;
        public INFO_GUILD_BUILDING_INFO() {}
        public void Read(ByteArray bytes)
        {
            id = bytes.ReadShort();
            lv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10046;
        }
    }
}
