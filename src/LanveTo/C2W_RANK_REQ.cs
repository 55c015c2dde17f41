/*
 * Message 1049, whose only payload is rank, written as one byte.
 */
namespace LanveTo
{

public class C2W_RANK_REQ : IMsgWriter
{
    public byte rank;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(rank);
        
    }
    public short GetProtoID()
    {
        return 1049;
    }
}

}
