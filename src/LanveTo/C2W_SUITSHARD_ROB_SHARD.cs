/*
 * Message 1145: Write appends shardId as a short before targetId as an int.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_ROB_SHARD : IMsgWriter
{
    public short shardId;
    public int targetId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(shardId);
        bytes.WriteInt(targetId);
        
    }
    public short GetProtoID()
    {
        return 1145;
    }
}

}
