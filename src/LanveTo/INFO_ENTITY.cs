/*
 * Reads one fighter of a battle head: nine fixed bytes, a name string, then 14 more bytes (level,
 * hp, mp, wingLv, suitMax, regenerateLv). That is 25 bytes plus the name.
 */
namespace LanveTo
{
    /// <summary>
    /// One fighter in a battle head: oType 1 player, 2 monster, 3 mercenary; side 1 or 2.
    /// </summary>
    public class INFO_ENTITY : IMsgReader
    {
        public byte oType;
        public int objId;
        public byte side;
        public byte pos;
        public byte career;
        public byte sex;
        public string name;
        public short lv;
        public int hp;
        public int mp;
        public short wingLv;
        public byte suitMax;
        public byte regenerateLv;
        public INFO_ENTITY() {}
        /// <summary>
        /// hp and mp are ints and lv is a short. The order here is the layout the server sends, so
        /// adding a field anywhere but the end shifts every later read.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            oType = bytes.ReadByte();
            objId = bytes.ReadInt();
            side = bytes.ReadByte();
            pos = bytes.ReadByte();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            name = bytes.ReadString();
            lv = bytes.ReadShort();
            hp = bytes.ReadInt();
            mp = bytes.ReadInt();
            wingLv = bytes.ReadShort();
            suitMax = bytes.ReadByte();
            regenerateLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10007;
        }
    }
}
