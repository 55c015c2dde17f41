/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1105.
 */
namespace LanveTo
{

public class C2W_MINE_REQ_MINE_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1105;
    }
}

}
