/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1069.
 */
namespace LanveTo
{

public class C2W_MAKE_SPECIAL_REFRESH : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1069;
    }
}

}
