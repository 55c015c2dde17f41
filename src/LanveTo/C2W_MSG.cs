/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1078.
 */
namespace LanveTo
{

public class C2W_MSG : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1078;
    }
}

}
