/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1192.
 */
namespace LanveTo
{

public class C2W_MINE_REQ_ROB_REC : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1192;
    }
}

}
