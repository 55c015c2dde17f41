/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1033.
 */
namespace LanveTo
{

public class C2W_MAKE_NORMAL : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1033;
    }
}

}
