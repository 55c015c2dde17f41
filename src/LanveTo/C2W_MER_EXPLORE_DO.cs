/*
 * Message 1203: Write appends taskId as a short, then merId as a short count followed by each id
 * as a short; an empty list sends a count of zero.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_MER_EXPLORE_DO : IMsgWriter
{
    public short taskId;
    public List<short> merId = new List<short>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(taskId);
        bytes.WriteShort((short)merId.Count);
        for (int i_merId = 0; i_merId < merId.Count; i_merId++)
        {
            bytes.WriteShort(merId[i_merId]);
        }
        
    }
    public short GetProtoID()
    {
        return 1203;
    }
}

}
