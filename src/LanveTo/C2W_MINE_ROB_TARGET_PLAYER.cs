/*
 * Message 1193, whose only payload is pid, written as an int.
 */
namespace LanveTo
{

public class C2W_MINE_ROB_TARGET_PLAYER : IMsgWriter
{
    public int pid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(pid);
        
    }
    public short GetProtoID()
    {
        return 1193;
    }
}

}
