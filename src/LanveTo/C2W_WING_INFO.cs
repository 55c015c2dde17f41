/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1170.
 */
namespace LanveTo
{

public class C2W_WING_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1170;
    }
}

}
