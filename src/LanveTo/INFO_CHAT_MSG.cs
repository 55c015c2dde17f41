/*
 * Reads one chat history line. Its fixed fields take 15 bytes, and its two strings each add a
 * two-byte prefix plus their UTF-8 bytes, so the record is 19 bytes plus the text.
 */
namespace LanveTo
{
    /// <summary>
    /// One chat history line; the same fields as W2C_CHAT without channel and equipment.
    /// </summary>
    public class INFO_CHAT_MSG : IMsgReader
    {
        public int accId;
        public string roleName;
        public byte heroId;
        public byte sex;
        public byte viplv;
        public short lv;
        public int tm;
        public string msg;
        public byte language;
        public byte regenerateLv;
        public INFO_CHAT_MSG() {}
        /// <summary>
        /// msg comes after the fixed sender fields, so its length is only known once roleName and
        /// the numbers before it are read.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            accId = bytes.ReadInt();
            roleName = bytes.ReadString();
            heroId = bytes.ReadByte();
            sex = bytes.ReadByte();
            viplv = bytes.ReadByte();
            lv = bytes.ReadShort();
            tm = bytes.ReadInt();
            msg = bytes.ReadString();
            language = bytes.ReadByte();
            regenerateLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 10018;
        }
    }
}
