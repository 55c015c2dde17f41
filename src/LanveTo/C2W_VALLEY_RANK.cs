/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1110.
 */
namespace LanveTo
{

public class C2W_VALLEY_RANK : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1110;
    }
}

}
