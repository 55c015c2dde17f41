/*
 * Message 1010: Write appends roleId and then itemGuid, each as an int, the same layout as message
 * 1011.
 */
namespace LanveTo
{

public class C2W_WEAR_EQUIP : IMsgWriter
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
        return 1010;
    }
}

}
