/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1108.
 */
namespace LanveTo
{

public class C2W_VALLEY_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1108;
    }
}

}
