/*
 * Reads and writes one equipment piece: a 15-byte head, a counted list of INFO_ATTR, a counted
 * list of gem shorts, a seal byte and a second counted INFO_ATTR list. Write emits the same order,
 * so a record read from the server can be sent back as it came. One random attribute, two gems and
 * no seal attributes make 31 bytes.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Equipment record. Chat links write it back to the server, so Write mirrors Read.
    /// </summary>
    public class INFO_EQUIP : IMsgReader, IMsgWriter
    {
        public int itemGuid;
        public short itemId;
        public short strenLv;
        public short fmId;
        public byte locked;
        public int roleId;
        public List<INFO_ATTR> rdmAttrs = new List<INFO_ATTR>();
        public List<short> gem = new List<short>();
        public byte isseal;
        public List<INFO_ATTR> sealAttrs = new List<INFO_ATTR>();
        public INFO_EQUIP() {}
        /// <summary>
        /// Appends to all three lists, so a fresh instance is needed per equipment record.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
            itemId = bytes.ReadShort();
            strenLv = bytes.ReadShort();
            fmId = bytes.ReadShort();
            locked = bytes.ReadByte();
            roleId = bytes.ReadInt();
            // Each count precedes its entries, and a zero count leaves the list empty.
            short rdmAttrsCount = bytes.ReadShort();
            for (int i = 0; i < rdmAttrsCount; i++)
            {
                INFO_ATTR item = new INFO_ATTR();
                item.Read(bytes);
                rdmAttrs.Add(item);
            }
            // Gems are plain shorts read inline, 2 bytes each, with no record of their own.
            short gemCount = bytes.ReadShort();
            for (int i = 0; i < gemCount; i++)
                gem.Add(bytes.ReadShort());
            isseal = bytes.ReadByte();
            short sealAttrsCount = bytes.ReadShort();
            for (int i = 0; i < sealAttrsCount; i++)
            {
                INFO_ATTR item = new INFO_ATTR();
                item.Read(bytes);
                sealAttrs.Add(item);
            }
        }
        /// <summary>
        /// Must stay in step with Read field for field; reordering either side alone breaks the
        /// round trip.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteInt(itemGuid);
            bytes.WriteShort(itemId);
            bytes.WriteShort(strenLv);
            bytes.WriteShort(fmId);
            bytes.WriteByte(locked);
            bytes.WriteInt(roleId);
            // Counts go out as shorts before their entries, as Read expects them.
            bytes.WriteShort((short)rdmAttrs.Count);
            for (int i = 0; i < rdmAttrs.Count; i++)
                rdmAttrs[i].Write(bytes);
            bytes.WriteShort((short)gem.Count);
            for (int i = 0; i < gem.Count; i++)
                bytes.WriteShort(gem[i]);
            bytes.WriteByte(isseal);
            bytes.WriteShort((short)sealAttrs.Count);
            for (int i = 0; i < sealAttrs.Count; i++)
                sealAttrs[i].Write(bytes);
        }
        public short GetProtoID()
        {
            return 10002;
        }
    }
}
