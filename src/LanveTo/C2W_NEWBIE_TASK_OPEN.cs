/*
 * Message 1200: Write appends stepId and then taskId, each as a short, in that order.
 */
namespace LanveTo
{

public class C2W_NEWBIE_TASK_OPEN : IMsgWriter
{
    public short stepId;
    public short taskId;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteShort(stepId);
        bytes.WriteShort(taskId);
        
    }
    public short GetProtoID()
    {
        return 1200;
    }
}

}
