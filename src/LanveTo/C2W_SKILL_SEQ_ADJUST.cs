/*
 * Message 1017: Write appends listType as a byte, then skillList as a short count followed by each
 * skill id as a short, keeping list order.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_SKILL_SEQ_ADJUST : IMsgWriter
{
    public byte listType;
    public List<short> skillList = new List<short>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(listType);
        bytes.WriteShort((short)skillList.Count);
        for (int i_skillList = 0; i_skillList < skillList.Count; i_skillList++)
        {
            bytes.WriteShort(skillList[i_skillList]);
        }
        
    }
    public short GetProtoID()
    {
        return 1017;
    }
}

}
