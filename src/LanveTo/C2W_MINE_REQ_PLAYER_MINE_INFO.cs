/*
 * Message 1191, whose only payload is pid, written as an int.
 */
namespace LanveTo
{

public class C2W_MINE_REQ_PLAYER_MINE_INFO : IMsgWriter
{
    public int pid;
   
    public void Write(ByteArray bytes)
    {
        bytes.WriteInt(pid);
        
    }
    public short GetProtoID()
    {
        return 1191;
    }
}

}
