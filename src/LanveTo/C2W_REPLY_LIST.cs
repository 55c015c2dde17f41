/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1180.
 */
namespace LanveTo
{

public class C2W_REPLY_LIST : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1180;
    }
}

}
