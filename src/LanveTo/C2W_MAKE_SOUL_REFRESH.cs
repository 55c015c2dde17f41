/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1071.
 */
namespace LanveTo
{

public class C2W_MAKE_SOUL_REFRESH : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1071;
    }
}

}
