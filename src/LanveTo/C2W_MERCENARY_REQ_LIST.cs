/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1044.
 */
namespace LanveTo
{

public class C2W_MERCENARY_REQ_LIST : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1044;
    }
}

}
