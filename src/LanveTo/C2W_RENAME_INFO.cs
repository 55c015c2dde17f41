/*
 * Empty message: Write appends no bytes, and GetProtoID returns 1157.
 */
namespace LanveTo
{

public class C2W_RENAME_INFO : IMsgWriter
{
   
    public void Write(ByteArray bytes)
    {
        
    }
    public short GetProtoID()
    {
        return 1157;
    }
}

}
