/*
 * Decodes one mercenary formation slot: five fixed fields, then three short-prefixed lists (equip
 * ids, attributes, skill order), and last a battle score. Each list is cleared before it is
 * filled, so reading again into the same object replaces the entries rather than adding to them.
 */
using System.Collections.Generic;

namespace LanveTo
{
    /// <summary>
    /// One formation slot of W2C_MERCENARY_SLOT_LIST; its fields are those of MercenarySlotInfo
    /// (seq and status carry ENUM_MERCENARY and ENUM_MERCENARY_FIGHT values).
    /// </summary>
    public class INFO_MERCENARY_SLOT : IMsgReader
    {
        public byte queIdx;
        public byte career;
        public short mercenaryId;
        public byte seq;
        public byte status;
        public List<int> equips = new List<int>();
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        public List<short> skillSeq = new List<short>();
        public int btScore;
        public INFO_MERCENARY_SLOT() {}
        public void Read(ByteArray bytes)
        {
            queIdx = bytes.ReadByte();
            career = bytes.ReadByte();
            mercenaryId = bytes.ReadShort();
            seq = bytes.ReadByte();
            status = bytes.ReadByte();
            equips.Clear();
            // Each list's count comes just before its items; if a count is wrong, every later
            // field is read from the wrong offset.
            short equipCnt = bytes.ReadShort();
            for (int i = 0; i < equipCnt; i++)
                equips.Add(bytes.ReadInt());
            attrs.Clear();
            short attrCnt = bytes.ReadShort();
            for (int i = 0; i < attrCnt; i++)
            {
                // Each attribute is decoded by INFO_ATTR.Read, which moves the buffer on by
                // however many bytes it consumes.
                var attr = new INFO_ATTR();
                attr.Read(bytes);
                attrs.Add(attr);
            }
            skillSeq.Clear();
            short skillCnt = bytes.ReadShort();
            for (int i = 0; i < skillCnt; i++)
                skillSeq.Add(bytes.ReadShort());
            btScore = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 10022;
        }
    }
}
