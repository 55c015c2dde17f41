/*
 * Message 1011: Write appends roleId and then itemGuid, each as an int, in that order.
 */
namespace LanveTo
{

public class C2W_TAKEOFF_EQUIP : IMsgWriter
{
    public int roleId;
    public int itemGuid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(roleId);
        bytes.WriteInt(itemGuid);
        
    }
    public short GetProtoID()
    {
        return 1011;
    }
}

}
