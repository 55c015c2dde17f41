/*
 * Message 1092: Write appends roleId as an int, then arrItemGuid as a short count followed by each
 * guid as an int. For example, [10, 20] is written as count 2, then 10, then 20.
 */
using System.Collections.Generic;
namespace LanveTo
{

public class C2W_WEAR_EQUIP_BATCH : IMsgWriter
{
    public int roleId;
    public List<int> arrItemGuid = new List<int>();
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(roleId);
        bytes.WriteShort((short)arrItemGuid.Count);
        for (int i_arrItemGuid = 0; i_arrItemGuid < arrItemGuid.Count; i_arrItemGuid++)
        {
            bytes.WriteInt(arrItemGuid[i_arrItemGuid]);
        }
        
    }
    public short GetProtoID()
    {
        return 1092;
    }
}

}
