/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1012.
 */
namespace LanveTo
{

public class C2W_RESET_DATA : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1012;
    }
}

}
