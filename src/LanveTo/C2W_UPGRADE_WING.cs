/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1173.
 */
namespace LanveTo
{

public class C2W_UPGRADE_WING : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1173;
    }
}

}
