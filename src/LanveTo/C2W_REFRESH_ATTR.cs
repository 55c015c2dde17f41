/*
 * Message 1025: Write appends itemGuid as an int, round and goldOrDiamond as bytes, then attrId as
 * a short count followed by each id as a short. For example, attrId [3, 7] is written as count 2,
 * then 3, then 7.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_REFRESH_ATTR : IMsgWriter
{
    public int itemGuid;
    public byte round;
    public byte goldOrDiamond;
    public List<short> attrId = new List<short>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(itemGuid);
        bytes.WriteByte(round);
        bytes.WriteByte(goldOrDiamond);
        bytes.WriteShort((short)attrId.Count);
        for (int i_attrId = 0; i_attrId < attrId.Count; i_attrId++)
        {
            bytes.WriteShort(attrId[i_attrId]);
        }
        
    }
    public short GetProtoID()
    {
        return 1025;
    }
}

}
