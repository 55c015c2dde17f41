/*
 * Message 1077, whose only payload is id, written as one byte.
 */
namespace LanveTo
{

public class C2W_ROLE_BUY_VIP_EXPR : IMsgWriter
{
    public byte id;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(id);
        
    }
    public short GetProtoID()
    {
        return 1077;
    }
}

}
