/*
 * Message 1146, whose only payload is queIdx, written as one byte.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_SET_DEFENSE_MER_QUE : IMsgWriter
{
    public byte queIdx;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(queIdx);
        
    }
    public short GetProtoID()
    {
        return 1146;
    }
}

}
