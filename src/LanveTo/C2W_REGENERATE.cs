/*
 * Message 1208, whose only payload is regenerateLv, written as one byte.
 */
namespace LanveTo
{

public class C2W_REGENERATE : IMsgWriter
{
    public byte regenerateLv;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(regenerateLv);
        
    }
    public short GetProtoID()
    {
        return 1208;
    }
}

}
