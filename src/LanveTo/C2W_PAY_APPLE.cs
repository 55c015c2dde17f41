/*
 * Message 1190, whose only payload is appleType, written as one byte.
 */
namespace LanveTo
{

public class C2W_PAY_APPLE : IMsgWriter
{
    public byte appleType;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(appleType);
        
    }
    public short GetProtoID()
    {
        return 1190;
    }
}

}
