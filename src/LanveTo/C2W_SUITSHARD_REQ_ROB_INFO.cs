/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1142.
 */
namespace LanveTo
{

public class C2W_SUITSHARD_REQ_ROB_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1142;
    }
}

}
