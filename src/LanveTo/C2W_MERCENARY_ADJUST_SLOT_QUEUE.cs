/*
 * Message 1043: Write emits curQueIdx as a byte, then slotSeq as a short count followed by each
 * INFO_MERCENARY_SLOT_SEQ writing itself. Every entry must be non-null, because each entry's own
 * Write is called.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_MERCENARY_ADJUST_SLOT_QUEUE : IMsgWriter
{
    public byte curQueIdx;
    public List<INFO_MERCENARY_SLOT_SEQ> slotSeq = new List<INFO_MERCENARY_SLOT_SEQ>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(curQueIdx);
        bytes.WriteShort((short)slotSeq.Count);
        for (int i_slotSeq = 0; i_slotSeq < slotSeq.Count; i_slotSeq++)
        {
            slotSeq[i_slotSeq].Write(bytes);
        }
        
    }
    public short GetProtoID()
    {
        return 1043;
    }
}

}
