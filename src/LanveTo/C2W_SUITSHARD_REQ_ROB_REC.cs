/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1195.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_REQ_ROB_REC : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1195;
    }
}

}
