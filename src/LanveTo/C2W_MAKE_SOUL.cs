/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1034.
 */
namespace LanveTo
{

public class C2W_MAKE_SOUL : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1034;
    }
}

}
