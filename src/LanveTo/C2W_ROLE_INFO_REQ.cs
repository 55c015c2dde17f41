/*
 * Message 1065, whose only payload is pid, written as an int.
 */
namespace LanveTo
{

public class C2W_ROLE_INFO_REQ : IMsgWriter
{
    public int pid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(pid);
        
    }
    public short GetProtoID()
    {
        return 1065;
    }
}

}
