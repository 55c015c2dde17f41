/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1178.
 */
namespace LanveTo
{

public class C2W_REQUEST_LIST : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1178;
    }
}

}
