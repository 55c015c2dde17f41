/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1189.
 */
namespace LanveTo
{

public class C2W_PAY_REQ_APPLE_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1189;
    }
}

}
