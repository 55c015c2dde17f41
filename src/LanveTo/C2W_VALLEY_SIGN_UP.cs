/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1109.
 */
namespace LanveTo
{

public class C2W_VALLEY_SIGN_UP : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1109;
    }
}

}
