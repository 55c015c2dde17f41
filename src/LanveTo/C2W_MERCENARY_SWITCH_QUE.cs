/*
 * Message 1097, whose only payload is queIdx, written as one byte.
 */
namespace LanveTo
{

public class C2W_MERCENARY_SWITCH_QUE : IMsgWriter
{
    public byte queIdx;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(queIdx);
        
    }
    public short GetProtoID()
    {
        return 1097;
    }
}

}
