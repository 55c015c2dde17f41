/*
 * Message 1101, whose only payload is queId, written as one byte.
 */
namespace LanveTo
{

public class C2W_MINE_SWAP_DEFENDER : IMsgWriter
{
    public byte queId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(queId);
        
    }
    public short GetProtoID()
    {
        return 1101;
    }
}

}
