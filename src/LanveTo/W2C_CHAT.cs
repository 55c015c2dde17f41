/*
 * Decodes one chat line: the sender's identity and level, the send time and text, a short-prefixed
 * list of equipment decoded by INFO_EQUIP, then the language and regenerateLv bytes. Those two
 * bytes come after the variable-length equipment list, so they decode correctly only if each
 * INFO_EQUIP.Read consumes exactly its own entry.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// One chat line; ctype 1 world, 2 guild; sex 2 marks a system broadcast.
    /// </summary>
    public class W2C_CHAT : IMsgReader
    {
        public byte ctype;
        public int accId;
        public string roleName;
        public byte heroId;
        public byte sex;
        public byte viplv;
        public short lv;
        public int tm;
        public string msg;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public byte language;
        public byte regenerateLv;
        public W2C_CHAT() {}
        public void Read(ByteArray bytes)
        {
            ctype = bytes.ReadByte();
            accId = bytes.ReadInt();
            roleName = bytes.ReadString();
            heroId = bytes.ReadByte();
            sex = bytes.ReadByte();
            viplv = bytes.ReadByte();
            lv = bytes.ReadShort();
            tm = bytes.ReadInt();
            msg = bytes.ReadString();
            // An empty equipment list is sent as a zero count, and the loop adds nothing.
            short equipsCount = bytes.ReadShort();
            for (int i = 0; i < equipsCount; i++)
            {
                INFO_EQUIP item = new INFO_EQUIP();
                item.Read(bytes);
                equips.Add(item);
            }
            language = bytes.ReadByte();
            regenerateLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4065;
        }
    }
}
