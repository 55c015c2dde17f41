/*
 * Message 1046: Write emits queIdx and career as bytes, then skillSeq as a short count followed by
 * each entry as a short. For example, skillSeq [5, 9] is written as count 2, then 5, then 9.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_MERCENARY_ADJUST_SKILLLIST : IMsgWriter
{
    public byte queIdx;
    public byte career;
    public List<short> skillSeq = new List<short>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(queIdx);
        bytes.WriteByte(career);
        bytes.WriteShort((short)skillSeq.Count);
        for (int i_skillSeq = 0; i_skillSeq < skillSeq.Count; i_skillSeq++)
        {
            bytes.WriteShort(skillSeq[i_skillSeq]);
        }
        
    }
    public short GetProtoID()
    {
        return 1046;
    }
}

}
