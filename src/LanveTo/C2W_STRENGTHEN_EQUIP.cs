/*
 * Message 1018, whose only payload is itemGuid, written as an int.
 */
namespace LanveTo
{

public class C2W_STRENGTHEN_EQUIP : IMsgWriter
{
    public int itemGuid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(itemGuid);
        
    }
    public short GetProtoID()
    {
        return 1018;
    }
}

}
