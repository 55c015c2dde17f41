/*
 * Message 1201, whose only payload is taskId, written as a short.
 */
namespace LanveTo
{

public class C2W_NEWBIE_AWARD : IMsgWriter
{
    public short taskId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(taskId);
        
    }
    public short GetProtoID()
    {
        return 1201;
    }
}

}
