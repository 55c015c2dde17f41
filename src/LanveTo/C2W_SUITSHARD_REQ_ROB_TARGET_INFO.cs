/*
 * Message 1143: Write appends refresh as one byte, followed by shardId as a short.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_REQ_ROB_TARGET_INFO : IMsgWriter
{
    public byte refresh;
    public short shardId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteByte(refresh);
        bytes.WriteShort(shardId);
        
    }
    public short GetProtoID()
    {
        return 1143;
    }
}

}
