/*
 * Message 1212, whose only payload is itemGuid, written as an int.
 */
namespace LanveTo
{

public class C2W_REFRESH_SEAL_ATTR : IMsgWriter
{
    public int itemGuid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(itemGuid);
        
    }
    public short GetProtoID()
    {
        return 1212;
    }
}

}
