/*
 * Carries a queue's slot order both ways. Read decodes it and Write encodes it with the same
 * layout: a byte queue index, then two short-prefixed lists of shorts. Read only appends to the
 * lists, so a reused object keeps its earlier entries.
 */
using System.Collections.Generic;
namespace LanveTo
{
    /// <summary>
    /// Order of the filled slots of one mercenary queue and their fight status, sent when it is rearranged.
    /// </summary>
    public class INFO_MERCENARY_SLOT_SEQ : IMsgReader, IMsgWriter
    {
        public byte queIdx;
        /// <summary>
        /// slotIdxSeq and statusSeq are sent as separate lists, and nothing here makes their
        /// lengths equal; entries pair up by index only if the sender keeps them aligned.
        /// </summary>
        public List<short> slotIdxSeq = new List<short>();
        public List<short> statusSeq = new List<short>();
        public INFO_MERCENARY_SLOT_SEQ() {}
        public void Read(ByteArray bytes)
        {
            queIdx = bytes.ReadByte();
            short slotIdxSeqCount = bytes.ReadShort();
            for (int i = 0; i < slotIdxSeqCount; i++)
                slotIdxSeq.Add(bytes.ReadShort());
            short statusSeqCount = bytes.ReadShort();
            for (int i = 0; i < statusSeqCount; i++)
                statusSeq.Add(bytes.ReadShort());
        }
        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(queIdx);
            bytes.WriteShort((short)slotIdxSeq.Count);
            for (int i = 0; i < slotIdxSeq.Count; i++)
                bytes.WriteShort(slotIdxSeq[i]);
            bytes.WriteShort((short)statusSeq.Count);
            for (int i = 0; i < statusSeq.Count; i++)
                bytes.WriteShort(statusSeq[i]);
        }
        public short GetProtoID()
        {
            return 10038;
        }
    }
}
