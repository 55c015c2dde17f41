/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1015.
 */
namespace LanveTo
{

public class C2W_SKILL_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1015;
    }
}

}
