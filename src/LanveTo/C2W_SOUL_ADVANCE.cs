/*
 * Message 1040, whose only payload is bodyId, written as one byte.
 */
namespace LanveTo
{

public class C2W_SOUL_ADVANCE : IMsgWriter
{
    public byte bodyId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(bodyId);
        
    }
    public short GetProtoID()
    {
        return 1040;
    }
}

}
