/*
 * Message 1196: Write appends targetId as an int before shardId as a short, the reverse of message
 * 1145's order.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_ROB_TARGET_PLAYER : IMsgWriter
{
    public int targetId;
    public short shardId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(targetId);
        bytes.WriteShort(shardId);
        
    }
    public short GetProtoID()
    {
        return 1196;
    }
}

}
