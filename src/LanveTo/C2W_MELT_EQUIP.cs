/*
 * Message 1014: Write emits upArray's count as a short, then each int in list order; an empty list
 * writes only a zero count.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_MELT_EQUIP : IMsgWriter
{
    public List<int> upArray = new List<int>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort((short)upArray.Count);
        for (int i_upArray = 0; i_upArray < upArray.Count; i_upArray++)
        {
            bytes.WriteInt(upArray[i_upArray]);
        }
        
    }
    public short GetProtoID()
    {
        return 1014;
    }
}

}
