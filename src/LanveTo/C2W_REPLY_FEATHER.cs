/*
 * Message 1179, whose only payload is frdId, written as an int.
 */
namespace LanveTo
{

public class C2W_REPLY_FEATHER : IMsgWriter
{
    public int frdId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(frdId);
        
    }
    public short GetProtoID()
    {
        return 1179;
    }
}

}
