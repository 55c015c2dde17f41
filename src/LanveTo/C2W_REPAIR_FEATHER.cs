/*
 * Message 1172, whose only payload is position, written as one byte.
 */
namespace LanveTo
{

public class C2W_REPAIR_FEATHER : IMsgWriter
{
    public byte position;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(position);
        
    }
    public short GetProtoID()
    {
        return 1172;
    }
}

}
