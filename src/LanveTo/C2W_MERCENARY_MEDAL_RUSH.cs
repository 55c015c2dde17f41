/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1048.
 */
namespace LanveTo
{

public class C2W_MERCENARY_MEDAL_RUSH : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1048;
    }
}

}
