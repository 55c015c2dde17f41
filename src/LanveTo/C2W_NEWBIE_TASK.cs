/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1199.
 */
namespace LanveTo
{

public class C2W_NEWBIE_TASK : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1199;
    }
}

}
